/*
 * Dialog for adding or editing a 3.2.S set: the substance and manufacturer combos are disabled
 * when a vfolder is given, and the stability list receives the values read from its 3.2.S.7.3
 * section. Results reach the caller through the public fields after OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// A 3.2.S set: substance and manufacturer, and the stabilities of 3.2.S.7.3. With a vfolder
    /// the set is edited: its pair is fixed and its stabilities come checked.
    /// </summary>
    public class frm32s : Form
    {
        public string Substance, Manufacturer;
        public List<string> List32s73;
        private ComboBox cmbSubstance, cmbManufacturer;
        private CheckedListBox list32s73;

        public frm32s(eCTDDocument ectdDoc, XmlNode vfolder = null)
        {
            InitializeComponent(ectdDoc, vfolder);
        }

        private void InitializeComponent(eCTDDocument ectdDoc, XmlNode vfolder)
        {
            int y = 12;
            cmbSubstance = frmSelectKeyword.AddCombo(this, "Substance", "substance", ectdDoc, vfolder.GetAttribute("substance"), ref y);
            cmbManufacturer = frmSelectKeyword.AddCombo(this, "Manufacturer", "manufacturer", ectdDoc, vfolder.GetAttribute("manufacturer"), ref y);
            list32s73 = frmSelectKeyword.AddCheckedList(this, "Stability (3.2.S.7.3)", "stability", ectdDoc,
                frmSelectKeyword.Values(vfolder, "ich 3.2.s.7.3.parent", "stability"), ref y);
            cmbSubstance.Enabled = cmbManufacturer.Enabled = vfolder == null;
            frmSelectKeyword.AddButtons(this, vfolder == null ? "Adding 3.2.S" : "Editing 3.2.S", y, btnOK_Click);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // The stability list is not part of the required check.
            if (!frmSelectKeyword.Required(this, cmbSubstance, cmbManufacturer)) return;
            Substance = frmSelectKeyword.Value(cmbSubstance);
            Manufacturer = frmSelectKeyword.Value(cmbManufacturer);
            List32s73 = frmSelectKeyword.Values(list32s73);
            DialogResult = DialogResult.OK;
        }
    }
}
