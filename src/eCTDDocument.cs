using System;
using System.Xml;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// One submission unit's state as an XML document.
    /// </summary>
    public partial class eCTDDocument : XmlDocument
    {
        public XmlBindModel ApplicationUUID { get { throw new NotImplementedException(); } }
        public XmlBindModel ApplicationExtension { get { throw new NotImplementedException(); } }
        public XmlBindModel SubmissionUUID { get { throw new NotImplementedException(); } }
        public XmlBindModel SubmissionExtension { get { throw new NotImplementedException(); } }
        public XmlBindModel SubmissionUnitUUID { get { throw new NotImplementedException(); } }
        public XmlBindModel SubmissionUnitExtension { get { throw new NotImplementedException(); } }
        public XmlBindModel sequence { get { throw new NotImplementedException(); } }
        public XmlBindModel ectdReceiptNumber { get { throw new NotImplementedException(); } }
        public XmlBindModel ICHCV { get { throw new NotImplementedException(); } }
        public XmlBindModel RegionalCV { get { throw new NotImplementedException(); } }
        public XmlBindModel UserCV { get { throw new NotImplementedException(); } }

        public XmlNodeList Reviews { get { throw new NotImplementedException(); } }
        public System.Collections.Generic.IEnumerable<XmlNode> RelatedApplications { get { throw new NotImplementedException(); } }

        public XmlNode m23s { get { throw new NotImplementedException(); } }
        public XmlNode m32s { get { throw new NotImplementedException(); } }
        public XmlNode m23p { get { throw new NotImplementedException(); } }
        public XmlNode m32p { get { throw new NotImplementedException(); } }
        public XmlNode m32a3 { get { throw new NotImplementedException(); } }
        public XmlNode m273 { get { throw new NotImplementedException(); } }
        public XmlNode m535 { get { throw new NotImplementedException(); } }

        public void CreateFirstSequence() { throw new NotImplementedException(); }
        public void RemoveTemporaryFlag() { throw new NotImplementedException(); }
        public static string getSHA256String(string path) { throw new NotImplementedException(); }

        public XmlNode CreateDocumentNode(string filePath, XmlNode nodeCoU, string couID, string docid) { throw new NotImplementedException(); }
        public XmlNode CreateReuseDocumentNode(Document srcDocument, XmlNode nodeCoU, string couID, string docid) { throw new NotImplementedException(); }
        public XmlNode ReuseDocument(XmlNode nodeSource, XmlNode nodeCoU, ReuseMode mode) { throw new NotImplementedException(); }
        public XmlNode ReplaceDocument(XmlElement target, string filePath, string couID, string docid) { throw new NotImplementedException(); }
        public XmlNode ReplaceDocument(XmlElement target, XmlNode source, ReuseMode mode) { throw new NotImplementedException(); }
        public XmlNode ReplaceDocument(XmlElement target, Document source, ReuseMode mode, string couID, string docid) { throw new NotImplementedException(); }
        public XmlNode SuspendDocument(XmlElement target) { throw new NotImplementedException(); }

        public static eCTDDocument ImportHL7(IWin32Window parent, string xmlPath, string ichCV, string regionalCV, string userCV, bool createUserCV, ref bool hasWarning) { throw new NotImplementedException(); }
    }
}
namespace eCTDTool.Utility { }
namespace eCTDTool.Sync { }
