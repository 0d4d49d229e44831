using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// Picks one value of a user-defined keyword as its "code|OID" pair. Its static helpers lay out
    /// the other repeated-structure dialogs the same way.
    /// </summary>
    public class frmSelectKeyword : Form
    {
        const string NO_DEFINITION = "No Definition found in User Defined CV";

        public string Keyword;
        private ComboBox cmbKeyword;

        public frmSelectKeyword(string section, string keywordName, eCTDDocument ectdDoc)
        {
            InitializeComponent(section, keywordName, ectdDoc);
        }

        private void InitializeComponent(string section, string keywordName, eCTDDocument ectdDoc)
        {
            int y = 12;
            cmbKeyword = AddCombo(this, keywordName, keywordName.ToLower(), ectdDoc, null, ref y);
            AddButtons(this, "Adding " + section, y, btnOK_Click);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!Required(this, cmbKeyword)) return;
            Keyword = Value(cmbKeyword);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// One entry of the user code set: Value is the "code|OID" pair kept in the XML.
        /// </summary>
        internal class CVItem
        {
            public string Value, Text;
            public override string ToString() { return Text; }
        }

        /// <summary>
        /// The entries of the document's user code set for one keyword, ordered by code. A value
        /// not found there (e.g. removed from the code set) is kept as an extra entry.
        /// </summary>
        internal static List<CVItem> Items(string KWDefDescription, eCTDDocument ectdDoc, IEnumerable<string> keep)
        {
            var items = staticData.cv.UserDefinedCVs
                .Where(r => r.CodesetName == ectdDoc.UserCV.innerText && r.KWDefDescription == KWDefDescription)
                .OrderBy(r => r.Code).ToList()
                .Select(r => new CVItem { Value = r.GetCodeAndCodeSystem(), Text = r.Code + " : " + r.GetDescription() }).ToList();
            foreach (var v in keep.Where(v => !string.IsNullOrEmpty(v) && !items.Any(i => i.Value == v)))
                items.Add(new CVItem { Value = v, Text = UserCVUtil.GetCodeForDisp(v) + " : " + NO_DEFINITION });
            return items;
        }

        /// <summary>
        /// A labelled list of one keyword's values at y, pre-selected with value when given.
        /// </summary>
        internal static ComboBox AddCombo(Form form, string label, string KWDefDescription, eCTDDocument ectdDoc, string value, ref int y)
        {
            form.Controls.Add(new Label { Text = label + " :", Location = new Point(12, y + 3), AutoSize = true });
            var cmb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(150, y), Width = 310 };
            cmb.Items.AddRange(Items(KWDefDescription, ectdDoc, new[] { value }).ToArray());
            cmb.SelectedItem = cmb.Items.Cast<CVItem>().FirstOrDefault(i => i.Value == value);
            form.Controls.Add(cmb);
            y += 30;
            return cmb;
        }

        /// <summary>
        /// A labelled check list of one keyword's values at y, with the given values checked.
        /// </summary>
        internal static CheckedListBox AddCheckedList(Form form, string label, string KWDefDescription, eCTDDocument ectdDoc, List<string> values, ref int y)
        {
            form.Controls.Add(new Label { Text = label + " :", Location = new Point(12, y + 3), AutoSize = true });
            var list = new CheckedListBox { CheckOnClick = true, Location = new Point(150, y), Size = new Size(310, 80) };
            foreach (var item in Items(KWDefDescription, ectdDoc, values))
                list.Items.Add(item, values.Contains(item.Value));
            form.Controls.Add(list);
            y += 90;
            return list;
        }

        /// <summary>
        /// A labelled control at y, the next in tab order.
        /// </summary>
        internal static void AddRow(Form form, string text, Control c, ref int y)
        {
            form.Controls.Add(new Label() { Text = text, AutoSize = true, Location = new Point(12, y + 3) });
            c.Location = new Point(180, y);
            c.Width = 290;
            c.TabIndex = form.Controls.Count;
            form.Controls.Add(c);
            y += 28;
        }

        /// <summary>
        /// OK and Cancel at y; the form is sized around them. onOK closes the form (DialogResult OK)
        /// only when the input is valid: Mono closes a modal form whose OK button carries
        /// DialogResult.OK even when the click handler resets it.
        /// </summary>
        internal static void AddButtons(Form form, string title, int y, EventHandler onOK, int width = 472)
        {
            var btnOK = new Button { Text = "OK", Location = new Point(width - 168, y + 8) };
            var btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(width - 87, y + 8) };
            btnOK.Click += onOK;
            form.Controls.Add(btnOK);
            form.Controls.Add(btnCancel);
            form.AcceptButton = btnOK;
            form.CancelButton = btnCancel;
            form.ClientSize = new Size(width, y + 44);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowIcon = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.Text = title;
        }

        internal static string Value(ComboBox cmb)
        {
            var item = cmb.SelectedItem as CVItem;
            return item == null ? string.Empty : item.Value;
        }

        internal static List<string> Values(CheckedListBox list)
        {
            return list.CheckedItems.Cast<CVItem>().Select(i => i.Value).ToList();
        }

        /// <summary>
        /// The values of a keyword attribute on the vfolders under the given CoU code below vfolder.
        /// </summary>
        internal static List<string> Values(XmlNode vfolder, string code, string attribute)
        {
            if (vfolder == null) return new List<string>();
            return vfolder.SelectNodes(string.Format("descendant::*[@code='{0}']/vfolder[@{1}!='']", code, attribute))
                .Cast<XmlNode>().Select(n => n.GetAttribute(attribute)).ToList();
        }

        /// <summary>
        /// Refuses OK (the form stays open) while a value is not chosen.
        /// </summary>
        internal static bool Required(Form form, params ComboBox[] combos)
        {
            if (combos.All(c => c.SelectedItem != null || !c.Enabled)) return true;
            Utilities.MessageBox.Show(form, "Please select all items.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            return false;
        }
    }
}
