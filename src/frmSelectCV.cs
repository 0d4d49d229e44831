/*
 * On Load, fills three drop-downs with the distinct, sorted code set names of the ICH, regional
 * and user CVs in staticData.cv, pre-selecting the document's current names. On OK it writes the
 * three choices back to ectdDoc.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// Picks the ICH, regional and user code set names of a new submission into the document.
    /// Names already in the document (Add Submission copies them first) are pre-selected.
    /// </summary>
    public class frmSelectCV : Form
    {
        private eCTDDocument ectdDoc;

        private Label lblICHCV;
        private Label lblRegionalCV;
        private Label lblUserCV;
        private ComboBox cmbICHCV;
        private ComboBox cmbRegionalCV;
        private ComboBox cmbUserCV;
        private Button btnOK;
        private Button btnCancel;

        public frmSelectCV(eCTDDocument ectdDoc)
        {
            InitializeComponent();
            this.ectdDoc = ectdDoc;
        }

        private void frmSelectCV_Load(object sender, EventArgs e)
        {
            FillNames(cmbICHCV, staticData.cv.ICHCVs.Select(r => r.CodesetName).Distinct().OrderBy(r => r).ToList(), ectdDoc.ICHCV.innerText);
            FillNames(cmbRegionalCV, staticData.cv.RegionalCVs.Select(r => r.CodesetName).Distinct().OrderBy(r => r).ToList(), ectdDoc.RegionalCV.innerText);
            FillNames(cmbUserCV, staticData.cv.UserDefinedCVs.Select(r => r.CodesetName).Distinct().OrderBy(r => r).ToList(), ectdDoc.UserCV.innerText);
        }

        /// <summary>
        /// The current name is selected when it exists, otherwise the first one.
        /// </summary>
        internal static void FillNames(ComboBox cmb, System.Collections.Generic.List<string> names, string current)
        {
            // Example: with names A and B and current C, IndexOf gives -1 and A is selected. With
            // no names the index stays -1, which clears the combo and makes OK refuse.
            cmb.Items.AddRange(names.ToArray());
            int index = names.IndexOf(current);
            if (index < 0 && names.Count > 0) index = 0;
            cmb.SelectedIndex = index;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // An empty code set list leaves its combo at -1, so the dialog stays open until each
            // of the three kinds has a name.
            if (cmbICHCV.SelectedIndex < 0 || cmbRegionalCV.SelectedIndex < 0 || cmbUserCV.SelectedIndex < 0)
            {
                Utilities.MessageBox.Show(this, "Select all code sets.", "Select CV", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            // The document changes only once all three names are chosen.
            ectdDoc.ICHCV.innerText = (string)cmbICHCV.SelectedItem;
            ectdDoc.RegionalCV.innerText = (string)cmbRegionalCV.SelectedItem;
            ectdDoc.UserCV.innerText = (string)cmbUserCV.SelectedItem;
            // The dialog closes with OK only after the names are written.
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblICHCV = new Label();
            this.lblRegionalCV = new Label();
            this.lblUserCV = new Label();
            this.cmbICHCV = new ComboBox();
            this.cmbRegionalCV = new ComboBox();
            this.cmbUserCV = new ComboBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblICHCV.AutoSize = true;
            this.lblICHCV.Location = new Point(12, 15);
            this.lblICHCV.Text = "ICH CV :";
            this.cmbICHCV.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbICHCV.Location = new Point(130, 12);
            this.cmbICHCV.Size = new Size(240, 20);
            this.cmbICHCV.TabIndex = 0;

            this.lblRegionalCV.AutoSize = true;
            this.lblRegionalCV.Location = new Point(12, 45);
            this.lblRegionalCV.Text = "JP Regional CV :";
            this.cmbRegionalCV.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbRegionalCV.Location = new Point(130, 42);
            this.cmbRegionalCV.Size = new Size(240, 20);
            this.cmbRegionalCV.TabIndex = 1;

            this.lblUserCV.AutoSize = true;
            this.lblUserCV.Location = new Point(12, 75);
            this.lblUserCV.Text = "User CV :";
            this.cmbUserCV.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbUserCV.Location = new Point(130, 72);
            this.cmbUserCV.Size = new Size(240, 20);
            this.cmbUserCV.TabIndex = 2;

            this.btnOK.Location = new Point(214, 110);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(295, 110);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Cancel";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 145);
            this.Controls.AddRange(new Control[] { lblICHCV, cmbICHCV, lblRegionalCV, cmbRegionalCV, lblUserCV, cmbUserCV, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Controlled Vocabularies";
            this.Load += new EventHandler(this.frmSelectCV_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
