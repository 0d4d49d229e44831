/*
 * Fills a two-column list from the findings passed to the constructor and puts their count in the
 * title. The Close button ends the dialog on a click, Enter or Escape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// Lists the severity and message of each validation finding.
    /// </summary>
    public class frmErrorList : Form
    {
        private ListView listErrors;
        private Button btnClose;

        public frmErrorList(List<ValidationError> ValidationErrors)
        {
            InitializeComponent();
            foreach (ValidationError error in ValidationErrors)
            {
                listErrors.Items.Add(new ListViewItem(new[] { error.Severity.ToString(), error.Message }));
            }
            // Example: five findings give "Validation Result (5)".
            this.Text = string.Format("Validation Result ({0})", ValidationErrors.Count);
        }

        private void InitializeComponent()
        {
            this.listErrors = new ListView();
            this.btnClose = new Button();
            this.SuspendLayout();

            this.listErrors.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listErrors.Columns.Add("Severity", 80);
            this.listErrors.Columns.Add("Message", 680);
            this.listErrors.FullRowSelect = true;
            this.listErrors.Location = new Point(12, 12);
            this.listErrors.Size = new Size(776, 386);
            this.listErrors.TabIndex = 0;
            this.listErrors.View = View.Details;

            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new Point(713, 406);
            this.btnClose.Size = new Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";

            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(800, 441);
            this.Controls.AddRange(new Control[] { listErrors, btnClose });
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
