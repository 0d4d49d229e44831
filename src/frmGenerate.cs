/*
 * Prefills the folder box from AppSettings.XMLOutputPath. OK accepts only an existing folder, then
 * sets OutputFolder and OutputMode and closes with OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// Asks where Generate eCTD writes (AppSettings.XMLOutputPath unless changed) and what it
    /// writes (HL7OutputMode).
    /// </summary>
    public class frmGenerate : Form
    {
        /// <summary>
        /// Set only when OK passes; it stays null otherwise.
        /// </summary>
        public string OutputFolder;
        public HL7OutputMode OutputMode = HL7OutputMode.XMLandFiles;
        private TextBox txtOutputFolder;
        private RadioButton[] radios;

        public frmGenerate()
        {
            InitializeComponent();
            txtOutputFolder.Text = AppSettings.XMLOutputPath;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dlg = new FolderBrowserDialog { SelectedPath = txtOutputFolder.Text })
            {
                // Cancelling the folder picker keeps the path already in the box.
                if (dlg.ShowDialog(this) == DialogResult.OK) txtOutputFolder.Text = dlg.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(txtOutputFolder.Text) || !Directory.Exists(txtOutputFolder.Text))
            {
                Utilities.MessageBox.Show(this, "Please select an existing output folder.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            OutputFolder = txtOutputFolder.Text;
            // The index of the checked radio is cast to HL7OutputMode, so the radios must stay in
            // the enum's order; the third radio gives index 2.
            OutputMode = (HL7OutputMode)Array.FindIndex(radios, r => r.Checked);
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            Controls.Add(new Label { Text = "Output Folder :", AutoSize = true, Location = new Point(12, 15) });
            txtOutputFolder = new TextBox { Location = new Point(110, 12), Width = 270 };
            var btnBrowse = new Button { Text = "Browse...", Location = new Point(385, 11) };
            btnBrowse.Click += btnBrowse_Click;
            Controls.AddRange(new Control[] { txtOutputFolder, btnBrowse });
            // In the order of HL7OutputMode.
            radios = new[] {
                new RadioButton { Text = "XML and new files", Checked = true },
                new RadioButton { Text = "XML and all files, reused ones included" },
                new RadioButton { Text = "XML only" } };
            for (int i = 0; i < radios.Length; i++)
            {
                radios[i].Location = new Point(110, 45 + i * 25);
                radios[i].Width = 340;
                Controls.Add(radios[i]);
            }
            frmSelectKeyword.AddButtons(this, "Generate eCTD", 120, btnOK_Click);
        }
    }
}
