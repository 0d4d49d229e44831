using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// Enters what a new submission needs: the receipt number, the three extensions, the codes the
    /// export writes (from the regional code set) and related applications. In AddSubmission the
    /// application's extension and code stay as they are in the application's stored submission.
    /// </summary>
    public class frmCreate : Form
    {
        public enum Mode
        {
            Create,
            AddSubmission
        }

        /// <summary>
        /// One code of the regional code set; the blank item stands for "no code".
        /// </summary>
        private class CodeItem
        {
            public string Code = string.Empty, OID = string.Empty, Text = string.Empty;
            public override string ToString() { return Text; }
        }

        private eCTDDocument ectdDoc;
        private Mode mode;

        private TextBox txteCTDReceiptNumber;
        private TextBox txtApplicationExtension;
        private TextBox txtSubmissionExtension;
        private TextBox txtSubmissionUnitExtension;
        private ComboBox cmbApplicationCode;
        private ComboBox cmbSubmissionCode;
        private ComboBox cmbSubmissionUnitCode;
        private ComboBox cmbCategoryEvent;
        private ListBox lstRelatedApplications;
        private Button btnAddRelatedApplication;
        private Button btnRemoveRelatedApplication;
        private Button btnOK;
        private Button btnCancel;

        public frmCreate(eCTDDocument ectdDoc, Mode mode)
        {
            InitializeComponent();
            this.ectdDoc = ectdDoc;
            this.mode = mode;
        }

        private void frmCreate_Load(object sender, EventArgs e)
        {
            if (mode == Mode.AddSubmission)
            {
                this.Text = "Add Submission";
                // The application's code and receipt number come from its stored latest submission.
                var subm = DataPool.LatestSubmissions().FirstOrDefault(r => r.ApplicationUUID == ectdDoc.ApplicationUUID.innerText);
                eCTDDocument appDoc = subm == null ? null : DataPool.GetSubmission(subm.ApplicationUUID, subm.SubmissionUUID, subm.Sequence.ToString());
                if (appDoc != null)
                {
                    ectdDoc.ApplicationCode.innerText = appDoc.ApplicationCode.innerText;
                    ectdDoc.ApplicationCodeOID.innerText = appDoc.ApplicationCodeOID.innerText;
                    ectdDoc.ectdReceiptNumber.innerText = appDoc.ectdReceiptNumber.innerText;
                }
                txtApplicationExtension.ReadOnly = true;
                cmbApplicationCode.Enabled = false;
            }

            txteCTDReceiptNumber.Text = ectdDoc.ectdReceiptNumber.innerText;
            txtApplicationExtension.Text = ectdDoc.ApplicationExtension.innerText;
            txtSubmissionExtension.Text = ectdDoc.SubmissionExtension.innerText;
            txtSubmissionUnitExtension.Text = ectdDoc.SubmissionUnitExtension.innerText;

            FillCodes(cmbApplicationCode, "JP Application Type", ectdDoc.ApplicationCode.innerText);
            FillCodes(cmbSubmissionCode, "JP Submission Type", ectdDoc.SubmissionCode.innerText);
            FillCodes(cmbSubmissionUnitCode, "JP Submission Unit Type", ectdDoc.SubmissionUnitCode.innerText);
            FillCodes(cmbCategoryEvent, "JP Category Event", ectdDoc.CategoryEvent.innerText);

            RefreshRelatedApplications();
        }

        private void FillCodes(ComboBox cmb, string codeSystemName, string current)
        {
            cmb.Items.Add(new CodeItem());
            var codes = staticData.cv.RegionalCVs
                .Where(r => r.CodesetName == ectdDoc.RegionalCV.innerText && r.CodeSystemName == codeSystemName)
                .OrderBy(r => r.Code).ToList();
            foreach (RegionalCV code in codes)
            {
                var item = new CodeItem() { Code = code.Code, OID = code.CodeSystemOID, Text = string.Format("{0} : {1}", code.Code, code.Description) };
                cmb.Items.Add(item);
                if (code.Code == current) cmb.SelectedItem = item;
            }
            if (cmb.SelectedIndex < 0) cmb.SelectedIndex = 0;
        }

        private void RefreshRelatedApplications()
        {
            lstRelatedApplications.Items.Clear();
            foreach (XmlNode node in ectdDoc.RelatedApplications)
            {
                var extension = DataPool.LatestSubmissions()
                    .Where(r => r.ApplicationUUID == node.GetAttribute("UUID"))
                    .Select(r => r.ApplicationExtension).FirstOrDefault();
                lstRelatedApplications.Items.Add(new RelatedApplicationItem(node, extension));
            }
        }

        private class RelatedApplicationItem
        {
            public XmlNode Node;
            private string text;
            public RelatedApplicationItem(XmlNode node, string extension)
            {
                Node = node;
                text = string.Format("{0} ({1})  Reason: {2}", extension, node.GetAttribute("UUID"), node.GetAttribute("ReferenceReasonCode"));
            }
            public override string ToString() { return text; }
        }

        private void btnAddRelatedApplication_Click(object sender, EventArgs e)
        {
            frmRelatedApplication frm = new frmRelatedApplication(ectdDoc);
            if (frm.ShowDialog(this) == DialogResult.OK)
            {
                RefreshRelatedApplications();
            }
        }

        private void btnRemoveRelatedApplication_Click(object sender, EventArgs e)
        {
            var item = lstRelatedApplications.SelectedItem as RelatedApplicationItem;
            if (item != null)
            {
                item.Node.ParentNode.RemoveChild(item.Node);
                RefreshRelatedApplications();
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The receipt number is required; every text goes through the same character rule.
            if (string.IsNullOrEmpty(txteCTDReceiptNumber.Text))
            {
                Utilities.MessageBox.Show(this, "eCTD Receipt Number is required.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                this.DialogResult = DialogResult.None;
                return;
            }
            foreach (TextBox txt in new[] { txteCTDReceiptNumber, txtApplicationExtension, txtSubmissionExtension, txtSubmissionUnitExtension })
            {
                if (!txt.Text.CheckAN(this))
                {
                    txt.Focus();
                    this.DialogResult = DialogResult.None;
                    return;
                }
            }

            ectdDoc.ectdReceiptNumber.innerText = txteCTDReceiptNumber.Text;
            ectdDoc.SubmissionExtension.innerText = txtSubmissionExtension.Text;
            ectdDoc.SubmissionUnitExtension.innerText = txtSubmissionUnitExtension.Text;
            if (mode == Mode.Create)
            {
                ectdDoc.ApplicationExtension.innerText = txtApplicationExtension.Text;
                SetCode(cmbApplicationCode, ectdDoc.ApplicationCode, ectdDoc.ApplicationCodeOID);
            }
            SetCode(cmbSubmissionCode, ectdDoc.SubmissionCode, ectdDoc.SubmissionCodeOID);
            SetCode(cmbSubmissionUnitCode, ectdDoc.SubmissionUnitCode, ectdDoc.SubmissionUnitCodeOID);
            SetCode(cmbCategoryEvent, ectdDoc.CategoryEvent, ectdDoc.CategoryEventOID);
        }

        private static void SetCode(ComboBox cmb, XmlBindModel code, XmlBindModel oid)
        {
            var item = (CodeItem)cmb.SelectedItem;
            code.innerText = item.Code;
            oid.innerText = item.OID;
        }

        private void InitializeComponent()
        {
            this.txteCTDReceiptNumber = new TextBox();
            this.txtApplicationExtension = new TextBox();
            this.cmbApplicationCode = new ComboBox();
            this.txtSubmissionExtension = new TextBox();
            this.cmbSubmissionCode = new ComboBox();
            this.txtSubmissionUnitExtension = new TextBox();
            this.cmbSubmissionUnitCode = new ComboBox();
            this.cmbCategoryEvent = new ComboBox();
            this.lstRelatedApplications = new ListBox();
            this.btnAddRelatedApplication = new Button();
            this.btnRemoveRelatedApplication = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            // One label and one field per row.
            Control[] fields = { txteCTDReceiptNumber, txtApplicationExtension, cmbApplicationCode, txtSubmissionExtension,
                                 cmbSubmissionCode, txtSubmissionUnitExtension, cmbSubmissionUnitCode, cmbCategoryEvent };
            string[] labels = { "eCTD Receipt Number :", "Application Extension ID :", "Application Code :", "Submission Extension ID :",
                                "Submission Code :", "SubmissionUnit Extension ID :", "SubmissionUnit Code :", "Category Event :" };
            for (int i = 0; i < fields.Length; i++)
            {
                this.Controls.Add(new Label() { AutoSize = true, Location = new Point(12, 15 + i * 30), Text = labels[i] });
                fields[i].Location = new Point(190, 12 + i * 30);
                fields[i].Size = new Size(330, 20);
                fields[i].TabIndex = i;
                var cmb = fields[i] as ComboBox;
                if (cmb != null) cmb.DropDownStyle = ComboBoxStyle.DropDownList;
                this.Controls.Add(fields[i]);
            }

            this.Controls.Add(new Label() { AutoSize = true, Location = new Point(12, 255), Text = "Related Applications :" });
            this.lstRelatedApplications.Location = new Point(190, 252);
            this.lstRelatedApplications.Size = new Size(330, 64);
            this.lstRelatedApplications.TabIndex = 8;

            this.btnAddRelatedApplication.Location = new Point(364, 322);
            this.btnAddRelatedApplication.Size = new Size(75, 23);
            this.btnAddRelatedApplication.TabIndex = 9;
            this.btnAddRelatedApplication.Text = "Add...";
            this.btnAddRelatedApplication.Click += new EventHandler(this.btnAddRelatedApplication_Click);

            this.btnRemoveRelatedApplication.Location = new Point(445, 322);
            this.btnRemoveRelatedApplication.Size = new Size(75, 23);
            this.btnRemoveRelatedApplication.TabIndex = 10;
            this.btnRemoveRelatedApplication.Text = "Remove";
            this.btnRemoveRelatedApplication.Click += new EventHandler(this.btnRemoveRelatedApplication_Click);

            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(364, 365);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 11;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(445, 365);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "Cancel";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(534, 400);
            this.Controls.AddRange(new Control[] { lstRelatedApplications, btnAddRelatedApplication, btnRemoveRelatedApplication, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Create Submission";
            this.Load += new EventHandler(this.frmCreate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
