/*
 * Keeps submissionUnitXmlPathList, which the caller reads after OK, in the order paths were added.
 * The list box is redrawn from that field in sorted order after every add or remove.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// Picks the submission unit messages to import, added as files from one folder after another.
    /// </summary>
    public class frmSelectImport : Form
    {
        public List<string> submissionUnitXmlPathList = new List<string>();
        private ListBox lstFiles;

        public frmSelectImport()
        {
            InitializeComponent();
        }

        private void AddPaths(IEnumerable<string> paths)
        {
            // Except also drops repeats within paths, so a file picked twice or already listed
            // appears once.
            submissionUnitXmlPathList.AddRange(paths.Except(submissionUnitXmlPathList).ToList());
            lstFiles.Items.Clear();
            lstFiles.Items.AddRange(submissionUnitXmlPathList.OrderBy(s => s).ToArray());
        }

        private void btnAddFiles_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog { Filter = "XML files (*.xml)|*.xml", Multiselect = true };
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                AddPaths(dialog.FileNames);
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Removes from the field, not the list box, so iterating SelectedItems is unaffected;
            // the empty AddPaths call below only redraws.
            foreach (string path in lstFiles.SelectedItems)
            {
                submissionUnitXmlPathList.Remove(path);
            }
            AddPaths(new string[0]);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // OK needs at least one file.
            if (submissionUnitXmlPathList.Count == 0)
            {
                Utilities.MessageBox.Show(this, "Add the submission units to import.", "Import", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            lstFiles = new ListBox { Location = new Point(12, 12), Size = new Size(560, 200), SelectionMode = SelectionMode.MultiExtended, HorizontalScrollbar = true };
            var btnAddFiles = new Button { Text = "Add Files...", Location = new Point(12, 218), Width = 100 };
            var btnRemove = new Button { Text = "Remove", Location = new Point(118, 218), Width = 100 };
            btnAddFiles.Click += btnAddFiles_Click;
            btnRemove.Click += btnRemove_Click;
            Controls.AddRange(new Control[] { lstFiles, btnAddFiles, btnRemove });
            frmSelectKeyword.AddButtons(this, "Import Submission Units", 240, btnOK_Click, 584);
        }
    }
}
