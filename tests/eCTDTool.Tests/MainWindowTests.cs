/*
 * UI tests of frmMain, opened in-process. Controls are fetched by name and handlers are invoked by
 * name. Each dialog a handler opens is answered through an Answer callback registered before the
 * call. Helpers find the tree node whose Tag is a given XmlNode, drop data onto it, and read
 * property rows. Together they check tree filtering, sequence views, properties, drops, undo,
 * replace, suspend, reuse, the context menu, discard and save. The tests share the "Forms"
 * collection, and Dispose closes any main window a failing test left open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static eCTDTool.Tests.TestUtil;

namespace eCTDTool.Tests
{
    /// <summary>
    /// The main window driven in-process: its handlers are called as the designer wires them, with
    /// drops aimed at tree nodes by their screen position, and its dialogs answered by a timer.
    /// </summary>
    [Collection("Forms")]
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Runs after every test, even one that failed before its Close call.
        /// </summary>
        public void Dispose()
        {
            CloseMainWindows();
        }

        /// <summary>
        /// Answers the next frmInput: types or chooses (by index) or checks, then OK.
        /// </summary>
        static void AnswerInput(string text = null, int index = -1, int[] check = null)
        {
            Answer<frmInput>(f =>
            {
                if (text != null) Get<TextBox>(f, "txtValue").Text = text;
                if (index >= 0) Get<ComboBox>(f, "cmbValue").SelectedIndex = index;
                if (check != null)
                    foreach (int i in check) Get<CheckedListBox>(f, "lstValues").SetItemChecked(i, true);
                Get<Button>(f, "btnOK").PerformClick();
            });
        }

        /// <summary>
        /// Depth-first: each control is followed by all of its descendants. This lets the test find
        /// controls in a dialog whose names it does not know.
        /// </summary>
        static IEnumerable<Control> AllControls(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));
        }

        /// <summary>
        /// Matches on the same XmlNode instance held in Tag. It returns null when the node is not
        /// shown, which the tests use to assert that an item is hidden. The tree argument picks
        /// another tree, such as treeViewCumulative.
        /// </summary>
        static TreeNode Node(frmMain form, XmlNode node, string tree = "treeView")
        {
            return Get<eCTDTreeView>(form, tree).AllNodes.FirstOrDefault(t => t.Tag == node);
        }

        static void Select(frmMain form, XmlNode node)
        {
            Get<eCTDTreeView>(form, "treeView").SelectedNode = Node(form, node);
        }

        /// <summary>
        /// Drops data on the tree node of target, at its place on the screen.
        /// </summary>
        static void Drop(frmMain form, XmlNode target, DataObject data)
        {
            var tree = Get<eCTDTreeView>(form, "treeView");
            TreeNode tn = Node(form, target);
            tn.EnsureVisible();
            Application.DoEvents();
            Point p = tree.PointToScreen(new Point(tn.Bounds.X + 2, tn.Bounds.Y + 2));
            Call(form, "treeView_DragDrop", tree, new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.All, DragDropEffects.None));
        }

        /// <summary>
        /// Paths are wrapped as FileDrop data, the format of files dragged from the desktop.
        /// </summary>
        static void DropFiles(frmMain form, XmlNode target, params string[] files)
        {
            Drop(form, target, new DataObject(DataFormats.FileDrop, files));
        }

        /// <summary>
        /// Returns the value column of the named row, or null when that row has no second cell.
        /// First throws if no row has that name.
        /// </summary>
        static string Property(frmMain form, string name)
        {
            var item = Get<ListView>(form, "listProperties").Items.Cast<ListViewItem>().First(i => i.Text == name);
            return item.SubItems.Count > 1 ? item.SubItems[1].Text : null;
        }

        [Fact]
        public void OpenShowsTheSubmissionAndTheViewButtonsFilterIt()
        {
            var doc = NewDoc();
            var m2doc = CoU(doc, "ich 2.5").AddDocument(NewFile("overview.pdf"), "");
            doc.AddSequence("U2");
            var form = Open(doc);

            Assert.Equal("APP-MAIN", Get<TextBox>(form, "txtApplicationExtension").Text);
            var cmb = Get<ComboBox>(form, "cmbSequence");
            Assert.Equal(new object[] { "1", "2" }, cmb.Items.Cast<object>());
            // The newest sequence is selected on open.
            Assert.Equal("2", cmb.SelectedItem);
            Assert.NotNull(Node(form, m2doc));
            // Edit mode shows empty CoUs too, so files can be dropped on them.
            Assert.NotNull(Node(form, CoU(doc, "jp 1.1")));
            // In the cumulative tree, the document has a child labelled with sequence "1".
            Assert.Contains(Node(form, m2doc, "treeViewCumulative").Nodes.Cast<TreeNode>(), t => t.Text == "1");

            // The sender tells the shared handler which module to toggle: tbtnM2 hides module 2,
            // while module 1's CoUs stay shown.
            Click(form, "tbtnM1_Click", Get<ToolStripButton>(form, "tbtnM2"));
            Assert.Null(Node(form, m2doc));
            Assert.NotNull(Node(form, CoU(doc, "jp 1.1")));
            Click(form, "mnuInfoPanel_Click");
            Assert.False(Get<Panel>(form, "panelSubmissionInfo").Visible);
            Close(form);

            // View mode shows only folders that hold documents.
            form = Open(doc, frmMain.ViewMode.View);
            Assert.NotNull(Node(form, m2doc));
            Assert.Null(Node(form, CoU(doc, "jp 1.1")));
            Close(form);
        }

        [Fact]
        public void SequenceViewAndInfoPanelShowTheChosenSequence()
        {
            var doc = NewDoc();
            doc.SubmissionUnitExtension.innerText = "U1";
            var cou = CoU(doc, "ich 2.3");
            var a = cou.AddDocument(NewFile("a.pdf"), "");
            var b = cou.AddDocument(NewFile("b.pdf"), "");
            doc.AddSequence("U2");
            a.ReplaceDocument(NewFile("a2.pdf"));
            b.ChangeProperty("priorityNumber", "5000", "2000");
            cou.AddDocument(NewFile("c.pdf"), "");
            var form = Open(doc);
            // Labels of the document nodes in the single-sequence tree, each followed by its
            // priority number. The long heading is shortened to QOS.
            Func<string[]> labels = () => Get<eCTDTreeView>(form, "treeViewSingle").AllNodes.Where(t => t.Tag is XmlElement && ((XmlNode)t.Tag).Name == "document")
                .Select(t => t.Text.Replace("Quality Overall Summary", "QOS") + " " + ((XmlNode)t.Tag).GetAttribute("priorityNumber")).ToArray();

            Get<TabControl>(form, "tabViews").SelectedTab = Get<TabPage>(form, "tabSingleView");
            Get<ComboBox>(form, "cmbSequence").SelectedItem = "1";
            // Sequence 1: a.pdf and b.pdf are new, with 1000 and 2000.
            Assert.Equal(new[] { "QOS[New] 1000", "QOS[New] 2000" }, labels());
            Assert.Equal("U1", Get<TextBox>(form, "txtSubmissionUnitExtension").Text);

            Get<ComboBox>(form, "cmbSequence").SelectedItem = "2";
            // The tree lists a replaced document beside its replacement, as the current view does.
            Assert.Equal(new[] { "QOS 1000", "QOS[Replace] 1000", "QOS[PN update] 5000", "QOS[New] 6000" }, labels());
            Assert.Equal("U2", Get<TextBox>(form, "txtSubmissionUnitExtension").Text);
            Close(form);
        }

        [Fact]
        public void SelectingANodeFillsPropertiesLifecyclesAndTheDocumentList()
        {
            var doc = NewDoc();
            var cou = CoU(doc, "ich 2.5");
            var node = cou.AddDocument(NewFile("Clinical overview.pdf"), "");
            cou.AddDocument(NewFile("second.pdf"), "");
            var form = Open(doc);

            Select(form, node);
            Assert.Equal("Clinical Overview", Property(form, "Title"));
            Assert.Equal("Clinicaloverview.pdf", Property(form, "Output Filename"));
            Assert.Equal(node.GetAttribute("docid"), Property(form, "Document Root ID"));
            var row = Get<ListView>(form, "listLifecycles").Items.Cast<ListViewItem>().Single();
            // Columns: sequence, operation, an empty cell, title.
            Assert.Equal(new[] { "1", "New", "", "Clinical Overview" }, row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
            // A selected document lists itself. A selected CoU lists its two documents.
            Assert.Equal(1, Get<ListView>(form, "documentListView").VirtualListSize);

            Select(form, cou);
            Assert.Equal(2, Get<ListView>(form, "documentListView").VirtualListSize);
            Assert.Equal("", Property(form, "Title"));

            // A group shows its title as the tree does.
            var grouped = cou.AddDocument(NewFile("third.pdf"), "GRP-001|1.2.3.4.3.13");
            // RefreshTrees is given the new group node. The properties then show the group, whose
            // code GRP-001 displays as "Group 1".
            Call(form, "RefreshTrees", grouped.ParentNode);
            Assert.Equal("Group 1", Property(form, "Title"));
            Close(form);
        }

        [Fact]
        public void DroppedFilesAreAddedWhereTheyMayGo()
        {
            var doc = NewDoc();
            var form = Open(doc);
            var cou = CoU(doc, "ich 2.4");
            DropFiles(form, cou, NewFile("a.pdf"), NewFile("b.pdf"));
            // Each dropped file becomes a new document in a group of the CoU, and the window is
            // marked modified.
            Assert.Equal(2, cou.SelectNodes("group/document[@ope='New']").Count);
            Assert.True(Get<bool>(form, "modified"));

            // Refused: a module, a CoU whose documents go in its vfolders, and the CoUs of a
            // template vfolder (not shown in the tree at all).
            DropFiles(form, doc.SelectSingleNode("/eCTD/m1"), NewFile("c.pdf"));
            DropFiles(form, doc.m32s, NewFile("c.pdf"));
            // No drop was accepted, so the count is still 2.
            Assert.Equal(2, doc.SelectNodes("//document").Count);
            Assert.Null(Node(form, CoU(doc.m32s, "ich 3.2.s.1.1")));
            // CanDrop also refuses the CoUs of the template vfolder directly.
            Assert.False((bool)Call(form, "CanDrop", CoU(doc.m32s, "ich 3.2.s.1.1")));
            Close(form);

            form = Open(doc, frmMain.ViewMode.View);
            // View mode takes no drop, even on a document.
            DropFiles(form, cou.SelectSingleNode("group/document"), NewFile("d.pdf"));
            Assert.Equal(2, doc.SelectNodes("//document").Count);
            Close(form);
        }

        [Fact]
        public void UndoTakesBackANewDocumentWithItsRowsAndFile()
        {
            var doc = NewDoc();
            var form = Open(doc);
            var cou = CoU(doc, "ich 2.4");
            DropFiles(form, cou, NewFile("a.pdf"));
            var node = cou.SelectSingleNode("group/document");
            // Pool copy of the dropped file, checked after the undo.
            string docid = node.GetAttribute("docid"), pool = Path.Combine(DocumentPool.FolderPath, node.filename());

            Select(form, node);
            Click(form, "mnuUndoDocument_Click");
            // Undo removes the whole group with its only document, and the database rows of its
            // docid.
            Assert.Null(cou.SelectSingleNode("group"));
            Assert.Equal(0, staticData.db.DocumentUses.Count(r => r.DocumentID == docid));
            Assert.Equal(0, staticData.db.DocumentTitles.Count(r => r.DocumentID == docid));
            Assert.Equal(0, staticData.db.Documents.Count(r => r.DocumentID == docid));
            // The pool file goes at the next save.
            Assert.True(File.Exists(pool));
            Close(form);
        }

        [Fact]
        public void ReplaceAndSuspendInALaterSequenceAndTheirUndo()
        {
            var doc = NewDoc();
            var cou = CoU(doc, "ich 2.4");
            var old = cou.AddDocument(NewFile("a.pdf"), "");
            doc.AddSequence("U2");
            var form = Open(doc);

            // A file dropped on a document of an earlier sequence replaces it. The old node
            // becomes "Replace", and its refid holds the new docid.
            DropFiles(form, old, NewFile("b.pdf"));
            Assert.Equal("Replace", old.GetAttribute("ope"));
            var replacement = cou.SelectSingleNode(string.Format("group/document[@docid='{0}']", old.GetAttribute("refid")));
            Assert.Equal("2", replacement.sequence());
            Select(form, replacement);
            Click(form, "mnuUndoDocument_Click");
            // Undoing the replacement removes it and resets the old node to "New" with an empty
            // refid.
            Assert.Equal(1, cou.SelectNodes("group/document").Count);
            Assert.Equal("New", old.GetAttribute("ope"));
            Assert.Equal("", old.GetAttribute("refid"));

            // A saved suspension marks the document's use for the Document Pool; a saved undo clears it.
            string docid = old.GetAttribute("docid");
            // Single requires exactly one use row for the docid.
            Func<bool> suspended = () => staticData.db.DocumentUses.Single(r => r.DocumentID == docid).IsSuspend;
            Select(form, old);
            Click(form, "mnuSuspendDocument_Click");
            Assert.NotNull(cou.SelectSingleNode("group/document[@ope='Suspend']"));
            // StateIndex is 2 while suspended and -1 after the undo.
            Assert.Equal(2, old.StateIndex());
            Click(form, "tbtnSave_Click");
            Assert.True(suspended());
            Select(form, old);
            Click(form, "mnuUndoDocument_Click");
            Assert.Null(cou.SelectSingleNode("group/document[@ope='Suspend']"));
            Assert.Equal(-1, old.StateIndex());
            Click(form, "tbtnSave_Click");
            Assert.False(suspended());
            Close(form);
        }

        [Fact]
        public void ReplaceMultipleReplacesCheckedDocumentsWithOneFile()
        {
            var doc = NewDoc();
            var cou = CoU(doc, "ich 2.4");
            var a = cou.AddDocument(NewFile("a.pdf"), "");
            var b = cou.AddDocument(NewFile("b.pdf"), "");
            doc.AddSequence("U2");
            var form = Open(doc);
            Select(form, cou);

            // Answers are registered in the order the handler opens the dialogs: first frmInput,
            // with both documents ticked, then the file dialog.
            AnswerInput(check: new[] { 0, 1 });
            string file = NewFile("ab.pdf");
            // The open file dialog (a form of the library under Mono): type the path and open.
            Answer<Form>(f =>
            {
                Control box = AllControls(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                box.Text = file;
                AllControls(f).OfType<Button>().First(c => c.Text == "Open").PerformClick();
            }, f => f.GetType().Assembly == typeof(Form).Assembly && f.Text == "Open");
            Click(form, "mnuReplaceMultiple_Click");

            var added = cou.SelectSingleNode("group/document[@sequence='2']");
            Assert.Equal("Replace", added.GetAttribute("ope"));
            // The last file history of the one new document lists both documents it replaces. Each
            // of them holds its docid as refid.
            Assert.Equal(2, added.fileHistories().Last().SelectNodes("document").Count);
            Assert.Equal(added.GetAttribute("docid"), a.GetAttribute("refid"));
            Assert.Equal(added.GetAttribute("docid"), b.GetAttribute("refid"));

            Select(form, added);
            Click(form, "mnuUndoDocument_Click");
            Assert.Equal(2, cou.SelectNodes("group/document").Count);
            // Undo clears both refids.
            Assert.Equal("", a.GetAttribute("refid") + b.GetAttribute("refid"));
            Close(form);
        }

        [Fact]
        public void ReuseFromThePoolAndFromTheDocumentList()
        {
            var doc = NewDoc();
            var source = CoU(doc, "ich 2.4").AddDocument(NewFile("a.pdf"), "");
            string filename = source.filename();
            var form = Open(doc);

            // From the pool: the picked row, as a file reuse under a new docid.
            var target = CoU(doc, "ich 2.5");
            Select(form, target);
            // Inside the pool dialog, a row is picked by file name. The frmInput that its OK
            // button opens is answered with index 1, the file reuse. Index 0, used below, is the
            // document reuse.
            Answer<frmDocumentPool>(f =>
            {
                var list = Get<ListView>(f, "listDocuments");
                list.Items.Cast<ListViewItem>().First(i => ((DocumentPoolView)i.Tag).FileName == filename).Selected = true;
                AnswerInput(index: 1);
                f.AcceptButton.PerformClick();
            });
            Click(form, "mnuReuse_Click");
            var reused = target.SelectSingleNode("group/document");
            Assert.Equal("FileReuse", reused.GetAttribute("status"));
            Assert.Equal(filename, reused.filename());
            // A file reuse gets a new docid but keeps the file name.
            Assert.NotEqual(source.GetAttribute("docid"), reused.GetAttribute("docid"));

            // From the document list: dragged onto another CoU, as a document reuse.
            var other = CoU(doc, "ich 2.6.1");
            AnswerInput(index: 0);
            // An array of XmlNodes as the drag data, as dragged from the document list.
            Drop(form, other, new DataObject(new[] { source }));
            var docReuse = other.SelectSingleNode("group/document");
            Assert.Equal("DocReuse", docReuse.GetAttribute("status"));
            // A document reuse keeps the source's docid.
            Assert.Equal(source.GetAttribute("docid"), docReuse.GetAttribute("docid"));

            // Undo releases only the reuse; the original's rows stay.
            Select(form, docReuse);
            Click(form, "mnuUndoDocument_Click");
            Assert.Null(other.SelectSingleNode("group"));
            // Two use rows for the file remain: the source and the file reuse.
            Assert.Equal(2, staticData.db.DocumentUses.Count(r => r.FileName == filename));
            Assert.True(File.Exists(Path.Combine(DocumentPool.FolderPath, filename)));
            Close(form);
        }

        [Fact]
        public void DraggingADocumentMovesItToAnotherGroup()
        {
            var doc = NewDoc();
            var cou = CoU(doc, "ich 2.4");
            var grouped = cou.AddDocument(NewFile("a.pdf"), "GRP-001|1.2.3.4.3.13");
            var plain = cou.AddDocument(NewFile("b.pdf"), "");
            var form = Open(doc);
            Assert.Equal("GRP-001|1.2.3.4.3.13", grouped.GetKeywordValue(13));

            // A TreeNode as the drag data moves that document into the target's group.
            Drop(form, plain, new DataObject(Node(form, grouped)));
            Assert.Equal("", grouped.ParentNode.GetAttribute("title"));
            Assert.Same(plain.ParentNode, grouped.ParentNode);
            // Leaving the group clears keyword 13, whose value was the group title, and the
            // emptied titled group is gone.
            Assert.Equal("", grouped.GetKeywordValue(13));
            Assert.Null(cou.SelectSingleNode("group[@title='GRP-001|1.2.3.4.3.13']"));
            Close(form);
        }

        [Fact]
        public void PropertiesEditTitlePriorityNumberAndKeywords()
        {
            var doc = NewDoc();
            var cou = CoU(doc, "ich 2.4");
            var old = cou.AddDocument(NewFile("a.pdf"), "");
            doc.AddSequence("U2");
            var added = cou.AddDocument(NewFile("b.pdf"), "");
            var form = Open(doc);
            var list = Get<ListView>(form, "listProperties");
            // Clears any earlier selection, so exactly one property row is selected.
            Action<string> pick = name => { list.SelectedItems.Clear(); list.Items.Cast<ListViewItem>().First(i => i.Text == name).Selected = true; };

            // An earlier document's new priority number is a property history of this sequence.
            Select(form, old);
            pick("Priority Number");
            AnswerInput("2500");
            Click(form, "listProperties_DoubleClick");
            Assert.Equal("2500", old.GetAttribute("priorityNumber"));
            // The change to the earlier document is recorded as a property history of sequence 2,
            // with the old value 1000 in "from".
            Assert.Equal("1000", old.SelectSingleNode("histories/propertyhistory[@sequence='2']").GetAttribute("from"));

            // Digits only, one to ten of them.
            Select(form, old);
            pick("Priority Number");
            AnswerInput("12a");
            // "12a" is refused with a message box, and the value stays 2500.
            AnswerMessageBox(DialogResult.OK);
            Click(form, "listProperties_DoubleClick");
            Assert.Equal("2500", old.GetAttribute("priorityNumber"));

            Select(form, old);
            pick("Title");
            AnswerInput("Renamed");
            Click(form, "listProperties_DoubleClick");
            Assert.Equal("Renamed", old.DocumentTitle());

            // Keywords only on a document new in this sequence, from the user code set.
            Select(form, old);
            pick("substance");
            // No input is answered here: the earlier document takes no keyword, so its substance
            // stays empty.
            Click(form, "listProperties_DoubleClick");
            Assert.Equal("", old.GetKeywordValue(2));
            Select(form, added);
            pick("substance");
            // The second entry, which the assertion shows is SUB-001.
            AnswerInput(index: 1);
            Click(form, "listProperties_DoubleClick");
            Assert.Equal("SUB-001|1.2.3.4.3.2", added.GetKeywordValue(2));
            Close(form);
        }

        [Fact]
        public void ContextMenuEnablesOnlyWhatApplies()
        {
            var doc = NewDoc();
            var cou = CoU(doc, "ich 2.4");
            var old = cou.AddDocument(NewFile("a.pdf"), "");
            doc.AddSequence("U2");
            var added = cou.AddDocument(NewFile("b.pdf"), "");
            Func<frmMain, XmlNode, string> menu = (f, node) =>
            {
                Select(f, node);
                // The Opening handler is called directly after selecting, so Enabled reflects the
                // selected node.
                Call(f, "contextMenuStripTree_Opening", null, new System.ComponentModel.CancelEventArgs());
                // A five-character mask, one digit per item in this order: Undo, Suspend, Replace
                // Multiple, Reuse, Open. For example, "00110" means only Replace Multiple and
                // Reuse are enabled.
                return string.Concat(new[] { "mnuUndoDocument", "mnuSuspendDocument", "mnuReplaceMultiple", "mnuReuse", "mnuOpenDocument" }
                    .Select(m => Get<ToolStripMenuItem>(f, m).Enabled ? "1" : "0"));
            };

            var form = Open(doc);
            // A CoU allows Replace Multiple and Reuse. A sequence 1 document allows Suspend, Reuse
            // and Open. A document new in sequence 2 allows Undo and Open.
            Assert.Equal("00110", menu(form, cou));
            Assert.Equal("01011", menu(form, old));
            Assert.Equal("10001", menu(form, added));
            Close(form);

            form = Open(doc, frmMain.ViewMode.View);
            // View mode leaves only Open enabled.
            Assert.Equal("00001", menu(form, old));
            Close(form);
        }

        [Fact]
        public void ADiscardLeavesTheDatabaseAndPoolAsTheyWere()
        {
            var doc = NewDoc();
            var form = Open(doc);
            DropFiles(form, CoU(doc, "ich 2.4"), NewFile("a.pdf"));
            var node = doc.SelectSingleNode("//document");
            string docid = node.GetAttribute("docid"), pool = Path.Combine(DocumentPool.FolderPath, node.filename());
            Assert.Equal(1, staticData.db.DocumentUses.Count(r => r.DocumentID == docid));

            // Answering No to the save prompt removes the pool file and the rows added since
            // opening.
            Close(form, DialogResult.No);
            Assert.False(File.Exists(pool));
            Assert.Equal(0, staticData.db.DocumentUses.Count(r => r.DocumentID == docid));
            Assert.Equal(0, staticData.db.Documents.Count(r => r.DocumentID == docid));
        }

        [Fact]
        public void SaveCommitsTheSubmissionAndItsRows()
        {
            var doc = NewDoc();
            var form = Open(doc);
            DropFiles(form, CoU(doc, "ich 2.4"), NewFile("a.pdf"));
            string docid = doc.SelectSingleNode("//document").GetAttribute("docid");
            Click(form, "tbtnSave_Click");
            Assert.False(Get<bool>(form, "modified"));
            // The submission is saved as {application UUID}-{submission UUID}-{sequence}, here
            // sequence 1.
            Assert.True(File.Exists(Path.Combine(DataPool.FolderPath, string.Format("{0}-{1}-1", doc.ApplicationUUID.innerText, doc.SubmissionUUID.innerText))));

            // Closing after the save commits.
            Close(form);
            // Closing leaves no open transaction, and the saved use row is still there.
            Assert.False(staticData.HasTransaction);
            Assert.Equal(1, staticData.db.DocumentUses.Count(r => r.DocumentID == docid));
        }
    }
}
