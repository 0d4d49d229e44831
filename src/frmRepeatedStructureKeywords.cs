/*
 * Lets the user maintain the repeated keyword vfolder entries of seven eCTD sections, each shown
 * in its own tab with a virtual-mode ListView, and it works directly on the XmlNodes held by the
 * eCTDDocument passed to the constructor. The selected tab index drives everything:
 * CurrentTargetNode and CurrentListView map it to the matching section node and list, and the Add,
 * Remove and Edit handlers switch on it. No rows are stored in the lists; each RetrieveVirtualItem
 * handler reads the vfolder at the requested position and looks up its descriptions through
 * UserCVUtil, so VirtualListSize must be recounted after every change to the XML. Add clones the
 * section's first vfolder as a template, Remove refuses entries whose documents or file histories
 * carry another sequence, and Edit, offered only on the 3.2.S and 3.2.P tabs, brings nested
 * vfolder lists in line with what the sub-dialog returns.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Utilities;
using MessageBox = Utilities.MessageBox;

namespace eCTDTool
{
    public partial class frmRepeatedStructureKeywords : Form
    {
        const String NO_DEFINITION = "No Definition found in User Defined CV";
        /// <summary>
        /// Document whose section nodes are read for display and changed in place by Add, Remove
        /// and Edit; these changes take effect on the nodes at once, and nothing in this form
        /// restores them when the dialog is closed with Cancel.
        /// </summary>
        eCTDDocument ectdDoc;


        /// <summary>
        /// InitializeComponent must run first because it creates the list views and wires the
        /// handlers that later read ectdDoc; the lists stay empty until the Load handler sets their
        /// VirtualListSize.
        /// </summary>
        public frmRepeatedStructureKeywords(eCTDDocument ectdDoc)
        {
            InitializeComponent();
            this.ectdDoc = ectdDoc;
        }

        /// <summary>
        /// btnOK also has DialogResult.OK set in the designer; setting it here and calling Close
        /// makes the dialog end with OK even when the button is clicked directly.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Maps the selected tab to its section node: 0 → m23s, 1 → m32s, 2 → m23p, 3 → m32p, 4 →
        /// m32a3, 5 → m273, 6 → m535. Any other index, such as -1 when no tab is selected, yields
        /// null, which callers check before they use the result.
        /// </summary>
        private XmlNode CurrentTargetNode
        {
            get
            {
                XmlNode targetNode = null;
                switch (tabControl1.SelectedIndex)
                {
                    case 0:
                        targetNode = ectdDoc.m23s;
                        break;
                    case 1:
                        targetNode = ectdDoc.m32s;
                        break;
                    case 2:
                        targetNode = ectdDoc.m23p;
                        break;
                    case 3:
                        targetNode = ectdDoc.m32p;
                        break;
                    case 4:
                        targetNode = ectdDoc.m32a3;
                        break;
                    case 5:
                        targetNode = ectdDoc.m273;
                        break;
                    case 6:
                        targetNode = ectdDoc.m535;
                        break;
                }
                return targetNode;
            }
        }

        /// <summary>
        /// Same tab-to-control mapping as CurrentTargetNode, so the list and the node always refer
        /// to the same section; the default case returns null, and the handlers that dereference it
        /// directly depend on a tab being selected.
        /// </summary>
        private ListView CurrentListView
        {
            get
            {
                switch (tabControl1.SelectedIndex)
                {
                    case 0: return m23sListView;
                    case 1: return m32sListView;
                    case 2: return m23pListView;
                    case 3: return m32pListView;
                    case 4: return m32A3ListView;
                    case 5: return m273ListView;
                    case 6: return m535ListView;
                    default: return null;
                }
            }
        }

        /// <summary>
        /// Linear scan of the direct vfolder children of parent that returns the first one whose
        /// attribute equals value exactly (case-sensitive ordinal string comparison), or null when
        /// none matches. Edit uses it to decide whether a keyword entry already exists before it
        /// clones a new one.
        /// </summary>
        private static XmlNode FindVFolder(XmlNode parent, String attribute, String value)
        {
            foreach (XmlNode vfolder in parent.SelectNodes("vfolder"))
            {
                // Attributes is null for nodes that are not elements, so such a node is skipped
                // rather than causing an exception.
                var attr = vfolder.Attributes == null ? null : vfolder.Attributes[attribute];
                if (attr != null && attr.Value == value) return vfolder;
            }
            return null;
        }

        /// <summary>
        /// Virtual-mode lists show nothing until VirtualListSize is set, so every list is sized
        /// from its section's vfolder count at load time, including lists on tabs that are not
        /// visible yet.
        /// </summary>
        private void frmRepeatedStructureKeywords_Load(object sender, EventArgs e)
        {
            m23sListView.VirtualListSize = ectdDoc.m23s.vfolders().Count();
            m32sListView.VirtualListSize = ectdDoc.m32s.vfolders().Count();
            m23pListView.VirtualListSize = ectdDoc.m23p.vfolders().Count();
            m32pListView.VirtualListSize = ectdDoc.m32p.vfolders().Count();
            m32A3ListView.VirtualListSize = ectdDoc.m32a3.vfolders().Count();
            m273ListView.VirtualListSize = ectdDoc.m273.vfolders().Count();
            m535ListView.VirtualListSize = ectdDoc.m535.vfolders().Count();
        }

        /// <summary>
        /// Recounts all seven lists on every tab switch so that each list reflects the current XML,
        /// then sets the button states for the newly shown list.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            XmlNode targetNode = CurrentTargetNode;
            // A null node means no tab is selected; returning here also keeps CurrentListView from
            // being dereferenced while it is null.
            if (targetNode == null) return;

            m23sListView.VirtualListSize = ectdDoc.m23s.vfolders().Count();
            m32sListView.VirtualListSize = ectdDoc.m32s.vfolders().Count();
            m23pListView.VirtualListSize = ectdDoc.m23p.vfolders().Count();
            m32pListView.VirtualListSize = ectdDoc.m32p.vfolders().Count();
            m32A3ListView.VirtualListSize = ectdDoc.m32a3.vfolders().Count();
            m273ListView.VirtualListSize = ectdDoc.m273.vfolders().Count();
            m535ListView.VirtualListSize = ectdDoc.m535.vfolders().Count();

            // Remove and Edit both work on exactly one row; the lists are built with MultiSelect
            // off, so the count is 0 or 1.
            btnRemove.Enabled = this.CurrentListView.SelectedIndices.Count == 1;
            // Only tab 1 (3.2.S) and tab 3 (3.2.P) have an edit path in btnEdit_Click, so Edit
            // stays disabled on every other tab whatever the selection.
            switch (tabControl1.SelectedIndex)
            {
                case 1:
                case 3:
                    btnEdit.Enabled =  this.CurrentListView.SelectedIndices.Count == 1;
                    break;
                default:
                    btnEdit.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Opens the section-specific dialog for the selected tab, rejects a keyword combination
        /// that is already present, and appends a deep copy of the section's first vfolder with the
        /// new attributes set. Every case returns early on a dialog result other than OK or on a
        /// duplicate, so no node is changed in those paths.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    {
                        // The dialog receives ectdDoc; its Substance and Manufacturer values are
                        // read only after it closes with OK.
                        frm23s form23s = new frm23s(ectdDoc);
                        if (form23s.ShowDialog(this) != DialogResult.OK) return;
                        XmlNode m23s = ectdDoc.m23s;
                        // Duplicate means both attributes match; for example, the same substance
                        // with a different manufacturer is accepted as a new entry.
                        foreach (var vfolder in m23s.vfolders())
                        {
                            if (vfolder.GetAttribute("substance") == form23s.Substance && vfolder.GetAttribute("manufacturer") == form23s.Manufacturer)
                            {
                                MessageBox.Show(this, "Could NOT add the combination as same as existing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                return;
                            }
                        }
                        // The first vfolder child serves as the template, and XmlNode.Clone is a
                        // deep copy, so the new entry inherits the template's whole nested
                        // structure before its own attributes are overwritten.
                        var vfmaster = m23s.SelectSingleNode("vfolder");
                        var newvfolder = vfmaster.Clone();
                        newvfolder.SetAttribute("substance", form23s.Substance);
                        newvfolder.SetAttribute("manufacturer", form23s.Manufacturer);
                        // The clone belongs to the same owner document but is outside the tree
                        // until it is appended here, which makes it the section's last child.
                        m23s.AppendChild(newvfolder);

                        // Recounting makes the list ask RetrieveVirtualItem for the added row;
                        // without this the new entry would stay hidden.
                        this.CurrentListView.VirtualListSize = m23s.vfolders().Count();
                        break;
                    }
                // 3.2.S follows the same add pattern, then also fills the nested 3.2.S.7.3
                // stability list of the new entry.
                case 1:
                    {
                        frm32s form32s = new frm32s(ectdDoc);
                        if (form32s.ShowDialog(this) != DialogResult.OK) return;

                        {
                            XmlNode m32s = ectdDoc.m32s;
                            foreach (var vfolder in m32s.vfolders())
                            {
                                if (vfolder.GetAttribute("substance") == form32s.Substance && vfolder.GetAttribute("manufacturer") == form32s.Manufacturer)
                                {
                                    MessageBox.Show(this, "Could NOT add the combination as same as existing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                    return;
                                }
                            }

                            var vfmaster = m32s.SelectSingleNode("vfolder");
                            var newvfolder = vfmaster.Clone();
                            newvfolder.SetAttribute("substance", form32s.Substance);
                            newvfolder.SetAttribute("manufacturer", form32s.Manufacturer);
                            m32s.AppendChild(newvfolder);

                            {
                                // Searches only inside the new clone, so the nested stability
                                // vfolders are added under the new entry and not under the
                                // template.
                                var vfmaster32s73 = newvfolder.SelectSingleNode("descendant::*[@code='ich 3.2.s.7.3.parent']/vfolder");
                                foreach (var stability32s73 in form32s.List32s73)
                                {
                                    // One nested clone per stability value chosen in the dialog;
                                    // for example, a list of two values appends two vfolders
                                    // beside the nested template. An empty list adds none.
                                    var newvfolder32s73 = vfmaster32s73.Clone();
                                    newvfolder32s73.SetAttribute("stability", stability32s73);
                                    vfmaster32s73.ParentNode.AppendChild(newvfolder32s73);
                                }
                            }

                            // Only the top-level vfolder count matters to the list view; the
                            // nested additions do not change the row count.
                            this.CurrentListView.VirtualListSize = m32s.vfolders().Count();
                        }
                        break;
                    }
                // 2.3.P entries are keyed by three attributes, product, manufacturer and dosage
                // form, and all three must match for the entry to count as a duplicate.
                case 2:
                    {
                        frm23p form23p = new frm23p(ectdDoc);
                        if (form23p.ShowDialog(this) != DialogResult.OK) return;
                        XmlNode m23p = null;
                        switch (tabControl1.SelectedIndex)
                        {
                            case 2: m23p = ectdDoc.m23p; break;
                            case 3: m23p = ectdDoc.m32p; break;
                        }

                        foreach (var vfolder in m23p.vfolders())
                        {
                            // For example, an existing entry with the same product and
                            // manufacturer but another dosage form does not block the addition.
                            if (vfolder.GetAttribute("product") == form23p.Product && vfolder.GetAttribute("manufacturer") == form23p.Manufacturer && vfolder.GetAttribute("dosageform") == form23p.Dosageform)
                            {
                                MessageBox.Show(this, "Could NOT add the combination as same as existing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                return;
                            }
                        }
                        // The template is again the first vfolder of the section node chosen
                        // above, deep-copied with its children.
                        var vfmaster = m23p.SelectSingleNode("vfolder");
                        var newvfolder = vfmaster.Clone();
                        newvfolder.SetAttribute("product", form23p.Product);
                        newvfolder.SetAttribute("manufacturer", form23p.Manufacturer);
                        newvfolder.SetAttribute("dosageform", form23p.Dosageform);
                        m23p.AppendChild(newvfolder);

                        this.CurrentListView.VirtualListSize = m23p.vfolders().Count();

                        break;
                    }
                // 3.2.P uses the same three-attribute duplicate rule as 2.3.P, then fills three
                // nested lists in the new entry: excipients under 3.2.P.4, containers under
                // 3.2.P.7 and stability under 3.2.P.8.3.
                case 3:
                    {
                        frm32p form32p = new frm32p(ectdDoc);
                        if (form32p.ShowDialog(this) != DialogResult.OK) return;

                        {
                            XmlNode m32p = ectdDoc.m32p;
                            foreach (var vfolder in m32p.vfolders())
                            {
                                if (vfolder.GetAttribute("product") == form32p.Product && vfolder.GetAttribute("manufacturer") == form32p.Manufacturer && vfolder.GetAttribute("dosageform") == form32p.Dosageform)
                                {
                                    MessageBox.Show(this, "Could NOT add the combination as same as existing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                    return;
                                }
                            }
                            var vfmaster = m32p.SelectSingleNode("vfolder");
                            var newvfolder = vfmaster.Clone();
                            newvfolder.SetAttribute("product", form32p.Product);
                            newvfolder.SetAttribute("manufacturer", form32p.Manufacturer);
                            newvfolder.SetAttribute("dosageform", form32p.Dosageform);
                            m32p.AppendChild(newvfolder);

                            {
                                // Each nested list is built in the same way: find the first
                                // vfolder under the element whose code attribute names the parent
                                // section, then append one clone of it per value, with the key
                                // attribute set to that value.
                                var vfmaster32p4 = newvfolder.SelectSingleNode("descendant::*[@code='ich 3.2.p.4.parent']/vfolder");
                                foreach (var excipient32p4 in form32p.List32p4)
                                {
                                    var newvfolder32p4 = vfmaster32p4.Clone();
                                    newvfolder32p4.SetAttribute("excipient", excipient32p4);
                                    vfmaster32p4.ParentNode.AppendChild(newvfolder32p4);
                                }
                            }

                            {
                                // Containers chosen in the dialog go beside the nested 3.2.P.7
                                // template, one vfolder each, in the dialog's list order.
                                var vfmaster32p7 = newvfolder.SelectSingleNode("descendant::*[@code='ich 3.2.p.7.parent']/vfolder");
                                foreach (var container32p7 in form32p.List32p7)
                                {
                                    var newvfolder32p7 = vfmaster32p7.Clone();
                                    newvfolder32p7.SetAttribute("container", container32p7);
                                    vfmaster32p7.ParentNode.AppendChild(newvfolder32p7);
                                }
                            }

                            {
                                // The stability values for 3.2.P.8.3 are handled like those of
                                // 3.2.S.7.3, but they are placed under the new product entry.
                                var vfmaster32p83 = newvfolder.SelectSingleNode("descendant::*[@code='ich 3.2.p.8.3.parent']/vfolder");
                                foreach (var stability32p83 in form32p.List32p83)
                                {
                                    var newvfolder32p83 = vfmaster32p83.Clone();
                                    newvfolder32p83.SetAttribute("stability", stability32p83);
                                    vfmaster32p83.ParentNode.AppendChild(newvfolder32p83);
                                }
                            }

                            // The row count comes from the top-level 3.2.P vfolders only, so it
                            // grows by exactly one whatever the nested lists contain.
                            this.CurrentListView.VirtualListSize = m32p.vfolders().Count();
                        }
                        break;
                    }
                // 3.2.A.3 entries have a single key, the excipient, which is chosen through the
                // generic keyword selection dialog.
                case 4:
                    {
                        // The two strings are passed to frmSelectKeyword along with ectdDoc; only
                        // its Keyword result is used below.
                        frmSelectKeyword form32A3 = new frmSelectKeyword("3.2.A.3", "Excipient", ectdDoc);
                        if (form32A3.ShowDialog(this) != DialogResult.OK) return;

                        XmlNode m32A3 = ectdDoc.m32a3;
                        foreach (var vfolder in m32A3.vfolders())
                        {
                            // With a single key, any entry that already has the same excipient is
                            // a duplicate.
                            if (vfolder.GetAttribute("excipient") == form32A3.Keyword)
                            {
                                MessageBox.Show(this, "Could NOT add the value as same as existing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                return;
                            }
                        }
                        var vfmaster = m32A3.SelectSingleNode("vfolder");
                        var newvfolder = vfmaster.Clone();
                        newvfolder.SetAttribute("excipient", form32A3.Keyword);
                        m32A3.AppendChild(newvfolder);

                        this.CurrentListView.VirtualListSize = m32A3.vfolders().Count();
                        break;
                    }
                // 2.7.3 and 5.3.5 share one dialog and one code path; only the dialog title and
                // the target node depend on the tab index.
                case 5:
                case 6:
                    {
                        frm273 form273 = new frm273(ectdDoc);

                        // The title is set before ShowDialog so that the user can see which
                        // section the indication is being added to.
                        switch (tabControl1.SelectedIndex)
                        {
                            case 5: form273.Text = "Adding 2.7.3"; break;
                            case 6: form273.Text = "Adding 5.3.5"; break;
                        }

                        if (form273.ShowDialog(this) != DialogResult.OK) return;

                        XmlNode m273 = null;

                        // Same index test as above, choosing the node that the new indication is
                        // appended to.
                        switch (tabControl1.SelectedIndex)
                        {
                            case 5: m273 = ectdDoc.m273; break;
                            case 6: m273 = ectdDoc.m535; break;
                        }

                        // Indication is the single key here, so an indication already present
                        // under the chosen section is rejected.
                        foreach (var vfolder in m273.vfolders())
                        {
                            if (vfolder.GetAttribute("indication") == form273.Indication)
                            {
                                MessageBox.Show(this, "Could NOT add the combination as same as existing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                return;
                            }
                        }
                        // Template cloning works as in the other sections: a deep copy of the
                        // first vfolder, with the indication overwritten and then appended.
                        var vfmaster = m273.SelectSingleNode("vfolder");
                        var newvfolder = vfmaster.Clone();
                        newvfolder.SetAttribute("indication", form273.Indication);
                        m273.AppendChild(newvfolder);

                        this.CurrentListView.VirtualListSize = m273.vfolders().Count();
                        break;
                    }
            }

        }

        /// <summary>
        /// Deletes the selected top-level entry of the current tab only when every document beneath
        /// it, and every file history of those documents, carries the current sequence, and only
        /// after the user confirms.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Guards against clicks with no selection; the button's Enabled state alone is not
            // relied on.
            if (this.CurrentListView.SelectedIndices.Count != 1) return;
            XmlNode targetNode = CurrentTargetNode;
            if (targetNode == null) return;

            int index = this.CurrentListView.SelectedIndices[0];

            // The row index is the position in vfolders(), the same sequence RetrieveVirtualItem
            // uses; ElementAtOrDefault returns null for an index past the end, for example index 5
            // when only 5 entries exist.
            var targetVFolder = targetNode.vfolders().ElementAtOrDefault(index);
            // Before deletion, the documents found by AllDocuments(true) are checked: one sequence
            // attribute that differs from the current sequence text, for example 0001 while the
            // current sequence is 0002, blocks the removal with a warning.
            if (targetVFolder == null) return;

            // check to delete only current sequence documents
            if (targetVFolder.AllDocuments(true).Count(nd => nd.GetAttribute("sequence") != ectdDoc.sequence.innerText) > 0)
            {
                MessageBox.Show(this, "Could not remove the selected combination of keyword because it includes document(s) that was added in previous sequence.", "Remove Keyword", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                return;
            }

            // A second pass over AllDocuments(false) applies the same sequence test to each
            // document's file histories, so an entry whose documents have history entries from
            // another sequence is kept as well.
            foreach (var document in targetVFolder.AllDocuments(false))
            {
                if (document.fileHistories().Count(nd => nd.GetAttribute("sequence") != ectdDoc.sequence.innerText) > 0)
                {
                    MessageBox.Show(this, "Could not remove the selected combination of keyword because it includes document(s) that was added in previous sequence.", "Remove Keyword", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                    return;
                }
            }

            // The confirmation warns that the documents under the entry go with it; answering
            // Cancel leaves the XML untouched but still runs the button update below.
            String msg = "Once you remove selected keywords, it removes document under the keyword and it could not put back.\n\n" +
                "Do you want to continue?";

            if (MessageBox.Show(this, msg, "Remove Keyword", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                // Removing through ParentNode detaches the vfolder and its whole subtree; the
                // count is then taken again from the section node, so the list shrinks by one row.
                targetVFolder.ParentNode.RemoveChild(targetVFolder);
                this.CurrentListView.VirtualListSize = targetNode.vfolders().Count();
            }

            // The button states are recomputed from the list's selection after the removal, with
            // the same rule as the tab-change handler, where Edit is allowed only on tabs 1 and 3.
            btnRemove.Enabled = this.CurrentListView.SelectedIndices.Count == 1;
            switch (tabControl1.SelectedIndex)
            {
                case 1:
                case 3:
                    btnEdit.Enabled = CurrentListView.SelectedIndices.Count == 1;
                    break;
                default:
                    btnEdit.Enabled = false;
                    break;
            }
        }

        /// <summary>
        /// Re-opens the 3.2.S or 3.2.P dialog for the selected entry and then brings each nested
        /// keyword list in line with the dialog's result: values that are missing are cloned in,
        /// and values that were dropped are removed unless documents from another sequence sit
        /// under them. Other tabs do nothing here.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            // Edit operates on a single selected row; any other selection count leaves the method
            // without changes.
            if (this.CurrentListView.SelectedIndices.Count != 1) return;
            switch (tabControl1.SelectedIndex)
            {
                case 1:
                    {
                        // The selected row index is turned into its vfolder by position, in the
                        // same way the list's RetrieveVirtualItem handler does.
                        XmlNode m32s = ectdDoc.m32s.vfolders().Skip(CurrentListView.SelectedIndices[0]).FirstOrDefault();
                        frm32s form32s = new frm32s(ectdDoc, m32s);
                        if (form32s.ShowDialog(this) != DialogResult.OK) return;

                        // Add new Stability entries
                        var vfmaster32s73 = m32s.SelectSingleNode("descendant::*[@code='ich 3.2.s.7.3.parent']/vfolder");
                        // FindVFolder keeps this step idempotent: for example, with existing
                        // stabilities A and B and a dialog list of A and C, only C is cloned and
                        // appended.
                        foreach (var stability32s73 in form32s.List32s73)
                        {
                            var newvfolder32s73 = FindVFolder(vfmaster32s73.ParentNode, "stability", stability32s73);
                            if (newvfolder32s73 == null)
                            {
                                newvfolder32s73 = vfmaster32s73.Clone();
                                newvfolder32s73.SetAttribute("stability", stability32s73);
                                vfmaster32s73.ParentNode.AppendChild(newvfolder32s73);
                            }
                        }

                        // Remove eliminated entries
                        foreach (XmlNode newvfolder32s73 in vfmaster32s73.ParentNode.SelectNodes("vfolder[@stability!='']"))
                        {
                            // The XPath selects only vfolders whose stability attribute exists and
                            // is not empty, so entries lacking the attribute or having an empty
                            // value are never removed here. Continuing the example, B is not in
                            // the list and is removed only when none of its documents has another
                            // sequence; otherwise it stays silently.
                            var stability = newvfolder32s73.GetAttribute("stability");
                            if (!form32s.List32s73.Contains(stability))
                            {
                                var nodes = newvfolder32s73.AllDocuments(true);
                                // If there's no document from previous sequences
                                if (nodes.Count(nd => nd.GetAttribute("sequence") != ectdDoc.sequence.innerText) == 0)
                                {
                                    newvfolder32s73.ParentNode.RemoveChild(newvfolder32s73);
                                }
                            }
                        }

                        // Nested changes do not alter the top-level count, but resetting it makes
                        // the list fetch its rows again.
                        this.CurrentListView.VirtualListSize = ectdDoc.m32s.vfolders().Count();
                    }
                    break;
                case 3:
                    {
                        // Same positional lookup for the 3.2.P tab; the three nested lists below
                        // each use the add-then-remove pattern from the 3.2.S branch.
                        XmlNode m32p = ectdDoc.m32p.vfolders().Skip(CurrentListView.SelectedIndices[0]).FirstOrDefault();
                        frm32p form32p = new frm32p(ectdDoc, m32p);
                        if (form32p.ShowDialog(this) != DialogResult.OK) return;

                        // Add new Excipient entries
                        var vfmaster32p4 = m32p.SelectSingleNode("descendant::*[@code='ich 3.2.p.4.parent']/vfolder");
                        // Excipients from the dialog that do not yet exist under the 3.2.P.4
                        // parent are cloned from its first vfolder.
                        foreach (var excipient32p4 in form32p.List32p4)
                        {
                            var newvfolder32p4 = FindVFolder(vfmaster32p4.ParentNode, "excipient", excipient32p4);
                            if (newvfolder32p4 == null)
                            {
                                newvfolder32p4 = vfmaster32p4.Clone();
                                newvfolder32p4.SetAttribute("excipient", excipient32p4);
                                vfmaster32p4.ParentNode.AppendChild(newvfolder32p4);
                            }
                        }

                        // Remove eliminated entries
                        foreach (XmlNode newvfolder32p4 in vfmaster32p4.ParentNode.SelectNodes("vfolder[@excipient!='']"))
                        {
                            // Only vfolders with a non-empty excipient attribute are candidates
                            // for removal, and a candidate is kept when the dialog list still
                            // contains its value.
                            var excipient = newvfolder32p4.GetAttribute("excipient");
                            if (!form32p.List32p4.Contains(excipient))
                            {
                                var nodes = newvfolder32p4.AllDocuments(true);
                                // If there's no document from previous sequences
                                if (nodes.Count(nd => nd.GetAttribute("sequence") != ectdDoc.sequence.innerText) == 0)
                                {
                                    // Removal takes place only when no document under the
                                    // excipient entry has a sequence other than the current one,
                                    // the same rule that Remove applies to its first check.
                                    newvfolder32p4.ParentNode.RemoveChild(newvfolder32p4);
                                }
                            }
                        }

                        // Add new Container entries
                        var vfmaster32p7 = m32p.SelectSingleNode("descendant::*[@code='ich 3.2.p.7.parent']/vfolder");
                        // Containers follow the excipient logic under the 3.2.P.7 parent, with
                        // container as the key attribute.
                        foreach (var container32p7 in form32p.List32p7)
                        {
                            var newvfolder32p7 = FindVFolder(vfmaster32p7.ParentNode, "container", container32p7);
                            if (newvfolder32p7 == null)
                            {
                                newvfolder32p7 = vfmaster32p7.Clone();
                                newvfolder32p7.SetAttribute("container", container32p7);
                                vfmaster32p7.ParentNode.AppendChild(newvfolder32p7);
                            }
                        }

                        // Remove eliminated entries
                        foreach (XmlNode newvfolder32p7 in vfmaster32p7.ParentNode.SelectNodes("vfolder[@container!='']"))
                        {
                            // A dropped container value leads to deletion only when all the
                            // documents under it belong to the current sequence.
                            var container = newvfolder32p7.GetAttribute("container");
                            if (!form32p.List32p7.Contains(container))
                            {
                                var nodes = newvfolder32p7.AllDocuments(true);
                                // If there's no document from previous sequences
                                if (nodes.Count(nd => nd.GetAttribute("sequence") != ectdDoc.sequence.innerText) == 0)
                                {
                                    newvfolder32p7.ParentNode.RemoveChild(newvfolder32p7);
                                }
                            }
                        }

                        // Add new Stability entries
                        var vfmaster32p83 = m32p.SelectSingleNode("descendant::*[@code='ich 3.2.p.8.3.parent']/vfolder");
                        // 3.2.P.8.3 stability entries follow the same add step, keyed by the
                        // stability attribute.
                        foreach (var stability32p83 in form32p.List32p83)
                        {
                            var newvfolder32p83 = FindVFolder(vfmaster32p83.ParentNode, "stability", stability32p83);
                            if (newvfolder32p83 == null)
                            {
                                newvfolder32p83 = vfmaster32p83.Clone();
                                newvfolder32p83.SetAttribute("stability", stability32p83);
                                vfmaster32p83.ParentNode.AppendChild(newvfolder32p83);
                            }
                        }

                        // Remove eliminated entries
                        foreach (XmlNode newvfolder32p83 in vfmaster32p83.ParentNode.SelectNodes("vfolder[@stability!='']"))
                        {
                            // A dropped stability value is deleted only when all the documents
                            // under it belong to the current sequence; otherwise the entry is
                            // kept.
                            var stability = newvfolder32p83.GetAttribute("stability");
                            if (!form32p.List32p83.Contains(stability))
                            {
                                var nodes = newvfolder32p83.AllDocuments(true);
                                // If there's no document from previous sequences
                                if (nodes.Count(nd => nd.GetAttribute("sequence") != ectdDoc.sequence.innerText) == 0)
                                {
                                    newvfolder32p83.ParentNode.RemoveChild(newvfolder32p83);
                                }
                            }
                        }

                        // The list is recounted against the top-level 3.2.P vfolders so that the
                        // edited row is redrawn.
                        this.CurrentListView.VirtualListSize = ectdDoc.m32p.vfolders().Count();
                    }
                    break;
            }
        }

        /// <summary>
        /// Supplies the row at e.ItemIndex for the 2.3.S list; a virtual-mode ListView requires
        /// e.Item to be set on every call, which is why a blank row is filled in when no vfolder
        /// exists at that position.
        /// </summary>
        private void m23sListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Skip then FirstOrDefault walks the vfolders up to the index; for example, index 2 of
            // three entries gives the third, and index 3 gives null.
            var nodeUserCV = ectdDoc.m23s.vfolders().Skip(e.ItemIndex).FirstOrDefault();
            if (nodeUserCV != null)
            {
                String subsDesc = NO_DEFINITION;
                String manufDesc = NO_DEFINITION;


                // The descriptions are looked up with the raw stored attribute values, and only
                // afterwards are the codes converted by GetCodeForDisp for display, so these two
                // steps must stay in this order.
                var substance = nodeUserCV.GetAttribute("substance");
                subsDesc = UserCVUtil.GetDescription("substance", substance, ectdDoc);
                var manufacturer = nodeUserCV.GetAttribute("manufacturer");
                manufDesc = UserCVUtil.GetDescription("manufacturer", manufacturer, ectdDoc);

                substance = UserCVUtil.GetCodeForDisp(substance);
                manufacturer = UserCVUtil.GetCodeForDisp(manufacturer);

                e.Item = new ListViewItem(substance);
                e.Item.SubItems.Add(subsDesc);
                e.Item.SubItems.Add(manufacturer);
                e.Item.SubItems.Add(manufDesc);
            }

            // The blank row has four cells, matching the four columns of this list.
            if (e.Item == null)
            {
                e.Item = new ListViewItem(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
            }
        }

        /// <summary>
        /// 2.3.S has no edit path, so a selection change here only drives the Remove button.
        /// </summary>
        private void m23sListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnEdit.Enabled = false;
            btnRemove.Enabled = this.CurrentListView.SelectedIndices.Count == 1;
        }

        /// <summary>
        /// Same row building as the 2.3.S list, but reading from the 3.2.S node; the sender check
        /// ties the handler to m32sListView.
        /// </summary>
        private void m32sListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (sender == m32sListView)
            {
                var nodeUserCV = ectdDoc.m32s.vfolders().Skip(e.ItemIndex).FirstOrDefault();
                if (nodeUserCV != null)
                {
                    var substance = nodeUserCV.GetAttribute("substance");
                    var manufacturer = nodeUserCV.GetAttribute("manufacturer");

                    String substanceDesc = UserCVUtil.GetDescription("substance", substance, ectdDoc);
                    String manufacturerDesc = UserCVUtil.GetDescription("manufacturer", manufacturer, ectdDoc);

                    substance = UserCVUtil.GetCodeForDisp(substance);
                    manufacturer = UserCVUtil.GetCodeForDisp(manufacturer);

                    e.Item = new ListViewItem(substance);
                    e.Item.SubItems.Add(substanceDesc);
                    e.Item.SubItems.Add(manufacturer);
                    e.Item.SubItems.Add(manufacturerDesc);
                }
            }

            // Fallback row used when the index has no vfolder, so e.Item is always set.
            if (e.Item == null)
            {
                e.Item = new ListViewItem(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
            }
        }

        /// <summary>
        /// 3.2.S is one of the two sections with an edit path, so a single selected row enables
        /// both Edit and Remove.
        /// </summary>
        private void m32sListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnEdit.Enabled = m32sListView.SelectedIndices.Count == 1;
            btnRemove.Enabled = this.CurrentListView.SelectedIndices.Count == 1;
        }

        /// <summary>
        /// Builds six cells per row: a code and a description for each of product, manufacturer and
        /// dosage form.
        /// </summary>
        private void m23pListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            if (sender == m23pListView)
            {
                var nodeUserCV = ectdDoc.m23p.vfolders().Skip(e.ItemIndex).FirstOrDefault();
                if (nodeUserCV != null)
                {
                    var product = nodeUserCV.GetAttribute("product");
                    var manufacturer = nodeUserCV.GetAttribute("manufacturer");
                    var dosageform = nodeUserCV.GetAttribute("dosageform");

                    // The description lookups use the category names product name and dosage form,
                    // not the attribute names product and dosageform.
                    String productDesc = UserCVUtil.GetDescription("product name", product, ectdDoc);
                    String manufacturerDesc = UserCVUtil.GetDescription("manufacturer", manufacturer, ectdDoc);
                    String dosageformDesc = UserCVUtil.GetDescription("dosage form", dosageform, ectdDoc);

                    product = UserCVUtil.GetCodeForDisp(product);
                    manufacturer = UserCVUtil.GetCodeForDisp(manufacturer);
                    dosageform = UserCVUtil.GetCodeForDisp(dosageform);

                    e.Item = new ListViewItem(product);
                    e.Item.SubItems.Add(productDesc);
                    e.Item.SubItems.Add(manufacturer);
                    e.Item.SubItems.Add(manufacturerDesc);
                    e.Item.SubItems.Add(dosageform);
                    e.Item.SubItems.Add(dosageformDesc);
                }
            }

            if (e.Item == null)
            {
                e.Item = new ListViewItem(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
            }
        }

        /// <summary>
        /// 2.3.P rows can be removed but not edited, so Edit stays off.
        /// </summary>
        private void m23pListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnEdit.Enabled = false;
            btnRemove.Enabled = this.CurrentListView.SelectedIndices.Count == 1;
        }

        /// <summary>
        /// Same six-cell layout and description categories as the 2.3.P list, read from the 3.2.P
        /// node.
        /// </summary>
        private void m32pListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            var nodeUserCV = ectdDoc.m32p.vfolders().Skip(e.ItemIndex).FirstOrDefault();
            if (nodeUserCV != null)
            {
                var product = nodeUserCV.GetAttribute("product");
                var manufacturer = nodeUserCV.GetAttribute("manufacturer");
                var dosageform = nodeUserCV.GetAttribute("dosageform");

                String productDesc = UserCVUtil.GetDescription("product name", product, ectdDoc);
                String manufacturerDesc = UserCVUtil.GetDescription("manufacturer", manufacturer, ectdDoc);
                String dosageformDesc = UserCVUtil.GetDescription("dosage form", dosageform, ectdDoc);

                product = UserCVUtil.GetCodeForDisp(product);
                manufacturer = UserCVUtil.GetCodeForDisp(manufacturer);
                dosageform = UserCVUtil.GetCodeForDisp(dosageform);

                e.Item = new ListViewItem(product);
                e.Item.SubItems.Add(productDesc);
                e.Item.SubItems.Add(manufacturer);
                e.Item.SubItems.Add(manufacturerDesc);
                e.Item.SubItems.Add(dosageform);
                e.Item.SubItems.Add(dosageformDesc);
            }

            if (e.Item == null)
            {
                e.Item = new ListViewItem(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
                e.Item.SubItems.Add(String.Empty);
            }
        }

        /// <summary>
        /// 3.2.P supports editing, so a single selection enables Edit as well as Remove.
        /// </summary>
        private void m32pListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnEdit.Enabled = m32pListView.SelectedIndices.Count == 1;
            btnRemove.Enabled = this.CurrentListView.SelectedIndices.Count == 1;
        }

        /// <summary>
        /// Two cells per row: the displayed excipient code and its description, looked up with the
        /// raw attribute value.
        /// </summary>
        private void m32A3ListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            var nodeUserCV = ectdDoc.m32a3.vfolders().Skip(e.ItemIndex).FirstOrDefault();
            if (nodeUserCV != null)
            {
                var excipient = nodeUserCV.GetAttribute("excipient");

                String excipientDesc = UserCVUtil.GetDescription("excipient", excipient, ectdDoc);

                excipient = UserCVUtil.GetCodeForDisp(excipient);

                e.Item = new ListViewItem(excipient);
                e.Item.SubItems.Add(excipientDesc);
            }

            if (e.Item == null)
            {
                e.Item = new ListViewItem(String.Empty);
                e.Item.SubItems.Add(String.Empty);
            }
        }

        /// <summary>
        /// 3.2.A.3 has no edit path; only Remove follows the selection.
        /// </summary>
        private void m32A3ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnEdit.Enabled = false;
            btnRemove.Enabled = this.CurrentListView.SelectedIndices.Count == 1;
        }

        /// <summary>
        /// Two cells per row from the 2.7.3 node: the indication code for display and its
        /// description.
        /// </summary>
        private void m273ListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            var nodeUserCV = ectdDoc.m273.vfolders().Skip(e.ItemIndex).FirstOrDefault();
            if (nodeUserCV != null)
            {
                var indication = nodeUserCV.GetAttribute("indication");

                String indicationDesc = UserCVUtil.GetDescription("indication", indication, ectdDoc);

                indication = UserCVUtil.GetCodeForDisp(indication);

                e.Item = new ListViewItem(indication);
                e.Item.SubItems.Add(indicationDesc);
            }

            if (e.Item == null)
            {
                e.Item = new ListViewItem(String.Empty);
                e.Item.SubItems.Add(String.Empty);
            }
        }

        private void m273ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnEdit.Enabled = false;
            btnRemove.Enabled = this.CurrentListView.SelectedIndices.Count == 1;
        }

        /// <summary>
        /// Same two-cell indication row as 2.7.3, but read from the 5.3.5 node, which shares the
        /// Add dialog with 2.7.3.
        /// </summary>
        private void m535ListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            var nodeUserCV = ectdDoc.m535.vfolders().Skip(e.ItemIndex).FirstOrDefault();
            if (nodeUserCV != null)
            {
                var indication = nodeUserCV.GetAttribute("indication");

                String indicationDesc = UserCVUtil.GetDescription("indication", indication, ectdDoc);

                indication = UserCVUtil.GetCodeForDisp(indication);

                e.Item = new ListViewItem(indication);
                e.Item.SubItems.Add(indicationDesc);
            }

            if (e.Item == null)
            {
                e.Item = new ListViewItem(String.Empty);
                e.Item.SubItems.Add(String.Empty);
            }
        }

        /// <summary>
        /// As with 2.7.3, only Remove depends on the selection, and Edit stays disabled.
        /// </summary>
        private void m535ListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnEdit.Enabled = false;
            btnRemove.Enabled = this.CurrentListView.SelectedIndices.Count == 1;
        }
    }
}
