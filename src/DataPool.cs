/*
 * Keeps the submission XML files in the DataPool folder next to the executable in step with the
 * database rows that index them, all through the shared staticData.db context. Reads pick the
 * highest Sequence row for each ApplicationUUID/SubmissionUUID pair and load the XML file named by
 * it. A save writes the file, adds or updates the Submission row, refreshes document-use suspend
 * flags, re-registers root IDs in UUIDs, deploys output files and then commits. Several methods
 * call SaveChanges themselves, so they also commit whatever else is pending on the shared context.
 * Failures are reported to the user with MessageBox dialogs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Reflection;

namespace eCTDTool
{
    /// <summary>
    /// Its members are static apart from folderPath, so all state lives in the static database
    /// contexts and the files on disk.
    /// </summary>
    public class DataPool
    {

        private string folderPath = string.Empty;

        /// <summary>
        /// LINQ form of LatestSubmissions: for each distinct ApplicationUUID/SubmissionUUID pair it
        /// runs one query for the highest Sequence and another for the row holding it, yielding
        /// lazily. The second OrderBy sorts again from scratch, so the keys come out ordered by
        /// SubmissionUUID.
        /// </summary>
        static IEnumerable<Submission> LatestSubmissionsRAW()
        {
            var keys = staticData.db.Submissions
                .GroupBy(r => new { r.ApplicationUUID, r.SubmissionUUID })
                .OrderBy(r => r.Key.ApplicationUUID)
                .OrderBy(r => r.Key.SubmissionUUID)
                .Select(r => new { r.Key.ApplicationUUID, r.Key.SubmissionUUID });
            foreach (var rec in keys)
            {
                var seq = staticData.db.Submissions
                    .Where(r => r.ApplicationUUID == rec.ApplicationUUID && r.SubmissionUUID == rec.SubmissionUUID)
                    .Max(r => r.Sequence);
                // Example: if one pair has rows with sequences 1, 2 and 3, seq is 3 and that row
                // is yielded.
                yield return staticData.db.Submissions.FirstOrDefault(r => r.ApplicationUUID == rec.ApplicationUUID && r.SubmissionUUID == rec.SubmissionUUID && r.Sequence == seq);
            }
        }

        /// <summary>
        /// Joins each row to the maximum Sequence of its pair, so only the newest row per pair
        /// survives. Results are ordered by the extension fields, not by UUID. The query runs when
        /// the result is enumerated.
        /// </summary>
        public static IEnumerable<Submission> LatestSubmissions()
        {
            var sql = @"SELECT S.* FROM Submission S INNER JOIN(SELECT ApplicationUUID, SubmissionUUID, Max(Sequence) MaxSeq FROM Submission GROUP BY ApplicationUUID, SubmissionUUID) M " +
                    @"    ON S.ApplicationUUID=M.ApplicationUUID AND S.SubmissionUUID=M.SubmissionUUID AND S.Sequence=M.MaxSeq" +
                    @"    ORDER BY S.ApplicationExtension, S.SubmissionExtension ";
            return staticData.db.Database.SqlQuery<Submission>(sql);
        }

        public static eCTDDocument GetSubmission(int index)
        {
            // index is a position in the LatestSubmissions order; for example, index 2 gives the
            // third row. An index past the end gives null, and the method returns null.
            var submission = LatestSubmissions().Skip(index).FirstOrDefault();
            if (submission != null)
            {
                var ectdDoc = new eCTDDocument();
                // The stored filePath is a bare file name and is joined onto FolderPath.
                var filePath = getPhysicalFilePath(submission.filePath);
                ectdDoc.Load(filePath);
                return ectdDoc;
            }
            return null;
        }

        public static eCTDDocument GetSubmission(string ApplicationUUID, string SubmissionUUID, string sequence)
        {
            // Same extension-less "application-submission-sequence" name that SaveSubmission
            // writes.
            string file = string.Format("{0}-{1}-{2}", ApplicationUUID, SubmissionUUID, sequence);
            string path = Path.Combine(FolderPath, file);
            eCTDDocument doc = null;
            if (File.Exists(path))
            {
                doc = new eCTDDocument();
                doc.Load(path);
            }
            else
            {
                // A missing file is reported, and null is returned instead of throwing.
                MessageBox.Show(string.Format("A file is missing.\n\n{0}", path), "Error",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return doc;
        }

        public static eCTDDocument GetPreviousSubmission(eCTDDocument ectdDoc)
        {
            var sequences = new List<string>(ectdDoc.Sequences());
            // Example: with sequences "1", "2", "3" and a current sequence of "3", index is 2 and
            // sequence "2" is loaded. When the current sequence is first or not in the list (-1),
            // the result is null.
            var index = sequences.IndexOf(ectdDoc.sequence.innerText);
            if (index > 0)
            {
                var seq = sequences[index - 1];
                return GetSubmission(ectdDoc.ApplicationUUID.innerText, ectdDoc.SubmissionUUID.innerText, seq);
            }
            return null;
        }

        public static IEnumerable<eCTDDocument> AllSubmissions(string ApplicationUUID, string SubmissionUUID)
        {
            // Ordered by the numeric Sequence. Each yielded item can be null when its file is
            // missing, after the error dialog has been shown.
            var recs = staticData.db.Submissions.Where(r => r.ApplicationUUID == ApplicationUUID && r.SubmissionUUID == SubmissionUUID).OrderBy(r => r.Sequence);
            foreach (var rec in recs)
            {
                yield return GetSubmission(rec.ApplicationUUID, rec.SubmissionUUID, rec.Sequence.ToString());
            }
        }

        public static string FolderPath
        {
            get
            {
                // Worked out again on every access, with no caching.
                string dllPath = Path.GetDirectoryName(Application.ExecutablePath);
                dllPath = Path.Combine(dllPath, "DataPool");
                if (!Directory.Exists(dllPath))
                {
                    MessageBox.Show(string.Format("DataPool folder doesn't exist.\n\n{0}", dllPath), "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Application.Exit returns to its caller, so the path is still returned and
                    // the caller carries on with it.
                    Application.Exit();
                }
                return dllPath;
            }
        }

        private static string getPhysicalFilePath(string fileName)
        {
            return Path.Combine(DataPool.FolderPath, fileName);
        }

        /// <summary>
        /// Returns true on success; any exception is shown to the user and rethrown, so false is
        /// never returned.
        /// </summary>
        public static bool SaveSubmission(IWin32Window parent, eCTDDocument doc)
        {
            var result = false;
            try
            {
                // This name becomes both the file written below and the filePath stored in a new
                // row.
                var fileName = string.Format("{0}-{1}-{2}", doc.ApplicationUUID.innerText, doc.SubmissionUUID.innerText, XmlDocumentExtension.sequence(doc));
                var filePath = DataPool.getPhysicalFilePath(fileName);

                // FolderPath直下のファイルはUIに反映されるため
                doc.RemoveTemporaryFlag();

                // Save XLM
                doc.Save(filePath);

                // Save data to database
                var rec = staticData.db.Submissions.FirstOrDefault(r => r.ApplicationUUID == doc.ApplicationUUID.innerText && r.SubmissionUUID == doc.SubmissionUUID.innerText && r.Sequence.ToString() == doc.sequence.innerText);
                // The row is matched by the text form of its numeric Sequence against the
                // document's sequence text.
                if (rec == null)
                {
                    // long.Parse throws on non-numeric sequence text, which ends in the catch
                    // below.
                    rec = new Submission()
                    {
                        eCTDReceiptNumber = doc.ectdReceiptNumber.innerText,
                        ApplicationUUID = doc.ApplicationUUID.innerText,
                        ApplicationExtension = doc.ApplicationExtension.innerText,
                        SubmissionUUID = doc.SubmissionUUID.innerText,
                        SubmissionExtension = doc.SubmissionExtension.innerText,
                        SubmissionUnitUUID = doc.SubmissionUnitUUID.innerText,
                        SubmissionUnitExtension = doc.SubmissionUnitExtension.innerText,
                        Sequence = long.Parse(doc.sequence.innerText),
                        ICHCV = doc.ICHCV.innerText,
                        RegionalCV = doc.RegionalCV.innerText,
                        UserCV = doc.UserCV.innerText,
                        filePath = fileName
                    };
                    staticData.db.Submissions.Add(rec);
                }
                else
                {
                    // For an existing row, the key fields and filePath stay as first saved; only
                    // the descriptive fields are refreshed.
                    rec.eCTDReceiptNumber = doc.ectdReceiptNumber.innerText;
                    rec.ApplicationExtension = doc.ApplicationExtension.innerText;
                    rec.SubmissionExtension = doc.SubmissionExtension.innerText;
                    rec.SubmissionUnitExtension = doc.SubmissionUnitExtension.innerText;
                    rec.ICHCV = doc.ICHCV.innerText;
                    rec.RegionalCV = doc.RegionalCV.innerText;
                    rec.UserCV = doc.UserCV.innerText;
                }

                // A suspended document's use shows as suspended in the Document Pool.
                foreach (XmlNode node in doc.AllDocuments(false))
                {
                    string filename = node.filename();
                    string docid = node.GetAttribute("docid");
                    string couID = node.GetAttribute("couID");
                    // Documents with no matching use row (filename, docid and couID) are skipped.
                    var use = staticData.db.DocumentUses.FirstOrDefault(r => r.FileName == filename && r.DocumentID == docid && r.CoUID == couID);
                    if (use != null)
                    {
                        // State index 2 marks the use as suspended; any other state clears the
                        // flag.
                        use.IsSuspend = node.StateIndex() == 2;
                    }
                }

                // UUIDを登録
                DataPool.RegisterUUID(doc);


                // Deploy
                var xmlOutputFolderPath = AppSettings.XMLOutputPath;
                // Deployment happens after RegisterUUID, which has already committed the
                // Submission row and suspend flags through its own SaveChanges calls.
                var receiptNumber = doc.ectdReceiptNumber.innerText;
                var sequence = doc.sequence.innerText;
                var outputMode = HL7OutputMode.XMLandFiles;
                doc.DeployFiles(parent, xmlOutputFolderPath, receiptNumber, sequence, outputMode, false);


                // Apply changed to the databse
                staticData.db.SaveChanges();

                // Set only after the final commit, so true means the file, rows and deployment all
                // completed.
                result = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(parent, "Plese contact to the developper.\n\n" + ex.Message, "DataPool.SaveSubmission()",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw ex;
            }
            return result;
        }

        /// <summary>
        /// Draws GUIDs until one is absent from the UUIDs table.
        /// </summary>
        public static string NewGuid()
        {
            var guid = Guid.NewGuid().ToString();
            var i = 0;
            while (staticData.db.UUIDs.Count(r => r.UUIDValue == guid) > 0)
            {
                // i reaches 11 on the eleventh match, after ten redraws. The warning is then shown
                // and the last matching GUID is returned anyway.
                if (++i > 10)
                {
                    MessageBox.Show("Something wrong...?", "NewGuid()", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    break;
                }
                guid = Guid.NewGuid().ToString();
            }
            return guid;
        }

        public static bool IsUUIDExist(eCTDDocument ectdDoc, string uuid)
        {
            // True when any UUIDs row holds this value, whichever submission registered it.
            return staticData.db.UUIDs.Count(r => r.UUIDValue == uuid) > 0;
        }

        public static void UnregisterUUID(eCTDDocument ectdDoc)
        {
            var ApplicationUUID = ectdDoc.ApplicationUUID.innerText;
            var SubmissionUUID = ectdDoc.SubmissionUUID.innerText;
            var SubmissionUnitUUID = ectdDoc.SubmissionUnitUUID.innerText;
            // Removes every root ID row for this application/submission/unit triple. The commit
            // right after also saves any other pending changes on the shared context.
            staticData.db.UUIDs.RemoveRange(staticData.db.UUIDs.Where(r => r.ApplicationUUID == ApplicationUUID && r.SubmissionUUID == SubmissionUUID && r.SubmissionUnitUUID == SubmissionUnitUUID));
            staticData.db.SaveChanges();
        }

        /// <summary>
        /// ectdDocで使われているRootIDをUUIDsに登録
        /// また、同じRootIDは登録済みのものを消す（RootIDが重複登録される場合があるため）                      
        /// </summary>
        /// <param name="ectdDoc"></param>
        public static void RegisterUUID(eCTDDocument ectdDoc)
        {
            var ApplicationUUID = ectdDoc.ApplicationUUID.innerText;
            var SubmissionUUID = ectdDoc.SubmissionUUID.innerText;
            var SubmissionUnitUUID = ectdDoc.SubmissionUnitUUID.innerText;

            // Clearing first keeps a re-save from piling up duplicate rows. Because the removal is
            // committed at once, a failure below leaves the triple with fewer rows than before;
            // the catch only shows the message, so SaveSubmission carries on.
            UnregisterUUID(ectdDoc);

            try
            {
                // The application, submission and unit IDs are each recorded as their own root ID
                // rows.
                staticData.db.UUIDs.Add(new UUID()
                {
                    ApplicationUUID = ApplicationUUID,
                    SubmissionUUID = SubmissionUUID,
                    SubmissionUnitUUID = SubmissionUnitUUID,
                    UUIDValue = ApplicationUUID,
                    Type = "Application Root ID"
                });
                staticData.db.UUIDs.Add(new UUID()
                {
                    ApplicationUUID = ApplicationUUID,
                    SubmissionUUID = SubmissionUUID,
                    SubmissionUnitUUID = SubmissionUnitUUID,
                    UUIDValue = SubmissionUUID,
                    Type = "Submission Root ID"
                });
                staticData.db.UUIDs.Add(new UUID()
                {
                    ApplicationUUID = ApplicationUUID,
                    SubmissionUUID = SubmissionUUID,
                    SubmissionUnitUUID = SubmissionUnitUUID,
                    UUIDValue = SubmissionUnitUUID,
                    Type = "SubmissionUnit Root ID"
                });
                // Each review contributes the value of its uuid attribute.
                foreach (XmlNode rev in ectdDoc.Reviews)
                {
                    var rec = new UUID()
                    {
                        ApplicationUUID = ApplicationUUID,
                        SubmissionUUID = SubmissionUUID,
                        SubmissionUnitUUID = SubmissionUnitUUID,
                        UUIDValue = rev.GetAttribute("uuid"),
                        Type = "Review Root ID"
                    };
                    staticData.db.UUIDs.Add(rec);

                }
                foreach (XmlNode doc in ectdDoc.AllDocuments(true))
                {
                    // status属性はないが、あえてチェック
                    if (doc.GetAttribute("status") != "DocReuse")
                    {
                        // Only documents whose status is not "DocReuse" get a document root ID
                        // row.
                        var rec = new UUID()
                        {
                            ApplicationUUID = ApplicationUUID,
                            SubmissionUUID = SubmissionUUID,
                            SubmissionUnitUUID = SubmissionUnitUUID,
                            UUIDValue = doc.GetAttribute("docid"),
                            Type = "Document Root ID"
                        };
                        staticData.db.UUIDs.Add(rec);
                    }
                    // Every document, reused or not, gets a row for its couID.
                    var couRec = new UUID()
                    {
                        ApplicationUUID = ApplicationUUID,
                        SubmissionUUID = SubmissionUUID,
                        SubmissionUnitUUID = SubmissionUnitUUID,
                        UUIDValue = doc.GetAttribute("couID"),
                        Type = "CoU Root ID"
                    };
                    staticData.db.UUIDs.Add(couRec);
                }
                staticData.db.SaveChanges();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MethodBase.GetCurrentMethod().Name);
            }
        }

        public static bool DeleteAll()
        {
            // Refuses while frmMain.Count is not zero and returns false without touching anything.
            if (frmMain.Count != 0)
            {
                MessageBox.Show("Should close submission window", "Error", MessageBoxButtons.OK);
                return false;
            }

            // DB
            staticData.db.Submissions.RemoveRange(staticData.db.Submissions);
            staticData.db.DocumentUses.RemoveRange(staticData.db.DocumentUses);
            staticData.db.DocumentTitles.RemoveRange(staticData.db.DocumentTitles);
            staticData.db.Documents.RemoveRange(staticData.db.Documents);
            staticData.db.UUIDs.RemoveRange(staticData.db.UUIDs);
            staticData.db.OutputDocuments.RemoveRange(staticData.db.OutputDocuments);
            staticData.db.SaveChanges();

            // FolderPath
            var files = Directory.GetFiles(FolderPath);
            foreach (var file in files)
            {
                File.Delete(file);
            }

            // DocumentPool
            files = Directory.GetFiles(DocumentPool.FolderPath);
            foreach (var file in files)
            {
                File.Delete(file);
            }

            // UserDefinedCVを消す
            var recs = staticData.cv.UserDefinedCVs.Where(r => r.CodesetName.StartsWith("Import-"));
            staticData.cv.UserDefinedCVs.RemoveRange(recs);
            staticData.cv.SaveChanges();

            return true;
        }

        /// <summary>
        /// Records the last output path for a file name and docid pair, adding the row on first
        /// output and overwriting the path afterwards. Errors are shown and swallowed, so callers
        /// never see them.
        /// </summary>
        public static void OutputFile(string filename, string docid, string outputFilePath)
        {
            try
            {
                var document = staticData.db.OutputDocuments.FirstOrDefault(r => r.FileName == filename && r.DocumentID == docid);
                if (document == null)
                {
                    document = new OutputDocument();
                    document.FileName = filename;
                    document.DocumentID = docid;
                    staticData.db.OutputDocuments.Add(document);
                }
                document.OutputPath = outputFilePath;
                staticData.db.SaveChanges();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, MethodBase.GetCurrentMethod().Name);
            }
        }

    }
}
