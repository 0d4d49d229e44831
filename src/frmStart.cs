/*
 * The start window of the tool. It lists the latest submissions in a virtual ListView and launches
 * every top-level action: create, edit, view, add, copy, delete, import, schema validation, and
 * the developer-only HL7 item check. Rows are produced on demand by position in
 * DataPool.LatestSubmissions(), so each selected index is also a position in that sequence. Every
 * action that changes the data resets VirtualListSize and redraws the list. Opening a main window
 * hides this form, and showing it again reloads the list through VisibleChanged. While
 * frmMain.EditModeCount is above zero, any request for a second edit window is refused, and
 * closing this form only hides it.
 */
using eCTDTool.Sync;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;

namespace eCTDTool
{
    public partial class frmStart : Form
    {
        /// <summary>
        /// Holds the errors from the last schema validation run. btnSchemaValidate_Click passes it
        /// by ref to ValidateHL7WithSchema, which clears it before filling it, so it never mixes
        /// results from two runs.
        /// </summary>
        List<ValidationError> ValidationErrors = new List<ValidationError>();

        public frmStart()
        {
            InitializeComponent();
        }

        #region event handler

        /// <summary>
        /// Builds a brand-new application from scratch in three steps: choose CVs in frmSelectCV,
        /// fill details in frmCreate, then save through DataPool.SaveSubmission. Cancelling either
        /// dialog or a failed save leaves nothing open and this form visible. Only a successful
        /// save hides this form and opens the document in an edit-mode frmMain.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            // Only one edit-mode main window may be open at a time. A non-zero EditModeCount stops
            // creation before any document is built.
            if (frmMain.EditModeCount > 0)
            {
                Utilities.MessageBox.Show(
                    this,
                    "Could not create submission because Edit mode window is already opening.",
                    "Create",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            eCTDDocument ectdDoc;

            ectdDoc = new eCTDDocument();
            // The first sequence is created before frmSelectCV receives the document, so the
            // dialog works on a document that already has its sequence structure.
            ectdDoc.CreateFirstSequence();

            // setup CV during Create process.
            frmSelectCV frmSelectCV = new frmSelectCV(ectdDoc);

            if (frmSelectCV.ShowDialog(this) == DialogResult.OK)
            {
                // All three identifiers are fresh GUIDs from DataPool.NewGuid, and the sequence
                // starts at "1", so the result is a new application with one submission and one
                // submission unit.
                ectdDoc.ApplicationUUID.innerText = DataPool.NewGuid();
                ectdDoc.SubmissionUUID.innerText = DataPool.NewGuid();
                ectdDoc.SubmissionUnitUUID.innerText = DataPool.NewGuid();
                ectdDoc.sequence.innerText = "1";

                frmCreate frmCreate = new frmCreate(ectdDoc, frmCreate.Mode.Create);

                if (frmCreate.ShowDialog(this) == DialogResult.OK)
                {
                    // The edit window opens only after the save succeeds. If SaveSubmission
                    // returns false, this form stays shown and the document is dropped.
                    if (DataPool.SaveSubmission(this, ectdDoc))
                    {
                        // call main form (edit mode)
                        frmMain frmMain = new frmMain(ectdDoc, frmMain.ViewMode.Edit);
                        // This handler only re-shows the start form. The list is reloaded by
                        // frmStart_VisibleChanged when Show makes the form visible.
                        frmMain.FormClosed += new FormClosedEventHandler(frmMain_FormClosed);
                        this.Hide();
                        frmMain.Show();
                    }
                }
            }
        }

        /// <summary>
        /// Shared close handler for edit-mode main windows opened from Create, Edit and Add
        /// Submission. Showing this form raises VisibleChanged, which refreshes the list and the
        /// button states.
        /// </summary>
        void frmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.Show();
        }

