/*
 * Shows a small fixed dialog that asks for one value, in one of three ways. With no items the user
 * types text. With items and multiple the user checks rows. Otherwise the user picks one row from
 * a drop-down. Only the chosen input control is added to the form, and the form's height follows
 * that control. The caller reads Value, SelectedIndex or CheckedIndices after ShowDialog returns
 * OK.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// Asks the main window's user for one value: typed text, one item of a list, or several
    /// checked items of a list.
    /// </summary>
    public class frmInput : Form
    {
        /// <summary>
        /// Created in InitializeComponent, as are the other controls, but only the label and the
        /// two buttons are added there.
        /// </summary>
        private Label lblPrompt;
        private TextBox txtValue;
        private ComboBox cmbValue;
        private CheckedListBox lstValues;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Without items the value is typed; with items one is chosen (the one whose text is value
        /// first), or several are checked when multiple.
        /// </summary>
        public frmInput(string caption, string prompt, string value, string[] items = null, bool multiple = false)
        {
            InitializeComponent();
            this.Text = caption;
            lblPrompt.Text = prompt;

            Control input = txtValue;
            if (items == null)
            {
                txtValue.Text = value;
            }
            else if (multiple)
            {
                lstValues.Items.AddRange(items);
                input = lstValues;
            }
            else
            {
                cmbValue.Items.AddRange(items);
                // Array.IndexOf gives -1 when value is not among the items, so no row starts
                // selected.
                cmbValue.SelectedIndex = System.Array.IndexOf(items, value);
                input = cmbValue;
            }
            // The other two input controls stay off the form.
            this.Controls.Add(input);
            // OK and Cancel are anchored to the bottom, so they follow. The text box gives
            // 32+19+41 = 92; the checked list gives 32+184+41 = 257.
            this.ClientSize = new Size(384, input.Bottom + 41);
        }

        /// <summary>
        /// Read only in the typed mode; in the list modes this is the unused text box.
        /// </summary>
        public string Value { get { return txtValue.Text; } }
        public int SelectedIndex { get { return cmbValue.SelectedIndex; } }
        public List<int> CheckedIndices { get { return lstValues.CheckedIndices.Cast<int>().ToList(); } }

        private void InitializeComponent()
        {
            this.lblPrompt = new Label();
            this.txtValue = new TextBox();
            this.cmbValue = new ComboBox();
            this.lstValues = new CheckedListBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();

            this.lblPrompt.AutoSize = true;
            this.lblPrompt.Location = new Point(12, 12);

            this.txtValue.Location = new Point(12, 32);
            this.txtValue.Size = new Size(360, 19);
            this.txtValue.TabIndex = 0;

            this.cmbValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbValue.Location = new Point(12, 32);
            this.cmbValue.Size = new Size(360, 20);
            this.cmbValue.TabIndex = 0;

            this.lstValues.CheckOnClick = true;
            this.lstValues.Location = new Point(12, 32);
            this.lstValues.Size = new Size(360, 184);
            this.lstValues.TabIndex = 0;

            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(216, 65);
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";

            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(297, 65);
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";

            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(384, 100);
            this.Controls.AddRange(new Control[] { lblPrompt, btnOK, btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
