using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// One regional CV entry. Given an entry, the keys (code set, code system name, code) are
    /// read-only and OK writes the other fields into it. Given a code set name, OK adds a new entry
    /// to staticData.cv; the caller saves. The code system name is a regional keyword type's
    /// description or a name already in use (e.g. "JP Application Reference Reason").
    /// </summary>
    public class frmRegionCV : Form
    {
        private RegionalCV cv;
        private bool isNew;
        private TextBox txtCodesetName, txtCode, txtCodeSystemOID, txtDescription, txtDescriptionJP;
        private ComboBox cmbCodeSystemName;

        public frmRegionCV(RegionalCV cv) : this(cv, false) { }

        public frmRegionCV(string CodesetName) : this(new RegionalCV() { CodesetName = CodesetName }, true) { }

        private frmRegionCV(RegionalCV cv, bool isNew)
        {
            InitializeComponent();
            this.cv = cv;
            this.isNew = isNew;

            txtCodesetName.Text = cv.CodesetName;
            cmbCodeSystemName.Items.AddRange(frmCodeset.KWDefTypes("Regional").Select(r => r.KWDefDescription)
                .Union(staticData.cv.RegionalCVs.Select(r => r.CodeSystemName).Distinct().ToList()).Where(r => !string.IsNullOrEmpty(r)).ToArray());
            cmbCodeSystemName.Text = cv.CodeSystemName;
            cmbCodeSystemName.Enabled = isNew;
            txtCode.ReadOnly = !isNew;
            txtCode.Text = cv.Code;
            txtCodeSystemOID.Text = cv.CodeSystemOID;
            txtDescription.Text = cv.Description;
            txtDescriptionJP.Text = cv.DescriptionJP;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string codeset = cv.CodesetName, name = cmbCodeSystemName.Text.Trim(), code = txtCode.Text.Trim(), oid = txtCodeSystemOID.Text.Trim(), desc = txtDescription.Text.Trim();
            string error = null;

            if (name.Length == 0 || code.Length == 0 || oid.Length == 0 || desc.Length == 0)
                error = "CodeSystem Name, Code, CodeSystem OID and Description are required.";
            else if (isNew && staticData.cv.RegionalCVs.Any(r => r.CodesetName == codeset && r.CodeSystemName == name && r.Code == code))
                error = "This code already exists for the code system in this codeset.";

            if (error != null)
            {
                Utilities.MessageBox.Show(this, error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            if (isNew)
            {
                cv.CodeSystemName = name;
                cv.Code = code;
            }
            cv.CodeSystemOID = oid;
            cv.Description = desc;
            cv.DescriptionJP = txtDescriptionJP.Text.Trim();
            if (isNew)
                staticData.cv.RegionalCVs.Add(cv);
            // Set here rather than on the button, so that a refused entry keeps the dialog open.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            int y = 12;
            this.txtCodesetName = new TextBox() { ReadOnly = true, TabStop = false };
            this.cmbCodeSystemName = new ComboBox();
            this.txtCode = new TextBox();
            this.txtCodeSystemOID = new TextBox();
            this.txtDescription = new TextBox();
            this.txtDescriptionJP = new TextBox();
            frmSelectKeyword.AddRow(this, "Codeset Name :", this.txtCodesetName, ref y);
            frmSelectKeyword.AddRow(this, "CodeSystem Name :", this.cmbCodeSystemName, ref y);
            frmSelectKeyword.AddRow(this, "Code :", this.txtCode, ref y);
            frmSelectKeyword.AddRow(this, "CodeSystem OID :", this.txtCodeSystemOID, ref y);
            frmSelectKeyword.AddRow(this, "Description :", this.txtDescription, ref y);
            frmSelectKeyword.AddRow(this, "Description JP :", this.txtDescriptionJP, ref y);

            frmSelectKeyword.AddButtons(this, "Regional Controlled Vocabulary", y, btnOK_Click, 482);
        }
    }
}
