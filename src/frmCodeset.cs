/*
 * Code set maintenance dialog. The table type combo drives everything: each change reloads the
 * list of names from the matching staticData.cv rows and turns Create and Delete on or off. Edit
 * and Create both hand a table type and a name to frmEditCV and reload the list when it closes,
 * while Delete removes every row of the chosen name and saves at once. KWDefTypes is static and
 * uses no state of the dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace eCTDTool
{
    /// <summary>
    /// Lists the code sets of one table type and opens frmEditCV for the chosen one. New code sets
    /// start empty; the keyword definition types are view-only.
    /// </summary>
    public class frmCodeset : Form
    {
        private ComboBox cmbTableType;
        private ListBox lstCodeset;
        private TextBox txtNewName;
        private Button btnEdit, btnDelete, btnCreate, btnClose;

        public frmCodeset()
        {
            // InitializeComponent runs first so the handler is wired before SelectedIndex moves
            // from -1 to 0, which raises SelectedIndexChanged and fills the list for the first
            // table type.
            InitializeComponent();
            cmbTableType.Items.AddRange(Enum.GetValues(typeof(tableType)).Cast<object>().ToArray());
            cmbTableType.SelectedIndex = 0;
        }

        /// <summary>
        /// Valid only while an item is selected; the items are the boxed tableType values added in
        /// the constructor.
        /// </summary>
        private tableType TableType { get { return (tableType)cmbTableType.SelectedItem; } }

        /// <summary>
        /// A code set exists only through its rows, so the names are the distinct CodesetName values.
        /// </summary>
        private List<string> CodesetNames()
        {
            // Any table type other than the three named cases falls to the user-defined rows.
            switch (TableType)
            {
                case tableType.ICHCoUKWDefType:
                    return staticData.cv.ICHCoUKWDefTypes.Select(r => r.CodesetName).Distinct().OrderBy(r => r).ToList();
                case tableType.ICHCV:
                    return staticData.cv.ICHCVs.Select(r => r.CodesetName).Distinct().OrderBy(r => r).ToList();
                case tableType.RegionalCV:
                    return staticData.cv.RegionalCVs.Select(r => r.CodesetName).Distinct().OrderBy(r => r).ToList();
                default:
                    return staticData.cv.UserDefinedCVs.Select(r => r.CodesetName).Distinct().OrderBy(r => r).ToList();
            }
        }

        /// <summary>
        /// The visible keyword definition types of one CodesetType ("ICH", "Regional", "User"), one per
        /// KWDefCode as frmEditCV looks them up across code sets. Null gives every type, to show the
        /// key of an entry being edited.
        /// </summary>
        internal static ICHCoUKWDefType[] KWDefTypes(string codesetType)
        {
            // ToList fetches the filtered rows before grouping, so GroupBy and First run over that
            // list; of two rows with the same KWDefCode the earlier one is kept. With a null
            // codesetType, invisible rows are included as well.
            return staticData.cv.ICHCoUKWDefTypes.Where(r => codesetType == null || (r.VisibleFlag == true && r.CodesetType == codesetType)).ToList()
                .GroupBy(r => r.KWDefCode).Select(g => g.First()).OrderBy(r => r.KWDefCode).ToArray();
        }

        private void RefreshList()
        {
            lstCodeset.Items.Clear();
            lstCodeset.Items.AddRange(CodesetNames().ToArray());
            // Keyword definition types can still be opened with Edit, but Create and Delete stay
            // off.
            bool editable = TableType != tableType.ICHCoUKWDefType;
            btnDelete.Enabled = btnCreate.Enabled = txtNewName.Enabled = editable;
        }

        private void cmbTableType_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshList();
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (lstCodeset.SelectedItem == null)
                return;

            // The dialog is modal, so the list reloads only after frmEditCV closes and then shows
            // any rows it changed.
            new frmEditCV(TableType, (string)lstCodeset.SelectedItem).ShowDialog(this);
            RefreshList();
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            string name = txtNewName.Text.Trim();

            // List.Contains compares case-sensitively, so with "Base" existing, "base" is accepted
            // as new.
            if (name.Length == 0 || CodesetNames().Contains(name))
            {
                Utilities.MessageBox.Show(this, "Enter a codeset name not used yet.", "Create Codeset", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            // An empty code set is listed once frmEditCV has added its first entry.
            txtNewName.Text = string.Empty;
            new frmEditCV(TableType, name).ShowDialog(this);
            RefreshList();
            lstCodeset.SelectedItem = name;
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            string name = lstCodeset.SelectedItem as string;
            if (name == null)
                return;

            DialogResult ret = Utilities.MessageBox.Show(this, "Once you delete a codeset, could not undo this operation.\nDo you want to delete " + name + "?", "Delete Codeset", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (ret != DialogResult.OK)
                return;

            // There is no case for keyword definitions; RefreshList keeps Delete disabled for that
            // type.
            switch (TableType)
            {
                case tableType.ICHCV:
                    staticData.cv.ICHCVs.RemoveRange(staticData.cv.ICHCVs.Where(r => r.CodesetName == name));
                    break;
                case tableType.RegionalCV:
                    staticData.cv.RegionalCVs.RemoveRange(staticData.cv.RegionalCVs.Where(r => r.CodesetName == name));
                    break;
                case tableType.UserDefinedCV:
                    staticData.cv.UserDefinedCVs.RemoveRange(staticData.cv.UserDefinedCVs.Where(r => r.CodesetName == name));
                    break;
            }
            // The deletion is saved right away; nothing is held back for the Close button.
            staticData.cv.SaveChanges();
            RefreshList();
        }

        private void InitializeComponent()
        {
            Label label1 = new Label() { Text = "Table :", AutoSize = true, Location = new Point(12, 15) };
            Label label2 = new Label() { Text = "New Codeset Name :", AutoSize = true, Location = new Point(12, 262) };
            this.cmbTableType = new ComboBox() { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(130, 12), Size = new Size(200, 20), TabIndex = 0 };
            this.lstCodeset = new ListBox() { Location = new Point(12, 42), Size = new Size(318, 208), TabIndex = 1 };
            this.btnEdit = new Button() { Text = "Edit", Location = new Point(342, 42), Size = new Size(75, 23), TabIndex = 2 };
            this.btnDelete = new Button() { Text = "Delete", Location = new Point(342, 71), Size = new Size(75, 23), TabIndex = 3 };
            this.txtNewName = new TextBox() { Location = new Point(130, 259), Size = new Size(200, 19), TabIndex = 4 };
            this.btnCreate = new Button() { Text = "Create", Location = new Point(342, 257), Size = new Size(75, 23), TabIndex = 6 };
            this.btnClose = new Button() { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(342, 312), Size = new Size(75, 23), TabIndex = 7 };

            this.cmbTableType.SelectedIndexChanged += new EventHandler(this.cmbTableType_SelectedIndexChanged);
            this.lstCodeset.DoubleClick += new EventHandler(this.btnEdit_Click);
            this.btnEdit.Click += new EventHandler(this.btnEdit_Click);
            this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);

            this.Controls.AddRange(new Control[] { label1, this.cmbTableType, this.lstCodeset, this.btnEdit, this.btnDelete, label2, this.txtNewName, this.btnCreate, this.btnClose });
            this.CancelButton = this.btnClose;
            this.ClientSize = new Size(430, 347);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCodeset";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Codeset Setup";
        }
    }
}
