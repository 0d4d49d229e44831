using System;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// A new 2.7.3 or 5.3.5 set: its indication from the user code set. The caller sets the title.
    /// </summary>
    public class frm273 : Form
    {
        public string Indication;
        private ComboBox cmbIndication;

        public frm273(eCTDDocument ectdDoc)
        {
            InitializeComponent(ectdDoc);
        }

        private void InitializeComponent(eCTDDocument ectdDoc)
        {
            int y = 12;
            cmbIndication = frmSelectKeyword.AddCombo(this, "Indication", "indication", ectdDoc, null, ref y);
            frmSelectKeyword.AddButtons(this, "Adding 2.7.3", y, btnOK_Click);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!frmSelectKeyword.Required(this, cmbIndication)) return;
            Indication = frmSelectKeyword.Value(cmbIndication);
            DialogResult = DialogResult.OK;
        }
    }
}
