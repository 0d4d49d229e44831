/*
 * Loads the document pool view rows, sorted by application extension, submission extension,
 * sequence and CoU code, into a details list. Each item holds its row in Tag. In Pick mode the
 * constructor adds an OK button that closes the dialog with OK, relabels Close as Cancel and makes
 * a double-click press OK; Selected then reads the chosen row.
 */
using System;
using System.Data.Entity;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// The document pool: one row per use of a pooled document. Each item's Tag holds its
    /// DocumentPoolView. Browse only shows the list; Pick returns the row chosen with OK (or a
    /// double-click) as Selected.
    /// </summary>
    public class frmDocumentPool : Form
    {
        public enum Mode
        {
            Browse,
            Pick
        }

        private Mode mode;

        private ListView listDocuments;
        private Button btnClose;

        public frmDocumentPool(Mode mode)
        {
            InitializeComponent();
            this.mode = mode;
            // The OK button is built here rather than in InitializeComponent, so Browse mode never
            // has one.
            if (mode == Mode.Pick)
            {
                Button btnOK = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, DialogResult = DialogResult.OK, Location = new Point(816, 426), Size = new Size(75, 23), Text = "OK" };
                this.Controls.Add(btnOK);
                this.AcceptButton = btnOK;
                btnClose.Text = "Cancel";
                listDocuments.DoubleClick += (s, e) => btnOK.PerformClick();
            }
        }

        public DocumentPoolView Selected
        {
            // Null when nothing is selected; MultiSelect is off, so at most one item can be
            // selected.
            get { return listDocuments.SelectedItems.Count == 1 ? (DocumentPoolView)listDocuments.SelectedItems[0].Tag : null; }
        }

        private void frmDocumentPool_Load(object sender, EventArgs e)
        {
            // Untracked, so the rows are read as they are now, not as the context first held them.
            var views = staticData.db.DocumentPoolViews.AsNoTracking()
                .OrderBy(r => r.ApplicationExtension).ThenBy(r => r.SubmissionExtension).ThenBy(r => r.Sequence).ThenBy(r => r.CoUCode)
                .ToList();
            // Repainting is held off while all items are added, then resumed by EndUpdate.
            listDocuments.BeginUpdate();
            foreach (DocumentPoolView view in views)
            {
                // The value order must match the column headers added in InitializeComponent.
                var item = new ListViewItem(new[] {
                    view.Title, view.ApplicationExtension, view.SubmissionExtension, view.SubmissionUnitExtension,
                    view.Sequence.ToString(), view.CoUCode, view.Reuse(), view.IsSuspend ? "Suspended" : string.Empty,
                    view.SourceFileName, view.FileName, view.SHA256Hash });
                item.Tag = view;
                listDocuments.Items.Add(item);
            }
            listDocuments.EndUpdate();
        }

        private void InitializeComponent()
        {
            this.listDocuments = new ListView();
            this.btnClose = new Button();
            this.SuspendLayout();

            this.listDocuments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listDocuments.Columns.Add("Document Title", 200);
            this.listDocuments.Columns.Add("Application Extension ID", 130);
            this.listDocuments.Columns.Add("Submission Extension ID", 130);
            this.listDocuments.Columns.Add("SubmissionUnit Extension ID", 150);
            this.listDocuments.Columns.Add("Sequence", 70);
            this.listDocuments.Columns.Add("CoU Code", 120);
            this.listDocuments.Columns.Add("Reuse", 100);
            this.listDocuments.Columns.Add("Status", 80);
            this.listDocuments.Columns.Add("Source File", 250);
            this.listDocuments.Columns.Add("Pool File Name", 250);
            this.listDocuments.Columns.Add("SHA256", 250);
            this.listDocuments.FullRowSelect = true;
            this.listDocuments.HideSelection = false;
            this.listDocuments.Location = new Point(12, 12);
            this.listDocuments.MultiSelect = false;
            this.listDocuments.Size = new Size(960, 406);
            this.listDocuments.TabIndex = 0;
            this.listDocuments.View = View.Details;

            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Location = new Point(897, 426);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";

            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(984, 461);
            this.Controls.AddRange(new Control[] { listDocuments, btnClose });
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Document Pool";
            this.Load += new EventHandler(this.frmDocumentPool_Load);
            this.ResumeLayout(false);
        }
    }
}
