using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    public partial class frmMain : Form
    {
        public enum ViewMode
        {
            Edit,
            View,
            Cumulative
        }

        /// <summary>
        /// Open main windows, and those of them in Edit mode.
        /// </summary>
        public static int Count { get; private set; }
        public static int EditModeCount { get; private set; }

        eCTDDocument ectdDoc;
        ViewMode viewMode;
        // Unsaved changes of the document.
        bool modified;
        // The rows of the virtual document list: the documents under the selected node.
        List<XmlNode> documents = new List<XmlNode>();
        // Pool files at the last save, and those an undo released since; a discard deletes the
        // files added since, a save the released ones.
        string[] savedPoolFiles = new string[0];
        List<string> releasedPoolFiles = new List<string>();

        public frmMain(eCTDDocument ectdDoc, ViewMode viewMode)
        {
            InitializeComponent();
            this.ectdDoc = ectdDoc;
            this.viewMode = viewMode;
        }

        /// <summary>
        /// The window is uncounted once its FormClosed handlers have run, so they still count it
        /// (frmStart shows itself again when the last View window closes).
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            Count--;
            if (viewMode == ViewMode.Edit) EditModeCount--;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The file's small icon from the shell, or null when it has none.
        /// </summary>
        public static Icon GetFileIcon(string path)
        {
            SHFILEINFO info = new SHFILEINFO();
            // 0x80 (FILE_ATTRIBUTE_NORMAL) with SHGFI_USEFILEATTRIBUTES: the icon of the file type.
            Win32.SHGetFileInfo(path, 0x80, ref info, (uint)Marshal.SizeOf(info), Win32.SHGFI_ICON | Win32.SHGFI_SMALLICON | Win32.SHGFI_USEFILEATTRIBUTES);
            if (info.hIcon == IntPtr.Zero)
            {
                return null;
            }
            // The handle is the caller's to destroy, so the icon keeps a copy.
            Icon icon = (Icon)Icon.FromHandle(info.hIcon).Clone();
            Win32.DestroyIcon(info.hIcon);
            return icon;
        }

        private eCTDTreeView CurrentTree
        {
            get
            {
                if (tabViews.SelectedTab == tabCumulativeView) return treeViewCumulative;
                if (tabViews.SelectedTab == tabSingleView) return treeViewSingle;
                return treeView;
            }
        }

        /// <summary>
        /// The XML node of a tree node; a history node stands for its document.
        /// </summary>
        private static XmlNode NodeOf(TreeNode tn)
        {
            if (tn == null) return null;
            XmlNode node = tn.Tag as XmlNode;
            if (node != null && node.ParentNode != null && node.ParentNode.Name == "histories")
            {
                node = node.ParentNode.ParentNode;
            }
            return node;
        }

        /// <summary>
        /// Edits go to nodes of the open document (not of the sequence view's copy) in Edit mode.
        /// </summary>
        private bool CanEdit(XmlNode node)
        {
            return viewMode == ViewMode.Edit && node != null && node.OwnerDocument == ectdDoc;
        }

        /// <summary>
        /// Whether files may be added to the node: a CoU, group or vfolder, unless it is marked
        /// droppable="false", holds vfolders (its documents go in them) or lies in a template
        /// vfolder (one that vfolders() leaves out).
        /// </summary>
        private bool CanDrop(XmlNode node)
        {
            if (!CanEdit(node) || (node.Name != "group" && node.Name != "vfolder" && string.IsNullOrEmpty(node.GetAttribute("code"))))
            {
                return false;
            }
            if (node.GetAttribute("droppable") == "false" || node.SelectSingleNode("vfolder") != null)
            {
                return false;
            }
            return node.SelectNodes("ancestor-or-self::vfolder").AsEnumerable().All(v => v.ParentNode.vfolders().Contains(v));
        }

        /// <summary>
        /// Whether the document may be replaced or suspended: one of an earlier sequence
        /// (CanReplace) that is neither replaced nor suspended already.
        /// </summary>
        private bool CanChange(XmlNode node)
        {
            return CanEdit(node) && node.CanReplace() && string.IsNullOrEmpty(node.GetAttribute("refid")) && node.StateIndex() != 2;
        }

        /// <summary>
        /// The node holding this sequence's New, Replace or Suspend of the document: the document
        /// itself when it is of this sequence, else the Suspend entry or the replacement beside it;
        /// null when there is nothing to take back.
        /// </summary>
        private XmlNode UndoEntry(XmlNode node)
        {
            if (!CanEdit(node) || node.Name != "document") return null;
            string seq = ectdDoc.sequence.innerText;
            if (node.sequence() == seq) return node;
            return node.ParentNode.ParentNode.SelectSingleNode(string.Format("group/document[@sequence='{0}' and ((@ope='Suspend' and @refid='{1}') or @docid='{2}')]",
                seq, node.GetAttribute("docid"), node.GetAttribute("refid")));
        }

        /// <summary>
        /// The documents of the node's CoU that Replace Multiple may replace.
        /// </summary>
        private List<XmlNode> ReplaceTargets(XmlNode node)
        {
            return (node.Name == "group" ? node.ParentNode : node).CoUDocuments().Where(CanChange).ToList();
        }

        /// <summary>
        /// The title of the group a dragged document goes to when dropped on target: another group
        /// of its CoU (or a document in one), or the CoU itself for no group; null where it cannot
        /// go. Only documents whose keywords may change (CanEditKeyword) move.
        /// </summary>
        private string GroupTitleFor(XmlNode node, XmlNode target)
        {
            if (!CanEdit(node) || node.Name != "document" || !node.CanEditKeyword(ectdDoc) || target == null) return null;
            XmlNode cou = node.ParentNode.ParentNode;
            if (target == cou) return node.ParentNode.GetAttribute("title") == string.Empty ? null : string.Empty;
            if (target.Name == "document") target = target.ParentNode;
            if (target.Name == "group" && target.ParentNode == cou && target != node.ParentNode) return target.GetAttribute("title");
            return null;
        }

        /// <summary>
        /// Moves a document to the group of the title in its CoU, with its group title keyword.
        /// </summary>
        private static void MoveToGroup(XmlNode node, string title)
        {
            new XmlBindModel(node).groupTitle = title;
            node.ChangeKeyword("group title", title);
        }

        private void Changed(XmlNode select)
        {
            modified = true;
            RefreshTrees(select);
        }

        /// <summary>
        /// Rebuilds the current and cumulative trees and selects the tree node of select (by
        /// default the selected one), or of its nearest shown ancestor.
        /// </summary>
        private void RefreshTrees(XmlNode select)
        {
            if (select == null) select = NodeOf(treeView.SelectedNode);
            treeView.constructTree(ectdDoc);
            treeViewCumulative.constructTree(ectdDoc);
            for (XmlNode node = select; node != null; node = node.ParentNode)
            {
                TreeNode tn = treeView.AllNodes.FirstOrDefault(t => t.Tag == node);
                if (tn != null)
                {
                    treeView.SelectedNode = tn;
                    break;
                }
            }
            ShowNode(CurrentTree.SelectedNode);
        }

        /// <summary>
        /// Fills the info panel and the sequence list from the document.
        /// </summary>
        private void ShowSubmissionInfo()
        {
            txteCTDReceiptNumber.Text = ectdDoc.ectdReceiptNumber.innerText;
            txtApplicationExtension.Text = ectdDoc.ApplicationExtension.innerText;
            txtSubmissionExtension.Text = ectdDoc.SubmissionExtension.innerText;
            txtSubmissionUnitExtension.Text = ectdDoc.SubmissionUnitExtension.innerText;
            cmbSequence.Items.Clear();
            cmbSequence.Items.AddRange(ectdDoc.Sequences().ToArray());
            cmbSequence.SelectedItem = ectdDoc.sequence.innerText;
        }

        /// <summary>
        /// The sequence view: a copy of the document as of the sequence chosen in cmbSequence.
        /// Later sequences, documents and history entries are left out, and each document that is
        /// not replaced or suspended by one still in the view takes the state GetSequencedDocument
        /// folds from its histories (operation, properties) as its attributes.
        /// </summary>
        private void BuildSequenceView()
        {
            string seq = cmbSequence.SelectedItem as string;
            if (seq == null) return;
            long n = long.Parse(seq);

            eCTDDocument seqDoc = new eCTDDocument();
            seqDoc.LoadXml(ectdDoc.OuterXml);
            foreach (XmlNode sequence in seqDoc.SelectNodes("/eCTD/sequences/sequence").AsEnumerable().Where(s => long.Parse(s.GetAttribute("value")) > n).ToList())
            {
                sequence.ParentNode.RemoveChild(sequence);
            }
            List<XmlNode> nodes = seqDoc.DocumentElement.AllDocuments(false).ToList();
            foreach (XmlNode node in nodes.Where(d => long.Parse(d.sequence()) > n))
            {
                node.ParentNode.RemoveChild(node);
            }
            foreach (XmlElement node in nodes.Where(d => long.Parse(d.sequence()) <= n))
            {
                foreach (XmlNode history in node.AllHistories().Where(h => long.Parse(h.sequence()) > n).ToList())
                {
                    node.RemoveHistory(history);
                }
                if (node.GetParentCoU().SelectSingleNode(string.Format("group/document[@docid='{0}']", node.GetAttribute("refid"))) != null)
                {
                    continue;
                }
                XmlNode state = node.GetSequencedDocument(seq);
                node.RemoveAllAttributes();
                foreach (XmlAttribute attr in state.Attributes)
                {
                    node.SetAttribute(attr.Name, attr.Value);
                }
            }
            treeViewSingle.constructTree(seqDoc);
        }

        /// <summary>
        /// Shows the node in the focus label, Properties, Lifecycles and the document list (the
        /// documents under its tree node).
        /// </summary>
        private void ShowNode(TreeNode tn)
        {
            XmlNode node = NodeOf(tn);
            if (node != null && node != tn.Tag)
            {
                tn = tn.Parent;
            }
            lblFocusNode.Text = node == null ? string.Empty : node.GetLabel(ectdDoc);
            ShowProperties(node);
            ShowLifecycles(node);

            documentListView.SelectedIndices.Clear();
            documents = tn == null ? new List<XmlNode>() : tn.AllNodes().Select(t => t.Tag as XmlNode).Where(x => x != null && x.Name == "document").ToList();
            documentListView.VirtualListSize = documents.Count;
            documentListView.Invalidate();

            btnStudyKeyword.Enabled = CanEdit(node) && node.SelectSingleNode("ancestor-or-self::m4|ancestor-or-self::m5") != null;
        }

        private static void SetProperty(ListViewItem item, string value)
        {
            if (item.SubItems.Count < 2)
            {
                item.SubItems.Add(string.Empty);
            }
            item.SubItems[1].Text = value == null ? string.Empty : value;
            item.ToolTipText = value;
        }

        /// <summary>
        /// Sets the value of the Properties rows whose Tag (or, without one, whose name) is key.
        /// </summary>
        private void SetProperty(string key, string value)
        {
            foreach (ListViewItem item in listProperties.Items)
            {
                if (item.Tag as string == key || item.Text == key)
                {
                    SetProperty(item, value);
                }
            }
        }

        private void ShowProperties(XmlNode node)
        {
            foreach (ListViewItem item in listProperties.Items)
            {
                SetProperty(item, string.Empty);
            }
            if (node == null) return;
            string userCV = ectdDoc.UserCV.innerText;

            if (node.Name != "document")
            {
                // A folder shows its output path and the keywords its attributes carry.
                if (!string.IsNullOrEmpty(node.GetAttribute("code")))
                {
                    SetProperty("outputPath", node.CoUOutputPath(userCV));
                }
                foreach (XmlAttribute attr in node.Attributes)
                {
                    string name = staticData.GetFullKeywordName(attr.Name);
                    // A group's title is a group title entry, looked up as the tree does.
                    SetProperty(name, UserCVUtil.GetDescription(node.Name == "group" ? "group title" : name, attr.Value, ectdDoc));
                }
                return;
            }

            SetProperty("CoU Root ID", node.GetAttribute("couID"));
            SetProperty("priorityNumber", node.GetAttribute("priorityNumber"));
            SetProperty("docid", node.GetAttribute("docid"));
            SetProperty("outputPath", node.OutputPath(userCV));
            string title = node.DocumentTitle();
            SetProperty("title", title);
            // The pool file's facts need the document's DocumentUse row.
            if (title != null)
            {
                SetProperty("sourceFilePath", node.SourceFilePath());
                SetProperty("File Size", XmlBindModel.HumanSize(node.FileSize()));
                SetProperty("outputFilename", node.OutputFileName());
                SetProperty("SHA256 Hash", node.Hash());
            }
            foreach (ListViewItem item in listProperties.Items)
            {
                int code;
                if (int.TryParse(item.Tag as string, out code))
                {
                    SetProperty(item, node.GetKeywordDisplayName(code));
                }
            }

            // A reused document shows where its file was first used.
            if (!string.IsNullOrEmpty(node.GetAttribute("status")))
            {
                string filename = node.GetAttribute("filename");
                DocumentPoolView original = staticData.db.DocumentPoolViews.FirstOrDefault(r => r.FileName == filename && r.IsOriginal);
                if (original != null)
                {
                    SetProperty("Application Extension ID", original.ApplicationExtension);
                    SetProperty("Submission Extension ID", original.SubmissionExtension);
                    SetProperty("SubmissionUnit Extension ID", original.SubmissionUnitExtension);
                    SetProperty("CoU Code", original.CoUCode);
                }
            }
        }

        /// <summary>
        /// One row per history entry of the document (of its Suspend entry when it has one, whose
        /// copy of the histories goes on to the suspension): a file history tells the documents it
        /// replaced and the title it gave, a property history its from and to values.
        /// </summary>
        private void ShowLifecycles(XmlNode node)
        {
            listLifecycles.Items.Clear();
            if (node == null || node.Name != "document") return;
            XmlNode suspend = node.ParentNode.SelectSingleNode(string.Format("document[@ope='Suspend' and @refid='{0}']", node.GetAttribute("docid")));
            foreach (XmlNode history in (suspend == null ? node : suspend).AllHistories())
            {
                bool file = history.Name == "history";
                string before = file ? string.Join(", ", history.SelectNodes("document").AsEnumerable().Select(d => d.DocumentTitle())) : history.GetAttribute("from");
                string after = file ? history.GetAttribute("title") : history.GetAttribute("to");
                listLifecycles.Items.Add(new ListViewItem(new[] { history.sequence(), history.GetAttribute("ope"), before, after }));
            }
        }

        /// <summary>
        /// Opens the document's pool file with the viewer the system has for its type.
        /// </summary>
        private void OpenDocument(XmlNode node)
        {
            if (node == null || node.Name != "document") return;
            string path = Path.Combine(DocumentPool.FolderPath, node.filename());
            try
            {
                Process.Start(path);
            }
            catch (Exception ex)
            {
                Utilities.MessageBox.Show(this, string.Format("{0}\n\n{1}", ex.Message, path), "Open", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Asks how a document is reused: as the same document or as its file under a new
        /// document; Unknown when cancelled.
        /// </summary>
        private ReuseMode AskReuseMode()
        {
            string[] modes = { ReuseMode.DocumentReuse.ToString(), ReuseMode.FileReuse.ToString() };
            frmInput input = new frmInput("Reuse", "Reuse mode :", modes[0], modes);
            return input.ShowDialog(this) == DialogResult.OK ? (ReuseMode)(input.SelectedIndex + 1) : ReuseMode.Unknown;
        }

        /// <summary>
        /// Adds the files to a CoU or group (AddDocument with the group's title), or replaces a
        /// document with one file.
        /// </summary>
        private void DropFiles(XmlNode target, string[] files)
        {
            files = files.Where(File.Exists).ToArray();
            if (files.Length == 0) return;
            Cursor.Current = Cursors.WaitCursor;
            XmlNode added = null;
            if (target.Name == "document")
            {
                added = target.ReplaceDocument(files[0]);
            }
            else
            {
                foreach (string file in files)
                {
                    added = target.AddDocument(file, target.Name == "group" ? target.GetAttribute("title") : string.Empty);
                }
            }
            Changed(added);
        }

        /// <summary>
        /// Reuses documents of the document list on a CoU or group, or replaces a document with one.
        /// </summary>
        private void ReuseNodes(XmlNode target, XmlNode[] sources)
        {
            ReuseMode mode = AskReuseMode();
            if (mode == ReuseMode.Unknown) return;
            XmlNode added = null;
            if (target.Name == "document")
            {
                added = target.ReplaceDocument(sources[0], mode);
            }
            else
            {
                foreach (XmlNode source in sources)
                {
                    added = target.ReuseDocumentNode(source, mode);
                }
            }
            Changed(added);
        }

        /// <summary>
        /// Takes back the DocumentUse row of a document node, and its Document and DocumentTitle
        /// rows when no other use remains; the pool file of a released Document goes at the next
        /// save.
        /// </summary>
        private void ReleaseDocument(XmlNode node)
        {
            string filename = node.filename();
            string docid = node.GetAttribute("docid");
            string couID = node.GetAttribute("couID");
            DocumentUse use = staticData.db.DocumentUses.FirstOrDefault(r => r.FileName == filename && r.DocumentID == docid && r.CoUID == couID);
            if (use != null)
            {
                Document doc = use.Document;
                staticData.db.DocumentUses.Remove(use);
                if (doc.DocumentUses.Count == 0)
                {
                    staticData.db.Documents.Remove(doc);
                    releasedPoolFiles.Add(doc.FileName);
                }
                staticData.db.SaveChanges();
            }
            if (!staticData.db.DocumentUses.Any(r => r.DocumentID == docid))
            {
                DocumentTitle title = staticData.db.DocumentTitles.FirstOrDefault(r => r.DocumentID == docid);
                if (title != null)
                {
                    staticData.db.DocumentTitles.Remove(title);
                    staticData.db.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Saves the submission and commits the database changes made since the last save; pool
        /// files released by an undo are deleted now.
        /// </summary>
        private bool Save()
        {
            Cursor.Current = Cursors.WaitCursor;
            if (!DataPool.SaveSubmission(this, ectdDoc)) return false;
            staticData.Commit();
            releasedPoolFiles.ForEach(f => DocumentPool.DeleteFile(f));
            releasedPoolFiles.Clear();
            savedPoolFiles = Directory.GetFiles(DocumentPool.FolderPath);
            modified = false;
            return true;
        }

        private void mnuSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void mnuExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void mnuEdit_DropDownOpening(object sender, EventArgs e)
        {
            bool edit = viewMode == ViewMode.Edit;
            mnuEditECTDExtension.Enabled = mnuEditReview.Enabled = mnuEditRepeatedStructureKeywords.Enabled = mnuAddSubmissionUnit.Enabled = edit;
            mnuStudyKeywords.Enabled = btnStudyKeyword.Enabled;
        }

        private void mnuView_DropDownOpening(object sender, EventArgs e)
        {
            mnuGroupTitle.Checked = tbtnGroupTitle.Checked;
            mnuInfoPanel.Checked = tbtnInfoPanel.Checked;
        }

        private void mnuExpandAll_Click(object sender, EventArgs e)
        {
            CurrentTree.ExpandAll();
        }

        private void mnuCollapseAll_Click(object sender, EventArgs e)
        {
            CurrentTree.CollapseAll();
        }

        private void mnuGroupTitle_Click(object sender, EventArgs e)
        {
            tbtnGroupTitle.Checked = !tbtnGroupTitle.Checked;
        }

        private void mnuInfoPanel_Click(object sender, EventArgs e)
        {
            tbtnInfoPanel.Checked = !tbtnInfoPanel.Checked;
        }

        private void aboutECTDTool_Click(object sender, EventArgs e)
        {
            Utilities.MessageBox.Show(this, string.Format("{0}\n\nVersion {1}", Application.ProductName, Application.ProductVersion), "About", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
        }

        private void tbtnSave_Click(object sender, EventArgs e)
        {
            Save();
        }

        private void tabViews_SelectedIndexChanged(object sender, EventArgs e)
        {
            ShowNode(CurrentTree.SelectedNode);
        }

        private void treeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // A document whose keywords may change can be moved to another group of its CoU.
            XmlNode node = NodeOf((TreeNode)e.Item);
            if (CanEdit(node) && node.Name == "document" && node.CanEditKeyword(ectdDoc))
            {
                treeView.DoDragDrop(e.Item, DragDropEffects.Move);
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (sender == CurrentTree)
            {
                ShowNode(e.Node);
            }
        }

        /// <summary>
        /// Files go onto a CoU or group, or one replaces a document of an earlier sequence; a
        /// document of the tree moves to another group of its CoU; rows of the document list are
        /// reused like files.
        /// </summary>
        private DragDropEffects DropEffect(IDataObject data, XmlNode target)
        {
            if (data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] files = data.GetData(DataFormats.FileDrop) as string[];
                return CanDrop(target) || ((files == null || files.Length == 1) && CanChange(target)) ? DragDropEffects.Copy : DragDropEffects.None;
            }
            if (data.GetDataPresent(typeof(TreeNode)))
            {
                return GroupTitleFor(NodeOf((TreeNode)data.GetData(typeof(TreeNode))), target) != null ? DragDropEffects.Move : DragDropEffects.None;
            }
            if (data.GetDataPresent(typeof(XmlNode[])))
            {
                return CanDrop(target) || (((XmlNode[])data.GetData(typeof(XmlNode[]))).Length == 1 && CanChange(target)) ? DragDropEffects.Copy : DragDropEffects.None;
            }
            return DragDropEffects.None;
        }

        private XmlNode DropTarget(DragEventArgs e)
        {
            return NodeOf(treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y))));
        }

        private void treeView_DragDrop(object sender, DragEventArgs e)
        {
            XmlNode target = DropTarget(e);
            if (DropEffect(e.Data, target) == DragDropEffects.None) return;
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                DropFiles(target, (string[])e.Data.GetData(DataFormats.FileDrop));
            }
            else if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                XmlNode node = NodeOf((TreeNode)e.Data.GetData(typeof(TreeNode)));
                MoveToGroup(node, GroupTitleFor(node, target));
                Changed(node);
            }
            else
            {
                ReuseNodes(target, (XmlNode[])e.Data.GetData(typeof(XmlNode[])));
            }
        }

        private void treeView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DropEffect(e.Data, DropTarget(e));
        }

        private void treeView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DropEffect(e.Data, DropTarget(e));
        }

        private void treeView_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click selects the node under the mouse, which the context menu acts on.
            if (e.Button == MouseButtons.Right)
            {
                TreeNode tn = treeView.GetNodeAt(e.X, e.Y);
                if (tn != null)
                {
                    treeView.SelectedNode = tn;
                }
            }
        }

        private void contextMenuStripTree_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Edits are made in the current view only.
            XmlNode node = CurrentTree == treeView ? NodeOf(treeView.SelectedNode) : null;
            mnuUndoDocument.Enabled = UndoEntry(node) != null;
            mnuSuspendDocument.Enabled = CanChange(node);
            mnuReplaceMultiple.Enabled = CanDrop(node) && ReplaceTargets(node).Count > 0;
            mnuReuse.Enabled = CanDrop(node) || CanChange(node);
            XmlNode selected = NodeOf(CurrentTree.SelectedNode);
            mnuOpenDocument.Enabled = selected != null && selected.Name == "document";
        }

        /// <summary>
        /// Takes back this sequence's New, Replace or Suspend of the selected document: the node
        /// with its histories, its database rows (and pool file) for a New or Replace, the
        /// replaced documents' attributes as the replacement's history kept them, and a group
        /// left empty.
        /// </summary>
        private void mnuUndoDocument_Click(object sender, EventArgs e)
        {
            XmlNode entry = UndoEntry(NodeOf(treeView.SelectedNode));
            if (entry == null) return;
            XmlNode group = entry.ParentNode;
            XmlNode cou = group.ParentNode;
            if (entry.GetAttribute("ope") != "Suspend")
            {
                ReleaseDocument(entry);
                foreach (XmlElement old in entry.fileHistories().Last().SelectNodes("document"))
                {
                    XmlElement target = (XmlElement)cou.SelectSingleNode(string.Format("group/document[@couID='{0}']", old.GetAttribute("couID")));
                    if (target != null)
                    {
                        target.RemoveAllAttributes();
                        foreach (XmlAttribute attr in old.Attributes)
                        {
                            target.SetAttribute(attr.Name, attr.Value);
                        }
                    }
                }
            }
            group.RemoveChild(entry);
            if (group.SelectNodes("document").Count == 0)
            {
                cou.RemoveChild(group);
            }
            Changed(cou);
        }

        private void mnuSuspendDocument_Click(object sender, EventArgs e)
        {
            XmlNode node = NodeOf(treeView.SelectedNode);
            if (!CanChange(node)) return;
            node.SuspendDocument();
            Changed(node);
        }

        /// <summary>
        /// Replaces documents of the selected CoU, checked by the user, with one file
        /// (ReplaceMultiDocument). Like a single replace, each replaced document then points at
        /// its replacement.
        /// </summary>
        private void mnuReplaceMultiple_Click(object sender, EventArgs e)
        {
            XmlNode node = NodeOf(treeView.SelectedNode);
            if (!CanDrop(node)) return;
            List<XmlNode> targets = ReplaceTargets(node);
            frmInput input = new frmInput("Replace Multiple", "Documents to replace with one file :", null, targets.Select(d => d.DocumentTitle() == null ? d.filename() : d.DocumentTitle()).ToArray(), true);
            if (input.ShowDialog(this) != DialogResult.OK || input.CheckedIndices.Count == 0) return;
            OpenFileDialog dialog = new OpenFileDialog();
            if (dialog.ShowDialog(this) != DialogResult.OK) return;

            List<XmlNode> chosen = input.CheckedIndices.Select(i => targets[i]).ToList();
            XmlNode added = (node.Name == "group" ? node.ParentNode : node).ReplaceMultiDocument(chosen, dialog.FileName);
            foreach (XmlNode target in chosen)
            {
                target.SetAttribute("ope", "Replace");
                target.SetAttribute("refid", added.GetAttribute("docid"));
            }
            Changed(added);
        }

        /// <summary>
        /// Places a document picked from the document pool under the selected CoU or group
        /// (AddReuseDocument; a file reuse gets a new docid), or replaces the selected document
        /// with it.
        /// </summary>
        private void mnuReuse_Click(object sender, EventArgs e)
        {
            XmlNode node = NodeOf(treeView.SelectedNode);
            if (!CanDrop(node) && !CanChange(node)) return;
            frmDocumentPool pool = new frmDocumentPool(frmDocumentPool.Mode.Pick);
            if (pool.ShowDialog(this) != DialogResult.OK || pool.Selected == null) return;
            ReuseMode mode = AskReuseMode();
            if (mode == ReuseMode.Unknown) return;

            string fileName = pool.Selected.FileName;
            Document source = staticData.db.Documents.First(r => r.FileName == fileName);
            XmlNode added;
            if (node.Name == "document")
            {
                added = node.ReplaceDocument(source, mode);
            }
            else
            {
                added = node.AddReuseDocument(source, node.Name == "group" ? node.GetAttribute("title") : string.Empty, mode, null, mode == ReuseMode.FileReuse ? DataPool.NewGuid() : null);
            }
            Changed(added);
        }

        private void openToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            OpenDocument(NodeOf(CurrentTree.SelectedNode));
        }

        private void tabSingleView_Enter(object sender, EventArgs e)
        {
            BuildSequenceView();
        }

        private void cmbSequence_SelectedValueChanged(object sender, EventArgs e)
        {
            // Each sequence entry holds its own unit's extension.
            XmlNode unit = ectdDoc.SelectSingleNode(string.Format("/eCTD/sequences/sequence[@value='{0}']/submissionUnitExtension", cmbSequence.SelectedItem));
            txtSubmissionUnitExtension.Text = unit == null ? string.Empty : unit.InnerText;
            BuildSequenceView();
        }

        private void tbtnM1_CheckedChanged(object sender, EventArgs e)
        {
            RefreshTrees(null);
        }

        private void tbtnM1_Click(object sender, EventArgs e)
        {
            ToolStripButton button = (ToolStripButton)sender;
            button.Checked = !button.Checked;
        }

        private void tbnExpandAll_Click(object sender, EventArgs e)
        {
            CurrentTree.ExpandAll();
        }

        private void tbnCollapseAll_Click(object sender, EventArgs e)
        {
            CurrentTree.CollapseAll();
        }

        private void tbtnGroupTitle_CheckedChanged(object sender, EventArgs e)
        {
            treeView.ShowGroupTitle = treeViewCumulative.ShowGroupTitle = treeViewSingle.ShowGroupTitle = tbtnGroupTitle.Checked;
            RefreshTrees(null);
            BuildSequenceView();
        }

        private void tbtnInfoPanel_CheckedChanged(object sender, EventArgs e)
        {
            panelSubmissionInfo.Visible = tbtnInfoPanel.Checked;
        }

        private void listLifecycles_Resize(object sender, EventArgs e)
        {
            // Before and After share the width the other columns leave.
            int width = (listLifecycles.ClientSize.Width - columnHeader3.Width - columnHeader4.Width) / 2;
            columnHeader5.Width = columnHeader6.Width = Math.Max(width, 50);
        }

        /// <summary>
        /// Edits the double-clicked property of a document of the current view: its title or
        /// priority number (ChangeProperty; digits only, at most ten), or, where CanEditKeyword
        /// allows, a keyword with a pen icon, from its code set (the ICH one for 112-116, the user
        /// one otherwise); a group title moves the document to that group.
        /// </summary>
        private void listProperties_DoubleClick(object sender, EventArgs e)
        {
            XmlNode node = CurrentTree == treeView ? NodeOf(treeView.SelectedNode) : null;
            if (listProperties.SelectedItems.Count != 1 || !CanEdit(node) || node.Name != "document" || node.GetAttribute("ope") == "Suspend" || !string.IsNullOrEmpty(node.GetAttribute("refid"))) return;
            ListViewItem item = listProperties.SelectedItems[0];
            string tag = item.Tag as string;
            int code;
            if (tag == "title" || tag == "priorityNumber")
            {
                string previous = tag == "title" ? node.DocumentTitle() : node.GetAttribute(tag);
                frmInput input = new frmInput(item.Text, item.Text + " :", previous);
                if (input.ShowDialog(this) != DialogResult.OK || input.Value == previous) return;
                if (tag == "priorityNumber" && (input.Value.Length == 0 || input.Value.Length > 10 || !input.Value.IsValidN()))
                {
                    Utilities.MessageBox.Show(this, "Priority Number must be 1 to 10 digits.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
                    return;
                }
                node.ChangeProperty(tag, input.Value, previous);
            }
            else if (item.ImageIndex == 0 && int.TryParse(tag, out code) && node.CanEditKeyword(ectdDoc))
            {
                List<KeywordDefinition> defs = code >= 112 && code <= 116
                    ? staticData.cv.ICHCVs.Where(r => r.CodesetName == ectdDoc.ICHCV.innerText && r.KWDefCode == code).ToList().Select(r => new KeywordDefinition(r)).ToList()
                    : staticData.cv.UserDefinedCVs.Where(r => r.CodesetName == ectdDoc.UserCV.innerText && r.KWDefCode == code).ToList().Select(r => new KeywordDefinition(r)).ToList();
                // The first, empty choice removes the keyword.
                string[] items = new[] { string.Empty }.Concat(defs.Select(d => string.Format("{0} ({1})", d.Description, d.CodeSystemOID))).ToArray();
                frmInput input = new frmInput(item.Text, item.Text + " :", items[defs.FindIndex(d => d.Code == node.GetKeywordValue(code)) + 1], items);
                if (input.ShowDialog(this) != DialogResult.OK || input.SelectedIndex < 0) return;
                string value = input.SelectedIndex == 0 ? string.Empty : defs[input.SelectedIndex - 1].Code;
                if (code == 13)
                {
                    MoveToGroup(node, value);
                }
                else
                {
                    node.ChangeKeyword(item.Text, value);
                }
            }
            else
            {
                return;
            }
            Changed(node);
        }

        private void listProperties_Resize(object sender, EventArgs e)
        {
            columnHeader2.Width = Math.Max(listProperties.ClientSize.Width - columnHeader1.Width, 50);
        }

        private void documentListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Rows dragged onto the current view are reused there.
            if (viewMode == ViewMode.Edit)
            {
                documentListView.DoDragDrop(documentListView.SelectedIndices.Cast<int>().Select(i => documents[i]).ToArray(), DragDropEffects.Copy);
            }
        }

        private void documentListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            XmlNode node = documents[e.ItemIndex];
            string title = node.DocumentTitle();
            // The pool file's facts need the document's DocumentUse row.
            bool pooled = title != null;
            e.Item = new ListViewItem(new[] {
                node.GetParentCoU().GetAttribute("code"), node.sequence(), node.GroupTitle(), node.GetAttribute("priorityNumber"), pooled ? title : string.Empty,
                pooled ? node.OutputFileName() : string.Empty, node.GetAttribute("docid"), pooled ? node.Hash() : string.Empty, pooled ? XmlBindModel.HumanSize(node.FileSize()) : string.Empty },
                treeView.AddIconToImageList(Path.Combine(DocumentPool.FolderPath, node.filename())));
            e.Item.StateImageIndex = node.StateIndex();
        }

        /// <summary>
        /// Files dropped on the document list go to the node selected in the current view.
        /// </summary>
        private void documentListView_DragDrop(object sender, DragEventArgs e)
        {
            XmlNode node = NodeOf(treeView.SelectedNode);
            if (e.Data.GetDataPresent(DataFormats.FileDrop) && CurrentTree == treeView && CanDrop(node))
            {
                DropFiles(node, (string[])e.Data.GetData(DataFormats.FileDrop));
            }
        }

        private void documentListView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) && CurrentTree == treeView && CanDrop(NodeOf(treeView.SelectedNode)) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void documentListView_DoubleClick(object sender, EventArgs e)
        {
            openToolStripMenuItem_Click(sender, e);
        }

        private void contextMenuStripDocumentList_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            openToolStripMenuItem.Enabled = documentListView.SelectedIndices.Count == 1;
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (documentListView.SelectedIndices.Count == 1)
            {
                OpenDocument(documents[documentListView.SelectedIndices[0]]);
            }
        }

        /// <summary>
        /// With unsaved changes the user saves, discards or stays. A discard rolls the database
        /// back and deletes the pool files added since the last save.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (viewMode != ViewMode.Edit) return;
            if (modified)
            {
                switch (Utilities.MessageBox.Show(this, "Do you want to save the changes?", "Close", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1))
                {
                    case DialogResult.Yes:
                        if (!Save())
                        {
                            e.Cancel = true;
                            return;
                        }
                        break;
                    case DialogResult.No:
                        staticData.Rollback();
                        foreach (string file in Directory.GetFiles(DocumentPool.FolderPath).Except(savedPoolFiles))
                        {
                            File.Delete(file);
                        }
                        return;
                    default:
                        e.Cancel = true;
                        return;
                }
            }
            staticData.Commit(false);
        }

        private void frmMain_Load(object sender, EventArgs e)
        {
            // Counted once shown, as FormClosed uncounts it; a window never shown is not open.
            Count++;
            if (viewMode == ViewMode.Edit) EditModeCount++;
            this.Text += viewMode == ViewMode.Edit ? " [Edit Mode]" : " [View Mode]";
            foreach (eCTDTreeView tree in new[] { treeView, treeViewCumulative, treeViewSingle })
            {
                tree.M1Button = tbtnM1;
                tree.M2Button = tbtnM2;
                tree.M3Button = tbtnM3;
                tree.M4Button = tbtnM4;
                tree.M5Button = tbtnM5;
                tree.ShowGroupTitle = tbtnGroupTitle.Checked;
                tree.mode = ViewMode.View;
            }
            treeView.viewMode = eCTDTreeView.ViewMode.Current;
            treeViewCumulative.viewMode = eCTDTreeView.ViewMode.Cumulative;
            treeViewSingle.viewMode = eCTDTreeView.ViewMode.Single;
            documentListView.SmallImageList = treeView.ilTree;

            bool edit = viewMode == ViewMode.Edit;
            mnuSave.Enabled = tbtnSave.Enabled = tbtnEditeCTDExtension.Enabled = tbtnEditReview.Enabled = tbtnEditRepeatedKeywords.Enabled = tbtnAddSubmissionUnit.Enabled = edit;
            if (edit)
            {
                // In Edit mode the current view shows every CoU, so files can be dropped on empty
                // ones; the other views show only folders that hold documents.
                treeView.mode = ViewMode.Cumulative;
                // The window's database changes wait for Save, or are rolled back on a discard.
                if (staticData.db != null) staticData.BeginTrans();
                savedPoolFiles = Directory.GetFiles(DocumentPool.FolderPath);
            }
            ShowSubmissionInfo();
            RefreshTrees(null);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem mnuFile;
        private System.Windows.Forms.ToolStripMenuItem mnuSave;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuGenerateECTD;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator4;
        private System.Windows.Forms.ToolStripMenuItem mnuExit;
        private System.Windows.Forms.ToolStripMenuItem mnuEdit;
        private System.Windows.Forms.ToolStripMenuItem mnuEditECTDExtension;
        private System.Windows.Forms.ToolStripMenuItem mnuEditReview;
        private System.Windows.Forms.ToolStripMenuItem mnuEditRepeatedStructureKeywords;
        private System.Windows.Forms.ToolStripMenuItem mnuStudyKeywords;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuAddSubmissionUnit;
        private System.Windows.Forms.ToolStripMenuItem mnuView;
        private System.Windows.Forms.ToolStripMenuItem mnuViewOtherSubmission;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem mnuKeywordDefinition;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem mnuExpandAll;
        private System.Windows.Forms.ToolStripMenuItem mnuCollapseAll;
        private System.Windows.Forms.ToolStripMenuItem mnuGroupTitle;
        private System.Windows.Forms.ToolStripMenuItem mnuInfoPanel;
        private System.Windows.Forms.ToolStripMenuItem mnuHelp;
        private System.Windows.Forms.ToolStripMenuItem aboutECTDToolToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton tbtnSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbtnEditeCTDExtension;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripButton tbtnEditReview;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripButton tbtnKeywordDefinition;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripButton tbtnEditRepeatedKeywords;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tbtnAddSubmissionUnit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton tbtnExport;
        private System.Windows.Forms.SplitContainer splitContainerWhole;
        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.TabControl tabViews;
        private System.Windows.Forms.TabPage tabCurrentView;
        private eCTDTool.eCTDTreeView treeView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripTree;
        private System.Windows.Forms.ToolStripMenuItem mnuUndoDocument;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuSuspendDocument;
        private System.Windows.Forms.ToolStripMenuItem mnuReplaceMultiple;
        private System.Windows.Forms.ToolStripMenuItem mnuReuse;
        private System.Windows.Forms.ToolStripMenuItem mnuAddRepeatable;
        private System.Windows.Forms.ToolStripSeparator mnuSeparator2;
        private System.Windows.Forms.ToolStripMenuItem mnuOpenDocument;
        private System.Windows.Forms.ImageList stateImageList;
        private System.Windows.Forms.TabPage tabCumulativeView;
        private eCTDTool.eCTDTreeView treeViewCumulative;
        private System.Windows.Forms.TabPage tabSingleView;
        private eCTDTool.eCTDTreeView treeViewSingle;
        private System.Windows.Forms.Panel panelSubmissionInfo;
        private System.Windows.Forms.ComboBox cmbSequence;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtSubmissionUnitExtension;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox txtSubmissionExtension;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox txtApplicationExtension;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox txteCTDReceiptNumber;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ToolStrip toolStripTree;
        private System.Windows.Forms.ToolStripButton tbtnM1;
        private System.Windows.Forms.ToolStripButton tbtnM2;
        private System.Windows.Forms.ToolStripButton tbtnM3;
        private System.Windows.Forms.ToolStripButton tbtnM4;
        private System.Windows.Forms.ToolStripButton tbtnM5;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tbnExpandAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tbnCollapseAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton tbtnGroupTitle;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripButton tbtnInfoPanel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel formPanel;
        private System.Windows.Forms.TabControl tabLifecycles;
        private System.Windows.Forms.TabPage tabFileLifecycles;
        private System.Windows.Forms.ListView listLifecycles;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Button btnStudyKeyword;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView listProperties;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ImageList propertyImageList;
        private System.Windows.Forms.ListView documentListView;
        private System.Windows.Forms.ColumnHeader CoUCode;
        private System.Windows.Forms.ColumnHeader Sequence;
        private System.Windows.Forms.ColumnHeader GroupTitle;
        private System.Windows.Forms.ColumnHeader PriorityNumber;
        private System.Windows.Forms.ColumnHeader DocumentTitle;
        private System.Windows.Forms.ColumnHeader OutputFilename;
        private System.Windows.Forms.ColumnHeader DocumentID;
        private System.Windows.Forms.ColumnHeader SHA256;
        private System.Windows.Forms.ColumnHeader FileSize;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDocumentList;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ImageList smallImageListForDocumentList;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Label lblFocusNode;
    }
}
