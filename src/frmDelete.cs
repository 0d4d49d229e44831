/*
 * A two-choice dialog: OK closes it through its DialogResult, and its click handler first sets
 * deleteType from the radio buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// Asks what to delete of the selected submission: its latest submission unit or all of it.
    /// </summary>
    public class frmDelete : Form
    {
        /// <summary>
        /// Stays Unknown when the dialog is cancelled; the latest-unit option starts checked.
        /// </summary>
        public DeleteType deleteType = DeleteType.Unknown;

        private RadioButton rdoLatestSubmissionUnit;
        private RadioButton rdoSubmission;
        private Button btnOK;
        private Button btnCancel;

        public frmDelete()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            deleteType = rdoSubmission.Checked ? DeleteType.DeleteSubmission : DeleteType.DeleteLatestSubmissionUnit;
        }

        private void InitializeComponent()
        {
            this.rdoLatestSubmissionUnit = new RadioButton();
            this.rdoSubmission = new RadioButton();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.rdoLatestSubmissionUnit.AutoSize = true;
            this.rdoLatestSubmissionUnit.Checked = true;
            this.rdoLatestSubmissionUnit.Location = new Point(16, 16);
            this.rdoLatestSubmissionUnit.TabIndex = 0;
            this.rdoLatestSubmissionUnit.Text = "Delete the latest submission unit";

            this.rdoSubmission.AutoSize = true;
            this.rdoSubmission.Location = new Point(16, 44);
            this.rdoSubmission.TabIndex = 1;
            this.rdoSubmission.Text = "Delete the whole submission (all submission units)";

            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(206, 82);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(287, 82);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(374, 117);
            this.Controls.AddRange(new Control[] { rdoLatestSubmissionUnit, rdoSubmission, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Delete Submission";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