        /// <summary>
        /// Opens the single selected row in an edit-mode main window. It is also reached by
        /// double-clicking the list. With no row or more than one selected it does nothing, and the
        /// designer turns multi-select off.
        /// </summary>
        private void btnEdit_Click(object sender, EventArgs e)
        {
            if (SubmissionListView.SelectedIndices.Count == 1)
            {
                if (eCTDTool.frmMain.EditModeCount > 0)
                {
                    Utilities.MessageBox.Show(
                        this,
                        "Could not open submission with Edit mode because Edit mode window is already opening.",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                    return;
                }

                Cursor.Current = Cursors.WaitCursor;

                eCTDDocument ectdDoc;

                // GetSubmission is given the row index. This assumes DataPool orders submissions
                // the same way as the LatestSubmissions sequence that fills the rows.
                ectdDoc = DataPool.GetSubmission(SubmissionListView.SelectedIndices[0]);

                // The document's three codesets must still exist. Otherwise the error is shown
                // inside CheckCVExistence and the window is not opened.
                if (!CheckCVExistence(ectdDoc))
                {
                    return;
                }

                //call main form
                frmMain frmMain = new frmMain(ectdDoc, frmMain.ViewMode.Edit);
                frmMain.FormClosed += new FormClosedEventHandler(frmMain_FormClosed);
                this.Hide();
                frmMain.Show();
            }
        }
        /// <summary>
        /// Returns true only when each of the document's ICH, Regional and User CV names matches a
        /// CodesetName loaded in staticData.cv. The checks run in that order. The first missing one
        /// shows its own error and returns false, so at most one message appears. The match is
        /// exact string equality, so a codeset renamed or deleted in Codeset Setup makes its
        /// submissions unopenable.
        /// </summary>
        private bool CheckCVExistence(eCTDDocument ectdDoc)
        {

            // An empty ICHCV text still passes if some loaded codeset has an empty name. Each of
            // the three checks follows the same rule.
            if (staticData.cv.ICHCVs.Where(r => r.CodesetName == ectdDoc.ICHCV.innerText).Count() == 0)
            {
                Utilities.MessageBox.Show(
                    this,
                    "ICHCV used in selected submission is missing. It is impossible to open this submission.",
                    "Edit",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
                return false;
            }

            if (staticData.cv.RegionalCVs.Where(r => r.CodesetName == ectdDoc.RegionalCV.innerText).Count() == 0)
            {
                Utilities.MessageBox.Show(
                    this,
                    "RegionalCV used in selected submission is missing. It is impossible to open this submission.",
                    "Edit",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
                return false;
            }

            if (staticData.cv.UserDefinedCVs.Where(r => r.CodesetName == ectdDoc.UserCV.innerText).Count() == 0)
            {
                Utilities.MessageBox.Show(
                    this,
                    "UserCV used in selected submission is missing. It is impossible to open this submission.",
                    "Edit",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Opens the selected row read-only. There is no EditModeCount guard here, so view windows
        /// can open beside an edit window. Each view window gets its own close handler instead of
        /// the shared frmMain_FormClosed.
        /// </summary>
        private void btnView_Click(object sender, EventArgs e)
        {
            if (SubmissionListView.SelectedIndices.Count == 1)
            {
                //Instantiate an eCTD Document class
                eCTDDocument ectdDoc = DataPool.GetSubmission(SubmissionListView.SelectedIndices[0]);

                if (!CheckCVExistence(ectdDoc))
                {
                    return;
                }

                //call main form
                frmMain frmMain = new frmMain(ectdDoc, frmMain.ViewMode.View);
                frmMain.FormClosed +=
                    (s, args) =>
                    {
                        // The start form is reloaded and re-shown only when frmMain.Count is 1 or
                        // less at close time. While more main windows remain, it stays hidden.
                        if (frmMain.Count <= 1)
                        {
                            SubmissionListView.VirtualListSize = DataPool.LatestSubmissions().Count();
                            SubmissionListView.Refresh();
                            this.Show();
                        }
                    };
                this.Hide();
                frmMain.Show();
            }
        }

        /// <summary>
        /// Opens Codeset Setup modally. Changes made there affect which submissions pass
        /// CheckCVExistence afterwards.
        /// </summary>
        private void btnCodesetSetup_Click(object sender, EventArgs e)
        {
            frmCodeset frmCodeset = new frmCodeset();
            frmCodeset.ShowDialog(this);
        }

        /// <summary>
        /// Adds a second submission to the selected row's application. It starts a new document,
        /// copies the selected row's CVs as the starting choice in frmSelectCV, keeps the
        /// application identity, and opens the saved result in edit mode. Like Create, it requires
        /// that no edit-mode window is open.
        /// </summary>
        private void btnAddSubmission_Click(object sender, EventArgs e)
        {
            if (SubmissionListView.SelectedIndices.Count == 1)
            {
                if (frmMain.EditModeCount > 0)
                {
                    Utilities.MessageBox.Show(
                        this,
                        "Could not open submission with Edit mode because Edit mode window is already opening.",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                    return;
                }

                eCTDDocument ectdDoc;

                ectdDoc = DataPool.GetSubmission(SubmissionListView.SelectedIndices[0]);

                Cursor.Current = Cursors.WaitCursor;

                eCTDDocument ectdDocNew;
                ectdDocNew = new eCTDDocument();
                ectdDocNew.CreateFirstSequence();

                // copy same CV
                ectdDocNew.ICHCV.innerText = ectdDoc.ICHCV.innerText;
                ectdDocNew.RegionalCV.innerText = ectdDoc.RegionalCV.innerText;
                ectdDocNew.UserCV.innerText = ectdDoc.UserCV.innerText;

                // setup CV during Create process.
                frmSelectCV frmSelectCV = new frmSelectCV(ectdDocNew);

                if (frmSelectCV.ShowDialog(this) == DialogResult.OK)
                {
                    // Keeping ApplicationUUID and ApplicationExtension makes the new submission
                    // join the same application. SubmissionUUID and SubmissionUnitUUID are new,
                    // and the sequence restarts at "1" for this submission.
                    ectdDocNew.ApplicationUUID.innerText = ectdDoc.ApplicationUUID.innerText;
                    ectdDocNew.ApplicationExtension.innerText = ectdDoc.ApplicationExtension.innerText;
                    ectdDocNew.SubmissionUUID.innerText = DataPool.NewGuid();
                    ectdDocNew.SubmissionUnitUUID.innerText = DataPool.NewGuid();
                    ectdDocNew.sequence.innerText = "1";

                    frmCreate frmCreate = new frmCreate(ectdDocNew, frmCreate.Mode.AddSubmission);

                    if (frmCreate.ShowDialog(this) == DialogResult.OK)
                    {
                        if (DataPool.SaveSubmission(this, ectdDocNew))
                        {
                            frmMain frmMain = new frmMain(ectdDocNew, frmMain.ViewMode.Edit);
                            frmMain.FormClosed += new FormClosedEventHandler(frmMain_FormClosed);
                            this.Hide();
                            frmMain.Show();
                            // The wait cursor is reset only on the successful-save path. Cancelled
                            // dialogs and failed saves leave it as it was.
                            Cursor.Current = Cursors.Default;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Deletes either the whole selected submission (every unit of it) or only its latest unit,
        /// as chosen in frmDelete. Each path asks for one more confirmation before touching files
        /// or the database. Afterwards the list is resized and redrawn. Cancelling any confirmation
        /// returns early, skipping both the refresh and the cursor reset.
        /// </summary>
        private void btnDeleteSubmission_Click(Object sender, EventArgs e)
        {
            // The check is frmMain.Count, not EditModeCount, so any open main window, even
            // view-only, blocks deletion.
            if (frmMain.Count > 0)
            {
                Utilities.MessageBox.Show(this, "Close edit mode main window first.", "Delete Submission", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }
            // A transaction already begun on staticData blocks a new delete, because this handler
            // starts its own with BeginTrans.
            if (staticData.HasTransaction)
            {
                Utilities.MessageBox.Show(this, "db begins transaction.", "Delete Submission", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                return;
            }

            if (SubmissionListView.SelectedIndices.Count == 1)
            {
                //Show a "confirm delete" MessageBox
                frmDelete frmDelete = new frmDelete();
                if (frmDelete.ShowDialog(this) == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    switch (frmDelete.deleteType)
                    {
                        case DeleteType.DeleteSubmission:
                            {
                                if (Utilities.MessageBox.Show(
                                        this,
                                        "Once you delete this record, could not undo this operation.\nDo you want to delete?",
                                        "Delete This Record",
                                        MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button1) == DialogResult.OK)
                                {
                                    // Everything below runs in one transaction. A failure rolls
                                    // the database back in the catch, and Commit is reached only
                                    // after every unit has been removed.
                                    staticData.BeginTrans();
                                    try
                                    {

                                        // The row is found again by skipping selectedIndex entries
                                        // of LatestSubmissions, the same mapping that
                                        // RetrieveVirtualItem uses to draw it.
                                        int selectedIndex = SubmissionListView.SelectedIndices[0];

                                        //Specify the selected record
                                        Submission subm = DataPool.LatestSubmissions()
                                                            .Skip(selectedIndex)
                                                            .FirstOrDefault();

                                        // Collects every unit sharing the selected row's
                                        // ApplicationUUID and SubmissionUUID, in ascending
                                        // Sequence order. The list is filled completely before the
                                        // loop below starts removing rows from the same set.
                                        List<Submission> submList = new List<Submission>();
                                        foreach (var s in staticData.db.Submissions.OrderBy(r => r.ApplicationExtension)
                                                                    .Where(r => r.ApplicationUUID == subm.ApplicationUUID && r.SubmissionUUID == subm.SubmissionUUID)
                                                                    .OrderBy(r => r.Sequence))
                                        {
                                            submList.Add(s);
                                        }

                                        // Each unit's XML file is loaded from DataPool.FolderPath
                                        // so that its documents can be found. Only documents whose
                                        // sequence equals that unit's Sequence are released, so
                                        // each document use is handled by the unit that introduced
                                        // it.
                                        foreach (Submission s in submList)
                                        {
                                            string fullPath = Path.Combine(DataPool.FolderPath, s.filePath);
                                            eCTDDocument ectdDoc = new eCTDDocument();
                                            ectdDoc.Load(fullPath);
                                            // detect if 2 or more submission use same search document.

                                            var results = ectdDoc.AllDocuments(true).Where(r => r.sequence() == s.Sequence.ToString());
                                            foreach (XmlNode xmlNode in results)
                                            {
                                                string filename = xmlNode.GetAttribute("filename");
                                                string docid = xmlNode.GetAttribute("docid");
                                                string couID = xmlNode.GetAttribute("couID");
                                                // A DocumentUse is identified by filename, docid and
                                                // couID together. A document listed in the XML
                                                // without a matching use row is skipped here, but
                                                // its title is still checked below.
                                                DocumentUse du = staticData.db.DocumentUses.Where(r =>
                                                                                                    r.FileName == filename &&
                                                                                                    r.DocumentID == docid &&
                                                                                                    r.CoUID == couID).FirstOrDefault();

                                                if (du != null)
                                                {
                                                    Document doc = du.Document;
                                                    staticData.db.DocumentUses.Remove(du);
                                                    // Once the Document has no DocumentUses left, its
                                                    // PDF in the document pool and its Document row are
                                                    // removed. A document still used by another
                                                    // submission keeps both.
                                                    if (doc.DocumentUses.Count == 0)
                                                    {
                                                        //remove obsolete filename pdf in document pool
                                                        File.Delete(Path.Combine(DocumentPool.FolderPath, doc.FileName));
                                                        staticData.db.Documents.Remove(doc);
                                                    }
                                                    // Saving here comes before the DocumentUses query
                                                    // below, so that count already excludes the use just
                                                    // removed.
                                                    staticData.db.SaveChanges();
                                                }

                                                // The DocumentTitle is shared by docid. It is
                                                // dropped only once no DocumentUse refers to that
                                                // docid anywhere, e.g. when the last of two
                                                // submissions using one docid is deleted.
                                                if (staticData.db.DocumentUses.Where(r => r.DocumentID == docid).Count() == 0)
                                                {
                                                    DocumentTitle dt = staticData.db.DocumentTitles.Where(r => r.DocumentID == docid).FirstOrDefault();
                                                    if (dt != null)
                                                    {
                                                        staticData.db.DocumentTitles.Remove(dt);
                                                    }
                                                }
                                            }
                                            // After its documents are released, the unit's XML
                                            // file, its Submissions row and its registered UUIDs
                                            // are removed.
                                            File.Delete(fullPath);
                                            staticData.db.Submissions.Remove(s);
                                            DataPool.UnregisterUUID(ectdDoc);
                                        }
                                        // One final SaveChanges covers the Submissions and
                                        // DocumentTitles removals made since the last per-use
                                        // save. The commit follows it.
                                        staticData.db.SaveChanges();
                                        staticData.Commit(false);
                                    }
                                    catch (Exception ex)
                                    {
                                        // A failed delete is undone, so no open transaction refuses later deletes.
                                        staticData.Rollback();
                                        // The exception text is shown after the rollback. Control
                                        // then falls through to the list refresh below.
                                        Utilities.MessageBox.Show(this, ex.Message, "Delete This Record", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                    }
                                }
                                else
                                {
                                    // Declining the confirmation returns without refreshing the
                                    // list or resetting the cursor.
                                    return;
                                }
                                //Refresh the updated list to the screen
                                break;
                            }
                        // Removes only the unit at the selected row's Sequence, the latest one
                        // shown for that submission, using the same release rules as the
                        // whole-submission path. This path has no try/catch around its
                        // transaction.
                        case DeleteType.DeleteLatestSubmissionUnit:
                            {
                                if (Utilities.MessageBox.Show(
                                        this,
                                        "Once you delete a latest submission unit, could not undo this operation.\nDo you want to delete?",
                                        "Delete Latest Submission Unit",
                                        MessageBoxButtons.OKCancel,
                                        MessageBoxIcon.Question,
                                        MessageBoxDefaultButton.Button1) == DialogResult.OK)
                                {

                                    //Specify the selected record

                                    staticData.BeginTrans();

                                    // The same index-to-row mapping as the whole-submission path.
                                    int selectedIndex = SubmissionListView.SelectedIndices[0];
                                    Submission subm = DataPool.LatestSubmissions()
                                                        .Skip(selectedIndex)
                                                        .FirstOrDefault();

                                    string fullPath = Path.Combine(DataPool.FolderPath, subm.filePath);

                                    // A missing XML file skips the document release and the file
                                    // deletion. The Submissions row is still removed below.
                                    if (File.Exists(fullPath))
                                    {
                                        eCTDDocument ectdDoc = new eCTDDocument();
                                        ectdDoc.Load(fullPath);

                                        // detect if 2 or more submission use same search document.

                                        var results = ectdDoc.AllDocuments(true).Where(r => r.sequence() == subm.Sequence.ToString());
                                        foreach (XmlNode xmlNode in results)
                                        {
                                            string filename = xmlNode.GetAttribute("filename");
                                            string docid = xmlNode.GetAttribute("docid");
                                            string couID = xmlNode.GetAttribute("couID");
                                            DocumentUse du = staticData.db.DocumentUses.Where(r =>
                                                                                                r.FileName == filename &&
                                                                                                r.DocumentID == docid &&
                                                                                                r.CoUID == couID).FirstOrDefault();

                                            if (du != null)
                                            {
                                                Document doc = du.Document;
                                                staticData.db.DocumentUses.Remove(du);
                                                if (doc.DocumentUses.Count == 0)
                                                {
                                                    //remove obsolete filename pdf in document pool
                                                    File.Delete(Path.Combine(DocumentPool.FolderPath, doc.FileName));
                                                    staticData.db.Documents.Remove(doc);
                                                }
                                                staticData.db.SaveChanges();
                                            }
                                            if (staticData.db.DocumentUses.Where(r => r.DocumentID == docid).Count() == 0)
                                            {
                                                DocumentTitle dt = staticData.db.DocumentTitles.Where(r => r.DocumentID == docid).FirstOrDefault();
                                                if (dt != null)
                                                {
                                                    staticData.db.DocumentTitles.Remove(dt);
                                                }
                                            }
                                        }
                                        File.Delete(fullPath);
                                        DataPool.UnregisterUUID(ectdDoc);
                                    }
                                    // The row is fetched again from staticData.db by application,
                                    // submission and sequence, and that entity is the one passed
                                    // to Remove.
                                    subm = staticData.db.Submissions.Where(r =>
                                                                            r.ApplicationUUID == subm.ApplicationUUID &&
                                                                            r.SubmissionUUID == subm.SubmissionUUID &&
                                                                            r.Sequence == subm.Sequence)
                                            .FirstOrDefault();
                                    staticData.db.Submissions.Remove(subm);
                                    staticData.db.SaveChanges();
                                    staticData.Commit(false);

                                    // A confirmed delete breaks out of the switch to reach the
                                    // refresh code. A declined one takes the return below.
                                    break;
                                }
                                return;
                            }
                    }
                    Cursor.Current = Cursors.Default;

                    // The virtual size is recomputed after the delete. RedrawItems needs a valid
                    // range, so an emptied list is handled with Refresh. For example, 3 remaining
                    // rows redraw items 0 to 2.
                    SubmissionListView.VirtualListSize = DataPool.LatestSubmissions().Count();
                    if (SubmissionListView.VirtualListSize > 0)
                    {
                        SubmissionListView.RedrawItems(0, SubmissionListView.VirtualListSize - 1, false);
                    }
                    else
                    {
                        SubmissionListView.Refresh();
                    }
                    // The selection may now point at a different or missing row, so the three
                    // selection-dependent buttons follow the current selection count.
                    EnableButtons(SubmissionListView.SelectedIndices.Count > 0);
                }
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing on open forms. frmStart_FormClosing cancels it
            // for this form while an edit window is open.
            System.Windows.Forms.Application.Exit();
        }

        private void btnConfiguration_Click(object sender, EventArgs e)
        {
            // Opens the schema and output path settings modally.
            frmConfiguration frmConfiguration = new frmConfiguration();
            // Delete All Data there empties the list.
            frmConfiguration.DataDeleted += (s, args) =>
            {
                // The DataDeleted event fires from inside the dialog. The list is emptied in place
                // and the selection buttons are disabled, because no row remains to act on.
                SubmissionListView.VirtualListSize = DataPool.LatestSubmissions().Count();
                SubmissionListView.Refresh();
                EnableButtons(false);
            };
            frmConfiguration.ShowDialog(this);
        }


        #endregion

        #region load list

        /// <summary>
        /// Appends the version and a "[Start Menu]" tag to the designer caption, sets the list's
        /// initial virtual size, and starts with the selection buttons disabled. Any exception,
        /// including a database failure while counting, is shown with this method's name as the
        /// caption, and the form still opens.
        /// </summary>
        private void frmStart_Load(object sender, EventArgs e)
        {
            try
            {
                string productVersion = Application.ProductVersion;
                string[] arr = productVersion.Split(".".ToCharArray());
                if (arr[0] == "0")
                {
                    productVersion = string.Format(" prototype v{0}.{1}", arr[0], arr[1]);
                }
                else
                {
                    productVersion = string.Format(" v{0}.{1}", arr[0], arr[1]);
                }
                this.Text += productVersion;

                this.Text += " [Start Menu]";
                // VirtualMode is already set by the designer. The size must be set before any rows
                // are requested, because RetrieveVirtualItem is asked only for indices below
                // VirtualListSize.
                this.SubmissionListView.VirtualMode = true;
                this.SubmissionListView.VirtualListSize = DataPool.LatestSubmissions().Count();
                EnableButtons(false);
            }
            catch (Exception ex)
            {
                Utilities.MessageBox.Show(this,
                                ex.Message,
                                MethodBase.GetCurrentMethod().Name,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error,
                                MessageBoxDefaultButton.Button1);
                return;
            }
        }

        /// <summary>
        /// Supplies one row on demand. The list keeps no items of its own, so this runs for each
        /// row the control needs to draw or measure.
        /// </summary>
        private void SubmissionListView_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Row n is the n-th element of LatestSubmissions, found by Skip. Each request re-runs
            // that sequence, and an index beyond its end gives null, leaving e.Item unset.
            Submission subm = DataPool.LatestSubmissions()
                                .Skip(e.ItemIndex)
                                .FirstOrDefault();

            if (subm != null)
            {
                // The sub-items are added in the designer's column order: receipt number,
                // application, submission and unit extensions, sequence, then the three CV names.
                e.Item =
                    new ListViewItem(subm.eCTDReceiptNumber);

                e.Item.SubItems.Add(new ListViewItem.ListViewSubItem(e.Item, subm.ApplicationExtension));
                e.Item.SubItems.Add(new ListViewItem.ListViewSubItem(e.Item, subm.SubmissionExtension));
                e.Item.SubItems.Add(new ListViewItem.ListViewSubItem(e.Item, subm.SubmissionUnitExtension));
                e.Item.SubItems.Add(new ListViewItem.ListViewSubItem(e.Item, subm.Sequence.ToString()));
                e.Item.SubItems.Add(new ListViewItem.ListViewSubItem(e.Item, subm.ICHCV));
                e.Item.SubItems.Add(new ListViewItem.ListViewSubItem(e.Item, subm.RegionalCV));
                e.Item.SubItems.Add(new ListViewItem.ListViewSubItem(e.Item, subm.UserCV));
            }
        }
        #endregion

        #region double click event
        /// <summary>
        /// Double-click is routed through the Edit button's handler, with the same single-selection
        /// and edit-mode checks.
        /// </summary>
        private void SubmissionListView_DoubleClick(object sender, EventArgs e)
        {
            btnEdit_Click(sender, e);
        }
        #endregion

        /// <summary>
        /// Opens the document pool dialog in its Browse mode.
        /// </summary>
        private void btnBrowseDocumentPool_Click(object sender, EventArgs e)
        {
            frmDocumentPool frmBrowseDocumentPool = new frmDocumentPool(frmDocumentPool.Mode.Browse);
            frmBrowseDocumentPool.ShowDialog(this);
        }

        /// <summary>
        /// Validates one user-picked XML file against the HL7 schema and reports one of three
        /// outcomes. A true result means no errors. A false result with errors opens the error
        /// list. A false result with an empty list means the schema selection was cancelled.
        /// </summary>
        private void btnSchemaValidate_Click(object sender, EventArgs e)
        {
            Utilities.MessageBox.Show(
                this,
                "Select a xml file to validate.",
                "Schema Validation",
                MessageBoxButtons.OK,
                MessageBoxIcon.Information,
                MessageBoxDefaultButton.Button1);

            //Show a file dialog
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = ".xml";
            // The filter string has one "SubmissionUnit" entry for *.xml files.
            dialog.Filter = "SubmissionUnit(*.xml)|*.xml||";
            dialog.Title = "Schema Validation";
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // The field is passed by ref. The static method clears and refills the same list, so
            // the count check below reads this run's results.
            bool result = ValidateHL7WithSchema(dialog.FileName, this, ref ValidationErrors);
            if (result)
            {
                Utilities.MessageBox.Show(
                    this,
                    "No error found.",
                    "Validation Result",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1);
                return;
            }

            // An empty list after a false result only arises when ValidateHL7WithSchema returned
            // before validating.
            if (ValidationErrors.Count > 0)
            {
                frmErrorList frmError = new frmErrorList(ValidationErrors);
                frmError.ShowDialog(this);
            }
            else
            {
                Utilities.MessageBox.Show(
                    this,
                    "Validation has not been executed.",
                    "Validation Result",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Validates the given file against the schema at AppSettings.HL7SchemaPath. If that path
        /// is empty or the file does not exist, the user is told and asked to pick one. A picked
        /// file is stored back into AppSettings.HL7SchemaPath, so later calls use it without
        /// asking. It returns false with an empty list when the user cancels the pick, false with
        /// entries when Validate reports any, and true otherwise.
        /// </summary>
        public static bool ValidateHL7WithSchema(string HL7XMLFilePath, IWin32Window parent, ref List<ValidationError> ValidationErrors)
        {
            // empty the validation error
            ValidationErrors.Clear();

            bool needToSelectSchemaFile = false;

            // app-setting.xml hasn't schema path or HL7 schema path is empty
            if (string.IsNullOrEmpty(AppSettings.HL7SchemaPath))
            {
                // An empty path and a missing file lead to the same message and the same file
                // dialog.
                needToSelectSchemaFile = true;

                Utilities.MessageBox.Show(parent,
                               "Select a schema file.",
                               "Schema Validate",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Information,
                               MessageBoxDefaultButton.Button1);
            }
            // file not found at schema path
            else if (!File.Exists(AppSettings.HL7SchemaPath))
            {
                needToSelectSchemaFile = true;

                Utilities.MessageBox.Show(parent,
                               "Select a schema file.",
                               "Schema Validate",
                               MessageBoxButtons.OK,
                               MessageBoxIcon.Information,
                               MessageBoxDefaultButton.Button1);

            }

            // re-select schema file
            if (needToSelectSchemaFile)
            {
                // Show OpenFileDialog to select a schema file at need.
                OpenFileDialog dialog = new OpenFileDialog();
                // The dialog offers *.xsd files first, with an all-files fallback.
                dialog.Filter = "XML schema files(*.xsd)|*.xsd|All files|*.*||";
                dialog.Title = "Select an schema file";
                if (dialog.ShowDialog(parent) != DialogResult.OK)
                {
                    // return if user hasn't selected schema file.
                    return false;
                }
                else
                {
                    // Update apppath.xml to hold HL7 schema new Path
                    AppSettings.HL7SchemaPath = dialog.FileName;
                }
            }

            // Every entry returned by HL7Schema.Validate is counted as a failure, whatever its
            // severity.
            ValidationErrors.AddRange(HL7Schema.Validate(HL7XMLFilePath, AppSettings.HL7SchemaPath));
            if (ValidationErrors.Count > 0) return false;

            return true;
        }


        /// <summary>
        /// Developer check that matches an HL7 XML file against a CSV of XPath rules. Every element
        /// and attribute in the file must be hit by at least one rule, and a rule with an allow
        /// list must also accept the node's value. Results go to frmErrorList as warnings. Two file
        /// dialogs run in sequence, and cancelling either ends the check.
        /// </summary>
        private void btnCheckHL7Items_Click(object sender, EventArgs e)
        {
            //Show a file dialog to select a submission unit xml file.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.DefaultExt = ".xml";
            dialog.Filter = "SubmissionUnit(*.xml)|*.xml||";
            dialog.Title = "XPath Validate";
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            string sourceHL7Path = dialog.FileName;
            XDocument source;
            // Prohibiting DTDs and clearing the resolver means no external entities or DTDs are
            // fetched while the file is read.
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(sourceHL7Path, readerSettings))
            {
                source = XDocument.Load(reader);
            }
            // With namespaces stripped, the CSV's XPath expressions can use bare element names
            // such as "//title" instead of needing a namespace manager.
            RemoveDefaultNamespace(ref source);

            // The cleaned XDocument is re-parsed into an XmlDocument because rule matching uses
            // SelectNodes on XmlDocument nodes.
            XmlDocument sourceXmDoc = new XmlDocument();
            sourceXmDoc.LoadXml(source.ToString());

            //Show a file dialog to select a csv file to be validated.
            dialog = new OpenFileDialog();
            dialog.DefaultExt = ".csv";
            dialog.Filter = "CSV file(*.csv)|*.csv||";
            dialog.Title = "XPath Validate";
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            string csvFile = dialog.FileName;
            List<XPathDefine> deflist = new List<XPathDefine>();
            Microsoft.VisualBasic.FileIO.TextFieldParser tfp =
                            new Microsoft.VisualBasic.FileIO.TextFieldParser(csvFile);
            // Fields are split on commas. TextFieldParser by default also accepts quoted fields,
            // so a value containing a comma can be written in quotes.
            tfp.SetDelimiters(new string[] { "," });

            // drop header
            int i = 0;
            while (!tfp.EndOfData)
            {
                //Read 1 row of comma separated values.
                string[] rows = tfp.ReadFields();
                // The counter is 1 only for the first row read, so exactly one header row is
                // dropped. An empty CSV leaves deflist empty, and then every node reports NO HIT.
                if (++i == 1) continue;

                XPathDefine xpdef = new XPathDefine(rows);

                // Each rule's matching nodes are selected once here, against the same XmlDocument
                // instance that is walked below, so matching compares node objects.
                xpdef.NodeList = sourceXmDoc.SelectNodes(xpdef.XPath);

                deflist.Add(xpdef);
            }
            // The parser is closed here, but only on the normal path: an exception while parsing a
            // row would skip this line.
            tfp.Close();

            // This local list is separate from the form's ValidationErrors field, so this check
            // does not disturb the schema validation results.
            List<ValidationError> ValidationErrors = new List<ValidationError>();
            foreach (XmlNode node in sourceXmDoc.SelectNodes("//*"))
            {
                ValidationErrors.AddRange(FindInDefList(node, deflist));
                foreach (XmlAttribute attr in ((XmlElement)node).Attributes)
                {
                    ValidationErrors.AddRange(FindInDefList(attr, deflist));
                }
            }

            // The list is shown even when empty. An empty list is impossible unless the document
            // has no elements.
            frmErrorList frmError = new frmErrorList(ValidationErrors);
            frmError.ShowDialog(this);

        }

        /// <summary>
        /// Returns the warnings for one node. A rule that selected this node yields "is hit by",
        /// preceded by an allow-list warning when the rule has Values and the node's value is not
        /// among them. No hits from any rule yields a single NO HIT warning. This is an iterator,
        /// so it runs only when AddRange enumerates it.
        /// </summary>
        private IEnumerable<ValidationError> FindInDefList(XmlNode node, List<XPathDefine> deflist)
        {
            var tag = node.Name;
            // Attribute names get a leading "@", so an attribute named code is reported as "@code"
            // while an element named code stays "code".
            if (node is XmlAttribute) tag = tag.Insert(0, "@");

            int cnt = 0;
            foreach (XPathDefine def in deflist)
            {
                // The == here compares node references, so a hit means this exact node was among
                // those the rule's XPath selected.
                int hits = def.NodeList.AsEnumerable().Count(n => n == node);
                cnt += hits;
                if (hits > 0)
                {
                    // A rule with a null or empty Values list accepts any value and only reports
                    // its hit.
                    if (def.Values != null && def.Values.Count() > 0)
                    {

                        string value = string.Empty;
                        if (node is XmlElement)
                        {
                            value = node.InnerText;
                        }
                        else if (node is XmlAttribute)
                        {
                            value = node.Value;
                        }

                        // An element's value is its whole InnerText, including descendant text,
                        // while an attribute's value is its Value. The comparison is exact and
                        // case-sensitive, so "ABC" does not match an allowed "abc".
                        if (def.Values.Count(s => s == value) == 0)
                        {
                            string message = String.Format("\"{0}\" is hit by {1}. But value \"{2}\" doesn't match allow list.", tag, def.ID, value);
                            yield return new ValidationError(XmlSeverityType.Warning, message);
                        }
                    }
                    // The hit message is produced for every matching rule, even right after a
                    // value mismatch, so one node matched by two rules yields at least two
                    // messages.
                    string message2 = String.Format("\"{0}\" is hit by {1}.", tag, def.ID);
                    yield return new ValidationError(XmlSeverityType.Warning, message2);
                }
            }
            // cnt adds up hits over all rules. Zero means no rule selected this node at all.
            if (cnt == 0)
            {
                string message = String.Format("NO HIT!!! \"{0}\" is not allowed.", tag);
                yield return new ValidationError(XmlSeverityType.Warning, message);
            }
        }

        /// <summary>
        /// Removes all namespace declaration attributes and renames every element, the root
        /// included, to its local name, so the document reads as if it had no namespaces.
        /// </summary>
        private static void RemoveDefaultNamespace(ref XDocument doc)
        {
            // The declarations are removed first, because a declaration left in place would no
            // longer match the renamed elements.
            doc.Descendants().Attributes().Where(x => x.IsNamespaceDeclaration).Remove();
            foreach (XElement el in doc.Descendants())
            {
                el.Name = el.Name.LocalName;
            }
        }

        /// <summary>
        /// While an edit-mode window is open, closing the start form is cancelled and the form is
        /// only hidden, so the application keeps running for that window. Otherwise the form closes
        /// normally.
        /// </summary>
        private void frmStart_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (frmMain.EditModeCount > 0)
            {
                e.Cancel = true;
                this.Hide();
            }
        }
        /// <summary>
        /// Runs whenever the form becomes visible, including after a main window closes and calls
        /// Show. The row count is re-read so that added, edited or copied submissions appear, and
        /// the selection buttons follow the current selection.
        /// </summary>
        private void frmStart_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                SubmissionListView.VirtualListSize = DataPool.LatestSubmissions().Count();
                SubmissionListView.Refresh();
                EnableButtons(SubmissionListView.SelectedIndices.Count == 1);
            }
        }

        /// <summary>
        /// The three selection buttons are enabled only for exactly one selected row.
        /// </summary>
        private void SubmissionListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableButtons(SubmissionListView.SelectedIndices.Count == 1);
        }

        /// <summary>
        /// Toggles only the bottom Add, Copy and Delete buttons. Edit and View stay enabled and
        /// check the selection themselves.
        /// </summary>
        private void EnableButtons(bool bEnable)
        {
            btnAddSubmission.Enabled = bEnable;
            btnCopySubmissoin.Enabled = bEnable;
            btnDeleteSubmission.Enabled = bEnable;
        }
        /// <summary>
        /// Deep-copies the submissions chosen in frmCopyTarget into a new application. Every UUID,
        /// couID, docid and, for new documents, the pool file gets a fresh counterpart. One
        /// dictionary maps each old value to its new one for the whole run, so a value met again in
        /// another document or unit is replaced consistently. The copies are saved unit by unit,
        /// and DocumentUse and DocumentTitle rows are added so the database matches the copied XML.
        /// </summary>
        private void btnCopySubmissoin_Click(object sender, EventArgs e)
        {
            if (SubmissionListView.SelectedIndices.Count == 1)
            {
                if (frmMain.EditModeCount > 0)
                {
                    Utilities.MessageBox.Show(
                        this,
                        "Could not open submission with Edit mode because Edit mode window is already opening.",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                    return;
                }

                //Figure out the target ApplicationUUID to copy.
                var subm = DataPool.LatestSubmissions()
                                    .Skip(SubmissionListView.SelectedIndices[0])
                                    .FirstOrDefault();
                // frmCopyTarget starts from the selected row's ApplicationUUID and returns, in
                // listExtensionInfo, which submissions to copy and the extensions to give them.
                frmCopyTarget frmCopyTarget = new frmCopyTarget(subm.ApplicationUUID);
                if (frmCopyTarget.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }

                // Keys are old ApplicationUUIDs, SubmissionUUIDs, unit UUIDs, review UUIDs,
                // couIDs, docids and filenames, each mapped to its replacement. For example, two
                // chosen submissions of one application both get the single new ApplicationUUID
                // stored at the first lookup.
                Dictionary<string, string> dictGUID = new Dictionary<string, string>();
                eCTDDocument latestDoc, lastSubmission;
                // Each entry names one submission by ApplicationUUID and SubmissionUUID. Its new
                // extensions are applied only to its latest unit.
                foreach (ExtensionInfo extenInfo in frmCopyTarget.listExtensionInfo)
                {
                    //Assume First() is the latest Sequence in main submission.
                    //Assume Last() is the latest Sequence in Submission Unit.
                    latestDoc = DataPool.AllSubmissions(extenInfo.ApplicationUUID, extenInfo.SubmissionUUID).First();

                    // The application and submission mappings are created from latestDoc before
                    // the unit loop, so the lookups below find them for every unit.
                    if (!dictGUID.ContainsKey(latestDoc.ApplicationUUID.innerText))
                    {
                        dictGUID.Add(latestDoc.ApplicationUUID.innerText, DataPool.NewGuid());
                    }
                    if (!dictGUID.ContainsKey(latestDoc.SubmissionUUID.innerText))
                    {
                        dictGUID.Add(latestDoc.SubmissionUUID.innerText, DataPool.NewGuid());
                    }

                    // isLatest is decided by comparing unit UUIDs with this document, taken before
                    // any unit has been remapped.
                    lastSubmission = DataPool.AllSubmissions(extenInfo.ApplicationUUID, extenInfo.SubmissionUUID).Last();
                    foreach (eCTDDocument ectdDoc in DataPool.AllSubmissions(extenInfo.ApplicationUUID, extenInfo.SubmissionUUID))
                    {
                        bool isLatest = (ectdDoc.SubmissionUnitUUID.innerText == lastSubmission.SubmissionUnitUUID.innerText);

                        // These lookups need the unit's old ApplicationUUID and SubmissionUUID to
                        // be among the keys added above. Any other value would throw
                        // KeyNotFoundException.
                        ectdDoc.ApplicationUUID.innerText = dictGUID[ectdDoc.ApplicationUUID.innerText];
                        ectdDoc.SubmissionUUID.innerText = dictGUID[ectdDoc.SubmissionUUID.innerText];

                        // Every sequence's submissionUnitUUID in the document is remapped. A unit
                        // seen in an earlier document reuses its mapping, so the sequence history
                        // stays linked in the copy.
                        foreach (XmlNode xml in ectdDoc.SelectNodes("/eCTD/sequences/sequence/submissionUnitUUID"))
                        {
                            if (!dictGUID.ContainsKey(xml.InnerText))
                            {
                                dictGUID.Add(xml.InnerText, DataPool.NewGuid());
                            }
                            xml.InnerText = dictGUID[xml.InnerText];
                        }

                        // Only the latest unit receives the extension IDs entered in
                        // frmCopyTarget. Earlier units keep their old extension text.
                        if (isLatest)
                        {
                            ectdDoc.ApplicationExtension.innerText = extenInfo.ApplicationExtension;
                            ectdDoc.SubmissionExtension.innerText = extenInfo.SubmissionExtension;
                        }

                        // Review entries get new uuid attributes through the same dictionary, so
                        // one review referenced from several units keeps a single new uuid.
                        foreach (XmlNode xml in ectdDoc.Reviews)
                        {
                            if (!dictGUID.ContainsKey(xml.GetAttribute("uuid")))
                            {
                                dictGUID.Add(xml.GetAttribute("uuid"), DataPool.NewGuid());
                            }
                            xml.SetAttribute("uuid", dictGUID[xml.GetAttribute("uuid")]);
                        }

                        //Search new document 
                        foreach (XmlNode xml in ectdDoc.AllDocuments(false).Where(nd => nd.GetAttribute("status") == string.Empty))
                        {
                            // This first pass takes only documents with an empty status, which are
                            // new documents. They are handled before the reuse pass so that a
                            // FileReuse later in the same document can find the new filename.
                            string status = xml.GetAttribute("status");
                            if (string.IsNullOrEmpty(status))
                            {
                                //CoU ID should be unique in each document and fileHistory.
                                if (!dictGUID.ContainsKey(xml.GetAttribute("couID")))
                                {
                                    // Each couID is replaced, whatever happens to the docid below.
                                    dictGUID.Add(xml.GetAttribute("couID"), DataPool.NewGuid());
                                }
                                xml.SetAttribute("couID", dictGUID[xml.GetAttribute("couID")]);


                                // The first sighting of an old docid copies its pool file with
                                // DocumentPool.CopyDocument and records both the new docid and the
                                // new filename. A later unit that carries the same docid reuses
                                // that copy instead of copying again.
                                if (!dictGUID.ContainsKey(xml.GetAttribute("docid"))) //new document
                                {
                                    Document copiedDoc = DocumentPool.CopyDocument(xml.GetAttribute("filename"));

                                    dictGUID.Add(xml.GetAttribute("docid"), copiedDoc.DocumentID);
                                    dictGUID.Add(xml.GetAttribute("filename"), copiedDoc.FileName);

                                    xml.SetAttribute("docid", dictGUID[xml.GetAttribute("docid")]);
                                    xml.SetAttribute("filename", dictGUID[xml.GetAttribute("filename")]);

                                    //keeping data consistency of database.
                                    DocumentUse du = new DocumentUse()
                                    {
                                        ID = System.Guid.NewGuid().ToString(),
                                        FileName = copiedDoc.FileName,
                                        DocumentID = copiedDoc.DocumentID,
                                        CoUID = xml.GetAttribute("couID"),
                                        CoUCode = xml.GetParentCoU().GetAttribute("code"),
                                        ApplicationUUID = ectdDoc.ApplicationUUID.innerText,
                                        SubmissionUUID = ectdDoc.SubmissionUUID.innerText,
                                        SubmissionUnitUUID = ectdDoc.SubmissionUnitUUID.innerText,
                                        IsOriginal = true,
                                        IsSuspend = false
                                    };
                                    // The copied document gets a DocumentUse marked IsOriginal,
                                    // tied to the copy's new application, submission and unit
                                    // UUIDs and to the code of its parent CoU.
                                    staticData.db.DocumentUses.Add(du);
                                }
                                else // reuse old document
                                {
                                    xml.SetAttribute("docid", dictGUID[xml.GetAttribute("docid")]);
                                    xml.SetAttribute("filename", dictGUID[xml.GetAttribute("filename")]);
                                }

                                //fileHistory list
                                foreach (XmlNode xh in xml.fileHistories())
                                {
                                    // Each fileHistory entry's couID, docid and filename must
                                    // already be keys in dictGUID from an earlier document or
                                    // unit. A missing key throws KeyNotFoundException.
                                    xh.SetAttribute("couID", dictGUID[xh.GetAttribute("couID")]);
                                    xh.SetAttribute("docid", dictGUID[xh.GetAttribute("docid")]);
                                    xh.SetAttribute("filename", dictGUID[xh.GetAttribute("filename")]);
                                }
                            }
                            else
                            {
                                Utilities.MessageBox.Show(this, "Unknown status", null, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                continue;
                            }
                        }

                        // The second pass handles reuse entries, i.e. documents with a non-empty
                        // status. Any status other than DocReuse or FileReuse shows "Unknown
                        // status" and skips that node.
                        foreach (XmlNode xml in ectdDoc.AllDocuments(false).Where(nd => nd.GetAttribute("status") != string.Empty))
                        {

                            string status = xml.GetAttribute("status");
                            // DocReuse replaces only its couID. Its docid and filename attributes
                            // keep the text they already have.
                            if (status == "DocReuse")
                            {
                                if (!dictGUID.ContainsKey(xml.GetAttribute("couID")))
                                {
                                    dictGUID.Add(xml.GetAttribute("couID"), DataPool.NewGuid());
                                }
                                xml.SetAttribute("couID", dictGUID[xml.GetAttribute("couID")]);
                            }
                            else if (status == "FileReuse")
                            {
                                // The title is read before any attribute changes, so the
                                // DocumentTitle added below carries the reused document's existing
                                // title.
                                string title = xml.DocumentTitle();

                                string oldDocid = xml.GetAttribute("docid");

                                // CoU ID should be unique in each document and fileHistory.
                                if (!dictGUID.ContainsKey(xml.GetAttribute("couID")))
                                {
                                    dictGUID.Add(xml.GetAttribute("couID"), DataPool.NewGuid());
                                }
                                xml.SetAttribute("couID", dictGUID[xml.GetAttribute("couID")]);

                                // FileReuse should share the same file with reused.
                                // in other word, same FileName.
                                string filename = xml.GetAttribute("filename");
                                // A FileReuse points at the same file as the document it reuses.
                                // When that filename was already remapped, by a new-document copy,
                                // it follows the copy. An unmapped filename keeps its old name.
                                if (dictGUID.ContainsKey(filename))
                                {
                                    filename = dictGUID[filename];
                                    xml.SetAttribute("filename", filename);
                                }


                                // FileReuse should have new docid (New version, not just reuse the document).
                                if (!dictGUID.ContainsKey(xml.GetAttribute("docid")))
                                {
                                    // A FileReuse is a new version, so the first sighting of its
                                    // docid gets a new GUID, a DocumentUse with IsOriginal false,
                                    // and a title row if that docid has none yet.
                                    dictGUID.Add(xml.GetAttribute("docid"), DataPool.NewGuid());
                                    xml.SetAttribute("docid", dictGUID[xml.GetAttribute("docid")]);

                                    //keeping data consistency of database.
                                    DocumentUse du = new DocumentUse()
                                    {
                                        ID = System.Guid.NewGuid().ToString(),
                                        FileName = filename,
                                        DocumentID = xml.GetAttribute("docid"),
                                        CoUID = xml.GetAttribute("couID"),
                                        CoUCode = xml.GetParentCoU().GetAttribute("code"),
                                        ApplicationUUID = ectdDoc.ApplicationUUID.innerText,
                                        SubmissionUUID = ectdDoc.SubmissionUUID.innerText,
                                        SubmissionUnitUUID = ectdDoc.SubmissionUnitUUID.innerText,
                                        IsOriginal = false,
                                        IsSuspend = false
                                    };
                                    staticData.db.DocumentUses.Add(du);

                                    string docid2 = xml.GetAttribute("docid");
                                    if (staticData.db.DocumentTitles.Count(r => r.DocumentID == docid2) == 0)
                                    {
                                        DocumentTitle dt = new DocumentTitle()
                                        {
                                            DocumentID = xml.GetAttribute("docid"),
                                            Title = title
                                        };
                                        staticData.db.DocumentTitles.Add(dt);
                                    }
                                }
                            }
                            else
                            {
                                Utilities.MessageBox.Show(this, "Unknown status", null, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                                continue;
                            }
                        }

                        // Each unit is saved once its identifiers are all remapped. The boolean
                        // result of SaveSubmission is not checked here.
                        DataPool.SaveSubmission(this, ectdDoc);
                    }
                }

                // All chosen submissions are handled before the list is resized. The selection is
                // then cleared from the buttons, since rows may have shifted.
                SubmissionListView.VirtualListSize = DataPool.LatestSubmissions().Count();
                SubmissionListView.Refresh();
                EnableButtons(false);

                Utilities.MessageBox.Show(
                    this,
                    "Submission copy was completed.",
                    "Submission Copy",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1);
            }
        }

        /// <summary>
        /// Imports one or more HL7 submission-unit XML files chosen in frmSelectImport into the
        /// data pool. The ICH and Regional CVs come from frmSelectCVforImport. The User CV is
        /// either the one chosen there or a newly named "Import-NNNN" codeset. The files are
        /// imported in sorted path order and the run stops at the first failure.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            frmSelectImport frmSelectImport = new frmSelectImport();

            if (frmSelectImport.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            eCTDDocument ectdDoc;
            ectdDoc = new eCTDDocument();
            // This document is used only to carry the CV choices. frmSelectCVforImport writes into
            // it, and only its CV texts are read afterwards.
            ectdDoc.CreateFirstSequence();

            frmSelectCVforImport frmSelectCVforImport = new frmSelectCVforImport(ectdDoc, frmSelectImport);

            if (frmSelectCVforImport.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }

            // go on to import operation.
            string usercv = string.Empty;

            // Without a chosen User CV, a fresh codeset name is needed. The last ImportHL7
            // argument, !UseUserCV, tells the import that this is the case.
            if (!frmSelectCVforImport.UseUserCV)
            {
                var useCVList = new List<string>(staticData.cv.UserDefinedCVs.Select(r => r.CodesetName).Distinct());

                // select the usable "Import-xxxx" UserCV
                for (int i = 1; i < 10000; ++i)
                {
                    // The first free name wins, counting from 1 with four digits. With Import-0001
                    // and Import-0003 in use, Import-0002 is chosen.
                    var text = String.Format("Import-{0:0000}", i);

                    if (!useCVList.Contains(text))
                    {
                        usercv = text;
                        break;
                    }
                }

                // The text stays empty only when all names from Import-0001 to Import-9999 are
                // taken.
                if (String.IsNullOrEmpty(usercv))
                {
                    Utilities.MessageBox.Show(
                        this,
                        "Import UserCV is full.",
                        "Error",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error,
                        MessageBoxDefaultButton.Button1);
                    return;
                }
            }
            else
            {
                // With a User CV chosen in the dialog, the name written into ectdDoc.UserCV is
                // used as is.
                usercv = ectdDoc.UserCV.innerText;
            }

            Boolean bSucceed = true;
            bool hasWarning = false;

            // Paths are imported in ascending string order, so files named by sequence number,
            // e.g. "0001.xml" before "0002.xml", are imported in order.
            foreach (var xmlPath in frmSelectImport.submissionUnitXmlPathList.OrderBy(s => s))
            {
                var importedectd = eCTDDocument.ImportHL7(
                                                            this,
                                                            xmlPath,
                                                            ectdDoc.ICHCV.innerText,
                                                            ectdDoc.RegionalCV.innerText,
                                                            usercv,
                                                            !frmSelectCVforImport.UseUserCV,
                                                            ref hasWarning);
                // A null result marks failure and stops the loop. Files imported before it stay
                // imported.
                if (importedectd == null)
                {
                    bSucceed = false;
                    break;
                }
            }

            if (bSucceed)
            {
                var message = "Succeeded to import eCTD Submission.";
                Utilities.MessageBox.Show(
                    this,
                    message,
                    "Import",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information,
                    MessageBoxDefaultButton.Button1);
            }
            else
            {
                Utilities.MessageBox.Show(
                    this,
                    "Failed to import eCTD Submission.",
                    "Import",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error,
                    MessageBoxDefaultButton.Button1);
            }

            // The list is resized after success and after failure alike, since a partial import
            // may already have added rows.
            SubmissionListView.VirtualListSize = DataPool.LatestSubmissions().Count();

            if (SubmissionListView.VirtualListSize > 0)
            {
                SubmissionListView.RedrawItems(0, SubmissionListView.VirtualListSize - 1, false);
            }
            else
            {
                SubmissionListView.Refresh();
            }
            // The buttons are disabled because the previously selected index may now point at a
            // different row.
            EnableButtons(false);
        }

        void SubmissionListView_VirtualItemsSelectionRangeChanged(object sender, ListViewVirtualItemsSelectionRangeChangedEventArgs e)
        {
        }

        private void frmStart_Shown(object sender, EventArgs e)
        {
            // Check HL7 items is a developer's check, offered only when Debug is set.
            btnCheckHL7Items.Visible = AppSettings.IsDebug;
        }
    }
}
