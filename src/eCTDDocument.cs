using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// One submission unit's state as an XML document (layout in Resources/Template.xml): the
    /// header ids and code set names, the sequences (the last one is the current unit), the
    /// reviews, and modules m1-m5 with their CoUs, vfolders, groups and documents. Root children
    /// other than the modules carry visible="false", which keeps them out of the tree.
    /// </summary>
    public partial class eCTDDocument : XmlDocument
    {
        private XmlBindModel Bind(string xpath) { return new XmlBindModel(SelectSingleNode(xpath)); }

        public XmlBindModel ApplicationUUID { get { return Bind("/eCTD/header/ApplicationUUID"); } }
        public XmlBindModel ApplicationExtension { get { return Bind("/eCTD/header/ApplicationExtension"); } }
        public XmlBindModel SubmissionUUID { get { return Bind("/eCTD/header/SubmissionUUID"); } }
        public XmlBindModel SubmissionExtension { get { return Bind("/eCTD/header/SubmissionExtension"); } }
        public XmlBindModel ectdReceiptNumber { get { return Bind("/eCTD/header/ectdReceiptNumber"); } }
        public XmlBindModel ICHCV { get { return Bind("/eCTD/header/ICHCV"); } }
        public XmlBindModel RegionalCV { get { return Bind("/eCTD/header/RegionalCV"); } }
        public XmlBindModel UserCV { get { return Bind("/eCTD/header/UserCV"); } }

        // The unit's own values sit on the last sequence entry, the one
        // XmlDocumentExtension.sequence reads.
        public XmlBindModel sequence { get { return Bind("/eCTD/sequences/sequence[last()]/@value"); } }
        public XmlBindModel SubmissionUnitUUID { get { return Bind("/eCTD/sequences/sequence[last()]/submissionUnitUUID"); } }
        public XmlBindModel SubmissionUnitExtension { get { return Bind("/eCTD/sequences/sequence[last()]/submissionUnitExtension"); } }

        /// <summary>
        /// Reviews of every sequence; each carries its own sequence attribute.
        /// </summary>
        public IEnumerable<XmlNode> Reviews { get { return SelectNodes("/eCTD/reviews/review").AsEnumerable(); } }
        public IEnumerable<XmlNode> RelatedApplications { get { return SelectNodes("/eCTD/sequences/sequence[last()]/RelatedApplications/RelatedApplication").AsEnumerable(); } }

        // Repeated-structure sections: their first vfolder is the template the keyword dialog
        // clones.
        private XmlNode CoU(string code) { return SelectSingleNode(string.Format("/eCTD/*//*[@code='{0}']", code)); }
        public XmlNode m23s { get { return CoU("ich 2.3.s.parent"); } }
        public XmlNode m32s { get { return CoU("ich 3.2.s.parent"); } }
        public XmlNode m23p { get { return CoU("ich 2.3.p.parent"); } }
        public XmlNode m32p { get { return CoU("ich 3.2.p.parent"); } }
        public XmlNode m32a3 { get { return CoU("ich 3.2.a.3.parent"); } }
        public XmlNode m273 { get { return CoU("ich 2.7.3.parent"); } }
        public XmlNode m535 { get { return CoU("ich 5.3.5"); } }

        /// <summary>
        /// Starts a new document from the template, which holds sequence "1" with empty ids.
        /// </summary>
        public void CreateFirstSequence()
        {
            LoadXml(Properties.Resources.Template);
        }

        /// <summary>
        /// Drops the delete marks AddReplaceHistory leaves on replaced nodes; they are not saved.
        /// </summary>
        public void RemoveTemporaryFlag()
        {
            foreach (XmlElement node in SelectNodes("//*[@delete]"))
            {
                node.RemoveAttribute("delete");
            }
        }

        public static string getSHA256String(string path)
        {
            using (var sha = SHA256.Create())
            using (var stream = File.OpenRead(path))
            {
                return BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// A detached New document of the current sequence under nodeCoU (a CoU or a vfolder);
        /// ids not given are new. outputPath keeps the schema's placeholders for OutputPath.
        /// </summary>
        private XmlElement NewDocumentNode(XmlNode nodeCoU, string couID, string docid, string filename, string status = null)
        {
            string code = nodeCoU.GetAttribute("code");
            if (string.IsNullOrEmpty(code))
            {
                code = nodeCoU.GetParentCoU().GetAttribute("code");
            }

            XmlElement node = CreateElement("document");
            node.SetAttribute("docid", string.IsNullOrEmpty(docid) ? DataPool.NewGuid() : docid);
            node.SetAttribute("couID", string.IsNullOrEmpty(couID) ? DataPool.NewGuid() : couID);
            node.SetAttribute("filename", filename);
            node.SetAttribute("sequence", sequence.innerText);
            node.SetAttribute("ope", "New");
            node.SetAttribute("priorityNumber", "1000");
            string outputPath = eCTDSchema.EnumDictionary.GetOutputPath(code);
            node.SetAttribute("outputPath", outputPath == null ? "" : outputPath);
            if (!string.IsNullOrEmpty(status))
            {
                node.SetAttribute("status", status);
            }
            return node;
        }

        private static string ReuseStatus(ReuseMode mode)
        {
            return mode == ReuseMode.DocumentReuse ? "DocReuse" : mode == ReuseMode.FileReuse ? "FileReuse" : "";
        }

        public XmlNode CreateDocumentNode(string filePath, XmlNode nodeCoU, string couID, string docid)
        {
            return NewDocumentNode(nodeCoU, couID, docid, Path.GetFileName(filePath));
        }

        /// <summary>
        /// Without a docid the node keeps the pool document's id (document reuse); a file reuse
        /// needs a new docid from the caller.
        /// </summary>
        public XmlNode CreateReuseDocumentNode(Document srcDocument, XmlNode nodeCoU, string couID, string docid)
        {
            return NewDocumentNode(nodeCoU, couID, string.IsNullOrEmpty(docid) ? srcDocument.DocumentID : docid, srcDocument.FileName);
        }

        public XmlNode ReuseDocument(XmlNode nodeSource, XmlNode nodeCoU, ReuseMode mode)
        {
            string docid = mode == ReuseMode.FileReuse ? null : nodeSource.GetAttribute("docid");
            return NewDocumentNode(nodeCoU, null, docid, nodeSource.GetAttribute("filename"), ReuseStatus(mode));
        }

        /// <summary>
        /// The replacement continues the target's lifecycle: a deep copy keeps its histories,
        /// keywords, priority number and output path. The target stays where it is, marked
        /// ope=Replace with refid pointing at the replacement, which hides it from Documents().
        /// </summary>
        private XmlElement Replacement(XmlElement target, string couID, string docid, string filename, string status)
        {
            XmlElement node = (XmlElement)target.CloneNode(true);
            node.SetAttribute("docid", string.IsNullOrEmpty(docid) ? DataPool.NewGuid() : docid);
            node.SetAttribute("couID", string.IsNullOrEmpty(couID) ? DataPool.NewGuid() : couID);
            node.SetAttribute("filename", filename);
            node.SetAttribute("sequence", sequence.innerText);
            node.SetAttribute("ope", "Replace");
            node.RemoveAttribute("refid");
            node.RemoveAttribute("status");
            if (!string.IsNullOrEmpty(status))
            {
                node.SetAttribute("status", status);
            }

            target.SetAttribute("ope", "Replace");
            target.SetAttribute("refid", node.GetAttribute("docid"));
            return node;
        }

        public XmlNode ReplaceDocument(XmlElement target, string filePath, string couID, string docid)
        {
            return Replacement(target, couID, docid, Path.GetFileName(filePath), null);
        }

        public XmlNode ReplaceDocument(XmlElement target, XmlNode source, ReuseMode mode)
        {
            string docid = mode == ReuseMode.FileReuse ? null : source.GetAttribute("docid");
            return Replacement(target, null, docid, source.GetAttribute("filename"), ReuseStatus(mode));
        }

        public XmlNode ReplaceDocument(XmlElement target, Document source, ReuseMode mode, string couID, string docid)
        {
            if (string.IsNullOrEmpty(docid) && mode != ReuseMode.FileReuse)
            {
                docid = source.DocumentID;
            }
            return Replacement(target, couID, docid, source.FileName, ReuseStatus(mode));
        }

        /// <summary>
        /// The suspend record: a copy of the target (same ids, histories for its title) of the
        /// current sequence with ope=Suspend and refid pointing at the target, which stays.
        /// </summary>
        public XmlNode SuspendDocument(XmlElement target)
        {
            XmlElement node = (XmlElement)target.CloneNode(true);
            node.SetAttribute("sequence", sequence.innerText);
            node.SetAttribute("ope", "Suspend");
            node.SetAttribute("refid", target.GetAttribute("docid"));
            return node;
        }
    }
}
namespace eCTDTool.Utility { }
namespace eCTDTool.Sync { }
