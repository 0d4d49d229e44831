/*
 * Modal dialog for a new 2.3.P set: three combo boxes are filled from the user code set, and the
 * choices reach the caller through the public fields after OK.
 */
using System;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// A new 2.3.P set: product, manufacturer and dosage form from the user code set.
    /// </summary>
    public class frm23p : Form
    {
        public string Product, Manufacturer, Dosageform;
        private ComboBox cmbProduct, cmbManufacturer, cmbDosageform;

        public frm23p(eCTDDocument ectdDoc)
        {
            InitializeComponent(ectdDoc);
        }

        private void InitializeComponent(eCTDDocument ectdDoc)
        {
            int y = 12;
            cmbProduct = frmSelectKeyword.AddCombo(this, "Product", "product name", ectdDoc, null, ref y);
            cmbManufacturer = frmSelectKeyword.AddCombo(this, "Manufacturer", "manufacturer", ectdDoc, null, ref y);
            cmbDosageform = frmSelectKeyword.AddCombo(this, "Dosage form", "dosage form", ectdDoc, null, ref y);
            frmSelectKeyword.AddButtons(this, "Adding 2.3.P", y, btnOK_Click);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A failed check leaves DialogResult unset, so the dialog stays open and the fields
            // stay null.
            if (!frmSelectKeyword.Required(this, cmbProduct, cmbManufacturer, cmbDosageform)) return;
            Product = frmSelectKeyword.Value(cmbProduct);
            Manufacturer = frmSelectKeyword.Value(cmbManufacturer);
            Dosageform = frmSelectKeyword.Value(cmbDosageform);
            DialogResult = DialogResult.OK;
        }
    }
}
