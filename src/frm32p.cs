/*
 * Dialog for adding or editing a 3.2.P set. Combo boxes and checked lists stack downward through
 * one running y offset. Given a vfolder, the three keyword combos are disabled, and each list
 * receives the values read from the matching section under that vfolder. On OK the caller reads
 * the three keywords and the three lists from the public fields.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// A 3.2.P set: product, manufacturer and dosage form, and the excipients (3.2.P.4), containers
    /// (3.2.P.7) and stabilities (3.2.P.8.3). With a vfolder the set is edited: its three keywords
    /// are fixed and its lists come checked.
    /// </summary>
    public class frm32p : Form
    {
        public string Product, Manufacturer, Dosageform;
        public List<string> List32p4, List32p7, List32p83;
        private ComboBox cmbProduct, cmbManufacturer, cmbDosageform;
        private CheckedListBox list32p4, list32p7, list32p83;

        /// <summary>
        /// Passing no vfolder means a new set is being added.
        /// </summary>
        public frm32p(eCTDDocument ectdDoc, XmlNode vfolder = null)
        {
            InitializeComponent(ectdDoc, vfolder);
        }

        private void InitializeComponent(eCTDDocument ectdDoc, XmlNode vfolder)
        {
            int y = 12;
            cmbProduct = frmSelectKeyword.AddCombo(this, "Product", "product name", ectdDoc, vfolder.GetAttribute("product"), ref y);
            cmbManufacturer = frmSelectKeyword.AddCombo(this, "Manufacturer", "manufacturer", ectdDoc, vfolder.GetAttribute("manufacturer"), ref y);
            cmbDosageform = frmSelectKeyword.AddCombo(this, "Dosage form", "dosage form", ectdDoc, vfolder.GetAttribute("dosageform"), ref y);
            list32p4 = frmSelectKeyword.AddCheckedList(this, "Excipient (3.2.P.4)", "excipient", ectdDoc,
                frmSelectKeyword.Values(vfolder, "ich 3.2.p.4.parent", "excipient"), ref y);
            list32p7 = frmSelectKeyword.AddCheckedList(this, "Container (3.2.P.7)", "container", ectdDoc,
                frmSelectKeyword.Values(vfolder, "ich 3.2.p.7.parent", "container"), ref y);
            list32p83 = frmSelectKeyword.AddCheckedList(this, "Stability (3.2.P.8.3)", "stability", ectdDoc,
                frmSelectKeyword.Values(vfolder, "ich 3.2.p.8.3.parent", "stability"), ref y);
            cmbProduct.Enabled = cmbManufacturer.Enabled = cmbDosageform.Enabled = vfolder == null;
            frmSelectKeyword.AddButtons(this, vfolder == null ? "Adding 3.2.P" : "Editing 3.2.P", y, btnOK_Click);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Only the three combos are checked here; the checked lists are not required.
            if (!frmSelectKeyword.Required(this, cmbProduct, cmbManufacturer, cmbDosageform)) return;
            Product = frmSelectKeyword.Value(cmbProduct);
            Manufacturer = frmSelectKeyword.Value(cmbManufacturer);
            Dosageform = frmSelectKeyword.Value(cmbDosageform);
            List32p4 = frmSelectKeyword.Values(list32p4);
            List32p7 = frmSelectKeyword.Values(list32p7);
            List32p83 = frmSelectKeyword.Values(list32p83);
            DialogResult = DialogResult.OK;
        }
    }
}
