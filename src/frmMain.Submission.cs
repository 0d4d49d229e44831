using System;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// The main window's jobs on the whole submission.
    /// </summary>
    public partial class frmMain
    {
        private void tbtnGenerateECTD_Click(object sender, EventArgs e)
        {
        }

        private void tbtnEditeCTDExtension_Click(object sender, EventArgs e)
        {
        }

        private void tbtnEditReview_Click(object sender, EventArgs e)
        {
        }

        private void tbtnEditRepeatedKeywords_Click(object sender, EventArgs e)
        {
        }

        private void mnuStudyKeywords_Click(object sender, EventArgs e)
        {
        }

        private void tbtnAddSubmissionUnit_Click(object sender, EventArgs e)
        {
        }

        private void mnuViewOtherSubmission_Click(object sender, EventArgs e)
        {
        }

        private void tbtnKeywordDefinition_Click(object sender, EventArgs e)
        {
        }

        private void btnStudyKeyword_Click(object sender, EventArgs e)
        {
        }
    }
}
