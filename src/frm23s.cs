/*
 * Modal dialog for a new 2.3.S set: substance and manufacturer are picked in combo boxes and
 * handed back through the public fields once OK succeeds.
 */
using System;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// A new 2.3.S set: substance and manufacturer from the user code set.
    /// </summary>
    public class frm23s : Form
    {
        public string Substance, Manufacturer;
        private ComboBox cmbSubstance, cmbManufacturer;

        public frm23s(eCTDDocument ectdDoc)
        {
            InitializeComponent(ectdDoc);
        }

        private void InitializeComponent(eCTDDocument ectdDoc)
        {
            int y = 12;
            cmbSubstance = frmSelectKeyword.AddCombo(this, "Substance", "substance", ectdDoc, null, ref y);
            cmbManufacturer = frmSelectKeyword.AddCombo(this, "Manufacturer", "manufacturer", ectdDoc, null, ref y);
            frmSelectKeyword.AddButtons(this, "Adding 2.3.S", y, btnOK_Click);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Both boxes must pass; otherwise the dialog stays open and neither field is set.
            if (!frmSelectKeyword.Required(this, cmbSubstance, cmbManufacturer)) return;
            Substance = frmSelectKeyword.Value(cmbSubstance);
            Manufacturer = frmSelectKeyword.Value(cmbManufacturer);
            DialogResult = DialogResult.OK;
        }
    }
}
