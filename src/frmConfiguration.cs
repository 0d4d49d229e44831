using System;
using System.Drawing;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// "Schema & Output Path": the folder the export writes to and the HL7 schema used by Schema
    /// Validation. Delete All Data clears every submission, the pools and the imported user CVs.
    /// </summary>
    public class frmConfiguration : Form
    {
        private Label lblXMLOutputPath;
        private TextBox txtXMLOutputPath;
        private Button btnXMLOutputPath;
        private Label lblHL7SchemaPath;
        private TextBox txtHL7SchemaPath;
        private Button btnHL7SchemaPath;
        private Button btnDeleteAll;
        private Button btnOK;
        private Button btnCancel;

        public frmConfiguration()
        {
            InitializeComponent();
            txtXMLOutputPath.Text = AppSettings.XMLOutputPath;
            txtHL7SchemaPath.Text = AppSettings.HL7SchemaPath;
        }

        private void btnXMLOutputPath_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            dialog.SelectedPath = txtXMLOutputPath.Text;
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                txtXMLOutputPath.Text = dialog.SelectedPath;
            }
        }

        private void btnHL7SchemaPath_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "XML schema files(*.xsd)|*.xsd|All files|*.*||";
            dialog.Title = "Select an schema file";
            if (dialog.ShowDialog(this) == DialogResult.OK)
            {
                txtHL7SchemaPath.Text = dialog.FileName;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            AppSettings.XMLOutputPath = txtXMLOutputPath.Text;
            AppSettings.HL7SchemaPath = txtHL7SchemaPath.Text;
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            if (Utilities.MessageBox.Show(this,
                    "All submissions, documents and imported user CVs will be deleted, and this could not be undone.\nDo you want to delete?",
                    "Delete All Data", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }

            if (DataPool.DeleteAll())
            {
                Utilities.MessageBox.Show(this, "All data was deleted.", "Delete All Data", MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
            }
        }

        private void InitializeComponent()
        {
            this.lblXMLOutputPath = new Label();
            this.txtXMLOutputPath = new TextBox();
            this.btnXMLOutputPath = new Button();
            this.lblHL7SchemaPath = new Label();
            this.txtHL7SchemaPath = new TextBox();
            this.btnHL7SchemaPath = new Button();
            this.btnDeleteAll = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblXMLOutputPath.AutoSize = true;
            this.lblXMLOutputPath.Location = new Point(12, 15);
            this.lblXMLOutputPath.Text = "Output Path :";
            this.txtXMLOutputPath.Location = new Point(130, 12);
            this.txtXMLOutputPath.Size = new Size(380, 20);
            this.txtXMLOutputPath.TabIndex = 0;
            this.btnXMLOutputPath.Location = new Point(516, 10);
            this.btnXMLOutputPath.Size = new Size(75, 23);
            this.btnXMLOutputPath.TabIndex = 1;
            this.btnXMLOutputPath.Text = "Browse...";
            this.btnXMLOutputPath.Click += new EventHandler(this.btnXMLOutputPath_Click);

            this.lblHL7SchemaPath.AutoSize = true;
            this.lblHL7SchemaPath.Location = new Point(12, 45);
            this.lblHL7SchemaPath.Text = "HL7 Schema Path :";
            this.txtHL7SchemaPath.Location = new Point(130, 42);
            this.txtHL7SchemaPath.Size = new Size(380, 20);
            this.txtHL7SchemaPath.TabIndex = 2;
            this.btnHL7SchemaPath.Location = new Point(516, 40);
            this.btnHL7SchemaPath.Size = new Size(75, 23);
            this.btnHL7SchemaPath.TabIndex = 3;
            this.btnHL7SchemaPath.Text = "Browse...";
            this.btnHL7SchemaPath.Click += new EventHandler(this.btnHL7SchemaPath_Click);

            this.btnDeleteAll.Location = new Point(12, 82);
            this.btnDeleteAll.Size = new Size(120, 23);
            this.btnDeleteAll.TabIndex = 6;
            this.btnDeleteAll.Text = "Delete All Data...";
            this.btnDeleteAll.Click += new EventHandler(this.btnDeleteAll_Click);

            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(435, 82);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);

            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(516, 82);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(604, 117);
            this.Controls.AddRange(new Control[] { lblXMLOutputPath, txtXMLOutputPath, btnXMLOutputPath, lblHL7SchemaPath, txtHL7SchemaPath, btnHL7SchemaPath, btnDeleteAll, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Schema & Output Path";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
