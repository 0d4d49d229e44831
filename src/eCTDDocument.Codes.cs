using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// The codes the HL7 export writes for the application, submission and submission unit, each
    /// code with its code system OID. Each is an element of the hidden header, made on first use.
    /// </summary>
    public partial class eCTDDocument
    {
        public XmlBindModel ApplicationCode { get { return CodeNode("ApplicationCode"); } }
        public XmlBindModel ApplicationCodeOID { get { return CodeNode("ApplicationCodeOID"); } }
        public XmlBindModel SubmissionCode { get { return CodeNode("SubmissionCode"); } }
        public XmlBindModel SubmissionCodeOID { get { return CodeNode("SubmissionCodeOID"); } }
        public XmlBindModel SubmissionUnitCode { get { return CodeNode("SubmissionUnitCode"); } }
        public XmlBindModel SubmissionUnitCodeOID { get { return CodeNode("SubmissionUnitCodeOID"); } }
        public XmlBindModel CategoryEvent { get { return CodeNode("CategoryEvent"); } }
        public XmlBindModel CategoryEventOID { get { return CodeNode("CategoryEventOID"); } }

        private XmlBindModel CodeNode(string name)
        {
            XmlNode header = SelectSingleNode("/eCTD/header");
            XmlNode node = header.SelectSingleNode(name);
            if (node == null)
            {
                node = header.AppendChild(CreateElement(name));
            }
            return new XmlBindModel(node);
        }
    }
}
