namespace eCTDTool
{
    public partial class frmMain
    {

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(eCTDTool.frmMain));
            System.Windows.Forms.ListViewGroup listViewGroup5 = new System.Windows.Forms.ListViewGroup("CoU Properties", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup6 = new System.Windows.Forms.ListViewGroup("Document Properties", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup7 = new System.Windows.Forms.ListViewGroup("Keywords Properties", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewGroup listViewGroup8 = new System.Windows.Forms.ListViewGroup("Reuse Properties", System.Windows.Forms.HorizontalAlignment.Left);
            System.Windows.Forms.ListViewItem listViewItem28 = new System.Windows.Forms.ListViewItem(new string[] {
            "CoU Root ID"}, -1, System.Drawing.SystemColors.WindowText, System.Drawing.SystemColors.Window, null);
            System.Windows.Forms.ListViewItem listViewItem29 = new System.Windows.Forms.ListViewItem("Priority Number", 0);
            System.Windows.Forms.ListViewItem listViewItem30 = new System.Windows.Forms.ListViewItem(new string[] {
            "Document Root ID"}, -1, System.Drawing.Color.Empty, System.Drawing.SystemColors.Window, null);
            System.Windows.Forms.ListViewItem listViewItem31 = new System.Windows.Forms.ListViewItem("Title", 0);
            System.Windows.Forms.ListViewItem listViewItem32 = new System.Windows.Forms.ListViewItem(new string[] {
            "Source File Path"}, -1, System.Drawing.Color.Empty, System.Drawing.SystemColors.Window, null);
            System.Windows.Forms.ListViewItem listViewItem33 = new System.Windows.Forms.ListViewItem(new string[] {
            "File Size"}, -1, System.Drawing.Color.Empty, System.Drawing.SystemColors.Window, null);
            System.Windows.Forms.ListViewItem listViewItem34 = new System.Windows.Forms.ListViewItem("Output Path", 0);
            System.Windows.Forms.ListViewItem listViewItem35 = new System.Windows.Forms.ListViewItem("Output Filename");
            System.Windows.Forms.ListViewItem listViewItem36 = new System.Windows.Forms.ListViewItem(new string[] {
            "SHA256 Hash"}, -1, System.Drawing.Color.Empty, System.Drawing.SystemColors.Window, null);
            System.Windows.Forms.ListViewItem listViewItem37 = new System.Windows.Forms.ListViewItem("indication", 0);
            System.Windows.Forms.ListViewItem listViewItem38 = new System.Windows.Forms.ListViewItem("substance", 0);
            System.Windows.Forms.ListViewItem listViewItem39 = new System.Windows.Forms.ListViewItem("manufacturer", 0);
            System.Windows.Forms.ListViewItem listViewItem40 = new System.Windows.Forms.ListViewItem("product name", 0);
            System.Windows.Forms.ListViewItem listViewItem41 = new System.Windows.Forms.ListViewItem("dosage form", 0);
            System.Windows.Forms.ListViewItem listViewItem42 = new System.Windows.Forms.ListViewItem("excipient", 0);
            System.Windows.Forms.ListViewItem listViewItem43 = new System.Windows.Forms.ListViewItem("stability", 0);
            System.Windows.Forms.ListViewItem listViewItem44 = new System.Windows.Forms.ListViewItem("container", 0);
            System.Windows.Forms.ListViewItem listViewItem45 = new System.Windows.Forms.ListViewItem("study id", 0);
            System.Windows.Forms.ListViewItem listViewItem46 = new System.Windows.Forms.ListViewItem("study title", 0);
            System.Windows.Forms.ListViewItem listViewItem47 = new System.Windows.Forms.ListViewItem("site id", 0);
            System.Windows.Forms.ListViewItem listViewItem48 = new System.Windows.Forms.ListViewItem("group title", 0);
            System.Windows.Forms.ListViewItem listViewItem49 = new System.Windows.Forms.ListViewItem("species for non clinical study", 0);
            System.Windows.Forms.ListViewItem listViewItem50 = new System.Windows.Forms.ListViewItem("route of administration for non clinical study", 0);
            System.Windows.Forms.ListViewItem listViewItem51 = new System.Windows.Forms.ListViewItem("duration", 0);
            System.Windows.Forms.ListViewItem listViewItem52 = new System.Windows.Forms.ListViewItem("type of control", 0);
            System.Windows.Forms.ListViewItem listViewItem53 = new System.Windows.Forms.ListViewItem("document type", 0);
            System.Windows.Forms.ListViewItem listViewItem54 = new System.Windows.Forms.ListViewItem("JP Study Type");
            System.Windows.Forms.ListViewItem listViewItem55 = new System.Windows.Forms.ListViewItem("Application Extension ID");
            System.Windows.Forms.ListViewItem listViewItem56 = new System.Windows.Forms.ListViewItem("Submission Extension ID");
            System.Windows.Forms.ListViewItem listViewItem57 = new System.Windows.Forms.ListViewItem("SubmissionUnit Extension ID");
            System.Windows.Forms.ListViewItem listViewItem58 = new System.Windows.Forms.ListViewItem("CoU Code");
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSave = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuGenerateECTD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditECTDExtension = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditReview = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEditRepeatedStructureKeywords = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuStudyKeywords = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAddSubmissionUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuViewOtherSubmission = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuKeywordDefinition = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuGroupTitle = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuInfoPanel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutECTDToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tbtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnEditeCTDExtension = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnEditReview = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnKeywordDefinition = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnEditRepeatedKeywords = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnAddSubmissionUnit = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnExport = new System.Windows.Forms.ToolStripButton();
            this.splitContainerWhole = new System.Windows.Forms.SplitContainer();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.tabViews = new System.Windows.Forms.TabControl();
            this.tabCurrentView = new System.Windows.Forms.TabPage();
            this.treeView = new eCTDTool.eCTDTreeView();
            this.contextMenuStripTree = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuUndoDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSuspendDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReplaceMultiple = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReuse = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddRepeatable = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuOpenDocument = new System.Windows.Forms.ToolStripMenuItem();
            this.stateImageList = new System.Windows.Forms.ImageList(this.components);
            this.tabCumulativeView = new System.Windows.Forms.TabPage();
            this.treeViewCumulative = new eCTDTool.eCTDTreeView();
            this.tabSingleView = new System.Windows.Forms.TabPage();
            this.treeViewSingle = new eCTDTool.eCTDTreeView();
            this.panelSubmissionInfo = new System.Windows.Forms.Panel();
            this.cmbSequence = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSubmissionUnitExtension = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.txtSubmissionExtension = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.txtApplicationExtension = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.txteCTDReceiptNumber = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.toolStripTree = new System.Windows.Forms.ToolStrip();
            this.tbtnM1 = new System.Windows.Forms.ToolStripButton();
            this.tbtnM2 = new System.Windows.Forms.ToolStripButton();
            this.tbtnM3 = new System.Windows.Forms.ToolStripButton();
            this.tbtnM4 = new System.Windows.Forms.ToolStripButton();
            this.tbtnM5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbnExpandAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tbnCollapseAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnGroupTitle = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tbtnInfoPanel = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.formPanel = new System.Windows.Forms.Panel();
            this.tabLifecycles = new System.Windows.Forms.TabControl();
            this.tabFileLifecycles = new System.Windows.Forms.TabPage();
            this.listLifecycles = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.btnStudyKeyword = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.listProperties = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.propertyImageList = new System.Windows.Forms.ImageList(this.components);
            this.documentListView = new System.Windows.Forms.ListView();
            this.CoUCode = new System.Windows.Forms.ColumnHeader();
            this.Sequence = new System.Windows.Forms.ColumnHeader();
            this.GroupTitle = new System.Windows.Forms.ColumnHeader();
            this.PriorityNumber = new System.Windows.Forms.ColumnHeader();
            this.DocumentTitle = new System.Windows.Forms.ColumnHeader();
            this.OutputFilename = new System.Windows.Forms.ColumnHeader();
            this.DocumentID = new System.Windows.Forms.ColumnHeader();
            this.SHA256 = new System.Windows.Forms.ColumnHeader();
            this.FileSize = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStripDocumentList = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.smallImageListForDocumentList = new System.Windows.Forms.ImageList(this.components);
            this.panel3 = new System.Windows.Forms.Panel();
            this.lblFocusNode = new System.Windows.Forms.Label();
            this.mainMenu.SuspendLayout();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerWhole)).BeginInit();
            this.splitContainerWhole.Panel1.SuspendLayout();
            this.splitContainerWhole.Panel2.SuspendLayout();
            this.splitContainerWhole.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.tabViews.SuspendLayout();
            this.tabCurrentView.SuspendLayout();
            this.contextMenuStripTree.SuspendLayout();
            this.tabCumulativeView.SuspendLayout();
            this.tabSingleView.SuspendLayout();
            this.panelSubmissionInfo.SuspendLayout();
            this.toolStripTree.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.formPanel.SuspendLayout();
            this.tabLifecycles.SuspendLayout();
            this.tabFileLifecycles.SuspendLayout();
            this.contextMenuStripDocumentList.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuView,
            this.mnuHelp});
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(1076, 26);
            this.mainMenu.TabIndex = 0;
            this.mainMenu.Text = "menuStrip1";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSave,
            this.mnuSeparator3,
            this.mnuGenerateECTD,
            this.mnuSeparator4,
            this.mnuExit});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(40, 22);
            this.mnuFile.Text = "&File";
            // 
            // mnuSave
            // 
            this.mnuSave.Name = "mnuSave";
            this.mnuSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
            this.mnuSave.Size = new System.Drawing.Size(178, 22);
            this.mnuSave.Text = "Save";
            this.mnuSave.Click += new System.EventHandler(this.mnuSave_Click);
            // 
            // mnuSeparator3
            // 
            this.mnuSeparator3.Name = "mnuSeparator3";
            this.mnuSeparator3.Size = new System.Drawing.Size(175, 6);
            // 
            // mnuGenerateECTD
            // 
            this.mnuGenerateECTD.Name = "mnuGenerateECTD";
            this.mnuGenerateECTD.Size = new System.Drawing.Size(178, 22);
            this.mnuGenerateECTD.Text = "Generate eCTD...";
            this.mnuGenerateECTD.Click += new System.EventHandler(this.tbtnGenerateECTD_Click);
            // 
            // mnuSeparator4
            // 
            this.mnuSeparator4.Name = "mnuSeparator4";
            this.mnuSeparator4.Size = new System.Drawing.Size(175, 6);
            // 
            // mnuExit
            // 
            this.mnuExit.Name = "mnuExit";
            this.mnuExit.Size = new System.Drawing.Size(178, 22);
            this.mnuExit.Text = "E&xit";
            this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEditECTDExtension,
            this.mnuEditReview,
            this.mnuEditRepeatedStructureKeywords,
            this.mnuStudyKeywords,
            this.toolStripMenuItem1,
            this.mnuAddSubmissionUnit});
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(42, 22);
            this.mnuEdit.Text = "&Edit";
            this.mnuEdit.DropDownOpening += new System.EventHandler(this.mnuEdit_DropDownOpening);
            // 
            // mnuEditECTDExtension
            // 
            this.mnuEditECTDExtension.Name = "mnuEditECTDExtension";
            this.mnuEditECTDExtension.Size = new System.Drawing.Size(277, 22);
            this.mnuEditECTDExtension.Text = "Edit eCTD Extension";
            this.mnuEditECTDExtension.Click += new System.EventHandler(this.tbtnEditeCTDExtension_Click);
            // 
            // mnuEditReview
            // 
            this.mnuEditReview.Name = "mnuEditReview";
            this.mnuEditReview.Size = new System.Drawing.Size(277, 22);
            this.mnuEditReview.Text = "Edit Review";
            this.mnuEditReview.Click += new System.EventHandler(this.tbtnEditReview_Click);
            // 
            // mnuEditRepeatedStructureKeywords
            // 
            this.mnuEditRepeatedStructureKeywords.Name = "mnuEditRepeatedStructureKeywords";
            this.mnuEditRepeatedStructureKeywords.Size = new System.Drawing.Size(277, 22);
            this.mnuEditRepeatedStructureKeywords.Text = "Edit Repeated Structure Keywords";
            this.mnuEditRepeatedStructureKeywords.Click += new System.EventHandler(this.tbtnEditRepeatedKeywords_Click);
            // 
            // mnuStudyKeywords
            // 
            this.mnuStudyKeywords.Name = "mnuStudyKeywords";
            this.mnuStudyKeywords.Size = new System.Drawing.Size(277, 22);
            this.mnuStudyKeywords.Text = "Study Keywords";
            this.mnuStudyKeywords.Click += new System.EventHandler(this.mnuStudyKeywords_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(274, 6);
            // 
            // mnuAddSubmissionUnit
            // 
            this.mnuAddSubmissionUnit.Name = "mnuAddSubmissionUnit";
            this.mnuAddSubmissionUnit.Size = new System.Drawing.Size(277, 22);
            this.mnuAddSubmissionUnit.Text = "Add SubmissionUnit";
            this.mnuAddSubmissionUnit.Click += new System.EventHandler(this.tbtnAddSubmissionUnit_Click);
            // 
            // mnuView
            // 
            this.mnuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuViewOtherSubmission,
            this.toolStripMenuItem6,
            this.mnuKeywordDefinition,
            this.toolStripMenuItem5,
            this.mnuExpandAll,
            this.mnuCollapseAll,
            this.mnuGroupTitle,
            this.mnuInfoPanel});
            this.mnuView.Name = "mnuView";
            this.mnuView.Size = new System.Drawing.Size(48, 22);
            this.mnuView.Text = "&View";
            this.mnuView.DropDownOpening += new System.EventHandler(this.mnuView_DropDownOpening);
            // 
            // mnuViewOtherSubmission
            // 
            this.mnuViewOtherSubmission.Name = "mnuViewOtherSubmission";
            this.mnuViewOtherSubmission.Size = new System.Drawing.Size(246, 22);
            this.mnuViewOtherSubmission.Text = "View Other Submission...";
            this.mnuViewOtherSubmission.Click += new System.EventHandler(this.mnuViewOtherSubmission_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(243, 6);
            // 
            // mnuKeywordDefinition
            // 
            this.mnuKeywordDefinition.Name = "mnuKeywordDefinition";
            this.mnuKeywordDefinition.Size = new System.Drawing.Size(246, 22);
            this.mnuKeywordDefinition.Text = "Keyword Definition Lifecycles";
            this.mnuKeywordDefinition.Click += new System.EventHandler(this.tbtnKeywordDefinition_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(243, 6);
            // 
            // mnuExpandAll
            // 
            this.mnuExpandAll.Name = "mnuExpandAll";
            this.mnuExpandAll.Size = new System.Drawing.Size(246, 22);
            this.mnuExpandAll.Text = "Expand All";
            this.mnuExpandAll.Click += new System.EventHandler(this.mnuExpandAll_Click);
            // 
            // mnuCollapseAll
            // 
            this.mnuCollapseAll.Name = "mnuCollapseAll";
            this.mnuCollapseAll.Size = new System.Drawing.Size(246, 22);
            this.mnuCollapseAll.Text = "Collapse All";
            this.mnuCollapseAll.Click += new System.EventHandler(this.mnuCollapseAll_Click);
            // 
            // mnuGroupTitle
            // 
            this.mnuGroupTitle.Name = "mnuGroupTitle";
            this.mnuGroupTitle.Size = new System.Drawing.Size(246, 22);
            this.mnuGroupTitle.Text = "Group Title";
            this.mnuGroupTitle.Click += new System.EventHandler(this.mnuGroupTitle_Click);
            // 
            // mnuInfoPanel
            // 
            this.mnuInfoPanel.Name = "mnuInfoPanel";
            this.mnuInfoPanel.Size = new System.Drawing.Size(246, 22);
            this.mnuInfoPanel.Text = "Info Panel";
            this.mnuInfoPanel.Click += new System.EventHandler(this.mnuInfoPanel_Click);
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutECTDToolToolStripMenuItem});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(46, 22);
            this.mnuHelp.Text = "&Help";
            // 
            // aboutECTDToolToolStripMenuItem
            // 
            this.aboutECTDToolToolStripMenuItem.Name = "aboutECTDToolToolStripMenuItem";
            this.aboutECTDToolToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.aboutECTDToolToolStripMenuItem.Text = "&About JP eCTD Test Tool...";
            this.aboutECTDToolToolStripMenuItem.Click += new System.EventHandler(this.aboutECTDTool_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 670);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(1076, 22);
            this.statusStrip.TabIndex = 1;
            this.statusStrip.Text = "statusStrip1";
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnSave,
            this.toolStripSeparator1,
            this.tbtnEditeCTDExtension,
            this.toolStripSeparator10,
            this.tbtnEditReview,
            this.toolStripSeparator9,
            this.tbtnKeywordDefinition,
            this.toolStripSeparator12,
            this.tbtnEditRepeatedKeywords,
            this.toolStripSeparator5,
            this.tbtnAddSubmissionUnit,
            this.toolStripSeparator6,
            this.tbtnExport});
            this.toolStrip.Location = new System.Drawing.Point(0, 26);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(1076, 25);
            this.toolStrip.TabIndex = 2;
            this.toolStrip.Text = "toolStrip1";
            // 
            // tbtnSave
            // 
            this.tbtnSave.Image = global::eCTDTool.Properties.Resources.saveHS;
            this.tbtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnSave.Name = "tbtnSave";
            this.tbtnSave.Size = new System.Drawing.Size(57, 22);
            this.tbtnSave.Text = "Save";
            this.tbtnSave.Click += new System.EventHandler(this.tbtnSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbtnEditeCTDExtension
            // 
            this.tbtnEditeCTDExtension.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnEditeCTDExtension.Image = ((System.Drawing.Image)(resources.GetObject("tbtnEditeCTDExtension.Image")));
            this.tbtnEditeCTDExtension.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnEditeCTDExtension.Name = "tbtnEditeCTDExtension";
            this.tbtnEditeCTDExtension.Size = new System.Drawing.Size(130, 22);
            this.tbtnEditeCTDExtension.Text = "Edit eCTD Extension";
            this.tbtnEditeCTDExtension.Click += new System.EventHandler(this.tbtnEditeCTDExtension_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 25);
            // 
            // tbtnEditReview
            // 
            this.tbtnEditReview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnEditReview.Image = ((System.Drawing.Image)(resources.GetObject("tbtnEditReview.Image")));
            this.tbtnEditReview.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnEditReview.Name = "tbtnEditReview";
            this.tbtnEditReview.Size = new System.Drawing.Size(80, 22);
            this.tbtnEditReview.Text = "Edit Review";
            this.tbtnEditReview.Click += new System.EventHandler(this.tbtnEditReview_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 25);
            // 
            // tbtnKeywordDefinition
            // 
            this.tbtnKeywordDefinition.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnKeywordDefinition.Image = ((System.Drawing.Image)(resources.GetObject("tbtnKeywordDefinition.Image")));
            this.tbtnKeywordDefinition.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnKeywordDefinition.Name = "tbtnKeywordDefinition";
            this.tbtnKeywordDefinition.Size = new System.Drawing.Size(182, 22);
            this.tbtnKeywordDefinition.Text = "Keyword Definition Lifecycles";
            this.tbtnKeywordDefinition.Click += new System.EventHandler(this.tbtnKeywordDefinition_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
            // 
            // tbtnEditRepeatedKeywords
            // 
            this.tbtnEditRepeatedKeywords.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnEditRepeatedKeywords.Image = ((System.Drawing.Image)(resources.GetObject("tbtnEditRepeatedKeywords.Image")));
            this.tbtnEditRepeatedKeywords.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnEditRepeatedKeywords.Name = "tbtnEditRepeatedKeywords";
            this.tbtnEditRepeatedKeywords.Size = new System.Drawing.Size(213, 22);
            this.tbtnEditRepeatedKeywords.Text = "Edit Repeated Structure Keywords";
            this.tbtnEditRepeatedKeywords.Click += new System.EventHandler(this.tbtnEditRepeatedKeywords_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tbtnAddSubmissionUnit
            // 
            this.tbtnAddSubmissionUnit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnAddSubmissionUnit.Image = ((System.Drawing.Image)(resources.GetObject("tbtnAddSubmissionUnit.Image")));
            this.tbtnAddSubmissionUnit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnAddSubmissionUnit.Name = "tbtnAddSubmissionUnit";
            this.tbtnAddSubmissionUnit.Size = new System.Drawing.Size(128, 22);
            this.tbtnAddSubmissionUnit.Text = "Add SubmissionUnit";
            this.tbtnAddSubmissionUnit.Click += new System.EventHandler(this.tbtnAddSubmissionUnit_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // tbtnExport
            // 
            this.tbtnExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnExport.Image = ((System.Drawing.Image)(resources.GetObject("tbtnExport.Image")));
            this.tbtnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnExport.Name = "tbtnExport";
            this.tbtnExport.Size = new System.Drawing.Size(102, 22);
            this.tbtnExport.Text = "Generate eCTD";
            this.tbtnExport.Click += new System.EventHandler(this.tbtnGenerateECTD_Click);
            // 
            // splitContainerWhole
            // 
            this.splitContainerWhole.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitContainerWhole.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerWhole.Location = new System.Drawing.Point(0, 51);
            this.splitContainerWhole.Name = "splitContainerWhole";
            // 
            // splitContainerWhole.Panel1
            // 
            this.splitContainerWhole.Panel1.Controls.Add(this.toolStripContainer1);
            // 
            // splitContainerWhole.Panel2
            // 
            this.splitContainerWhole.Panel2.Controls.Add(this.splitContainer1);
            this.splitContainerWhole.Panel2.Controls.Add(this.panel3);
            this.splitContainerWhole.Size = new System.Drawing.Size(1076, 619);
            this.splitContainerWhole.SplitterDistance = 446;
            this.splitContainerWhole.TabIndex = 3;
            // 
            // toolStripContainer1
            // 
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Controls.Add(this.tabViews);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.panelSubmissionInfo);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(442, 590);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(442, 615);
            this.toolStripContainer1.TabIndex = 2;
            this.toolStripContainer1.Text = "toolStripContainer1";
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStripTree);
            // 
            // tabViews
            // 
            this.tabViews.Controls.Add(this.tabCurrentView);
            this.tabViews.Controls.Add(this.tabCumulativeView);
            this.tabViews.Controls.Add(this.tabSingleView);
            this.tabViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabViews.Location = new System.Drawing.Point(0, 140);
            this.tabViews.Name = "tabViews";
            this.tabViews.SelectedIndex = 0;
            this.tabViews.Size = new System.Drawing.Size(442, 450);
            this.tabViews.TabIndex = 1;
            this.tabViews.SelectedIndexChanged += new System.EventHandler(this.tabViews_SelectedIndexChanged);
            // 
            // tabCurrentView
            // 
            this.tabCurrentView.Controls.Add(this.treeView);
            this.tabCurrentView.Location = new System.Drawing.Point(4, 22);
            this.tabCurrentView.Name = "tabCurrentView";
            this.tabCurrentView.Size = new System.Drawing.Size(434, 424);
            this.tabCurrentView.TabIndex = 0;
            this.tabCurrentView.Text = "Current View";
            this.tabCurrentView.UseVisualStyleBackColor = true;
            // 
            // treeView
            // 
            this.treeView.AllowDrop = true;
            this.treeView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView.ContextMenuStrip = this.contextMenuStripTree;
            this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView.FullRowSelect = true;
            this.treeView.HideSelection = false;
            this.treeView.ImageIndex = 0;
            this.treeView.Location = new System.Drawing.Point(0, 0);
            this.treeView.mode = eCTDTool.frmMain.ViewMode.Edit;
            this.treeView.Name = "treeView";
            this.treeView.SelectedImageIndex = 0;
            this.treeView.ShowGroupTitle = false;
            this.treeView.Size = new System.Drawing.Size(434, 424);
            this.treeView.StateImageList = this.stateImageList;
            this.treeView.TabIndex = 0;
            this.treeView.viewMode = eCTDTool.eCTDTreeView.ViewMode.Unknown;
            this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView_ItemDrag);
            this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView_DragDrop);
            this.treeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView_DragEnter);
            this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView_DragOver);
            this.treeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView_MouseDown);
            // 
            // contextMenuStripTree
            // 
            this.contextMenuStripTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuUndoDocument,
            this.mnuSeparator1,
            this.mnuSuspendDocument,
            this.mnuReplaceMultiple,
            this.mnuReuse,
            this.mnuAddRepeatable,
            this.mnuSeparator2,
            this.mnuOpenDocument});
            this.contextMenuStripTree.Name = "contextMenuStripTree";
            this.contextMenuStripTree.Size = new System.Drawing.Size(190, 148);
            this.contextMenuStripTree.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTree_Opening);
            // 
            // mnuUndoDocument
            // 
            this.mnuUndoDocument.Name = "mnuUndoDocument";
            this.mnuUndoDocument.Size = new System.Drawing.Size(189, 22);
            this.mnuUndoDocument.Text = "Undo Document";
            this.mnuUndoDocument.Click += new System.EventHandler(this.mnuUndoDocument_Click);
            // 
            // mnuSeparator1
            // 
            this.mnuSeparator1.Name = "mnuSeparator1";
            this.mnuSeparator1.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuSuspendDocument
            // 
            this.mnuSuspendDocument.Name = "mnuSuspendDocument";
            this.mnuSuspendDocument.Size = new System.Drawing.Size(189, 22);
            this.mnuSuspendDocument.Text = "&Suspend Document";
            this.mnuSuspendDocument.Click += new System.EventHandler(this.mnuSuspendDocument_Click);
            // 
            // mnuReplaceMultiple
            // 
            this.mnuReplaceMultiple.Name = "mnuReplaceMultiple";
            this.mnuReplaceMultiple.Size = new System.Drawing.Size(189, 22);
            this.mnuReplaceMultiple.Text = "Replace Multiple...";
            this.mnuReplaceMultiple.Click += new System.EventHandler(this.mnuReplaceMultiple_Click);
            // 
            // mnuReuse
            // 
            this.mnuReuse.Name = "mnuReuse";
            this.mnuReuse.Size = new System.Drawing.Size(189, 22);
            this.mnuReuse.Text = "Reuse...";
            this.mnuReuse.Click += new System.EventHandler(this.mnuReuse_Click);
            // 
            // mnuAddRepeatable
            // 
            this.mnuAddRepeatable.Name = "mnuAddRepeatable";
            this.mnuAddRepeatable.Size = new System.Drawing.Size(189, 22);
            this.mnuAddRepeatable.Text = "Add Repeatable...";
            this.mnuAddRepeatable.Visible = false;
            // 
            // mnuSeparator2
            // 
            this.mnuSeparator2.Name = "mnuSeparator2";
            this.mnuSeparator2.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuOpenDocument
            // 
            this.mnuOpenDocument.Name = "mnuOpenDocument";
            this.mnuOpenDocument.Size = new System.Drawing.Size(189, 22);
            this.mnuOpenDocument.Text = "&Open";
            this.mnuOpenDocument.Click += new System.EventHandler(this.openToolStripMenuItem1_Click);
            // 
            // stateImageList
            // 
            this.stateImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("stateImageList.ImageStream")));
            this.stateImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.stateImageList.Images.SetKeyName(0, "New");
            this.stateImageList.Images.SetKeyName(1, "Replace");
            this.stateImageList.Images.SetKeyName(2, "Suspend");
            this.stateImageList.Images.SetKeyName(3, "NewDocReuse.png");
            this.stateImageList.Images.SetKeyName(4, "NewFileReuse.png");
            this.stateImageList.Images.SetKeyName(5, "ReplaceDocReuse.png");
            this.stateImageList.Images.SetKeyName(6, "ReplaceFileReuse.png");
            this.stateImageList.Images.SetKeyName(7, "DocReuse.png");
            this.stateImageList.Images.SetKeyName(8, "FileReuse.png");
            // 
            // tabCumulativeView
            // 
            this.tabCumulativeView.Controls.Add(this.treeViewCumulative);
            this.tabCumulativeView.Location = new System.Drawing.Point(4, 22);
            this.tabCumulativeView.Name = "tabCumulativeView";
            this.tabCumulativeView.Size = new System.Drawing.Size(434, 424);
            this.tabCumulativeView.TabIndex = 1;
            this.tabCumulativeView.Text = "Cumulative View";
            this.tabCumulativeView.UseVisualStyleBackColor = true;
            // 
            // treeViewCumulative
            // 
            this.treeViewCumulative.AllowDrop = true;
            this.treeViewCumulative.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewCumulative.ContextMenuStrip = this.contextMenuStripTree;
            this.treeViewCumulative.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewCumulative.HideSelection = false;
            this.treeViewCumulative.ImageIndex = 0;
            this.treeViewCumulative.Location = new System.Drawing.Point(0, 0);
            this.treeViewCumulative.mode = eCTDTool.frmMain.ViewMode.Edit;
            this.treeViewCumulative.Name = "treeViewCumulative";
            this.treeViewCumulative.SelectedImageIndex = 0;
            this.treeViewCumulative.ShowGroupTitle = false;
            this.treeViewCumulative.Size = new System.Drawing.Size(434, 424);
            this.treeViewCumulative.StateImageList = this.stateImageList;
            this.treeViewCumulative.TabIndex = 3;
            this.treeViewCumulative.viewMode = eCTDTool.eCTDTreeView.ViewMode.Unknown;
            this.treeViewCumulative.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // tabSingleView
            // 
            this.tabSingleView.Controls.Add(this.treeViewSingle);
            this.tabSingleView.Location = new System.Drawing.Point(4, 22);
            this.tabSingleView.Name = "tabSingleView";
            this.tabSingleView.Size = new System.Drawing.Size(434, 424);
            this.tabSingleView.TabIndex = 2;
            this.tabSingleView.Text = "Sequence View";
            this.tabSingleView.UseVisualStyleBackColor = true;
            this.tabSingleView.Enter += new System.EventHandler(this.tabSingleView_Enter);
            // 
            // treeViewSingle
            // 
            this.treeViewSingle.AllowDrop = true;
            this.treeViewSingle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewSingle.ContextMenuStrip = this.contextMenuStripTree;
            this.treeViewSingle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewSingle.HideSelection = false;
            this.treeViewSingle.ImageIndex = 0;
            this.treeViewSingle.Location = new System.Drawing.Point(0, 0);
            this.treeViewSingle.mode = eCTDTool.frmMain.ViewMode.Edit;
            this.treeViewSingle.Name = "treeViewSingle";
            this.treeViewSingle.SelectedImageIndex = 0;
            this.treeViewSingle.ShowGroupTitle = false;
            this.treeViewSingle.Size = new System.Drawing.Size(434, 424);
            this.treeViewSingle.StateImageList = this.stateImageList;
            this.treeViewSingle.TabIndex = 3;
            this.treeViewSingle.viewMode = eCTDTool.eCTDTreeView.ViewMode.Unknown;
            this.treeViewSingle.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_AfterSelect);
            // 
            // panelSubmissionInfo
            // 
            this.panelSubmissionInfo.BackColor = System.Drawing.SystemColors.Control;
            this.panelSubmissionInfo.Controls.Add(this.cmbSequence);
            this.panelSubmissionInfo.Controls.Add(this.label2);
            this.panelSubmissionInfo.Controls.Add(this.txtSubmissionUnitExtension);
            this.panelSubmissionInfo.Controls.Add(this.label9);
            this.panelSubmissionInfo.Controls.Add(this.txtSubmissionExtension);
            this.panelSubmissionInfo.Controls.Add(this.label7);
            this.panelSubmissionInfo.Controls.Add(this.txtApplicationExtension);
            this.panelSubmissionInfo.Controls.Add(this.label6);
            this.panelSubmissionInfo.Controls.Add(this.txteCTDReceiptNumber);
            this.panelSubmissionInfo.Controls.Add(this.label5);
            this.panelSubmissionInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelSubmissionInfo.Location = new System.Drawing.Point(0, 0);
            this.panelSubmissionInfo.Name = "panelSubmissionInfo";
            this.panelSubmissionInfo.Size = new System.Drawing.Size(442, 140);
            this.panelSubmissionInfo.TabIndex = 1;
            // 
            // cmbSequence
            // 
            this.cmbSequence.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSequence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSequence.FormattingEnabled = true;
            this.cmbSequence.Location = new System.Drawing.Point(170, 108);
            this.cmbSequence.Name = "cmbSequence";
            this.cmbSequence.Size = new System.Drawing.Size(261, 20);
            this.cmbSequence.TabIndex = 4;
            this.cmbSequence.SelectedIndexChanged += new System.EventHandler(this.cmbSequence_SelectedValueChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 111);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(103, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "Sequence Number :";
            // 
            // txtSubmissionUnitExtension
            // 
            this.txtSubmissionUnitExtension.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubmissionUnitExtension.Location = new System.Drawing.Point(170, 83);
            this.txtSubmissionUnitExtension.Name = "txtSubmissionUnitExtension";
            this.txtSubmissionUnitExtension.ReadOnly = true;
            this.txtSubmissionUnitExtension.Size = new System.Drawing.Size(261, 19);
            this.txtSubmissionUnitExtension.TabIndex = 1;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(5, 86);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(159, 12);
            this.label9.TabIndex = 0;
            this.label9.Text = "SubmissionUnit Extension ID :";
            // 
            // txtSubmissionExtension
            // 
            this.txtSubmissionExtension.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtSubmissionExtension.Location = new System.Drawing.Point(170, 58);
            this.txtSubmissionExtension.Name = "txtSubmissionExtension";
            this.txtSubmissionExtension.ReadOnly = true;
            this.txtSubmissionExtension.Size = new System.Drawing.Size(261, 19);
            this.txtSubmissionExtension.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(5, 61);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(138, 12);
            this.label7.TabIndex = 0;
            this.label7.Text = "Submission Extension ID :";
            // 
            // txtApplicationExtension
            // 
            this.txtApplicationExtension.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtApplicationExtension.Location = new System.Drawing.Point(170, 33);
            this.txtApplicationExtension.Name = "txtApplicationExtension";
            this.txtApplicationExtension.ReadOnly = true;
            this.txtApplicationExtension.Size = new System.Drawing.Size(261, 19);
            this.txtApplicationExtension.TabIndex = 1;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(5, 36);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(137, 12);
            this.label6.TabIndex = 0;
            this.label6.Text = "Application Extension ID :";
            // 
            // txteCTDReceiptNumber
            // 
            this.txteCTDReceiptNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txteCTDReceiptNumber.Location = new System.Drawing.Point(170, 8);
            this.txteCTDReceiptNumber.Name = "txteCTDReceiptNumber";
            this.txteCTDReceiptNumber.ReadOnly = true;
            this.txteCTDReceiptNumber.Size = new System.Drawing.Size(261, 19);
            this.txteCTDReceiptNumber.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(5, 11);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(126, 12);
            this.label5.TabIndex = 0;
            this.label5.Text = "eCTD Receipt Number :";
            // 
            // toolStripTree
            // 
            this.toolStripTree.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStripTree.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripTree.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbtnM1,
            this.tbtnM2,
            this.tbtnM3,
            this.tbtnM4,
            this.tbtnM5,
            this.toolStripSeparator2,
            this.tbnExpandAll,
            this.toolStripSeparator7,
            this.tbnCollapseAll,
            this.toolStripSeparator8,
            this.tbtnGroupTitle,
            this.toolStripSeparator11,
            this.tbtnInfoPanel});
            this.toolStripTree.Location = new System.Drawing.Point(3, 0);
            this.toolStripTree.Name = "toolStripTree";
            this.toolStripTree.Size = new System.Drawing.Size(435, 25);
            this.toolStripTree.TabIndex = 5;
            this.toolStripTree.Text = "toolStrip1";
            // 
            // tbtnM1
            // 
            this.tbtnM1.Checked = true;
            this.tbtnM1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbtnM1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtnM1.Image = global::eCTDTool.Properties.Resources.M1;
            this.tbtnM1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnM1.Name = "tbtnM1";
            this.tbtnM1.Size = new System.Drawing.Size(23, 22);
            this.tbtnM1.Text = "M1";
            this.tbtnM1.CheckedChanged += new System.EventHandler(this.tbtnM1_CheckedChanged);
            this.tbtnM1.Click += new System.EventHandler(this.tbtnM1_Click);
            // 
            // tbtnM2
            // 
            this.tbtnM2.Checked = true;
            this.tbtnM2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbtnM2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtnM2.Image = global::eCTDTool.Properties.Resources.M2;
            this.tbtnM2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnM2.Name = "tbtnM2";
            this.tbtnM2.Size = new System.Drawing.Size(23, 22);
            this.tbtnM2.Text = "M2";
            this.tbtnM2.CheckedChanged += new System.EventHandler(this.tbtnM1_CheckedChanged);
            this.tbtnM2.Click += new System.EventHandler(this.tbtnM1_Click);
            // 
            // tbtnM3
            // 
            this.tbtnM3.Checked = true;
            this.tbtnM3.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbtnM3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtnM3.Image = global::eCTDTool.Properties.Resources.M3;
            this.tbtnM3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnM3.Name = "tbtnM3";
            this.tbtnM3.Size = new System.Drawing.Size(23, 22);
            this.tbtnM3.Text = "M3";
            this.tbtnM3.CheckedChanged += new System.EventHandler(this.tbtnM1_CheckedChanged);
            this.tbtnM3.Click += new System.EventHandler(this.tbtnM1_Click);
            // 
            // tbtnM4
            // 
            this.tbtnM4.Checked = true;
            this.tbtnM4.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbtnM4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtnM4.Image = global::eCTDTool.Properties.Resources.M4;
            this.tbtnM4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnM4.Name = "tbtnM4";
            this.tbtnM4.Size = new System.Drawing.Size(23, 22);
            this.tbtnM4.Text = "M4";
            this.tbtnM4.CheckedChanged += new System.EventHandler(this.tbtnM1_CheckedChanged);
            this.tbtnM4.Click += new System.EventHandler(this.tbtnM1_Click);
            // 
            // tbtnM5
            // 
            this.tbtnM5.Checked = true;
            this.tbtnM5.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbtnM5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtnM5.Image = global::eCTDTool.Properties.Resources.M5;
            this.tbtnM5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnM5.Name = "tbtnM5";
            this.tbtnM5.Size = new System.Drawing.Size(23, 22);
            this.tbtnM5.Text = "M5";
            this.tbtnM5.CheckedChanged += new System.EventHandler(this.tbtnM1_CheckedChanged);
            this.tbtnM5.Click += new System.EventHandler(this.tbtnM1_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tbnExpandAll
            // 
            this.tbnExpandAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnExpandAll.Image = ((System.Drawing.Image)(resources.GetObject("tbnExpandAll.Image")));
            this.tbnExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnExpandAll.Name = "tbnExpandAll";
            this.tbnExpandAll.Size = new System.Drawing.Size(72, 22);
            this.tbnExpandAll.Text = "Expand All";
            this.tbnExpandAll.Click += new System.EventHandler(this.tbnExpandAll_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // tbnCollapseAll
            // 
            this.tbnCollapseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnCollapseAll.Image = ((System.Drawing.Image)(resources.GetObject("tbnCollapseAll.Image")));
            this.tbnCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnCollapseAll.Name = "tbnCollapseAll";
            this.tbnCollapseAll.Size = new System.Drawing.Size(78, 22);
            this.tbnCollapseAll.Text = "Collapse All";
            this.tbnCollapseAll.Click += new System.EventHandler(this.tbnCollapseAll_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(6, 25);
            // 
            // tbtnGroupTitle
            // 
            this.tbtnGroupTitle.Checked = true;
            this.tbtnGroupTitle.CheckOnClick = true;
            this.tbtnGroupTitle.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbtnGroupTitle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnGroupTitle.Image = ((System.Drawing.Image)(resources.GetObject("tbtnGroupTitle.Image")));
            this.tbtnGroupTitle.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnGroupTitle.Name = "tbtnGroupTitle";
            this.tbtnGroupTitle.Size = new System.Drawing.Size(77, 22);
            this.tbtnGroupTitle.Text = "Group Title";
            this.tbtnGroupTitle.CheckedChanged += new System.EventHandler(this.tbtnGroupTitle_CheckedChanged);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // tbtnInfoPanel
            // 
            this.tbtnInfoPanel.Checked = true;
            this.tbtnInfoPanel.CheckOnClick = true;
            this.tbtnInfoPanel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tbtnInfoPanel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbtnInfoPanel.Image = ((System.Drawing.Image)(resources.GetObject("tbtnInfoPanel.Image")));
            this.tbtnInfoPanel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtnInfoPanel.Name = "tbtnInfoPanel";
            this.tbtnInfoPanel.Size = new System.Drawing.Size(66, 22);
            this.tbtnInfoPanel.Text = "InfoPanel";
            this.tbtnInfoPanel.CheckedChanged += new System.EventHandler(this.tbtnInfoPanel_CheckedChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 36);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.formPanel);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.documentListView);
            this.splitContainer1.Size = new System.Drawing.Size(622, 579);
            this.splitContainer1.SplitterDistance = 289;
            this.splitContainer1.TabIndex = 5;
            // 
            // formPanel
            // 
            this.formPanel.Controls.Add(this.tabLifecycles);
            this.formPanel.Controls.Add(this.btnStudyKeyword);
            this.formPanel.Controls.Add(this.label1);
            this.formPanel.Controls.Add(this.listProperties);
            this.formPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.formPanel.Location = new System.Drawing.Point(0, 0);
            this.formPanel.Name = "formPanel";
            this.formPanel.Size = new System.Drawing.Size(622, 289);
            this.formPanel.TabIndex = 1;
            // 
            // tabLifecycles
            // 
            this.tabLifecycles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabLifecycles.Controls.Add(this.tabFileLifecycles);
            this.tabLifecycles.Location = new System.Drawing.Point(16, 102);
            this.tabLifecycles.Name = "tabLifecycles";
            this.tabLifecycles.SelectedIndex = 0;
            this.tabLifecycles.Size = new System.Drawing.Size(596, 175);
            this.tabLifecycles.TabIndex = 4;
            // 
            // tabFileLifecycles
            // 
            this.tabFileLifecycles.Controls.Add(this.listLifecycles);
            this.tabFileLifecycles.Location = new System.Drawing.Point(4, 22);
            this.tabFileLifecycles.Name = "tabFileLifecycles";
            this.tabFileLifecycles.Padding = new System.Windows.Forms.Padding(3);
            this.tabFileLifecycles.Size = new System.Drawing.Size(588, 149);
            this.tabFileLifecycles.TabIndex = 0;
            this.tabFileLifecycles.Text = "Lifecycles";
            this.tabFileLifecycles.UseVisualStyleBackColor = true;
            // 
            // listLifecycles
            // 
            this.listLifecycles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5,
            this.columnHeader6});
            this.listLifecycles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listLifecycles.FullRowSelect = true;
            this.listLifecycles.Location = new System.Drawing.Point(3, 3);
            this.listLifecycles.Name = "listLifecycles";
            this.listLifecycles.ShowItemToolTips = true;
            this.listLifecycles.Size = new System.Drawing.Size(582, 143);
            this.listLifecycles.TabIndex = 0;
            this.listLifecycles.UseCompatibleStateImageBehavior = false;
            this.listLifecycles.View = System.Windows.Forms.View.Details;
            this.listLifecycles.Resize += new System.EventHandler(this.listLifecycles_Resize);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Sequence";
            this.columnHeader3.Width = 72;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Operation";
            this.columnHeader4.Width = 76;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Before Operation";
            this.columnHeader5.Width = 155;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "After Operation";
            this.columnHeader6.Width = 155;
            // 
            // btnStudyKeyword
            // 
            this.btnStudyKeyword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStudyKeyword.Location = new System.Drawing.Point(508, 73);
            this.btnStudyKeyword.Name = "btnStudyKeyword";
            this.btnStudyKeyword.Size = new System.Drawing.Size(104, 23);
            this.btnStudyKeyword.TabIndex = 3;
            this.btnStudyKeyword.Text = "Study Keywords";
            this.btnStudyKeyword.UseVisualStyleBackColor = true;
            this.btnStudyKeyword.Click += new System.EventHandler(this.btnStudyKeyword_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(14, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "Properties";
            // 
            // listProperties
            // 
            this.listProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listProperties.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.listProperties.FullRowSelect = true;
            listViewGroup5.Header = "CoU Properties";
            listViewGroup5.Name = "CoUProperties";
            listViewGroup6.Header = "Document Properties";
            listViewGroup6.Name = "DocumentProperties";
            listViewGroup7.Header = "Keywords Properties";
            listViewGroup7.Name = "KeywordsProperties";
            listViewGroup8.Header = "Reuse Properties";
            listViewGroup8.Name = "ReuseProperties";
            this.listProperties.Groups.AddRange(new System.Windows.Forms.ListViewGroup[] {
            listViewGroup5,
            listViewGroup6,
            listViewGroup7,
            listViewGroup8});
            this.listProperties.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            listViewItem28.Group = listViewGroup5;
            listViewItem29.Group = listViewGroup5;
            listViewItem29.Tag = "priorityNumber";
            listViewItem30.Group = listViewGroup6;
            listViewItem30.Tag = "docid";
            listViewItem31.Group = listViewGroup6;
            listViewItem31.Tag = "title";
            listViewItem32.Group = listViewGroup6;
            listViewItem32.Tag = "sourceFilePath";
            listViewItem33.Group = listViewGroup6;
            listViewItem34.Group = listViewGroup6;
            listViewItem34.Tag = "outputPath";
            listViewItem35.Group = listViewGroup6;
            listViewItem35.Tag = "outputFilename";
            listViewItem36.Group = listViewGroup6;
            listViewItem37.Group = listViewGroup7;
            listViewItem37.Tag = "1";
            listViewItem38.Group = listViewGroup7;
            listViewItem38.Tag = "2";
            listViewItem39.Group = listViewGroup7;
            listViewItem39.Tag = "3";
            listViewItem40.Group = listViewGroup7;
            listViewItem40.Tag = "4";
            listViewItem41.Group = listViewGroup7;
            listViewItem41.Tag = "5";
            listViewItem42.Group = listViewGroup7;
            listViewItem42.Tag = "6";
            listViewItem43.Group = listViewGroup7;
            listViewItem43.Tag = "7";
            listViewItem44.Group = listViewGroup7;
            listViewItem44.Tag = "8";
            listViewItem45.Group = listViewGroup7;
            listViewItem45.Tag = "9";
            listViewItem46.Group = listViewGroup7;
            listViewItem46.Tag = "10";
            listViewItem47.Group = listViewGroup7;
            listViewItem47.Tag = "11";
            listViewItem48.Group = listViewGroup7;
            listViewItem48.Tag = "13";
            listViewItem49.Group = listViewGroup7;
            listViewItem49.Tag = "112";
            listViewItem50.Group = listViewGroup7;
            listViewItem50.Tag = "113";
            listViewItem51.Group = listViewGroup7;
            listViewItem51.Tag = "114";
            listViewItem52.Group = listViewGroup7;
            listViewItem52.Tag = "115";
            listViewItem53.Group = listViewGroup7;
            listViewItem53.Tag = "116";
            listViewItem54.Group = listViewGroup7;
            listViewItem54.Tag = "207";
            listViewItem55.Group = listViewGroup8;
            listViewItem56.Group = listViewGroup8;
            listViewItem57.Group = listViewGroup8;
            listViewItem58.Group = listViewGroup8;
            this.listProperties.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem28,
            listViewItem29,
            listViewItem30,
            listViewItem31,
            listViewItem32,
            listViewItem33,
            listViewItem34,
            listViewItem35,
            listViewItem36,
            listViewItem37,
            listViewItem38,
            listViewItem39,
            listViewItem40,
            listViewItem41,
            listViewItem42,
            listViewItem43,
            listViewItem44,
            listViewItem45,
            listViewItem46,
            listViewItem47,
            listViewItem48,
            listViewItem49,
            listViewItem50,
            listViewItem51,
            listViewItem52,
            listViewItem53,
            listViewItem54,
            listViewItem55,
            listViewItem56,
            listViewItem57,
            listViewItem58});
            this.listProperties.Location = new System.Drawing.Point(16, 26);
            this.listProperties.Name = "listProperties";
            this.listProperties.ShowItemToolTips = true;
            this.listProperties.Size = new System.Drawing.Size(596, 41);
            this.listProperties.SmallImageList = this.propertyImageList;
            this.listProperties.TabIndex = 0;
            this.listProperties.UseCompatibleStateImageBehavior = false;
            this.listProperties.View = System.Windows.Forms.View.Details;
            this.listProperties.DoubleClick += new System.EventHandler(this.listProperties_DoubleClick);
            this.listProperties.Resize += new System.EventHandler(this.listProperties_Resize);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Property Name";
            this.columnHeader1.Width = 140;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Value";
            // 
            // propertyImageList
            // 
            this.propertyImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("propertyImageList.ImageStream")));
            this.propertyImageList.TransparentColor = System.Drawing.Color.Transparent;
            this.propertyImageList.Images.SetKeyName(0, "Pen16.png");
            // 
            // documentListView
            // 
            this.documentListView.AllowDrop = true;
            this.documentListView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.documentListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.CoUCode,
            this.Sequence,
            this.GroupTitle,
            this.PriorityNumber,
            this.DocumentTitle,
            this.OutputFilename,
            this.DocumentID,
            this.SHA256,
            this.FileSize});
            this.documentListView.ContextMenuStrip = this.contextMenuStripDocumentList;
            this.documentListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.documentListView.FullRowSelect = true;
            this.documentListView.Location = new System.Drawing.Point(0, 0);
            this.documentListView.Name = "documentListView";
            this.documentListView.ShowItemToolTips = true;
            this.documentListView.Size = new System.Drawing.Size(622, 286);
            this.documentListView.SmallImageList = this.smallImageListForDocumentList;
            this.documentListView.StateImageList = this.stateImageList;
            this.documentListView.TabIndex = 2;
            this.documentListView.UseCompatibleStateImageBehavior = false;
            this.documentListView.View = System.Windows.Forms.View.Details;
            this.documentListView.VirtualMode = true;
            this.documentListView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.documentListView_ItemDrag);
            this.documentListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.documentListView_RetrieveVirtualItem);
            this.documentListView.DragDrop += new System.Windows.Forms.DragEventHandler(this.documentListView_DragDrop);
            this.documentListView.DragEnter += new System.Windows.Forms.DragEventHandler(this.documentListView_DragEnter);
            this.documentListView.DoubleClick += new System.EventHandler(this.documentListView_DoubleClick);
            // 
            // CoUCode
            // 
            this.CoUCode.Text = "CoU Code";
            this.CoUCode.Width = 140;
            // 
            // Sequence
            // 
            this.Sequence.Text = "Sequence";
            this.Sequence.Width = 36;
            // 
            // GroupTitle
            // 
            this.GroupTitle.Text = "Group Title";
            this.GroupTitle.Width = 150;
            // 
            // PriorityNumber
            // 
            this.PriorityNumber.Text = "Priority Number";
            this.PriorityNumber.Width = 50;
            // 
            // DocumentTitle
            // 
            this.DocumentTitle.Text = "Document Title";
            this.DocumentTitle.Width = 150;
            // 
            // OutputFilename
            // 
            this.OutputFilename.Text = "Outout Filename";
            this.OutputFilename.Width = 100;
            // 
            // DocumentID
            // 
            this.DocumentID.Text = "Document Root ID";
            this.DocumentID.Width = 100;
            // 
            // SHA256
            // 
            this.SHA256.Text = "SHA256";
            this.SHA256.Width = 100;
            // 
            // FileSize
            // 
            this.FileSize.Text = "File Size";
            // 
            // contextMenuStripDocumentList
            // 
            this.contextMenuStripDocumentList.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem});
            this.contextMenuStripDocumentList.Name = "contextMenuStripDocumentList";
            this.contextMenuStripDocumentList.Size = new System.Drawing.Size(107, 26);
            this.contextMenuStripDocumentList.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripDocumentList_Opening);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // smallImageListForDocumentList
            // 
            this.smallImageListForDocumentList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.smallImageListForDocumentList.ImageSize = new System.Drawing.Size(16, 16);
            this.smallImageListForDocumentList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.ButtonShadow;
            this.panel3.Controls.Add(this.lblFocusNode);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(622, 36);
            this.panel3.TabIndex = 4;
            // 
            // lblFocusNode
            // 
            this.lblFocusNode.AutoSize = true;
            this.lblFocusNode.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.lblFocusNode.ForeColor = System.Drawing.SystemColors.Window;
            this.lblFocusNode.Location = new System.Drawing.Point(13, 8);
            this.lblFocusNode.Name = "lblFocusNode";
            this.lblFocusNode.Size = new System.Drawing.Size(108, 16);
            this.lblFocusNode.TabIndex = 0;
            this.lblFocusNode.Text = "lblFocusNode";
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1076, 692);
            this.Controls.Add(this.splitContainerWhole);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.mainMenu);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.mainMenu;
            this.Name = "frmMain";
            this.Text = "JP eCTD Test Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.splitContainerWhole.Panel1.ResumeLayout(false);
            this.splitContainerWhole.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerWhole)).EndInit();
            this.splitContainerWhole.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.tabViews.ResumeLayout(false);
            this.tabCurrentView.ResumeLayout(false);
            this.contextMenuStripTree.ResumeLayout(false);
            this.tabCumulativeView.ResumeLayout(false);
            this.tabSingleView.ResumeLayout(false);
            this.panelSubmissionInfo.ResumeLayout(false);
            this.panelSubmissionInfo.PerformLayout();
            this.toolStripTree.ResumeLayout(false);
            this.toolStripTree.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.formPanel.ResumeLayout(false);
            this.formPanel.PerformLayout();
            this.tabLifecycles.ResumeLayout(false);
            this.tabFileLifecycles.ResumeLayout(false);
            this.contextMenuStripDocumentList.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
