/*
 * Wraps a document element of the XML and reads its sequence, docid and priorityNumber attributes
 * on each access. SetAttribute writes straight to the wrapped node, so changes land in the owning
 * XML document.
 */
using System;
using System.Xml;

namespace eCTDTool
{
    public class DocumentNode
    {
        XmlNode nodeDocument = null;
        public DocumentNode(XmlNode nodeDocument)
        {
            this.nodeDocument = nodeDocument;
        }
        
        public Int64 Sequence
        {
            get 
            { 
                // Int64.Parse throws when the attribute text is not a whole number.
                return Int64.Parse(this.nodeDocument.GetAttribute("sequence"));
            }
        }

        public string DocumentID
        {
            get 
            {
                return this.nodeDocument.GetAttribute("docid");
            }
        }
        public string PriorityNumber
        {
            get
            {
                return this.nodeDocument.GetAttribute("priorityNumber");
            }
        }

        public void SetAttribute(string name, string value)
        {
            this.nodeDocument.SetAttribute(name, value);
        }
    }
}
