/*
 * Shows and edits one named codeset of controlled-vocabulary entries in a virtual-mode ListView,
 * with the table kind chosen at construction. Rows are never stored in the control: the row count
 * comes from a count query, and each visible row is rebuilt on demand by re-running the same
 * filter and sort and skipping to its index. Edit, Add and Delete map the selected index back to
 * an entity through that same ordering. They then write to the shared store staticData.cv, call
 * SaveChanges and refresh the list. The keyword-definition-type kind is read-only: its buttons are
 * hidden and no handler has a case for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

namespace eCTDTool
{
    public partial class frmEditCV : Form
    {
        /// <summary>
        /// Set once by the constructor; every switch in the form branches on it, so it decides
        /// columns, queries and which edit dialog opens.
        /// </summary>
        tableType TableType;
        /// <summary>
        /// Filter key for every query; only rows whose CodesetName equals it are counted, shown,
        /// edited or deleted.
        /// </summary>
        string CodesetName;

        // CVの編集用
        public frmEditCV(eCTDTool.tableType TableType, string CodesetName)
        {
            // InitializeComponent must run first because the assignments below touch the
            // designer-created buttons.
            InitializeComponent();

            this.TableType = TableType;
            this.CodesetName = CodesetName;

            // Edit and Delete start disabled and are enabled only by a selection change, so
            // neither can run before a row is picked.
            btnDelete.Enabled = false;
            btnUpdate.Enabled = false;
        }

        private void frmEditCV_Load(object sender, EventArgs e)
        {
            // Drops the five designer columns so each table kind can install its own column layout
            // below.
            CVListView.Columns.Clear();

            switch (TableType)
            {
                // Read-only listing: all three action buttons are hidden.
                case tableType.ICHCoUKWDefType:
                    btnAdd.Visible = false;
                    btnUpdate.Visible = false;
                    btnDelete.Visible = false;
                    this.Text = "ICH CoU Keyword Definition Type List";
                    CVListView.Columns.Add(new ColumnHeader() { Text = "KWDef Code", Width = 150 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "KWDef CodeSystem OID", Width = 180 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "KWDefType Description", Width = 300 });
                    break;
                case tableType.ICHCV:
                    this.Text = "ICH Controlled Vocabulary List";
                    CVListView.Columns.Add(new ColumnHeader() { Text = "Keyword Type", Width = 200 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "Keyword Code", Width = 100 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "Keyword CodeSystem OID", Width = 100 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "Keyword Description", Width = 200 });
                    break;
                case tableType.RegionalCV:
                    this.Text = "JP Regional Controlled Vocabulary List";
                    CVListView.Columns.Add(new ColumnHeader() { Text = "CodeSystem Name", Width = 56 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "Code", Width = 180 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "CodeSystem", Width = 266 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "Description", Width = 266 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "Description JP", Width = 200 });
                    break;
                case tableType.UserDefinedCV:
                    this.Text = "User Defined Controlled Vocabulary List";
                    CVListView.Columns.Add(new ColumnHeader() { Text = "KWDef Code", Width = 150 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "KWDef CodeSystem OID", Width = 180 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "KWDef Description", Width = 200 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "Keyword Code", Width = 100 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "Keyword CodeSystem OID", Width = 100 });
                    CVListView.Columns.Add(new ColumnHeader() { Text = "Keyword Description", Width = 200 });
                    break;
            }

            // The codeset name is only displayed; the designer makes this box read-only.
            txtCodesetName.Text = CodesetName;

            // Sets the virtual size, which triggers the first round of RetrieveVirtualItem calls.
            RefreshListView();
        }

        private void RefreshListView()
        {
            // Stays 0 for a table kind not listed below, giving an empty list.
            int cnt = 0;

            switch (TableType)
            {
                case tableType.ICHCoUKWDefType:
                    // This filter (codeset plus VisibleFlag) must match the one in
                    // RetrieveVirtualItem. Otherwise the list would ask for indices past the end
                    // of the query there.
                    cnt = staticData.cv.ICHCoUKWDefTypes.Count(r => (r.CodesetName == this.CodesetName) && (r.VisibleFlag == true));
                    break;
                case tableType.ICHCV:
                    cnt = staticData.cv.ICHCVs.Count(r => (r.CodesetName == this.CodesetName));
                    break;
                case tableType.RegionalCV:
                    cnt = staticData.cv.RegionalCVs.Count(r => (r.CodesetName == this.CodesetName));
                    break;
                case tableType.UserDefinedCV:
                    cnt = staticData.cv.UserDefinedCVs.Count(r => (r.CodesetName == this.CodesetName));
                    break;
            }

            // In virtual mode the ListView holds no items. It asks for index 0 to cnt-1 through
            // RetrieveVirtualItem; for example, 3 matching rows give indices 0, 1 and 2.
            CVListView.VirtualListSize = cnt;
            // Repaints so rows already on screen are fetched again from the current data.
            CVListView.Refresh();
        }

        private void listView1_RetrieveVirtualItem(object sender, System.Windows.Forms.RetrieveVirtualItemEventArgs e)
        {
            try
            {
                // Created before the switch so the default case still hands back a non-null, blank
                // item.
                e.Item = new ListViewItem();

                switch (TableType)
                {
                    case tableType.ICHCoUKWDefType:
                        // Each row re-runs the whole query. With KWDefCodes sorted as A, B, C,
                        // ItemIndex 2 skips two and returns C, so the sort must stay stable
                        // between calls.
                        ICHCoUKWDefType ich1ct = staticData.cv.ICHCoUKWDefTypes.Where(r => (r.CodesetName == this.CodesetName) && (r.VisibleFlag == true)).OrderBy(r => r.KWDefCode).Skip(e.ItemIndex).FirstOrDefault();

                        e.Item.Text = ich1ct.KWDefCodeStr;
                        e.Item.SubItems.Add(ich1ct.KWDefCodeSystemOID);
                        e.Item.SubItems.Add(ich1ct.KWDefDescription);
                        break;
                    case tableType.ICHCV:
                        // Sorted by KWDefCode, then Code; btnUpdate_Click and btnDelete_Click
                        // repeat this exact ordering to find the same entity from a selected
                        // index.
                        ICHCV ichcv = staticData.cv.ICHCVs.Where(r => (r.CodesetName == this.CodesetName)).OrderBy(r => r.KWDefCode).ThenBy(r => r.Code).Skip(e.ItemIndex).FirstOrDefault();
                        // The first column shows the keyword type's description, looked up by
                        // KWDefCode across all definition types regardless of codeset or
                        // VisibleFlag.
                        ICHCoUKWDefType ich2ct = staticData.cv.ICHCoUKWDefTypes.FirstOrDefault(r => (r.KWDefCode == ichcv.KWDefCode));

                        e.Item.Text = ich2ct.KWDefDescription;
                        e.Item.SubItems.Add(ichcv.Code);
                        e.Item.SubItems.Add(ichcv.CodeSystemOID);
                        e.Item.SubItems.Add(ichcv.Description);
                        break;
                    case tableType.RegionalCV:
                        // Regional entries are sorted by CodeSystemName, then Code, and RegionalCV
                        // edit and delete use the same sort.
                        RegionalCV regcv = staticData.cv.RegionalCVs.Where(r => (r.CodesetName == this.CodesetName)).OrderBy(r => r.CodeSystemName).ThenBy(r => r.Code).Skip(e.ItemIndex).FirstOrDefault();

                        e.Item.Text = regcv.CodeSystemName;
                        e.Item.SubItems.Add(regcv.Code);
                        e.Item.SubItems.Add(regcv.CodeSystemOID);
                        e.Item.SubItems.Add(regcv.Description);
                        e.Item.SubItems.Add(regcv.DescriptionJP);
                        break;
                    case tableType.UserDefinedCV:
                        // Same KWDefCode-then-Code ordering as the UserDefinedCV branches of edit
                        // and delete.
                        UserDefinedCV userCV = staticData.cv.UserDefinedCVs.Where(r => (r.CodesetName == this.CodesetName)).OrderBy(r => r.KWDefCode).ThenBy(r => r.Code).Skip(e.ItemIndex).FirstOrDefault();
                        // Only the first column comes from the definition type; the remaining
                        // columns are read from the user entry's own fields.
                        ICHCoUKWDefType usrctdt = staticData.cv.ICHCoUKWDefTypes.FirstOrDefault(r => (r.KWDefCode == userCV.KWDefCode));

                        e.Item.Text = usrctdt.KWDefCodeStr;
                        e.Item.SubItems.Add(userCV.KWDefCodeSystemOID);
                        e.Item.SubItems.Add(userCV.KWDefDescription);
                        e.Item.SubItems.Add(userCV.Code);
                        e.Item.SubItems.Add(userCV.CodeSystemOID);
                        e.Item.SubItems.Add(userCV.Description);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // Any exception while building a row is shown in a message box captioned with this
                // method's name instead of propagating out of the ListView callback.
                Utilities.MessageBox.Show(this, ex.Message, MethodInfo.GetCurrentMethod().Name, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
            }
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            // Double-click reuses the edit path, including its single-selection check and its lack
            // of a case for the read-only kind.
            btnUpdate_Click(sender, e);
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // MultiSelect is off, so the count here is 0 or 1; both buttons track whether a row is
            // selected.
            btnUpdate.Enabled = (CVListView.SelectedIndices.Count > 0);
            btnDelete.Enabled = (CVListView.SelectedIndices.Count > 0);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // Does nothing unless exactly one row is selected.
            if (CVListView.SelectedIndices.Count == 1)
            {
                Int32 itemIndex = CVListView.SelectedIndices[0];
                Form frm = null;

                switch (TableType)
                {
                    case tableType.ICHCV:
                        // Resolves the selected index to the entity using the display ordering for
                        // this table kind.
                        ICHCV ichCV = staticData.cv.ICHCVs.Where(r => (r.CodesetName == this.CodesetName)).OrderBy(r => r.KWDefCode).ThenBy(r => r.Code).Skip(itemIndex).FirstOrDefault();
                        // The dialog edits a detached copy, so Cancel leaves the stored entity
                        // untouched.
                        ICHCV eichCV = new ICHCV()
                        {
                            CodesetName = ichCV.CodesetName, KWDefCode = ichCV.KWDefCode, Code = ichCV.Code, CodeSystemOID = ichCV.CodeSystemOID, Description = ichCV.Description
                        };
                        frm = new eCTDTool.frmICHCV(eichCV);
                        if (frm.ShowDialog(this) == DialogResult.OK)
                        {
                            // Only these fields are copied back; changes the dialog makes to
                            // CodesetName, KWDefCode or Code on the copy are not applied.
                            ichCV.CodeSystemOID = eichCV.CodeSystemOID;
                            ichCV.Description = eichCV.Description;

                            staticData.cv.SaveChanges();
                            // Refresh rather than RefreshListView is enough here because editing
                            // leaves the row count unchanged.
                            CVListView.Refresh();
                        }
                        break;
                    case tableType.UserDefinedCV:
                        UserDefinedCV userCV = staticData.cv.UserDefinedCVs.Where(r => (r.CodesetName == this.CodesetName)).OrderBy(r => r.KWDefCode).ThenBy(r => r.Code).Skip(itemIndex).FirstOrDefault();
                        UserDefinedCV euserCV = new UserDefinedCV() {
                            CodesetName = userCV.CodesetName, KWDefCode = userCV.KWDefCode, KWDefCodeSystemOID = userCV.KWDefCodeSystemOID, KWDefDescription = userCV.KWDefDescription, 
                            Code = userCV.Code, CodeSystemOID = userCV.CodeSystemOID, Description = userCV.Description
                        };
                        frm = new eCTDTool.frmUserCV(euserCV);
                        if (frm.ShowDialog(this) == DialogResult.OK)
                        {
                            // As with ICH entries, only CodeSystemOID and Description are written
                            // back from the copy.
                            userCV.CodeSystemOID = euserCV.CodeSystemOID;
                            userCV.Description = euserCV.Description;

                            staticData.cv.SaveChanges();
                            CVListView.Refresh();
                        }
                        break;
                    case tableType.RegionalCV:
                        RegionalCV regcv = staticData.cv.RegionalCVs.Where(r => (r.CodesetName == this.CodesetName)).OrderBy(r => r.CodeSystemName).ThenBy(r => r.Code).Skip(itemIndex).FirstOrDefault();
                        RegionalCV eregcv = new RegionalCV() { 
                            CodesetName = regcv.CodesetName, CodeSystemName = regcv.CodeSystemName, Code = regcv.Code, CodeSystemOID = regcv.CodeSystemOID, 
                            Description = regcv.Description, DescriptionJP = regcv.DescriptionJP
                        };
                        frm = new eCTDTool.frmRegionCV(eregcv);
                        if (frm.ShowDialog(this) == DialogResult.OK)
                        {
                            // Regional edits write back CodeSystemOID, Description and
                            // DescriptionJP; CodeSystemName and Code, the sort keys, stay as they
                            // were.
                            regcv.CodeSystemOID = eregcv.CodeSystemOID;
                            regcv.Description = eregcv.Description;
                            regcv.DescriptionJP = eregcv.DescriptionJP;

                            staticData.cv.SaveChanges();
                            CVListView.Refresh();
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Remains null for the read-only kind, and the null check below then skips everything.
            Form frm = null;

            switch (TableType)
            {
                case tableType.ICHCV:
                    // The add dialogs receive only the codeset name; what they store is up to each
                    // dialog.
                    frm = new eCTDTool.frmICHCV(CodesetName);
                    break;
                case tableType.UserDefinedCV:
                    frm = new eCTDTool.frmUserCV(CodesetName);
                    break;
                case tableType.RegionalCV:
                    frm = new eCTDTool.frmRegionCV(CodesetName);
                    break;
            }

            if (frm != null)
            {
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    // Saves only on OK. RefreshListView then recounts so the virtual size covers
                    // any row the dialog added.
                    staticData.cv.SaveChanges();
                    RefreshListView();
                }
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (CVListView.SelectedIndices.Count == 1)
            {
                Int32 itemIndex = CVListView.SelectedIndices[0];

                //削除前の確認
                DialogResult ret = Utilities.MessageBox.Show(this, "Once you delete a record, could not undo this operation.\nDo you want to delete?", "Delete Controlled Vocabulary", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                // Anything but OK on the confirmation aborts before any query or removal.
                if (ret != DialogResult.OK)
                {
                    return;
                }

                switch (TableType)
                {
                    case tableType.ICHCV:
                        // Must use the same ordering as RetrieveVirtualItem, or the deleted entity
                        // would differ from the highlighted row.
                        ICHCV ichCV = staticData.cv.ICHCVs.Where(r => (r.CodesetName == this.CodesetName)).OrderBy(r => r.KWDefCode).ThenBy(r => r.Code).Skip(itemIndex).FirstOrDefault();

                        // A null result (the index no longer matches a row) skips the delete
                        // without an error.
                        if (ichCV != null)
                        {
                            staticData.cv.ICHCVs.Remove(ichCV);
                            staticData.cv.SaveChanges();
                            // Remove, then save, then recount, so the virtual size shrinks by one
                            // after the row is gone from the store.
                            RefreshListView();
                        }
                        break;
                    case tableType.UserDefinedCV:
                        UserDefinedCV userCV = staticData.cv.UserDefinedCVs.Where(r => (r.CodesetName == this.CodesetName)).OrderBy(r => r.KWDefCode).ThenBy(r => r.Code).Skip(itemIndex).FirstOrDefault();

                        if (userCV != null)
                        {
                            staticData.cv.UserDefinedCVs.Remove(userCV);
                            staticData.cv.SaveChanges();
                            RefreshListView();
                        }
                        break;
                    case tableType.RegionalCV:
                        // Same CodeSystemName-then-Code ordering as the regional row display and
                        // edit.
                        RegionalCV regcv = staticData.cv.RegionalCVs.Where(r => (r.CodesetName == this.CodesetName)).OrderBy(r => r.CodeSystemName).ThenBy(r => r.Code).Skip(itemIndex).FirstOrDefault();

                        if (regcv != null)
                        {
                            staticData.cv.RegionalCVs.Remove(regcv);
                            staticData.cv.SaveChanges();
                            RefreshListView();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
  }
}
