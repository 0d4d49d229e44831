/*
 * Fills the ICH, regional and user drop-downs through frmSelectCV.FillNames, pre-selecting the
 * document's current names. The user drop-down is enabled only while the check box is ticked. The
 * caller reads UseUserCV after OK to tell which path the import takes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// Picks the ICH and JP regional code sets of the import into the document, and either an
    /// existing user code set (UseUserCV, written to the document) or none: the import then makes
    /// a new "Import-nnnn" one from the keyword definitions of the files.
    /// </summary>
    public class frmSelectCVforImport : Form
    {
        private eCTDDocument ectdDoc;
        private ComboBox cmbICHCV, cmbRegionalCV, cmbUserCV;
        private CheckBox chkUseUserCV;

        public bool UseUserCV { get { return chkUseUserCV.Checked; } }

        public frmSelectCVforImport(eCTDDocument ectdDoc, frmSelectImport frmSelectImport)
        {
            this.ectdDoc = ectdDoc;
            // The number of files chosen in frmSelectImport is only shown in the heading label.
            InitializeComponent(frmSelectImport.submissionUnitXmlPathList.Count);
            frmSelectCV.FillNames(cmbICHCV, staticData.cv.ICHCVs.Select(r => r.CodesetName).Distinct().OrderBy(r => r).ToList(), ectdDoc.ICHCV.innerText);
            frmSelectCV.FillNames(cmbRegionalCV, staticData.cv.RegionalCVs.Select(r => r.CodesetName).Distinct().OrderBy(r => r).ToList(), ectdDoc.RegionalCV.innerText);
            // Filled and pre-selected even while disabled, so ticking the box shows the document's
            // current user code set.
            frmSelectCV.FillNames(cmbUserCV, staticData.cv.UserDefinedCVs.Select(r => r.CodesetName).Distinct().OrderBy(r => r).ToList(), ectdDoc.UserCV.innerText);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // A user code set is required only when the box is ticked.
            if (cmbICHCV.SelectedIndex < 0 || cmbRegionalCV.SelectedIndex < 0 || (UseUserCV && cmbUserCV.SelectedIndex < 0))
            {
                Utilities.MessageBox.Show(this, "Select all code sets.", "Select CV", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            ectdDoc.ICHCV.innerText = (string)cmbICHCV.SelectedItem;
            ectdDoc.RegionalCV.innerText = (string)cmbRegionalCV.SelectedItem;
            // With the box unticked, the document's UserCV text is left as it was.
            if (UseUserCV)
            {
                ectdDoc.UserCV.innerText = (string)cmbUserCV.SelectedItem;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent(int files)
        {
            Controls.Add(new Label { Text = string.Format("{0} submission unit(s) to import.", files), AutoSize = true, Location = new Point(12, 12) });
            Controls.Add(new Label { Text = "ICH CV :", AutoSize = true, Location = new Point(12, 45) });
            cmbICHCV = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 42), Width = 240 };
            Controls.Add(new Label { Text = "JP Regional CV :", AutoSize = true, Location = new Point(12, 75) });
            cmbRegionalCV = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 72), Width = 240 };
            chkUseUserCV = new CheckBox { Text = "Use an existing User CV (else a new Import-nnnn is made) :", AutoSize = true, Location = new Point(12, 105) };
            cmbUserCV = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 130), Width = 240, Enabled = false };
            chkUseUserCV.CheckedChanged += (s, e) => cmbUserCV.Enabled = chkUseUserCV.Checked;
            Controls.AddRange(new Control[] { cmbICHCV, cmbRegionalCV, chkUseUserCV, cmbUserCV });
            frmSelectKeyword.AddButtons(this, "Select Controlled Vocabularies for Import", 160, btnOK_Click, 384);
        }
    }
}
