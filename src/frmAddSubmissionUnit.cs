using System;
using System.Drawing;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// Asks the extension of the next submission unit, checked with StringExtension.
    /// </summary>
    public class frmAddSubmissionUnit : Form
    {
        public string SubmissionUnitExtension;
        private TextBox txtSubmissionUnitExtension;

        public frmAddSubmissionUnit(string nextSequence)
        {
            InitializeComponent(nextSequence);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!txtSubmissionUnitExtension.Text.CheckAN(this))
            {
                return;
            }
            SubmissionUnitExtension = txtSubmissionUnitExtension.Text;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent(string nextSequence)
        {
            Controls.Add(new Label { Text = "Sequence Number :", AutoSize = true, Location = new Point(12, 15) });
            Controls.Add(new Label { Text = nextSequence, AutoSize = true, Location = new Point(190, 15) });
            Controls.Add(new Label { Text = "SubmissionUnit Extension ID :", AutoSize = true, Location = new Point(12, 45) });
            txtSubmissionUnitExtension = new TextBox { Location = new Point(190, 42), Width = 270 };
            Controls.Add(txtSubmissionUnitExtension);
            frmSelectKeyword.AddButtons(this, "Add SubmissionUnit", 70, btnOK_Click);
        }
    }
}
