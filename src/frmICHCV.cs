using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// One ICH CV entry. Given an entry, the keys (code set, keyword type, code) are read-only and
    /// OK writes the other fields into it. Given a code set name, OK adds a new entry to
    /// staticData.cv; the caller saves.
    /// </summary>
    public class frmICHCV : Form
    {
        private ICHCV cv;
        private bool isNew;
        private TextBox txtCodesetName, txtCode, txtCodeSystemOID, txtDescription;
        private ComboBox cmbKWDefType;

        public frmICHCV(ICHCV cv) : this(cv, false) { }

        /// <summary>
        /// A new entry starts with only its code set name. The type and code come from the form.
        /// </summary>
        public frmICHCV(string CodesetName) : this(new ICHCV() { CodesetName = CodesetName }, true) { }

        private frmICHCV(ICHCV cv, bool isNew)
        {
            InitializeComponent();
            this.cv = cv;
            this.isNew = isNew;

            txtCodesetName.Text = cv.CodesetName;
            cmbKWDefType.Items.AddRange(frmCodeset.KWDefTypes(isNew ? "ICH" : null));
            // If no listed type has the entry's KWDefCode, nothing is selected.
            cmbKWDefType.SelectedItem = cmbKWDefType.Items.Cast<ICHCoUKWDefType>().FirstOrDefault(r => r.KWDefCode == cv.KWDefCode);
            cmbKWDefType.Enabled = isNew;
            txtCode.ReadOnly = !isNew;
            txtCode.Text = cv.Code;
            txtCodeSystemOID.Text = cv.CodeSystemOID;
            txtDescription.Text = cv.Description;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            var type = cmbKWDefType.SelectedItem as ICHCoUKWDefType;
            string codeset = cv.CodesetName, code = txtCode.Text.Trim(), oid = txtCodeSystemOID.Text.Trim(), desc = txtDescription.Text.Trim();
            string error = null;

            // The type is required only for a new entry, because the key fields are locked when
            // editing. Text that is blank after trimming counts as missing.
            if ((isNew && type == null) || code.Length == 0 || oid.Length == 0 || desc.Length == 0)
                error = "Keyword Type, Code, CodeSystem OID and Description are required.";
            else if (isNew && staticData.cv.ICHCVs.Any(r => r.CodesetName == codeset && r.KWDefCode == type.KWDefCode && r.Code == code))
                error = "This code already exists for the keyword type in this codeset.";

            if (error != null)
            {
                Utilities.MessageBox.Show(this, error, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            // Key fields are written only for a new entry.
            if (isNew)
            {
                cv.KWDefCode = type.KWDefCode;
                cv.Code = code;
            }
            cv.CodeSystemOID = oid;
            cv.Description = desc;
            // The entry is added to staticData.cv only after all its fields are set. Nothing is
            // saved here.
            if (isNew)
                staticData.cv.ICHCVs.Add(cv);
            // Set here rather than on the button, so that a refused entry keeps the dialog open.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            int y = 12;
            this.txtCodesetName = new TextBox() { ReadOnly = true, TabStop = false };
            this.cmbKWDefType = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "KWDefDescription" };
            this.txtCode = new TextBox();
            this.txtCodeSystemOID = new TextBox();
            this.txtDescription = new TextBox();
            frmSelectKeyword.AddRow(this, "Codeset Name :", this.txtCodesetName, ref y);
            frmSelectKeyword.AddRow(this, "Keyword Type :", this.cmbKWDefType, ref y);
            frmSelectKeyword.AddRow(this, "Keyword Code :", this.txtCode, ref y);
            frmSelectKeyword.AddRow(this, "Keyword CodeSystem OID :", this.txtCodeSystemOID, ref y);
            frmSelectKeyword.AddRow(this, "Keyword Description :", this.txtDescription, ref y);

            frmSelectKeyword.AddButtons(this, "ICH Controlled Vocabulary", y, btnOK_Click, 482);
        }
    }
}
