/*
 * Manages the DocumentPool folder beside the executable and the matching rows in the shared
 * staticData.db context. AddDocument copies a new source file into the folder under its docid and
 * records a Document, a title and an original use. AddDocumentReuse records only a further use of
 * a file already pooled. CopyDocument duplicates a pooled file under a fresh id, and DeleteFile
 * removes one. Each path into the folder is built from FolderPath, which checks on every access
 * that the folder exists.
 */
using System;
using System.Xml;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Reflection;
using System.Linq;

namespace eCTDTool
{
    public static class DocumentPool
    {
        /// <summary>
        /// Resolves to &lt;exe folder&gt;\DocumentPool; when that folder is missing, an error box
        /// is shown and Application.Exit is called, yet the path is still returned.
        /// </summary>
        public static string FolderPath
        {
            get
            {
                string folderPath = Path.GetDirectoryName(Application.ExecutablePath);
                folderPath = Path.Combine(folderPath, "DocumentPool");
                if (!Directory.Exists(folderPath))
                {
                    MessageBox.Show(string.Format("DocumentPool folder doesn't exist.\n\n{0}", folderPath), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                }
                return folderPath;
            }
        }

        /// <summary>
        /// Target name is the docid plus the source extension, e.g. source "D:\in\a b.pdf" with
        /// docid "123" gives "&lt;pool&gt;\123.pdf". Returns the new path, or an empty string
        /// without copying when that name is already taken.
        /// </summary>
        private static string copyToDocumentPool(string filePath, string docid)
        {
            string outputFilePath = Path.Combine(DocumentPool.FolderPath, docid);
            string ext = Path.GetExtension(filePath);
            outputFilePath = Path.ChangeExtension(outputFilePath, ext);

            if (File.Exists(outputFilePath))
                return string.Empty;
            else
            {
                File.Copy(filePath, outputFilePath);
                return outputFilePath;
            }
        }

        public static bool AddDocument(string srcFilePath, XmlNode nodeDocument, XmlNode nodeCoU)
        {
            bool result = false;
            try
            {
                string copyFilePath = DocumentPool.copyToDocumentPool(srcFilePath, nodeDocument.GetAttribute("docid"));
                // An empty result means the docid name already exists in the pool; nothing is
                // written to the database and the method returns false.
                if (!string.IsNullOrEmpty(copyFilePath) && File.Exists(copyFilePath))
                {
                    //更改XML档内的file-tag值(改为uuid名称)
                    nodeDocument.SetAttribute("filename", Path.GetFileName(copyFilePath));

                    // Hash and Size are taken from the pooled copy rather than the source path.
                    Document doc = new Document
                    {
                        FileName = Path.GetFileName(copyFilePath),
                        DocumentID = nodeDocument.GetAttribute("docid"),
                        SourceFileName = srcFilePath,
                        Hash = eCTDDocument.getSHA256String(copyFilePath),
                        Size = new FileInfo(copyFilePath).Length.ToString()
                    };
                    staticData.db.Documents.Add(doc);

                    var docid = nodeDocument.GetAttribute("docid");
                    // Reuses the title row already tracked for this docid, otherwise starts a new
                    // one.
                    DocumentTitle docTitle = staticData.db.DocumentTitles.FirstOrDefault(r => r.DocumentID == docid);
                    if (docTitle == null)
                    {
                        docTitle = new DocumentTitle
                        {
                            DocumentID = nodeDocument.GetAttribute("docid")
                        };
                    }
                    // A CoU node without its own code takes the code of the node returned by
                    // GetParentCoU; that code then drives both the default title and
                    // DocumentUse.CoUCode.
                    string coucode = nodeCoU.GetAttribute("code");
                    if (string.IsNullOrEmpty(coucode))
                    {
                        nodeCoU = nodeCoU.GetParentCoU();
                        coucode = nodeCoU.GetAttribute("code");
                    }
                    docTitle.Title = eCTDSchema.EnumDictionary.GetDefaultTitle(coucode);
                    staticData.db.DocumentTitles.Add(docTitle);

                    // The three UUIDs come from the owning document, so the node must belong to an
                    // eCTDDocument or the cast throws and the method returns false.
                    DocumentUse docUse = new DocumentUse
                    {
                        ID = Guid.NewGuid().ToString(),
                        FileName = doc.FileName,
                        DocumentID = doc.DocumentID,
                        CoUID = nodeDocument.GetAttribute("couID"),
                        CoUCode = coucode,
                        ApplicationUUID = ((eCTDDocument)nodeDocument.OwnerDocument).ApplicationUUID.innerText,
                        SubmissionUUID = ((eCTDDocument)nodeDocument.OwnerDocument).SubmissionUUID.innerText,
                        SubmissionUnitUUID = ((eCTDDocument)nodeDocument.OwnerDocument).SubmissionUnitUUID.innerText,
                        IsOriginal = true,
                        IsSuspend = false
                    };
                    staticData.db.DocumentUses.Add(docUse);
                    staticData.db.SaveChanges();

                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Any failure, from the copy or the save, is shown in a message box titled with
                // the method name and yields false.
                MessageBox.Show(ex.Message, MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// Records another use of a document already in the pool without copying a file; the use is
        /// marked not original, and its CoUCode comes from nodeCoU directly with no parent lookup.
        /// </summary>
        public static bool AddDocumentReuse(XmlNode nodeDocument, XmlNode nodeCoU, ReuseMode mode)
        {
            bool result = false;
            try
            {
                DocumentUse docUse = new DocumentUse
                {
                    ID = Guid.NewGuid().ToString(),
                    FileName = Path.GetFileName(nodeDocument.GetAttribute("filename")),
                    DocumentID = nodeDocument.GetAttribute("docid"),
                    CoUID = nodeDocument.GetAttribute("couID"),
                    CoUCode = nodeCoU.GetAttribute("code"),
                    ApplicationUUID = ((eCTDDocument)nodeDocument.OwnerDocument).ApplicationUUID.innerText,
                    SubmissionUUID = ((eCTDDocument)nodeDocument.OwnerDocument).SubmissionUUID.innerText,
                    SubmissionUnitUUID = ((eCTDDocument)nodeDocument.OwnerDocument).SubmissionUnitUUID.innerText,
                    IsOriginal = false,
                    IsSuspend = false
                };
                staticData.db.DocumentUses.Add(docUse);

                // FileReuse also adds a title row for the node's docid holding the default title
                // of the CoU code.
                if (mode == ReuseMode.FileReuse)
                {
                    DocumentTitle docTitle = new DocumentTitle()
                    {
                        DocumentID = nodeDocument.GetAttribute("docid"),
                        Title = eCTDSchema.EnumDictionary.GetDefaultTitle(docUse.CoUCode)
                    };
                    staticData.db.DocumentTitles.Add(docTitle);
                }
                staticData.db.SaveChanges();

                result = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MethodInfo.GetCurrentMethod().Name);
            }
            return result;
        }

        /// <summary>
        /// Duplicates a pooled file under a new id, e.g. "abc.pdf" becomes "&lt;newid&gt;.pdf", and
        /// returns the new Document; returns null after a message box when the file is not in the
        /// pool.
        /// </summary>
        public static Document CopyDocument(string fileName)
        {
            string filePath = Path.Combine(FolderPath, fileName);
            if (!File.Exists(filePath))
            {
                MessageBox.Show(string.Format("No file found.\n\n{0}", filePath));
                return null;
            }
            else
            {
                string docid = DataPool.NewGuid();
                string outputFileName = Path.ChangeExtension(docid, Path.GetExtension(fileName));
                string outputFilePath = Path.Combine(FolderPath, outputFileName);
                File.Copy(filePath, outputFilePath);

                // Source metadata is found by pooled file name; Hash and Size carry over because
                // File.Copy makes a byte-for-byte copy.
                Document sourceDoc = staticData.db.Documents.FirstOrDefault(r => r.FileName == fileName);
                DocumentTitle docTitle = staticData.db.DocumentTitles.FirstOrDefault(r => r.DocumentID == sourceDoc.DocumentID);
                Document doc = new Document
                {
                    FileName = outputFileName,
                    DocumentID = docid,
                    SourceFileName = sourceDoc.SourceFileName,
                    Hash = sourceDoc.Hash,
                    Size = sourceDoc.Size
                };
                staticData.db.Documents.Add(doc);

                DocumentTitle newDocTitle = new DocumentTitle
                {
                    DocumentID = docid,
                    Title = docTitle.Title
                };

                // The new Document and title are added to the context but not saved here.
                staticData.db.DocumentTitles.Add(newDocTitle);

                return doc;
            }
        }

        /// <summary>
        /// Returns false only when File.Delete throws; a missing file in an existing folder does
        /// not throw, so it still yields true.
        /// </summary>
        public static bool DeleteFile(string fileName) 
        { 
            bool result = false;
            try
            {
                File.Delete(Path.Combine(DocumentPool.FolderPath, fileName));
                result = true;
            }
            catch (Exception) { }
            return result;
        }
    }
}
