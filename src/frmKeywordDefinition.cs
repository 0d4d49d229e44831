/*
 * Lists the user-code keyword definitions stored in the document, across every sequence. It adds
 * entries from the current user code set and changes the description and status of one.
 * Definitions live as UserDefinedCV elements under the root's UserDefinedCVs, each stamped with
 * the sequence that sent it. A change to one from an earlier sequence creates a copy stamped with
 * the current sequence, and only that copy is edited. AddDefinition and ChangeDefinition are
 * static and work on the XML alone. The form only rebuilds its list after each call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// The keyword definitions this application sends, per sequence. A definition is added from
    /// the user code set in the current sequence; a change to one sent earlier is sent again in
    /// the current sequence, with updateMode "R" when its description changes. The document is
    /// edited in place; read-only, the dialog only lists.
    /// </summary>
    public class frmKeywordDefinition : Form
    {
        /// <summary>
        /// The open document; edits go straight into it.
        /// </summary>
        eCTDDocument ectdDoc;
        /// <summary>
        /// The code-set entries offered for adding, in the same order as cmbDefinition's items, so
        /// a combo index is an index here.
        /// </summary>
        List<UserDefinedCV> cvs;

        private ListView lvDefinitions;
        private ComboBox cmbDefinition, cmbStatus;
        private TextBox txtDescription;

        public frmKeywordDefinition(eCTDDocument ectdDoc, bool readOnly)
        {
            this.ectdDoc = ectdDoc;
            InitializeComponent();
            foreach (Control control in Controls)
            {
                // In read-only mode every control but the list and Close is disabled, so the list
                // can still be browsed and the dialog closed.
                if (control != lvDefinitions && control != AcceptButton) control.Enabled = !readOnly;
            }
            // Only entries of the code set the document names in UserCV, sorted by keyword code,
            // then code.
            cvs = staticData.cv.UserDefinedCVs.Where(r => r.CodesetName == ectdDoc.UserCV.innerText)
                .OrderBy(r => r.KWDefCode).ThenBy(r => r.Code).ToList();
            cmbDefinition.Items.AddRange(cvs.Select(cv => string.Format("{0}: {1} : {2}", cv.KWDefDescription, cv.Code, cv.GetDescription())).ToArray());
            RefreshList();
        }

        /// <summary>
        /// Every definition the application has sent: root UserDefinedCVs/UserDefinedCV elements
        /// stamped with their sequence; eCTDDocument.UserDefinedCVs gives the current sequence's.
        /// </summary>
        private static IEnumerable<XmlNode> AllDefinitions(eCTDDocument ectdDoc)
        {
            // Nodes from all sequences, in document order; several may describe one definition.
            return ectdDoc.DocumentElement.SelectNodes("UserDefinedCVs/UserDefinedCV").Cast<XmlNode>();
        }

        private static bool IsSame(XmlNode a, XmlNode b)
        {
            // A definition is identified by keyword code, code and code system. Description,
            // status, sequence and updateMode are ignored, so copies in different sequences count
            // as the same one.
            return a.GetAttribute("KWDefCode") == b.GetAttribute("KWDefCode") && a.GetAttribute("Code") == b.GetAttribute("Code")
                && a.GetAttribute("CodeSystemOID") == b.GetAttribute("CodeSystemOID");
        }

        /// <summary>
        /// Adds an active definition of the entry in the current sequence; null when the
        /// application already has it.
        /// </summary>
        public static XmlNode AddDefinition(eCTDDocument ectdDoc, UserDefinedCV cv)
        {
            XmlElement node = ectdDoc.CreateElement("UserDefinedCV");
            // decimal.ToInt32 truncates toward zero, so the attribute holds a whole number that
            // int.Parse in RefreshList can read.
            node.SetAttribute("KWDefCode", decimal.ToInt32(cv.KWDefCode).ToString());
            node.SetAttribute("KWDefCodeSystemOID", cv.KWDefCodeSystemOID);
            node.SetAttribute("Code", cv.Code);
            node.SetAttribute("CodeSystemOID", cv.CodeSystemOID);
            node.SetAttribute("Description", cv.Description);
            node.SetAttribute("status", "active");
            node.SetAttribute("sequence", ectdDoc.sequence.innerText);
            // Checked before the node is attached, so it is compared only with stored ones. A
            // match in any sequence refuses the add, including one that is suspended.
            if (AllDefinitions(ectdDoc).Any(n => IsSame(n, node))) return null;

            // Goes under the first UserDefinedCVs element of the root.
            return ectdDoc.DocumentElement.SelectSingleNode("UserDefinedCVs").AppendChild(node);
        }

        /// <summary>
        /// Sets the description and status of a definition in the current sequence, copying it
        /// there when it was sent earlier. A new description of a definition sent earlier is
        /// marked updateMode "R".
        /// </summary>
        public static XmlNode ChangeDefinition(eCTDDocument ectdDoc, XmlNode node, string description, string status)
        {
            string sequence = ectdDoc.sequence.innerText;
            // The copy already stamped with the current sequence, if there is one.
            XmlNode current = ectdDoc.UserDefinedCVs.FirstOrDefault(n => IsSame(n, node));
            if (current == null)
            {
                // An earlier sequence's definition is copied beside the original. The original
                // keeps its values, and only the copy is changed below.
                current = node.ParentNode.AppendChild(node.CloneNode(true));
                current.SetAttribute("sequence", sequence);
                ((XmlElement)current).RemoveAttribute("updateMode");
            }
            // updateMode "R" needs both a new description and a copy of the same definition in
            // another sequence. For example, a definition sent in sequence 1 and then edited in
            // sequence 2 gets "R" on its sequence-2 copy. One first added in the current sequence
            // does not get it.
            if (current.GetAttribute("Description") != description
                && AllDefinitions(ectdDoc).Any(n => IsSame(n, node) && n.GetAttribute("sequence") != sequence))
            {
                current.SetAttribute("updateMode", "R");
            }
            current.SetAttribute("Description", description);
            // A status-only change leaves updateMode as it is.
            current.SetAttribute("status", status);
            return current;
        }

        private void RefreshList()
        {
            lvDefinitions.Items.Clear();
            foreach (XmlNode node in AllDefinitions(ectdDoc))
            {
                // Stored as a whole number by AddDefinition.
                int code = int.Parse(node.GetAttribute("KWDefCode"));
                // Without an ICH keyword type for the code, the row shows the bare number.
                var defType = staticData.cv.ICHCoUKWDefTypes.FirstOrDefault(r => r.KWDefCode == code);
                lvDefinitions.Items.Add(new ListViewItem(new[] { node.GetAttribute("sequence"), defType == null ? code.ToString() : defType.KWDefDescription,
                    node.GetAttribute("Code"), node.GetAttribute("Description"), node.GetAttribute("status"), node.GetAttribute("updateMode") }) { Tag = node });
            }
        }

        private void lvDefinitions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The list allows one selection. A change of selection also fires with none selected,
            // and that case is skipped.
            if (lvDefinitions.SelectedItems.Count != 1) return;
            XmlNode node = (XmlNode)lvDefinitions.SelectedItems[0].Tag;
            txtDescription.Text = node.GetAttribute("Description");
            // A status outside "active" and "suspended" gives -1, which clears the combo.
            cmbStatus.SelectedIndex = cmbStatus.Items.IndexOf(node.GetAttribute("status"));
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (cmbDefinition.SelectedIndex < 0) return;
            // A null result means the definition already exists in some sequence, and nothing was
            // added.
            if (AddDefinition(ectdDoc, cvs[cmbDefinition.SelectedIndex]) == null)
            {
                Utilities.MessageBox.Show(this, "The definition has already been added.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            RefreshList();
        }

        private void btnChange_Click(object sender, EventArgs e)
        {
            // Both a row and a status must be chosen. The description may be empty.
            if (lvDefinitions.SelectedItems.Count != 1 || cmbStatus.SelectedItem == null) return;
            ChangeDefinition(ectdDoc, (XmlNode)lvDefinitions.SelectedItems[0].Tag, txtDescription.Text, (string)cmbStatus.SelectedItem);
            RefreshList();
        }

        private void InitializeComponent()
        {
            lvDefinitions = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Location = new Point(12, 12), Size = new Size(600, 200) };
            foreach (var col in new[] { "Sequence", "Keyword", "Code", "Description", "Status", "Update Mode" })
                lvDefinitions.Columns.Add(col, col == "Description" ? 180 : 80);
            lvDefinitions.SelectedIndexChanged += lvDefinitions_SelectedIndexChanged;

            cmbDefinition = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(100, 222), Width = 431 };
            var btnAdd = new Button { Text = "Add", Location = new Point(537, 221) };
            btnAdd.Click += btnAdd_Click;
            txtDescription = new TextBox { Location = new Point(100, 252), Width = 260 };
            cmbStatus = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(420, 252), Width = 111 };
            cmbStatus.Items.AddRange(new object[] { "active", "suspended" });
            var btnChange = new Button { Text = "Change", Location = new Point(537, 251) };
            btnChange.Click += btnChange_Click;
            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Location = new Point(537, 290) };

            Controls.Add(new Label { Text = "Definition :", AutoSize = true, Location = new Point(12, 225) });
            Controls.Add(new Label { Text = "Description :", AutoSize = true, Location = new Point(12, 255) });
            Controls.Add(new Label { Text = "Status :", AutoSize = true, Location = new Point(366, 255) });
            Controls.AddRange(new Control[] { lvDefinitions, cmbDefinition, btnAdd, txtDescription, cmbStatus, btnChange, btnClose });
            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new Size(624, 325);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Keyword Definition Lifecycles";
        }
    }
}
