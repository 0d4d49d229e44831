using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    public static class TreeNodeExtension
    {
        /// <summary>
        /// Shows a folder node with the "active" image of the tree's image list, as holding
        /// documents. Group, vfolder and document nodes keep their own images. The key is resolved
        /// when the node is drawn, so the node need not be in a tree yet.
        /// </summary>
        public static void SetActive(this TreeNode node)
        {
            XmlNode xmlNode = node.Tag as XmlNode;
            if (xmlNode != null && xmlNode.Name != "group" && xmlNode.Name != "vfolder" && xmlNode.Name != "document")
            {
                node.ImageKey = node.SelectedImageKey = "active";
            }
        }

        /// <summary>
        /// The node and all its descendants, depth first, in tree order.
        /// </summary>
        public static IEnumerable<TreeNode> AllNodes(this TreeNode node)
        {
            yield return node;
            foreach (TreeNode child in node.Nodes)
            {
                foreach (TreeNode n in child.AllNodes())
                {
                    yield return n;
                }
            }
        }
    }
}
