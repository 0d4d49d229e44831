/*
 * Runs the main window's toolbar and menu actions that act on the whole submission. These are
 * output generation, the edit dialogs, study keywords, adding a submission unit and keyword
 * definitions. Most dialogs edit ectdDoc directly and go through EditInPlace. EditInPlace detects
 * a change by comparing the serialized XML before and after, then marks the window modified and
 * refreshes the info panel and trees. Edit-only actions return early unless the window is in Edit
 * mode.
 */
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
        /// <summary>
        /// Shows a dialog that edits the document in place; a change is unsaved and shown.
        /// </summary>
        private void EditInPlace(Form dialog, XmlNode select = null)
        {
            // Compared after the dialog closes, whatever button closed it. A dialog that edits and
            // is then cancelled still counts as a change.
            string before = ectdDoc.OuterXml;
            dialog.ShowDialog(this);
            if (ectdDoc.OuterXml != before)
            {
                ShowSubmissionInfo();
                // Sets the unsaved flag and rebuilds the trees, reselecting select, or the current
                // node when it is null.
                Changed(select);
            }
        }

        private void tbtnGenerateECTD_Click(object sender, EventArgs e)
        {
            frmGenerate frmGenerate = new frmGenerate();
            // Only an OK from the generate dialog writes files.
            if (frmGenerate.ShowDialog(this) != DialogResult.OK) return;

            Cursor.Current = Cursors.WaitCursor;
            // Deploys the open unit's receipt number and sequence to the chosen folder and mode.
            ectdDoc.DeployFiles(this, frmGenerate.OutputFolder, ectdDoc.ectdReceiptNumber.innerText, ectdDoc.sequence.innerText, frmGenerate.OutputMode, true);
            Cursor.Current = Cursors.Default;
        }

        private void tbtnEditeCTDExtension_Click(object sender, EventArgs e)
        {
            if (viewMode != ViewMode.Edit) return;
            // The create dialog edits the open unit's receipt number, extensions and codes.
            EditInPlace(new frmCreate(ectdDoc, frmCreate.Mode.Create) { Text = "Edit eCTD Extension" });
        }

        private void tbtnEditReview_Click(object sender, EventArgs e)
        {
            if (viewMode != ViewMode.Edit) return;
            EditInPlace(new frmReview(ectdDoc));
        }

        private void tbtnEditRepeatedKeywords_Click(object sender, EventArgs e)
        {
            if (viewMode != ViewMode.Edit) return;
            EditInPlace(new frmRepeatedStructureKeywords(ectdDoc));
        }

        private void mnuStudyKeywords_Click(object sender, EventArgs e)
        {
            XmlNode node = NodeOf(CurrentTree.SelectedNode);
            if (!CanEdit(node)) return;
            // A group's keywords belong to its CoU, so the dialog opens on the parent.
            if (node.Name == "group") node = node.ParentNode;

            // Study keywords apply only inside the m4 or m5 module, on the node or one of its
            // ancestors.
            if (node.SelectSingleNode("ancestor-or-self::m4 | ancestor-or-self::m5") == null)
            {
                Utilities.MessageBox.Show(this, "Study keywords can be set on a folder or document of m4 or m5.", "Study Keywords", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }
            if (node.Name == "document" && !node.CanEditKeyword(ectdDoc))
            {
                Utilities.MessageBox.Show(this, "Keywords can be changed only on a document added in this sequence.", "Study Keywords", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // The edited node is passed so that it stays selected after the refresh.
            EditInPlace(new frmStudyKeywords(node, ectdDoc), node);
        }

        private void tbtnAddSubmissionUnit_Click(object sender, EventArgs e)
        {
            if (viewMode != ViewMode.Edit) return;
            // The prompt names the next sequence number. For example, sequence 3 gives 4.
            string next = (long.Parse(ectdDoc.sequence.innerText) + 1).ToString();
            frmInput input = new frmInput("Add SubmissionUnit", string.Format("SubmissionUnit Extension ID of sequence {0} :", next), string.Empty);
            // A cancel or a value that fails CheckAN stops here, before anything is saved.
            if (input.ShowDialog(this) != DialogResult.OK || !input.Value.CheckAN(this)) return;

            // The open unit is saved as it is, then the new unit as its own file.
            if (!Save()) return;
            ectdDoc.AddSequence(input.Value);
            Save();
            ShowSubmissionInfo();
            // null keeps the current selection where it still exists.
            RefreshTrees(null);
        }

        /// <summary>
        /// The start menu comes back beside this window; the user Views another submission there.
        /// </summary>
        private void mnuViewOtherSubmission_Click(object sender, EventArgs e)
        {
            Program.ShowStartMenu(true);
        }

        private void tbtnKeywordDefinition_Click(object sender, EventArgs e)
        {
            // Outside Edit mode the dialog only lists, so the comparison in EditInPlace finds no
            // change.
            EditInPlace(new frmKeywordDefinition(ectdDoc, viewMode != ViewMode.Edit));
        }

        private void btnStudyKeyword_Click(object sender, EventArgs e)
        {
            mnuStudyKeywords_Click(sender, e);
        }
    }
}
