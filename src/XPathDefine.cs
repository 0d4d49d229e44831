using System.Linq;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// One rule row of the "Check HL7 items" CSV: ID, XPath, then the allowed values (none means
    /// any value). NodeList holds the nodes the XPath selects in the checked document.
    /// </summary>
    public class XPathDefine
    {
        public string ID;
        public string XPath;
        public string[] Values;
        public XmlNodeList NodeList;

        public XPathDefine(string[] csvRow)
        {
            ID = csvRow[0];
            XPath = csvRow[1];
            // Empty cells, such as the padding of shorter rows, are not allowed values.
            Values = csvRow.Skip(2).Where(s => !string.IsNullOrEmpty(s)).ToArray();
        }
    }
}
