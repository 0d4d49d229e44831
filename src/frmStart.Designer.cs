namespace eCTDTool
{
    partial class frmStart
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStart));
            this.btnCreate = new System.Windows.Forms.Button();
            this.btnEdit = new System.Windows.Forms.Button();
            this.btnView = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.btnAddSubmission = new System.Windows.Forms.Button();
            this.btnConfiguration = new System.Windows.Forms.Button();
            this.btnCodesetSetup = new System.Windows.Forms.Button();
            this.btnBrowseDocumentPool = new System.Windows.Forms.Button();
            this.SubmissionListView = new System.Windows.Forms.ListView();
            this.coleCTDReceiptNumber = new System.Windows.Forms.ColumnHeader();
            this.colApplicationExtension = new System.Windows.Forms.ColumnHeader();
            this.colSubmissionExtension = new System.Windows.Forms.ColumnHeader();
            this.colSubmissionUnitExtension = new System.Windows.Forms.ColumnHeader();
            this.colSequenceNumber = new System.Windows.Forms.ColumnHeader();
            this.colICHCV = new System.Windows.Forms.ColumnHeader();
            this.colRegionalCV = new System.Windows.Forms.ColumnHeader();
            this.colUserCV = new System.Windows.Forms.ColumnHeader();
            this.btnCopySubmissoin = new System.Windows.Forms.Button();
            this.btnDeleteSubmission = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btnSchemaValidate = new System.Windows.Forms.Button();
            this.btnCheckHL7Items = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnCreate
            // 
            this.btnCreate.Image = global::eCTDTool.Properties.Resources.New_folder24;
            this.btnCreate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCreate.Location = new System.Drawing.Point(264, 12);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnCreate.Size = new System.Drawing.Size(120, 36);
            this.btnCreate.TabIndex = 2;
            this.btnCreate.Text = "Create";
            this.toolTip1.SetToolTip(this.btnCreate, "Create New Submission");
            this.btnCreate.UseVisualStyleBackColor = true;
            this.btnCreate.Click += new System.EventHandler(this.btnCreate_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::eCTDTool.Properties.Resources.Write24;
            this.btnEdit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnEdit.Location = new System.Drawing.Point(12, 12);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnEdit.Size = new System.Drawing.Size(120, 36);
            this.btnEdit.TabIndex = 0;
            this.btnEdit.Text = "Edit";
            this.toolTip1.SetToolTip(this.btnEdit, "Edit Current SubmissionUnit");
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnView
            // 
            this.btnView.Image = global::eCTDTool.Properties.Resources.Search_document24;
            this.btnView.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnView.Location = new System.Drawing.Point(138, 12);
            this.btnView.Name = "btnView";
            this.btnView.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnView.Size = new System.Drawing.Size(120, 36);
            this.btnView.TabIndex = 1;
            this.btnView.Text = "View";
            this.toolTip1.SetToolTip(this.btnView, "View Submission");
            this.btnView.UseVisualStyleBackColor = true;
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // btnImport
            // 
            this.btnImport.Image = global::eCTDTool.Properties.Resources.Downloads24;
            this.btnImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnImport.Location = new System.Drawing.Point(390, 12);
            this.btnImport.Name = "btnImport";
            this.btnImport.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnImport.Size = new System.Drawing.Size(120, 36);
            this.btnImport.TabIndex = 3;
            this.btnImport.Text = "Import";
            this.toolTip1.SetToolTip(this.btnImport, "Import XML");
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnAddSubmission
            // 
            this.btnAddSubmission.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAddSubmission.Enabled = false;
            this.btnAddSubmission.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAddSubmission.Location = new System.Drawing.Point(12, 306);
            this.btnAddSubmission.Name = "btnAddSubmission";
            this.btnAddSubmission.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnAddSubmission.Size = new System.Drawing.Size(120, 36);
            this.btnAddSubmission.TabIndex = 10;
            this.btnAddSubmission.Text = "Add Submission";
            this.btnAddSubmission.UseVisualStyleBackColor = true;
            this.btnAddSubmission.Click += new System.EventHandler(this.btnAddSubmission_Click);
            // 
            // btnConfiguration
            // 
            this.btnConfiguration.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnConfiguration.Location = new System.Drawing.Point(516, 12);
            this.btnConfiguration.Name = "btnConfiguration";
            this.btnConfiguration.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnConfiguration.Size = new System.Drawing.Size(120, 36);
            this.btnConfiguration.TabIndex = 4;
            this.btnConfiguration.Text = "Schema && Output Path";
            this.btnConfiguration.UseVisualStyleBackColor = true;
            this.btnConfiguration.Click += new System.EventHandler(this.btnConfiguration_Click);
            // 
            // btnCodesetSetup
            // 
            this.btnCodesetSetup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCodesetSetup.Location = new System.Drawing.Point(642, 12);
            this.btnCodesetSetup.Name = "btnCodesetSetup";
            this.btnCodesetSetup.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnCodesetSetup.Size = new System.Drawing.Size(120, 36);
            this.btnCodesetSetup.TabIndex = 5;
            this.btnCodesetSetup.Text = "Codeset Setup";
            this.btnCodesetSetup.UseVisualStyleBackColor = true;
            this.btnCodesetSetup.Click += new System.EventHandler(this.btnCodesetSetup_Click);
            // 
            // btnBrowseDocumentPool
            // 
            this.btnBrowseDocumentPool.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnBrowseDocumentPool.Location = new System.Drawing.Point(768, 12);
            this.btnBrowseDocumentPool.Name = "btnBrowseDocumentPool";
            this.btnBrowseDocumentPool.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnBrowseDocumentPool.Size = new System.Drawing.Size(120, 36);
            this.btnBrowseDocumentPool.TabIndex = 6;
            this.btnBrowseDocumentPool.Text = "Document Pool";
            this.btnBrowseDocumentPool.UseVisualStyleBackColor = true;
            this.btnBrowseDocumentPool.Click += new System.EventHandler(this.btnBrowseDocumentPool_Click);
            // 
            // SubmissionListView
            // 
            this.SubmissionListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SubmissionListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.coleCTDReceiptNumber,
            this.colApplicationExtension,
            this.colSubmissionExtension,
            this.colSubmissionUnitExtension,
            this.colSequenceNumber,
            this.colICHCV,
            this.colRegionalCV,
            this.colUserCV});
            this.SubmissionListView.FullRowSelect = true;
            this.SubmissionListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.SubmissionListView.HideSelection = false;
            this.SubmissionListView.Location = new System.Drawing.Point(12, 54);
            this.SubmissionListView.MultiSelect = false;
            this.SubmissionListView.Name = "SubmissionListView";
            this.SubmissionListView.ShowItemToolTips = true;
            this.SubmissionListView.Size = new System.Drawing.Size(1001, 244);
            this.SubmissionListView.TabIndex = 9;
            this.SubmissionListView.UseCompatibleStateImageBehavior = false;
            this.SubmissionListView.View = System.Windows.Forms.View.Details;
            this.SubmissionListView.VirtualMode = true;
            this.SubmissionListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.SubmissionListView_RetrieveVirtualItem);
            this.SubmissionListView.SelectedIndexChanged += new System.EventHandler(this.SubmissionListView_SelectedIndexChanged);
            this.SubmissionListView.VirtualItemsSelectionRangeChanged += new System.Windows.Forms.ListViewVirtualItemsSelectionRangeChangedEventHandler(this.SubmissionListView_VirtualItemsSelectionRangeChanged);
            this.SubmissionListView.DoubleClick += new System.EventHandler(this.SubmissionListView_DoubleClick);
            // 
            // coleCTDReceiptNumber
            // 
            this.coleCTDReceiptNumber.Text = "eCTD Receipt Number";
            this.coleCTDReceiptNumber.Width = 128;
            // 
            // colApplicationExtension
            // 
            this.colApplicationExtension.Text = "Application Extension ID";
            this.colApplicationExtension.Width = 126;
            // 
            // colSubmissionExtension
            // 
            this.colSubmissionExtension.Text = "Submission Extension ID";
            this.colSubmissionExtension.Width = 126;
            // 
            // colSubmissionUnitExtension
            // 
            this.colSubmissionUnitExtension.Text = "SubmissionUnit Extension ID";
            this.colSubmissionUnitExtension.Width = 146;
            // 
            // colSequenceNumber
            // 
            this.colSequenceNumber.Text = "Sequence Number";
            this.colSequenceNumber.Width = 104;
            // 
            // colICHCV
            // 
            this.colICHCV.Text = "ICH CV";
            this.colICHCV.Width = 100;
            // 
            // colRegionalCV
            // 
            this.colRegionalCV.Text = "JP Regional CV";
            this.colRegionalCV.Width = 100;
            // 
            // colUserCV
            // 
            this.colUserCV.Text = "User CV";
            this.colUserCV.Width = 100;
            // 
            // btnCopySubmissoin
            // 
            this.btnCopySubmissoin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnCopySubmissoin.Enabled = false;
            this.btnCopySubmissoin.Image = global::eCTDTool.Properties.Resources.Copy24;
            this.btnCopySubmissoin.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCopySubmissoin.Location = new System.Drawing.Point(138, 306);
            this.btnCopySubmissoin.Name = "btnCopySubmissoin";
            this.btnCopySubmissoin.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnCopySubmissoin.Size = new System.Drawing.Size(120, 36);
            this.btnCopySubmissoin.TabIndex = 11;
            this.btnCopySubmissoin.Text = "Copy";
            this.btnCopySubmissoin.UseVisualStyleBackColor = true;
            this.btnCopySubmissoin.Click += new System.EventHandler(this.btnCopySubmissoin_Click);
            // 
            // btnDeleteSubmission
            // 
            this.btnDeleteSubmission.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeleteSubmission.Enabled = false;
            this.btnDeleteSubmission.Image = global::eCTDTool.Properties.Resources.Trash24;
            this.btnDeleteSubmission.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDeleteSubmission.Location = new System.Drawing.Point(264, 306);
            this.btnDeleteSubmission.Name = "btnDeleteSubmission";
            this.btnDeleteSubmission.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnDeleteSubmission.Size = new System.Drawing.Size(120, 36);
            this.btnDeleteSubmission.TabIndex = 12;
            this.btnDeleteSubmission.Text = "Delete";
            this.toolTip1.SetToolTip(this.btnDeleteSubmission, "Delete Submission or Last SubmissionUnit");
            this.btnDeleteSubmission.UseVisualStyleBackColor = true;
            this.btnDeleteSubmission.Click += new System.EventHandler(this.btnDeleteSubmission_Click);
            // 
            // btnExit
            // 
            this.btnExit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnExit.Location = new System.Drawing.Point(893, 306);
            this.btnExit.Name = "btnExit";
            this.btnExit.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnExit.Size = new System.Drawing.Size(120, 36);
            this.btnExit.TabIndex = 13;
            this.btnExit.Text = "Exit";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnSchemaValidate
            // 
            this.btnSchemaValidate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSchemaValidate.Location = new System.Drawing.Point(894, 12);
            this.btnSchemaValidate.Name = "btnSchemaValidate";
            this.btnSchemaValidate.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnSchemaValidate.Size = new System.Drawing.Size(120, 36);
            this.btnSchemaValidate.TabIndex = 7;
            this.btnSchemaValidate.Text = "Schema Validation";
            this.btnSchemaValidate.UseVisualStyleBackColor = true;
            this.btnSchemaValidate.Click += new System.EventHandler(this.btnSchemaValidate_Click);
            // 
            // btnCheckHL7Items
            // 
            this.btnCheckHL7Items.Image = global::eCTDTool.Properties.Resources.Search_document241;
            this.btnCheckHL7Items.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCheckHL7Items.Location = new System.Drawing.Point(1020, 12);
            this.btnCheckHL7Items.Name = "btnCheckHL7Items";
            this.btnCheckHL7Items.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.btnCheckHL7Items.Size = new System.Drawing.Size(54, 36);
            this.btnCheckHL7Items.TabIndex = 8;
            this.btnCheckHL7Items.UseVisualStyleBackColor = true;
            this.btnCheckHL7Items.Visible = false;
            this.btnCheckHL7Items.Click += new System.EventHandler(this.btnCheckHL7Items_Click);
            // 
            // frmStart
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1025, 352);
            this.Controls.Add(this.SubmissionListView);
            this.Controls.Add(this.btnCheckHL7Items);
            this.Controls.Add(this.btnSchemaValidate);
            this.Controls.Add(this.btnBrowseDocumentPool);
            this.Controls.Add(this.btnCodesetSetup);
            this.Controls.Add(this.btnConfiguration);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnDeleteSubmission);
            this.Controls.Add(this.btnCopySubmissoin);
            this.Controls.Add(this.btnAddSubmission);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnView);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.btnCreate);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmStart";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "JP eCTD Test Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmStart_FormClosing);
            this.Load += new System.EventHandler(this.frmStart_Load);
            this.Shown += new System.EventHandler(this.frmStart_Shown);
            this.VisibleChanged += new System.EventHandler(this.frmStart_VisibleChanged);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnCreate;
        private System.Windows.Forms.Button btnEdit;
        private System.Windows.Forms.Button btnView;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Button btnAddSubmission;
        private System.Windows.Forms.Button btnConfiguration;
        private System.Windows.Forms.Button btnCodesetSetup;
        private System.Windows.Forms.Button btnBrowseDocumentPool;
        private System.Windows.Forms.ListView SubmissionListView;
        private System.Windows.Forms.ColumnHeader colApplicationExtension;
        private System.Windows.Forms.ColumnHeader colICHCV;
        private System.Windows.Forms.ColumnHeader colRegionalCV;
        private System.Windows.Forms.Button btnCopySubmissoin;
        private System.Windows.Forms.Button btnDeleteSubmission;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ColumnHeader colSubmissionExtension;
        private System.Windows.Forms.ColumnHeader colSequenceNumber;
        private System.Windows.Forms.ColumnHeader colUserCV;
        private System.Windows.Forms.ColumnHeader coleCTDReceiptNumber;
        private System.Windows.Forms.ColumnHeader colSubmissionUnitExtension;
        private System.Windows.Forms.Button btnSchemaValidate;
        private System.Windows.Forms.Button btnCheckHL7Items;
    }
}
