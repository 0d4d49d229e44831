namespace eCTDTool
{
    partial class frmRepeatedStructureKeywords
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

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.m23sListView = new System.Windows.Forms.ListView();
            this.colSubstance = new System.Windows.Forms.ColumnHeader();
            this.colSubstanceDesc = new System.Windows.Forms.ColumnHeader();
            this.colManufacture = new System.Windows.Forms.ColumnHeader();
            this.colManufacturerDesc = new System.Windows.Forms.ColumnHeader();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.m32sListView = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.m23pListView = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.m32pListView = new System.Windows.Forms.ListView();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.m32A3ListView = new System.Windows.Forms.ListView();
            this.columnHeader21 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader22 = new System.Windows.Forms.ColumnHeader();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.m273ListView = new System.Windows.Forms.ListView();
            this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader19 = new System.Windows.Forms.ColumnHeader();
            this.tabPage7 = new System.Windows.Forms.TabPage();
            this.m535ListView = new System.Windows.Forms.ListView();
            this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader20 = new System.Windows.Forms.ColumnHeader();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btnEdit = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.tabPage7.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Controls.Add(this.tabPage7);
            this.tabControl1.Location = new System.Drawing.Point(13, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(563, 277);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.m23sListView);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(555, 251);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "2.3.S";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // m23sListView
            // 
            this.m23sListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colSubstance,
            this.colSubstanceDesc,
            this.colManufacture,
            this.colManufacturerDesc});
            this.m23sListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m23sListView.FullRowSelect = true;
            this.m23sListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m23sListView.HideSelection = false;
            this.m23sListView.Location = new System.Drawing.Point(3, 3);
            this.m23sListView.MultiSelect = false;
            this.m23sListView.Name = "m23sListView";
            this.m23sListView.Size = new System.Drawing.Size(549, 245);
            this.m23sListView.TabIndex = 0;
            this.m23sListView.UseCompatibleStateImageBehavior = false;
            this.m23sListView.View = System.Windows.Forms.View.Details;
            this.m23sListView.VirtualMode = true;
            this.m23sListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.m23sListView_RetrieveVirtualItem);
            this.m23sListView.SelectedIndexChanged += new System.EventHandler(this.m23sListView_SelectedIndexChanged);
            // 
            // colSubstance
            // 
            this.colSubstance.Text = "Substance";
            this.colSubstance.Width = 84;
            // 
            // colSubstanceDesc
            // 
            this.colSubstanceDesc.Text = "Substance Description";
            this.colSubstanceDesc.Width = 140;
            // 
            // colManufacture
            // 
            this.colManufacture.Text = "Manufacture";
            this.colManufacture.Width = 122;
            // 
            // colManufacturerDesc
            // 
            this.colManufacturerDesc.Text = "Manufacturer Description";
            this.colManufacturerDesc.Width = 178;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.m32sListView);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(555, 251);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "3.2.S";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // m32sListView
            // 
            this.m32sListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader3,
            this.columnHeader1,
            this.columnHeader4,
            this.columnHeader2});
            this.m32sListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m32sListView.FullRowSelect = true;
            this.m32sListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m32sListView.HideSelection = false;
            this.m32sListView.Location = new System.Drawing.Point(3, 3);
            this.m32sListView.MultiSelect = false;
            this.m32sListView.Name = "m32sListView";
            this.m32sListView.Size = new System.Drawing.Size(549, 245);
            this.m32sListView.TabIndex = 1;
            this.m32sListView.UseCompatibleStateImageBehavior = false;
            this.m32sListView.View = System.Windows.Forms.View.Details;
            this.m32sListView.VirtualMode = true;
            this.m32sListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.m32sListView_RetrieveVirtualItem);
            this.m32sListView.SelectedIndexChanged += new System.EventHandler(this.m32sListView_SelectedIndexChanged);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Substance";
            this.columnHeader3.Width = 102;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Substance Description";
            this.columnHeader1.Width = 152;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Manufacturer";
            this.columnHeader4.Width = 88;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Manufacturer Description";
            this.columnHeader2.Width = 180;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.m23pListView);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(555, 251);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "2.3.P";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // m23pListView
            // 
            this.m23pListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader13,
            this.columnHeader6,
            this.columnHeader14,
            this.columnHeader7,
            this.columnHeader15});
            this.m23pListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m23pListView.FullRowSelect = true;
            this.m23pListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m23pListView.HideSelection = false;
            this.m23pListView.Location = new System.Drawing.Point(3, 3);
            this.m23pListView.MultiSelect = false;
            this.m23pListView.Name = "m23pListView";
            this.m23pListView.Size = new System.Drawing.Size(549, 245);
            this.m23pListView.TabIndex = 1;
            this.m23pListView.UseCompatibleStateImageBehavior = false;
            this.m23pListView.View = System.Windows.Forms.View.Details;
            this.m23pListView.VirtualMode = true;
            this.m23pListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.m23pListView_RetrieveVirtualItem);
            this.m23pListView.SelectedIndexChanged += new System.EventHandler(this.m23pListView_SelectedIndexChanged);
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Product";
            this.columnHeader5.Width = 76;
            // 
            // columnHeader13
            // 
            this.columnHeader13.Text = "Product Description";
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Manufacturer";
            this.columnHeader6.Width = 96;
            // 
            // columnHeader14
            // 
            this.columnHeader14.Text = "Manufacturer Description";
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "Dosage form";
            this.columnHeader7.Width = 116;
            // 
            // columnHeader15
            // 
            this.columnHeader15.Text = "Dosage form Description";
            this.columnHeader15.Width = 92;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.m32pListView);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(555, 251);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "3.2.P";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // m32pListView
            // 
            this.m32pListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader8,
            this.columnHeader16,
            this.columnHeader9,
            this.columnHeader17,
            this.columnHeader10,
            this.columnHeader18});
            this.m32pListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m32pListView.FullRowSelect = true;
            this.m32pListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m32pListView.HideSelection = false;
            this.m32pListView.Location = new System.Drawing.Point(3, 3);
            this.m32pListView.MultiSelect = false;
            this.m32pListView.Name = "m32pListView";
            this.m32pListView.Size = new System.Drawing.Size(549, 245);
            this.m32pListView.TabIndex = 2;
            this.m32pListView.UseCompatibleStateImageBehavior = false;
            this.m32pListView.View = System.Windows.Forms.View.Details;
            this.m32pListView.VirtualMode = true;
            this.m32pListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.m32pListView_RetrieveVirtualItem);
            this.m32pListView.SelectedIndexChanged += new System.EventHandler(this.m32pListView_SelectedIndexChanged);
            // 
            // columnHeader8
            // 
            this.columnHeader8.Text = "Product";
            this.columnHeader8.Width = 86;
            // 
            // columnHeader16
            // 
            this.columnHeader16.Text = "Product Description";
            this.columnHeader16.Width = 102;
            // 
            // columnHeader9
            // 
            this.columnHeader9.Text = "Manufacturer";
            this.columnHeader9.Width = 94;
            // 
            // columnHeader17
            // 
            this.columnHeader17.Text = "Manufacturer Description";
            this.columnHeader17.Width = 92;
            // 
            // columnHeader10
            // 
            this.columnHeader10.Text = "Dosage form";
            this.columnHeader10.Width = 102;
            // 
            // columnHeader18
            // 
            this.columnHeader18.Text = "Dosage form Description";
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.m32A3ListView);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage5.Size = new System.Drawing.Size(555, 251);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "3.2.A.3";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // m32A3ListView
            // 
            this.m32A3ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader21,
            this.columnHeader22});
            this.m32A3ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m32A3ListView.FullRowSelect = true;
            this.m32A3ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m32A3ListView.HideSelection = false;
            this.m32A3ListView.Location = new System.Drawing.Point(3, 3);
            this.m32A3ListView.MultiSelect = false;
            this.m32A3ListView.Name = "m32A3ListView";
            this.m32A3ListView.Size = new System.Drawing.Size(549, 245);
            this.m32A3ListView.TabIndex = 4;
            this.m32A3ListView.UseCompatibleStateImageBehavior = false;
            this.m32A3ListView.View = System.Windows.Forms.View.Details;
            this.m32A3ListView.VirtualMode = true;
            this.m32A3ListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.m32A3ListView_RetrieveVirtualItem);
            this.m32A3ListView.SelectedIndexChanged += new System.EventHandler(this.m32A3ListView_SelectedIndexChanged);
            // 
            // columnHeader21
            // 
            this.columnHeader21.Text = "Excipient";
            this.columnHeader21.Width = 276;
            // 
            // columnHeader22
            // 
            this.columnHeader22.Text = "Excipient Description";
            this.columnHeader22.Width = 216;
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.m273ListView);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage6.Size = new System.Drawing.Size(555, 251);
            this.tabPage6.TabIndex = 5;
            this.tabPage6.Text = "2.7.3";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // m273ListView
            // 
            this.m273ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader11,
            this.columnHeader19});
            this.m273ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m273ListView.FullRowSelect = true;
            this.m273ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m273ListView.HideSelection = false;
            this.m273ListView.Location = new System.Drawing.Point(3, 3);
            this.m273ListView.MultiSelect = false;
            this.m273ListView.Name = "m273ListView";
            this.m273ListView.Size = new System.Drawing.Size(549, 245);
            this.m273ListView.TabIndex = 3;
            this.m273ListView.UseCompatibleStateImageBehavior = false;
            this.m273ListView.View = System.Windows.Forms.View.Details;
            this.m273ListView.VirtualMode = true;
            this.m273ListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.m273ListView_RetrieveVirtualItem);
            this.m273ListView.SelectedIndexChanged += new System.EventHandler(this.m273ListView_SelectedIndexChanged);
            // 
            // columnHeader11
            // 
            this.columnHeader11.Text = "Indication";
            this.columnHeader11.Width = 276;
            // 
            // columnHeader19
            // 
            this.columnHeader19.Text = "Indication Description";
            this.columnHeader19.Width = 216;
            // 
            // tabPage7
            // 
            this.tabPage7.Controls.Add(this.m535ListView);
            this.tabPage7.Location = new System.Drawing.Point(4, 22);
            this.tabPage7.Name = "tabPage7";
            this.tabPage7.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage7.Size = new System.Drawing.Size(555, 251);
            this.tabPage7.TabIndex = 6;
            this.tabPage7.Text = "5.3.5";
            this.tabPage7.UseVisualStyleBackColor = true;
            // 
            // m535ListView
            // 
            this.m535ListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader12,
            this.columnHeader20});
            this.m535ListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m535ListView.FullRowSelect = true;
            this.m535ListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.m535ListView.HideSelection = false;
            this.m535ListView.Location = new System.Drawing.Point(3, 3);
            this.m535ListView.MultiSelect = false;
            this.m535ListView.Name = "m535ListView";
            this.m535ListView.Size = new System.Drawing.Size(549, 245);
            this.m535ListView.TabIndex = 4;
            this.m535ListView.UseCompatibleStateImageBehavior = false;
            this.m535ListView.View = System.Windows.Forms.View.Details;
            this.m535ListView.VirtualMode = true;
            this.m535ListView.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.m535ListView_RetrieveVirtualItem);
            this.m535ListView.SelectedIndexChanged += new System.EventHandler(this.m535ListView_SelectedIndexChanged);
            // 
            // columnHeader12
            // 
            this.columnHeader12.Text = "Indication";
            this.columnHeader12.Width = 276;
            // 
            // columnHeader20
            // 
            this.columnHeader20.Text = "Indication Description";
            this.columnHeader20.Width = 216;
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRemove.Enabled = false;
            this.btnRemove.Location = new System.Drawing.Point(501, 295);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "Remove";
            this.btnRemove.UseVisualStyleBackColor = true;
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.Location = new System.Drawing.Point(420, 295);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 4;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(419, 339);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 14;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(501, 339);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.label1.Location = new System.Drawing.Point(13, 327);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(563, 2);
            this.label1.TabIndex = 15;
            // 
            // btnEdit
            // 
            this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEdit.Enabled = false;
            this.btnEdit.Location = new System.Drawing.Point(339, 295);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(75, 23);
            this.btnEdit.TabIndex = 16;
            this.btnEdit.Text = "Edit";
            this.btnEdit.UseVisualStyleBackColor = true;
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // frmRepeatedStructureKeywords
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(588, 374);
            this.Controls.Add(this.btnEdit);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.tabControl1);
            this.Name = "frmRepeatedStructureKeywords";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Edit Repeated Structure Keywords";
            this.Load += new System.EventHandler(this.frmRepeatedStructureKeywords_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage5.ResumeLayout(false);
            this.tabPage6.ResumeLayout(false);
            this.tabPage7.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.ListView m23sListView;
        private System.Windows.Forms.ColumnHeader colSubstance;
        private System.Windows.Forms.ColumnHeader colManufacture;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.ListView m32sListView;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ListView m23pListView;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ListView m32pListView;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ListView m273ListView;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ListView m535ListView;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader colSubstanceDesc;
        private System.Windows.Forms.ColumnHeader colManufacturerDesc;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ListView m32A3ListView;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.TabPage tabPage7;
        private System.Windows.Forms.Button btnEdit;
    }
}
