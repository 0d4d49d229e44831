/*
 * Loads the stored latest submissions of one application into a grid with one row per submission.
 * Each row has a check box and an editable new submission extension, prefilled from the current
 * one. On OK, each checked row becomes an ExtensionInfo that pairs that submission's identifiers
 * with the new application extension typed above the grid and the row's new extension. Grid rows
 * and the submissions list share index order: Load adds rows in list order, and OK reads row i
 * against submissions[i]. The caller reads listExtensionInfo once the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// One submission to copy and the extensions its copy gets.
    /// </summary>
    public class ExtensionInfo
    {
        public string ApplicationUUID { get; set; }
        public string SubmissionUUID { get; set; }
        public string ApplicationExtension { get; set; }
        public string SubmissionExtension { get; set; }
    }

    /// <summary>
    /// Picks the submissions of one application to copy into a new application, with the new
    /// application extension and a new extension for each submission.
    /// </summary>
    public class frmCopyTarget : Form
    {
        /// <summary>
        /// Replaced only when OK succeeds, so a cancelled dialog leaves it as the empty list it
        /// starts with.
        /// </summary>
        public List<ExtensionInfo> listExtensionInfo = new List<ExtensionInfo>();

        private string applicationUUID;
        private List<Submission> submissions;

        private Label lblApplicationExtension;
        private TextBox txtApplicationExtension;
        private DataGridView gridSubmissions;
        private Button btnOK;
        private Button btnCancel;

        public frmCopyTarget(string applicationUUID)
        {
            InitializeComponent();
            this.applicationUUID = applicationUUID;
        }

        private void frmCopyTarget_Load(object sender, EventArgs e)
        {
            // The order LatestSubmissions returns fixes the grid row order; with no rows the
            // application extension box stays blank.
            submissions = DataPool.LatestSubmissions().Where(r => r.ApplicationUUID == applicationUUID).ToList();
            if (submissions.Count > 0) txtApplicationExtension.Text = submissions[0].ApplicationExtension;
            foreach (Submission subm in submissions)
            {
                // Values fill the five columns in order: copy flag checked by default, current
                // submission extension, submission unit extension, sequence, and the new extension
                // starting as a copy of the current one.
                gridSubmissions.Rows.Add(true, subm.SubmissionExtension, subm.SubmissionUnitExtension, subm.Sequence.ToString(), subm.SubmissionExtension);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Commits a cell edit still open, so the check box and the new extension cell hold
            // what was typed before they are read.
            gridSubmissions.EndEdit();

            // When CheckAN returns false the dialog stays open and nothing is collected.
            if (!txtApplicationExtension.Text.CheckAN(this)) return;

            var list = new List<ExtensionInfo>();
            for (int i = 0; i < submissions.Count; i++)
            {
                DataGridViewRow row = gridSubmissions.Rows[i];
                // Cell 0 is the check box column; the cast relies on every row having been added
                // with a bool there.
                if (!(bool)row.Cells[0].Value) continue;
                // An emptied cell can hold null, so it is turned into an empty string before
                // CheckAN runs on it.
                string extension = row.Cells[4].Value == null ? string.Empty : (string)row.Cells[4].Value;
                // One failing row aborts the whole OK, dropping rows already collected;
                // listExtensionInfo keeps its earlier value.
                if (!extension.CheckAN(this)) return;
                list.Add(new ExtensionInfo()
                {
                    ApplicationUUID = submissions[i].ApplicationUUID,
                    SubmissionUUID = submissions[i].SubmissionUUID,
                    ApplicationExtension = txtApplicationExtension.Text,
                    SubmissionExtension = extension
                });
            }
            // Example: three rows with every box cleared give an empty list, so the error shows
            // and the dialog stays open.
            if (list.Count == 0)
            {
                Utilities.MessageBox.Show(this, "Select a submission to copy.", "Submission Copy", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            listExtensionInfo = list;
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblApplicationExtension = new Label();
            this.txtApplicationExtension = new TextBox();
            this.gridSubmissions = new DataGridView();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridSubmissions)).BeginInit();
            this.SuspendLayout();

            this.lblApplicationExtension.AutoSize = true;
            this.lblApplicationExtension.Location = new Point(12, 15);
            this.lblApplicationExtension.Text = "New Application Extension ID :";
            this.txtApplicationExtension.Location = new Point(200, 12);
            this.txtApplicationExtension.Size = new Size(300, 20);
            this.txtApplicationExtension.TabIndex = 0;

            this.gridSubmissions.AllowUserToAddRows = false;
            this.gridSubmissions.AllowUserToDeleteRows = false;
            this.gridSubmissions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.gridSubmissions.Location = new Point(12, 44);
            this.gridSubmissions.RowHeadersVisible = false;
            this.gridSubmissions.Size = new Size(610, 200);
            this.gridSubmissions.TabIndex = 1;
            this.gridSubmissions.Columns.Add(new DataGridViewCheckBoxColumn() { HeaderText = "Copy", Width = 50 });
            this.gridSubmissions.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Submission Extension ID", Width = 150, ReadOnly = true });
            this.gridSubmissions.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "SubmissionUnit Extension ID", Width = 150, ReadOnly = true });
            this.gridSubmissions.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "Sequence", Width = 70, ReadOnly = true });
            this.gridSubmissions.Columns.Add(new DataGridViewTextBoxColumn() { HeaderText = "New Submission Extension ID", Width = 170 });

            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.Location = new Point(466, 254);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(547, 254);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";

            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(634, 289);
            this.Controls.AddRange(new Control[] { lblApplicationExtension, txtApplicationExtension, gridSubmissions, btnOK, btnCancel });
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Submission Copy";
            this.Load += new EventHandler(this.frmCopyTarget_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridSubmissions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
