/*
 * Builds a WinForms tree from an eCTD XML document by walking its elements recursively.
 * constructTree starts at the root, insertNodeTree turns one element into a node, merges it into
 * its parent or drops it, and insertChildren or insertGroupAndOthers choose which child elements
 * to visit and in what order. Documents become leaves with file-type icons and change markers,
 * groups and vfolders become labelled nodes, and other elements become folders that the M1 to M5
 * toolbar buttons can hide per module. The ectdDoc field set by constructTree feeds label lookups
 * during the walk. The caller-set mode and viewMode properties choose between current and
 * cumulative display.
 */
namespace eCTDTool
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Drawing;
    using System.IO;
    using System.Xml;
    using System.Data;
    using Utilities;
    

    public class eCTDTreeView : TreeView
    {
        /// <summary>
        /// Holds fixed icons keyed by kind name and document icons keyed by file extension.
        /// </summary>
        private ImageList _ilTree = null;
        private ViewMode _viewMode = ViewMode.Unknown;
        private ToolStripButton _M1Button = null;
        private ToolStripButton _M2Button = null;
        private ToolStripButton _M3Button = null;
        private ToolStripButton _M4Button = null;
        private ToolStripButton _M5Button = null;
        /// <summary>
        /// Set by constructTree and read while building, to resolve group and vfolder labels.
        /// </summary>
        private eCTDDocument ectdDoc = null;

        public enum ViewMode { Unknown, Current, Cumulative, Single };

        /// <summary>
        /// Registers the fixed icons under the keys that the builder methods look up; document
        /// icons are added later, one per extension.
        /// </summary>
        public eCTDTreeView() : base()
        {
            // Tree node images
            _ilTree = new ImageList();
            _ilTree.ColorDepth = ColorDepth.Depth32Bit;
            this.ImageList = _ilTree;
            _ilTree.Images.Add("active", Properties.Resources.Folder16_active);
            _ilTree.Images.Add("inactive", Properties.Resources.Folder16_inactive);
            _ilTree.Images.Add("vfolder", Properties.Resources.Note16);
            _ilTree.Images.Add("group", Properties.Resources.Rename16);
            _ilTree.Images.Add("history", Properties.Resources.History16);
            _ilTree.Images.Add("unknown", Properties.Resources.Question16);
        }

        public ImageList ilTree
        {
            get { return _ilTree; }
        }

        public ViewMode viewMode
        {
            get { return _viewMode; }
            set { _viewMode = value; }
        }

        public ToolStripButton M1Button
        {
            set { _M1Button = value; }
        }

        public ToolStripButton M2Button
        {
            set { _M2Button = value; }
        }

        public ToolStripButton M3Button
        {
            set { _M3Button = value; }
        }

        public ToolStripButton M4Button
        {
            set { _M4Button = value; }
        }

        public ToolStripButton M5Button
        {
            set { _M5Button = value; }
        }

        /// <summary>
        /// When true, each titled group gets its own node; when false, groups fold into their
        /// parent and their documents are listed directly under it.
        /// </summary>
        public bool ShowGroupTitle
        {
            get;
            set;
        }

        /// <summary>
        /// Each M property reports whether its module folder is shown: true when no button was
        /// assigned, otherwise the button's Checked state.
        /// </summary>
        public bool M1
        {
            get
            {
                if (_M1Button == null)
                {
                    return true;
                }
                else
                {
                    return _M1Button.Checked;
                }
            }
        }

        private bool M2
        {
            get
            {
                if (_M2Button == null)
                {
                    return true;
                }
                else
                {
                    return _M2Button.Checked;
                }
            }
        }

        private bool M3
        {
            get
            {
                if (_M3Button == null)
                {
                    return true;
                }
                else
                {
                    return _M3Button.Checked;
                }
            }
        }

        private bool M4
        {
            get
            {
                if (_M4Button == null)
                {
                    return true;
                }
                else
                {
                    return _M4Button.Checked;
                }
            }
        }

        private bool M5
        {
            get
            {
                if (_M5Button == null)
                {
                    return true;
                }
                else
                {
                    return _M5Button.Checked;
                }
            }
        }

        /// <summary>
        /// Falls back to the "unknown" icon, so a document whose extension has no registered icon
        /// still gets a valid index.
        /// </summary>
        public int GetIconIndex(string key)
        {
            int index = _ilTree.Images.IndexOfKey(key);
            if (index == -1)
            {
                index = _ilTree.Images.IndexOfKey("unknown");
            }
            return index;
        }

        /// <summary>
        /// Icons are cached per extension, so the first file of a type supplies the icon for all
        /// later ones. If no icon can be obtained and none is cached, the result is -1.
        /// </summary>
        public int AddIconToImageList(string path)
        {
            string ext = Path.GetExtension(path);
            int index = -1;
            if (!_ilTree.Images.ContainsKey(ext))
            {
                Icon icon = frmMain.GetFileIcon(path);
                if (icon != null)
                {
                    _ilTree.Images.Add(ext, icon);
                }
            }
            index = _ilTree.Images.IndexOfKey(ext);
            return index;
        }

        /// <summary>
        /// Rebuilds from scratch; the root node is added, expanded and selected only when
        /// insertNodeTree returns one, and otherwise the tree stays empty.
        /// </summary>
        public void constructTree(eCTDDocument ectdDoc)
        {
            this.Nodes.Clear();
            this.ectdDoc = ectdDoc;
            TreeNode tn = insertNodeTree(ectdDoc.DocumentElement, null);
            if (tn != null)
            {
                this.Nodes.Add(tn);
                tn.ExpandAll();
                this.SelectedNode = tn;
            }
        }

        /// <summary>
        /// Returns the node made for the element, the parent itself when a group is folded into it,
        /// or null when the element is skipped. A node that is returned is attached to the parent
        /// and filled with its children before it comes back.
        /// </summary>
        public TreeNode insertNodeTree(XmlNode node, TreeNode parent)
        {
            TreeNode nodeTree = null;
            if (node.Name == "document")
            {
                string docid = node.GetAttribute("docid");
                string path = node.GetAttribute("filename");
                string ext = Path.GetExtension(path);
                string op = node.GetAttribute("ope");
                string sequence = node.GetAttribute("sequence");
                string title = node.DocumentTitle();

                // icons for document files
                AddIconToImageList(Path.Combine(DocumentPool.FolderPath, path));
                // GetIconIndex falls back to the unknown icon when AddIconToImageList could not
                // register one for this extension.
                int imageIndex = GetIconIndex(ext);

                string nodeText = path;
                if (!string.IsNullOrEmpty(title))
                {
                    nodeText = title;
                }

                nodeTree = new TreeNode(string.Format("{0}", nodeText), imageIndex, imageIndex);
                // The docid becomes the node's Name, so the node can be found by that key in a
                // Nodes collection.
                nodeTree.Name = docid;
                string ope = node.GetAttribute("ope");
                nodeTree.StateImageIndex = node.StateIndex();
                // A suspended document is greyed, struck through and relabelled with the title of
                // its latest active version, and any marker below is appended to that new text.
                if (op == "Suspend")
                {
                    nodeTree.ForeColor = SystemColors.InactiveCaptionText;
                    nodeTree.NodeFont = new Font(this.Font, FontStyle.Strikeout);
                    nodeTree.Text = node.LatestActiveDocument().DocumentTitle();
                }
                // Operation markers appear only when the document's sequence equals the owner
                // document's sequence; for example, a Replace made in that sequence reads
                // "Title[Replace]", while one from an earlier sequence shows no marker.
                if (node.sequence() == XmlDocumentExtension.sequence(node.OwnerDocument))
                {
                    switch (ope)
                    {
                        case "New":
                            nodeTree.Text += "[New]";
                            break;
                        case "Replace":
                            nodeTree.Text += "[Replace]";
                            break;
                        case "Suspend":
                            nodeTree.Text += "[Suspended]";
                            break;
                    }
                }

                // Property histories recorded in that same sequence add one marker for a title
                // change and another for a priority number change, and both can appear together.
                if (node.propertyHistories().Count((XmlNode n) =>
                                            {
                                                return (n.sequence() == node.OwnerDocument.sequence()) && (n.GetAttribute("propName") == "title");
                                            }) > 0)
                {
                    nodeTree.Text += "[Title update]";
                }

                if (node.propertyHistories().Count((XmlNode n) =>
                                            {
                                                return (n.sequence() == node.OwnerDocument.sequence()) && (n.GetAttribute("propName") == "priorityNumber");
                                            }) > 0)
                {
                    nodeTree.Text += "[PN update]";
                }
            }
            else if (node.Name == "group")
            {
                string title = node.GetAttribute("title");

                // Without a title, or with ShowGroupTitle off, the group gets no node of its own:
                // nodeTree becomes the parent, so the group's children are inserted straight into
                // the parent.
                if (!string.IsNullOrEmpty(title) && this.ShowGroupTitle)
                {
                    // Load description from EnumDictionary
                    title = UserCVUtil.GetDescription("group title", title, this.ectdDoc);

                    int imageIndex = this._ilTree.Images.IndexOfKey("group");
                    nodeTree = new TreeNode(title, imageIndex, imageIndex);
                }
                else
                {
                    nodeTree = parent;
                }
            }
            else if (node.Name == "vfolder")
            {
                string title = node.VFolderLabel(this.ectdDoc);
                // A vfolder with an empty label is skipped together with everything beneath it.
                if (!string.IsNullOrEmpty(title))
                {
                    int imageIndex = this._ilTree.Images.IndexOfKey("vfolder");
                    nodeTree = new TreeNode(title, imageIndex, imageIndex);
                    nodeTree.Name = node.GetAttribute("code");
                }
            }
            else if (node.GetAttribute("visible") != "false")
            {
                // Any remaining element marked visible="false" produces no node, and its children
                // are not visited.
                bool acceptFolder = true;
                // The names m1 to m5, in any letter case, map to the module buttons; any other
                // name is accepted.
                switch (node.Name.ToLower())
                {
                    case "m1":
                        acceptFolder = this.M1;
                        break;
                    case "m2":
                        acceptFolder = this.M2;
                        break;
                    case "m3":
                        acceptFolder = this.M3;
                        break;
                    case "m4":
                        acceptFolder = this.M4;
                        break;
                    case "m5":
                        acceptFolder = this.M5;
                        break;
                    default:
                        break;
                }

                if (acceptFolder)
                {
                    int imageIndex = this._ilTree.Images.IndexOfKey("inactive");
                    // Folders start with the inactive icon. Outside cumulative mode a folder is
                    // created only when AllDocuments(false) yields at least one element, so empty
                    // branches are pruned.
                    if (this.mode == frmMain.ViewMode.Cumulative || node.AllDocuments(false).Count() > 0)
                    {
                        // Load description from EnumDictionary
                        string couCode = node.CouLabel();
                        nodeTree = new TreeNode(couCode, imageIndex, imageIndex);
                    }
                }
                else
                {
                    // Returning here also skips the shared step below, so a hidden module's
                    // children are never visited.
                    return null;
                }
            }

            if (nodeTree != null)
            {
                // The Tag is set only when empty, so a parent that a group folds into keeps its
                // own XML element.
                if (nodeTree.Tag == null)
                {
                    nodeTree.Tag = node;
                }

                // The inequality check stops a folded group from adding the parent to itself;
                // SetActive is called on the parent each time a child is attached.
                if (parent != null && parent != nodeTree)
                {
                    parent.Nodes.Add(nodeTree);
                    parent.SetActive();
                }
                // Recursion continues into the element's children whether the node is new or is a
                // reused parent.
                this.insertChildren(node, nodeTree);
            }
            return nodeTree;
        }

        /// <summary>
        /// Fills tnParent in one of four ways, checked in this order: direct documents, vfolders,
        /// history entries, then groups or plain children.
        /// </summary>
        public void insertChildren(XmlNode nodeParent, TreeNode tnParent)
        {
            // 子を追加
            if (nodeParent.HasChildNodes)
            {
                // When the element holds documents, only those are inserted, and its other child
                // elements are not visited in this branch. Each document needs a numeric
                // priorityNumber, or long.Parse throws and stops the build.
                if (nodeParent.Documents().Count() > 0)
                {
                    // Moduleの下のDocumentを追加
                    List<XmlNode> sortedDoc = nodeParent.Documents().OrderBy(nd => nd.DocumentTitle()).OrderBy(nd => long.Parse(nd.GetAttribute("priorityNumber"))).ToList<XmlNode>();
                    // The second OrderBy is stable, so documents sort by priority and ties keep
                    // title order; for priorities 2, 1, 1 with titles C, B, A the result is A, B,
                    // C.
                    foreach (XmlNode node in nodeParent.Documents()
                                                        .OrderBy(nd => nd.DocumentTitle())
                                                        .OrderBy(nd => long.Parse(nd.GetAttribute("priorityNumber"))))
                    {
                        this.insertNodeTree(node, tnParent);
                    }
                    tnParent.SetActive();
                }
                else if (nodeParent.vfolders().Count() > 0)
                {
                    // Moduleの下に、groupタグやvfolderタグがある場合
                    this.insertGroupAndOthers(nodeParent, tnParent);
                    tnParent.SetActive();
                }
                else
                {
                    // History entries become leaves only when viewMode is Cumulative; each leaf
                    // shows its sequence and keeps the history element as its Tag. The early
                    // return skips the ExpandAll at the end.
                    if (nodeParent.DistinctHistories().Count() > 0)
                    {
                        // 累積ビューのlifecycle配下
                        if (viewMode == ViewMode.Cumulative)
                        {
                            foreach (XmlNode history in nodeParent.DistinctHistories())
                            {
                                TreeNode tnHistory = new TreeNode(history.GetAttribute("sequence"));
                                tnHistory.ImageIndex = tnHistory.SelectedImageIndex = _ilTree.Images.IndexOfKey("history");
                                tnHistory.Tag = history;
                                tnParent.Nodes.Add(tnHistory);
                            }
                            tnParent.Expand();
                        }
                        return;
                    }
                    else
                    {
                        // 下の階層にgroupタグやvfolderタグがある場合
                        if (nodeParent.ChildNodes.AsEnumerable().Count((XmlNode nd) => (nd.Name == "group" || nd.Name == "vfolder")) > 0)
                        {
                            // A group or vfolder among the direct children hands the whole level
                            // to insertGroupAndOthers.
                            this.insertGroupAndOthers(nodeParent, tnParent);
                        }
                        else
                        {
                            // Otherwise every child element is inserted in title order, each
                            // deciding for itself whether it yields a node.
                            foreach (XmlNode node in nodeParent.ChildNodes.AsEnumerable().OrderBy(nd => nd.DocumentTitle()))
                            {
                                this.insertNodeTree(node, tnParent);
                            }
                        }
                    }
                }
            }
            tnParent.ExpandAll();
        }

        /// <summary>
        /// This is separate from viewMode: mode controls folder pruning here and in
        /// insertGroupAndOthers, while viewMode controls history leaves in insertChildren, so a
        /// cumulative display needs both set.
        /// </summary>
        public frmMain.ViewMode mode { get; set; }

        /// <summary>
        /// Returns the node from the last coded-child, group or document insertion, or null when
        /// none ran; the results of vfolder insertions are not kept.
        /// </summary>
        public TreeNode insertGroupAndOthers(XmlNode nodeParent, TreeNode tnParent)
        {
            TreeNode result = null;
            if (this.ShowGroupTitle)
            {
                // Moduleの下にgroupタグやvfolderタグがあるので、子にそれを持つためにまず１度追加しておく
                // グループなしにて、
                if (this.mode == frmMain.ViewMode.Cumulative)
                {
                    // In cumulative mode every non-group child with a code is inserted; otherwise
                    // only those with documents, matching the pruning in insertNodeTree.
                    foreach (XmlNode node in nodeParent.ChildNodes.AsEnumerable()
                               .Where(nd => nd.Name != "group" && !string.IsNullOrEmpty(nd.GetAttribute("code"))))
                    {
                        result = this.insertNodeTree(node, tnParent);
                    }
                }
                else
                {
                    foreach (XmlNode node in nodeParent.ChildNodes.AsEnumerable()
                               .Where(nd => nd.Name != "group" && !string.IsNullOrEmpty(nd.GetAttribute("code")) && nd.AllDocuments(false).Count() > 0))
                    {
                        result = this.insertNodeTree(node, tnParent);
                    }
                }

                // VFolder（note.xml等から参照）を出力
                foreach (XmlNode node in nodeParent.vfolders())
                {
                    this.insertNodeTree(node, tnParent);
                }

                // グループ情報を出力
                foreach (XmlNode node in nodeParent.Groups().OrderBy(nd => nd.GetAttribute("title")))
                {
                    // Each group goes through insertNodeTree, which gives a titled group its own
                    // node, since ShowGroupTitle is true here, and then fills that node with the
                    // group's children.
                    result = this.insertNodeTree(node, tnParent);
                }

                // グループなしのタイトル情報を出力
                foreach (XmlNode node in nodeParent.GroupDocuments(string.Empty).OrderBy(nd => nd.GetAttribute("title")).OrderBy(nd => long.Parse(nd.GetAttribute("priorityNumber"))))
                {
                    // Documents in no group come last, sorted by priority number and then by
                    // title; they need the same numeric priorityNumber as in insertChildren.
                    result = this.insertNodeTree(node, tnParent);
                }
            }
            else
            {
                // グループなしにて、
                foreach (XmlNode node in nodeParent.ChildNodes.AsEnumerable()
                    .Where(nd => nd.Name != "group" && !string.IsNullOrEmpty(nd.GetAttribute("code"))))
                {
                    result = this.insertNodeTree(node, tnParent);
                }

                // VFolder（note.xml等から参照）を出力
                foreach (XmlNode node in nodeParent.vfolders())
                {
                    this.insertNodeTree(node, tnParent);
                }

                // グループ情報を出力
                foreach (XmlNode groupNode in nodeParent.AllGroups())
                {
                    // グループごとのタイトル情報を出力
                    foreach (XmlNode docNode in nodeParent.GroupDocuments(groupNode.GetAttribute("title")).OrderBy(nd => nd.GetAttribute("title")).OrderBy(nd => long.Parse(nd.GetAttribute("priorityNumber"))))
                    {
                        // Groups get no node here: each group's documents are looked up by its
                        // title and added directly under tnParent, giving one flat list ordered
                        // group by group.
                        result = this.insertNodeTree(docNode, tnParent);
                    }
                }
            }
            tnParent.ExpandAll();

            return result;
        }

        /// <summary>
        /// Lazily concatenates the AllNodes sequence of each root node, in root order.
        /// </summary>
        public IEnumerable<TreeNode> AllNodes
        {
            get
            {
                foreach (TreeNode tn in this.Nodes)
                {
                    foreach (TreeNode c in tn.AllNodes())
                    {
                        yield return c;
                    }
                }
                yield break;
            }
        }
    }
}
