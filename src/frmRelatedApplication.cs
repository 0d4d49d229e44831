/*
 * Builds one new RelatedApplication element in a dialog and, on OK, attaches it to the document.
 * The constructor creates a detached element, and Load fills both combos and binds their
 * SelectedValue to attributes of that element through the RelatedApplication wrapper. The
 * selection handlers keep the UUID text box and the code-system OID attribute in step with the
 * combos. btnOK_Click checks the element and appends it under the last sequence's
 * RelatedApplications node, or clears DialogResult so the dialog stays open.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    public class frmRelatedApplication : Form
    {
        /// <summary>
        /// btnOK_Click appends the element only in AddNew mode, and the constructor always sets
        /// AddNew.
        /// </summary>
        private enum EditMode
        { AddNew, Update }

        private eCTDDocument ectdDoc;
        private EditMode mode;
        /// <summary>
        /// Stays detached from the document until btnOK_Click appends it, so a cancelled dialog
        /// leaves the document unchanged.
        /// </summary>
        private XmlNode nodeRelatedApplication;

        /// <summary>
        /// One shared wrapper, so the bindings, the handlers and the OK check all read and write
        /// the same element.
        /// </summary>
        private RelatedApplication _RelApp = null;

        private IContainer components = null;
        private GroupBox groupBox1;
        private TextBox txtRelatedApplicationUUID;
        private Label label1;
        private ComboBox cmbRelatedApplication;
        private GroupBox groupBox2;
        private ComboBox cmbReferenceReasonCode;
        private Button btnCancel;
        private Button btnOK;

        public frmRelatedApplication(eCTDDocument ectdDoc)
        {
            this.InitializeComponent();
            this.ectdDoc = ectdDoc;
            this.mode = EditMode.AddNew;

            CreateRelatedApplicationNode();
        }

        /// <summary>
        /// Created on first use, which relies on the constructor having set nodeRelatedApplication
        /// before Load runs.
        /// </summary>
        private RelatedApplication RelatedApplication
        {
            get
            {
                if (_RelApp == null)
                {
                    _RelApp = new RelatedApplication(this.nodeRelatedApplication);
                }
                return _RelApp;
            }
        }
        private XmlNode CreateRelatedApplicationNode()
        {
            this.nodeRelatedApplication = ectdDoc.CreateElement("RelatedApplication");
            return this.nodeRelatedApplication;
        }

        private void frmRelatedApplication_Load(object sender, EventArgs e)
        {
            DataTable dtRelatedApplication = new DataTable();
            dtRelatedApplication.Columns.Add("ApplicationExtension");
            dtRelatedApplication.Columns.Add("ApplicationUUID");

            // This blank first row lets the combo start with nothing selected. It also yields the
            // empty value that the OK check treats as "not chosen".
            // Its value is an empty string rather than DBNull, which the binding to the string
            // property could not take, keeping the focus in the combo.
            DataRow dr = dtRelatedApplication.NewRow();
            dr["ApplicationUUID"] = string.Empty;
            dtRelatedApplication.Rows.Add(dr);

            // Submissions of the current application are dropped, and the rest are grouped so each
            // extension/UUID pair gives one row. For example, two submissions sharing extension
            // and UUID plus one carrying the document's own UUID yield a single row after the
            // blank one.
            var submissions = DataPool.LatestSubmissions();


            foreach (var group in submissions
                .Where(r => r.ApplicationUUID != ectdDoc.ApplicationUUID.innerText)
                .GroupBy(r => new { r.ApplicationExtension, r.ApplicationUUID }).Distinct())
            {
                dr = dtRelatedApplication.NewRow();
                dr["ApplicationExtension"] = group.Key.ApplicationExtension;
                dr["ApplicationUUID"] = group.Key.ApplicationUUID;
                dtRelatedApplication.Rows.Add(dr);
            }
            cmbRelatedApplication.DataSource = dtRelatedApplication;
            cmbRelatedApplication.DisplayMember = "ApplicationExtension";
            cmbRelatedApplication.ValueMember = "ApplicationUUID";

            // Binding after DataSource is set means a user's selection writes the chosen row's
            // ApplicationUUID into the element's UUID attribute.
            this.cmbRelatedApplication.DataBindings.Add("SelectedValue", this.RelatedApplication, "UUID");

            DataTable dtRefReasonCode = new DataTable();
            dtRefReasonCode.Columns.Add("Code");
            dtRefReasonCode.Columns.Add("Description");
            dtRefReasonCode.Columns.Add("CodeSystemOID");

            // As with the application list, Code and CodeSystemOID are empty strings so the
            // unchosen state binds and reads as empty.
            DataRow dr2 = dtRefReasonCode.NewRow();
            dr2["Code"] = string.Empty;
            dr2["CodeSystemOID"] = string.Empty;
            dtRefReasonCode.Rows.Add(dr2);
            // Only entries of the codeset named by the document's RegionalCV and of the "JP
            // Application Reference Reason" code system are offered.
            var codes = from r in staticData.cv.RegionalCVs
                        where r.CodesetName == this.ectdDoc.RegionalCV.innerText &&
                        r.CodeSystemName == "JP Application Reference Reason"
                        select r;
            foreach (RegionalCV code in codes)
            {
                dr2 = dtRefReasonCode.NewRow();
                dr2["Code"] = code.Code ;
                // The label shows both values, so a code "A" with OID "B" appears as "A (B)".
                dr2["Description"] = string.Format("{0} ({1})",code.Code, code.CodeSystemOID);
                dr2["CodeSystemOID"] = code.CodeSystemOID;
                dtRefReasonCode.Rows.Add(dr2);
            }

            this.cmbReferenceReasonCode.DataSource = dtRefReasonCode;
            this.cmbReferenceReasonCode.DisplayMember = "Description";
            this.cmbReferenceReasonCode.ValueMember = "Code";

            // Only the code is bound; the OID attribute is written by
            // cmbReferenceReasonCode_SelectedIndexChanged from the same row.
            this.cmbReferenceReasonCode.DataBindings.Add("SelectedValue", this.RelatedApplication, "ReferenceReasonCode");
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Blank rows leave both attributes empty, so this rejects only the case where neither
            // combo has a real choice. Setting DialogResult to None overrides btnOK's OK result
            // and keeps the form open.
            if (string.IsNullOrEmpty(RelatedApplication.UUID) && string.IsNullOrEmpty(RelatedApplication.ReferenceReasonCode))
            {
                Utilities.MessageBox.Show(this, "Either item is required at least.",
                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                this.DialogResult = DialogResult.None;
                return;
            }

            if (this.mode == EditMode.AddNew)
            {
                // A duplicate needs both attributes to match an existing entry; the same UUID with
                // a different reason code is accepted.
                if (ectdDoc.RelatedApplications.Count(n =>
                            n.GetAttribute("UUID") == this.RelatedApplication.UUID &&
                            n.GetAttribute("ReferenceReasonCode") == this.RelatedApplication.ReferenceReasonCode) > 0)
                {
                    Utilities.MessageBox.Show(this, "You've already selected a combination.",
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);

                    // As above, clearing DialogResult keeps the form open, and nothing is appended.
                    this.DialogResult = DialogResult.None;
                    return;

                }

                // Expects the document to have a sequence whose RelatedApplications child receives
                // the new element; the last sequence is used.
                XmlNode nodeSequence = ectdDoc.SelectSingleNode("/*/sequences/sequence[last()]");

                XmlNode nodeRelatedApplications = nodeSequence.SelectSingleNode("RelatedApplications");
                nodeRelatedApplications.AppendChild(this.nodeRelatedApplication);
            }
        }

        /// <summary>
        /// Mirrors the selected UUID into the read-only box; a value that is neither null nor a
        /// string leaves the text unchanged.
        /// </summary>
        private void cmbRelatedApplication_SelectedIndexChanged(object sender, EventArgs e)
        {
            object val = this.cmbRelatedApplication.SelectedValue;
            if (val != null && val.GetType() == typeof(string))
            {
                this.txtRelatedApplicationUUID.Text = (string)val;
            }
            else if (val == null)
            {
                this.txtRelatedApplicationUUID.Text = string.Empty;
            }
        }

        /// <summary>
        /// Reads the OID from the selected row's CodeSystemOID column, which the blank row holds as
        /// an empty string.
        /// </summary>
        private void cmbReferenceReasonCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            object val = this.cmbReferenceReasonCode.SelectedValue;
            if (val != null && val.GetType() == typeof(string))
            {
                DataRowView row = (DataRowView)this.cmbReferenceReasonCode.SelectedItem;
                this.RelatedApplication.ReferenceReasonCodeOID = (string)row["CodeSystemOID"];
            }
            else if (val == null)
            {
                this.RelatedApplication.ReferenceReasonCodeOID = string.Empty;
            }
        }

        /// <summary>
        /// Disposes the designer container, if one exists, before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout; OK and Cancel carry their DialogResults and are also the AcceptButton
        /// and CancelButton, so Enter and Esc act like clicking them.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.txtRelatedApplicationUUID = new TextBox();
            this.label1 = new Label();
            this.cmbRelatedApplication = new ComboBox();
            this.groupBox2 = new GroupBox();
            this.cmbReferenceReasonCode = new ComboBox();
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.txtRelatedApplicationUUID);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.cmbRelatedApplication);
            this.groupBox1.Location = new Point(13, 13);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(422, 76);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Related Application";
            // 
            // txtRelatedApplicationUUID
            // 
            this.txtRelatedApplicationUUID.Location = new Point(130, 45);
            this.txtRelatedApplicationUUID.Name = "txtRelatedApplicationUUID";
            this.txtRelatedApplicationUUID.ReadOnly = true;
            this.txtRelatedApplicationUUID.Size = new Size(273, 19);
            this.txtRelatedApplicationUUID.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(13, 48);
            this.label1.Name = "label1";
            this.label1.Size = new Size(111, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "Application Root ID :";
            // 
            // cmbRelatedApplication
            // 
            this.cmbRelatedApplication.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRelatedApplication.FormattingEnabled = true;
            this.cmbRelatedApplication.Location = new Point(12, 19);
            this.cmbRelatedApplication.Name = "cmbRelatedApplication";
            this.cmbRelatedApplication.Size = new Size(395, 20);
            this.cmbRelatedApplication.TabIndex = 0;
            this.cmbRelatedApplication.SelectedIndexChanged += new EventHandler(this.cmbRelatedApplication_SelectedIndexChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.cmbReferenceReasonCode);
            this.groupBox2.Location = new Point(13, 95);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(422, 52);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Reference Reason Code";
            // 
            // cmbReferenceReasonCode
            // 
            this.cmbReferenceReasonCode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbReferenceReasonCode.FormattingEnabled = true;
            this.cmbReferenceReasonCode.Location = new Point(12, 19);
            this.cmbReferenceReasonCode.Name = "cmbReferenceReasonCode";
            this.cmbReferenceReasonCode.Size = new Size(395, 20);
            this.cmbReferenceReasonCode.TabIndex = 0;
            this.cmbReferenceReasonCode.SelectedIndexChanged += new EventHandler(this.cmbReferenceReasonCode_SelectedIndexChanged);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(361, 157);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(280, 157);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // frmRelatedApplication
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(448, 192);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRelatedApplication";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Related Application";
            this.Load += new EventHandler(this.frmRelatedApplication_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    /// <summary>
    /// Holds no values of its own: every property reads or writes an attribute of the wrapped node,
    /// so changes show up in the element at once.
    /// </summary>
    public class RelatedApplication
    {
        private XmlNode nodeRelatedApplication = null;
        public RelatedApplication(XmlNode nodeRelatedApplication)
        {
            this.nodeRelatedApplication = nodeRelatedApplication;
        }
        public string UUID
        {
            get { return this.nodeRelatedApplication.GetAttribute("UUID"); }
            set { this.nodeRelatedApplication.SetAttribute("UUID", value); }
        }

        public string ReferenceReasonCode
        {
            get { return this.nodeRelatedApplication.GetAttribute("ReferenceReasonCode"); }
            set { this.nodeRelatedApplication.SetAttribute("ReferenceReasonCode", value); }
        }

        public string ReferenceReasonCodeOID
        {
            get { return this.nodeRelatedApplication.GetAttribute("ReferenceReasonCodeOID"); }
            set { this.nodeRelatedApplication.SetAttribute("ReferenceReasonCodeOID", value); }
        }
    }
}
