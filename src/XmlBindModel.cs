/*
 * Wraps one XML node, taken either directly or from a tree node's Tag, and exposes its text, its
 * attributes and the title of its enclosing group. Setting the group title moves the node between
 * sibling groups. A group is created when none has that title, and the old group is dropped once
 * it has no document children left.
 */
using System;
using System.Linq;
using System.Xml;
using System.Windows.Forms;
namespace eCTDTool
{
    public class XmlBindModel
    {
        private XmlNode node;
        private TreeNode treeNode;
        

        /// <summary>
        /// Tag must hold the XmlNode; a Tag of any other non-null type makes the cast throw.
        /// </summary>
        public XmlBindModel(TreeNode Node)
        {
            treeNode = Node;
            node = (XmlNode)Node.Tag;
        }
        public XmlBindModel(XmlNode node)
        {
            this.node = node;
            treeNode = null;
        }

        public XmlNode Node { get { return node; } }

        public string groupTitle
        {
            get
            {
                // Only a direct parent group that carries a title counts; in every other case the
                // result is null.
                XmlNode p = node.SelectSingleNode("parent::group[@title]");
                if (p != null) return p.GetAttribute("title");
                return null;
            }
            set
            {
                var parent = node.SelectSingleNode("parent::group");
                var seq = parent.ParentNode;
                string xpath = string.Format("group[@title={0}]", XPathLiteral(value));
                // Groups are looked up among the siblings of the current group, under the same
                // parent.
                var newparent = node.ParentNode.ParentNode.SelectSingleNode(xpath);
                if (newparent == parent) return;
                if (newparent == null)
                {
                    newparent = node.OwnerDocument.CreateElement("group");
                    newparent.SetAttribute("title", value);
                    seq.AppendChild(newparent);
                    newparent.AppendChild(node);
                }
                else
                {
                    newparent.AppendChild(node);
                }

                // The old group is removed only after the move, and only when no document child
                // remains in it.
                if (parent.SelectNodes("document").Count == 0)
                {
                    seq.RemoveChild(parent);
                }
            }
        }

        /// <summary>
        /// Quotes a string for XPath, which has no escape inside literals: it's becomes "it's", and
        /// a'b"c becomes concat('a',"'",'b"c').
        /// </summary>
        private static string XPathLiteral(string value)
        {
            if (value == null) return "''";
            if (!value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        void SetAttribute(string name, string value) { ((XmlElement)node).SetAttribute(name, value); }
        public string GetAttribute(string name) { return node.GetAttribute(name); }

        public static string HumanSize(string bytestr)
        {
            double bytes = 0;
            if (double.TryParse(bytestr, out bytes))
            {
                int i = 0;
                // Uses strict greater-than: 1024 stays "1024 bytes", while 1536 divides once to
                // 1.5 and gives "1.5 KiB".
                while (bytes > 1024)
                {
                    bytes = bytes / 1024.0;
                    i++;
                }
                string u = "bytes";
                switch (i)
                {
                    case 1: u = "KiB"; break;
                    case 2: u = "MiB"; break;
                    case 3: u = "GiB"; break;
                    case 4: u = "TiB"; break;
                }
                return bytes.ToString("0.##") + " " + u;
            }
            // Input that is not a number yields an empty string.
            return "";
        }

        public string innerText
        {
            get
            {
                return node.InnerText;
            }
            set
            {
                node.InnerText = value;
            }
        }
    }
}
