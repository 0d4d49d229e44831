/*
 * Lists every node of ectdDoc.Reviews as a row whose Tag is that node, and edits the selected node
 * through the panel below the list. Selecting a row fills the panel while the filling flag is set.
 * Each user edit goes through Change, which stamps the node, applies the edit through a new Review
 * wrapper and updates only that row. The ingredient and category pickers are filled once from the
 * code sets named in the document. Add appends a review and selects it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// Lists, adds and edits the reviews of the submission. Like frmRepeatedStructureKeywords it
    /// edits the document in place. A review changed here is stamped with the current sequence, so
    /// this unit sends it again (HL7Document.Reviews writes only the current sequence's reviews).
    /// </summary>
    public class frmReview : Form
    {
        eCTDDocument ectdDoc;
        /// <summary>
        /// True while the panel is being filled from a review, so the TextChanged and
        /// SelectedIndexChanged events this raises are not taken as edits by Change.
        /// </summary>
        bool filling;

        private ListView lvReviews;
        private TextBox txtProduct, txtApplicant;
        private ComboBox cmbStatus, cmbIngredient, cmbCategory;
        private ListBox lstIngredients, lstCategories;
        private Panel panelReview;

        public frmReview(eCTDDocument ectdDoc)
        {
            this.ectdDoc = ectdDoc;
            InitializeComponent();
            // Holds only the "substance" entries of the document's user code set. Each item shows
            // "code : description" and carries the UserDefinedCV that btnAddIngredient_Click
            // reads.
            cmbIngredient.Items.AddRange(staticData.cv.UserDefinedCVs
                .Where(r => r.CodesetName == ectdDoc.UserCV.innerText && r.KWDefDescription == "substance")
                .OrderBy(r => r.Code).ToList().Select(r => new Item(r.Code + " : " + r.GetDescription(), r)).ToArray());
            // Holds only the "JP Product Category" entries of the document's regional code set,
            // sorted by code like the ingredients.
            cmbCategory.Items.AddRange(staticData.cv.RegionalCVs
                .Where(r => r.CodesetName == ectdDoc.RegionalCV.innerText && r.CodeSystemName == "JP Product Category")
                .OrderBy(r => r.Code).ToList().Select(r => new Item(r.Code + " : " + r.GetDescription(), r)).ToArray());
            // Starts with no row selected, which leaves the review panel disabled.
            RefreshList(null);
        }

        /// <summary>
        /// A list entry: its text and the object behind it.
        /// </summary>
        private class Item
        {
            public string Text; public object Value;
            public Item(string text, object value) { Text = text; Value = value; }
            public override string ToString() { return Text; }
        }

        /// <summary>
        /// A new active review of the current sequence with an id from DataPool.NewGuid, and the
        /// empty Ingredients and ProductCategories that Review's Add methods append to.
        /// </summary>
        public static Review AddReview(eCTDDocument ectdDoc)
        {
            // The review element goes at the end of /eCTD/reviews, and btnAdd_Click depends on
            // that to find it.
            XmlNode nodeReview = ectdDoc.SelectSingleNode("/eCTD/reviews").AppendChild(ectdDoc.CreateElement("review"));
            nodeReview.AppendChild(ectdDoc.CreateElement("Ingredients"));
            nodeReview.AppendChild(ectdDoc.CreateElement("ProductCategories"));
            nodeReview.SetAttribute("sequence", ectdDoc.sequence.innerText);
            var review = new Review(nodeReview);
            review.uuid = DataPool.NewGuid();
            review.StatusCode = "active";
            return review;
        }

        private XmlNode SelectedNode
        {
            // Null unless exactly one row is selected; the Tag is the review's XmlNode, set by
            // RefreshList.
            get { return lvReviews.SelectedItems.Count == 1 ? (XmlNode)lvReviews.SelectedItems[0].Tag : null; }
        }

        private void RefreshList(XmlNode select)
        {
            // Rebuilds every row, so the old selection is lost. Only the node equal by reference
            // to select is selected again.
            lvReviews.Items.Clear();
            foreach (XmlNode node in ectdDoc.Reviews)
            {
                var review = new Review(node);
                var item = new ListViewItem(new[] { node.GetAttribute("sequence"), review.StatusCode, review.ManufacturedProduct, review.Applicant, review.uuid }) { Tag = node };
                lvReviews.Items.Add(item);
                item.Selected = node == select;
            }
            // Called directly so the panel is refilled, or cleared and disabled, for the new
            // selection, including when select is null.
            lvReviews_SelectedIndexChanged(null, null);
        }

        private void lvReviews_SelectedIndexChanged(object sender, EventArgs e)
        {
            XmlNode node = SelectedNode;
            panelReview.Enabled = node != null;
            filling = true;
            var review = node == null ? null : new Review(node);
            txtProduct.Text = review == null ? string.Empty : review.ManufacturedProduct;
            txtApplicant.Text = review == null ? string.Empty : review.Applicant;
            // IndexOf gives -1 for an empty status or one that is neither "active" nor
            // "suspended", which clears the combo.
            cmbStatus.SelectedIndex = cmbStatus.Items.IndexOf(review == null ? string.Empty : review.StatusCode);
            lstIngredients.Items.Clear();
            lstCategories.Items.Clear();
            if (review != null)
            {
                // Each list item carries its node, so the Remove buttons can read its text and
                // attributes.
                foreach (var ing in review.Ingredients)
                    lstIngredients.Items.Add(new Item(string.Format("{0} ({1})", ing.innerText, ing.GetAttribute("Code")), ing));
                foreach (var cat in review.ProductCategories)
                    lstCategories.Items.Add(new Item(string.Format("{0} ({1})", cat.innerText, cat.GetAttribute("CodeSystemOID")), cat));
            }
            filling = false;
        }

        /// <summary>
        /// Applies a change to the selected review: it becomes part of the current sequence.
        /// </summary>
        private void Change(Action<Review> change)
        {
            XmlNode node = SelectedNode;
            // Ignores events raised during filling, and edits made when no single row is selected.
            if (filling || node == null) return;
            // The node is stamped before the change is applied, whatever the change does.
            node.SetAttribute("sequence", ectdDoc.sequence.innerText);
            change(new Review(node));
            // Updates just this row instead of calling RefreshList, so the selection and the text
            // box being typed in stay as they are. Status is read back from the node; product and
            // applicant come from the boxes.
            var item = lvReviews.SelectedItems[0];
            item.SubItems[0].Text = node.GetAttribute("sequence");
            item.SubItems[1].Text = new Review(node).StatusCode;
            item.SubItems[2].Text = txtProduct.Text;
            item.SubItems[3].Text = txtApplicant.Text;
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            AddReview(ectdDoc);
            // AddReview appends at the end of /eCTD/reviews, so the last node of Reviews is taken
            // as the new review to select.
            RefreshList(ectdDoc.Reviews.Cast<XmlNode>().Last());
            txtProduct.Focus();
        }

        private void btnAddIngredient_Click(object sender, EventArgs e)
        {
            // Nothing is added until a code is picked.
            if (cmbIngredient.SelectedItem == null) return;
            var cv = (UserDefinedCV)((Item)cmbIngredient.SelectedItem).Value;
            Change(r => r.AddIngredient(cv.Description, cv.Code, cv.CodeSystemOID));
            // Refills the panel so the lists show the node's changed children.
            lvReviews_SelectedIndexChanged(null, null);
        }

        private void btnRemoveIngredient_Click(object sender, EventArgs e)
        {
            if (lstIngredients.SelectedItem == null) return;
            var ing = (XmlBindModel)((Item)lstIngredients.SelectedItem).Value;
            // Removal matches on the text and the Code attribute that the list shows.
            Change(r => r.RemoveIngredient(ing.innerText, ing.GetAttribute("Code")));
            lvReviews_SelectedIndexChanged(null, null);
        }

        private void btnAddCategory_Click(object sender, EventArgs e)
        {
            if (cmbCategory.SelectedItem == null) return;
            var cv = (RegionalCV)((Item)cmbCategory.SelectedItem).Value;
            // A category is given the RegionalCV's code and OID, not its description.
            Change(r => r.AddProductCategory(cv.Code, cv.CodeSystemOID));
            lvReviews_SelectedIndexChanged(null, null);
        }

        private void btnRemoveCategory_Click(object sender, EventArgs e)
        {
            if (lstCategories.SelectedItem == null) return;
            var cat = (XmlBindModel)((Item)lstCategories.SelectedItem).Value;
            // A category is removed by its text alone.
            Change(r => r.RemoveProductCategory(cat.innerText));
            lvReviews_SelectedIndexChanged(null, null);
        }

        private void InitializeComponent()
        {
            lvReviews = new ListView { View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Location = new Point(12, 12), Size = new Size(536, 130) };
            foreach (var col in new[] { "Sequence", "Status", "Manufactured Product", "Applicant", "Review ID" })
                lvReviews.Columns.Add(col, col == "Review ID" ? 150 : 90);
            lvReviews.SelectedIndexChanged += lvReviews_SelectedIndexChanged;
            var btnAdd = new Button { Text = "Add", Location = new Point(473, 148) };
            btnAdd.Click += btnAdd_Click;

            panelReview = new Panel { Location = new Point(0, 176), Size = new Size(560, 250) };
            txtProduct = new TextBox();
            txtApplicant = new TextBox();
            cmbStatus = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            cmbStatus.Items.AddRange(new object[] { "active", "suspended" });
            txtProduct.TextChanged += (s, e) => Change(r => r.ManufacturedProduct = txtProduct.Text);
            txtApplicant.TextChanged += (s, e) => Change(r => r.Applicant = txtApplicant.Text);
            cmbStatus.SelectedIndexChanged += (s, e) => Change(r => r.StatusCode = (string)cmbStatus.SelectedItem);
            lstIngredients = new ListBox();
            lstCategories = new ListBox();
            cmbIngredient = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            cmbCategory = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };

            Control[] fields = { txtProduct, txtApplicant, cmbStatus };
            string[] labels = { "Manufactured Product :", "Applicant :", "Status :" };
            for (int i = 0; i < fields.Length; i++)
            {
                panelReview.Controls.Add(new Label { Text = labels[i], AutoSize = true, Location = new Point(12, 3 + i * 28) });
                fields[i].Location = new Point(150, i * 28);
                fields[i].Width = 398;
                panelReview.Controls.Add(fields[i]);
            }
            AddCodeList(lstIngredients, cmbIngredient, "Ingredients :", 88, btnAddIngredient_Click, btnRemoveIngredient_Click);
            AddCodeList(lstCategories, cmbCategory, "Product Categories :", 170, btnAddCategory_Click, btnRemoveCategory_Click);

            var btnClose = new Button { Text = "Close", DialogResult = DialogResult.OK, Location = new Point(473, 436) };
            Controls.AddRange(new Control[] { lvReviews, btnAdd, panelReview, btnClose });
            AcceptButton = btnClose;
            CancelButton = btnClose;
            ClientSize = new Size(560, 470);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Review";
        }

        /// <summary>
        /// A list of codes with a picker and Add/Remove buttons below it, at y in the review panel.
        /// </summary>
        private void AddCodeList(ListBox list, ComboBox cmb, string label, int y, EventHandler add, EventHandler remove)
        {
            // With y = 88 for ingredients, the list spans 88 to 134, the picker sits at 138 and
            // the buttons at 137, clear of the categories row that starts at 170.
            panelReview.Controls.Add(new Label { Text = label, AutoSize = true, Location = new Point(12, y + 3) });
            list.Location = new Point(150, y);
            list.Size = new Size(398, 46);
            cmb.Location = new Point(150, y + 50);
            cmb.Width = 236;
            var btnAdd = new Button { Text = "Add", Location = new Point(392, y + 49) };
            var btnRemove = new Button { Text = "Remove", Location = new Point(473, y + 49) };
            btnAdd.Click += add;
            btnRemove.Click += remove;
            panelReview.Controls.AddRange(new Control[] { list, cmb, btnAdd, btnRemove });
        }
    }
}
