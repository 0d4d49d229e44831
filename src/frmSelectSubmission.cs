using System;
using System.Drawing;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// Picks a submission from DataPool.LatestSubmissions; SelectedIndex counts in that order as
    /// DataPool.GetSubmission(index) does.
    /// </summary>
    public class frmSelectSubmission : Form
    {
        public int SelectedIndex = -1;
        private ListView lvSubmissions;

        public frmSelectSubmission()
        {
            InitializeComponent();
            foreach (var subm in DataPool.LatestSubmissions())
            {
                lvSubmissions.Items.Add(new ListViewItem(new[] { subm.eCTDReceiptNumber, subm.ApplicationExtension,
                    subm.SubmissionExtension, subm.SubmissionUnitExtension, subm.Sequence.ToString() }));
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (lvSubmissions.SelectedIndices.Count != 1)
            {
                return;
            }
            SelectedIndex = lvSubmissions.SelectedIndices[0];
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lvSubmissions = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Location = new Point(12, 12), Size = new Size(560, 250) };
            foreach (var col in new[] { "eCTD Receipt Number", "Application Extension", "Submission Extension", "SubmissionUnit Extension", "Sequence" })
                lvSubmissions.Columns.Add(col, col == "Sequence" ? 70 : 120);
            Controls.Add(lvSubmissions);
            frmSelectKeyword.AddButtons(this, "View Other Submission", 262, btnOK_Click, 584);
            lvSubmissions.DoubleClick += (s, e) => ((Button)AcceptButton).PerformClick();
        }
    }
}
