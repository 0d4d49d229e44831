/*
 * Drives the start menu, frmStart, by calling its private click handlers and reading its controls.
 * A WinForms timer answers the modal dialogs those handlers open. Answering queues answer
 * functions and offers the head of the queue to every visible open form on each tick, so dialogs
 * are answered strictly in the order given. SavedSubmission rebuilds a fixture of one submission
 * with two saved units, and most tests start from it. All tests share staticData.db and the pool
 * folders on disk, so many call DataPool.DeleteAll before or after to keep later tests from seeing
 * their rows and files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using eCTDTool;
using Xunit;
using static eCTDTool.Tests.TestUtil;

namespace eCTDTool.Tests
{
    /// <summary>
    /// The start menu's jobs through frmStart's own handlers and methods.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Runs a handler while a timer answers, in order, each dialog it opens.
        /// </summary>
        static void Answering(Action handler, params Func<Form, bool>[] answers)
        {
            // The queue keeps the order of the answers. Only the head is ever tried, so a later
            // answer cannot fire before an earlier one has been used.
            var queue = new Queue<Func<Form, bool>>(answers);
            // This is the System.Windows.Forms timer. Its Tick runs on the UI thread from the
            // message loop, so it keeps firing inside a modal dialog's own loop while handler() is
            // blocked.
            using (var timer = new Timer() { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // OpenForms is copied first because an answer may close a form and change the
                    // collection during the scan. Any stops at the first visible form that the
                    // head answer accepts. A false return from every form leaves the head queued
                    // for the next tick.
                    if (queue.Count > 0 && Application.OpenForms.Cast<Form>().ToList().Any(f => f.Visible && queue.Peek()(f))) queue.Dequeue();
                };
                timer.Start();
                // Runs synchronously. Any modal dialog it opens pumps messages, and that is what
                // lets Tick answer it.
                handler();
            }
            // Every answer must have been used; an expected dialog that never appeared fails the
            // test here.
            Assert.Empty(queue);
        }

        /// <summary>
        /// Accepts only a form whose runtime type name is MessageBoxForm. Setting DialogResult on a
        /// form shown modally closes it with OK.
        /// </summary>
        static bool Confirm(Form f)
        {
            if (f.GetType().Name != "MessageBoxForm") return false;
            f.DialogResult = DialogResult.OK;
            return true;
        }

        /// <summary>
        /// Answers frmDelete by checking the radio button with the given name
        /// (rdoLatestSubmissionUnit or rdoSubmission in these tests) and then clicking OK.
        /// </summary>
        static Func<Form, bool> Delete(string choice)
        {
            return OK<frmDelete>(f => Get<RadioButton>(f, choice).Checked = true);
        }

        /// <summary>
        /// Answers a dialog of type T: fills it, then clicks its OK.
        /// </summary>
        static Func<Form, bool> OK<T>(Action<T> fill = null) where T : Form
        {
            return f =>
            {
                // A false return leaves this answer at the head of the queue until a form of type
                // T shows.
                if (!(f is T)) return false;
                if (fill != null) fill((T)f);
                Get<Button>(f, "btnOK").PerformClick();
                return true;
            };
        }

        /// <summary>
        /// The pooled copy of a document lives under DocumentPool.FolderPath, named by the node's
        /// filename attribute.
        /// </summary>
        static string PoolFile(XmlNode document) { return Path.Combine(DocumentPool.FolderPath, document.GetAttribute("filename")); }

        /// <summary>
        /// A saved submission of two units: the first adds a; the second adds x and file-reuses a,
        /// so a's pool file has two uses.
        /// </summary>
        static XmlNode[] SavedSubmission()
        {
            AppSettings.XMLOutputPath = "";
            // Clears earlier data, so this submission is the only row in the start list and index
            // 0 selects it.
            DataPool.DeleteAll();
            var doc = new eCTDDocument();
            doc.CreateFirstSequence();
            doc.ApplicationUUID.innerText = DataPool.NewGuid();
            doc.SubmissionUUID.innerText = DataPool.NewGuid();
            doc.SubmissionUnitUUID.innerText = DataPool.NewGuid();
            doc.ectdReceiptNumber.innerText = "R1";
            doc.ApplicationExtension.innerText = "A";
            doc.SubmissionExtension.innerText = "S";
            doc.ICHCV.innerText = "ICH CV";
            doc.RegionalCV.innerText = "JP Regional CV";
            doc.UserCV.innerText = "User Defined CV";
            // The 'ich 2.5' node is kept so the second unit can add the reuse under the same node
            // as a.
            var cou = doc.SelectSingleNode("//*[@code='ich 2.5']");
            var a = cou.AddDocument(NewFile("a.pdf"), "");
            // Saving here stores unit 1, holding only a, before AddSequence moves the document on
            // to unit 2.
            DataPool.SaveSubmission(null, doc);

            doc.AddSequence("unit2");
            var x = doc.SelectSingleNode("//*[@code='ich 2.4']").AddDocument(NewFile("x.pdf"), "");
            string docid = a.GetAttribute("docid");
            // The reuse is built from a's database row, found by its docid, so it points at the
            // file that the first save put in the pool.
            var reuse = cou.AddReuseDocument(staticData.db.Documents.Single(r => r.DocumentID == docid), "", ReuseMode.FileReuse, null, DataPool.NewGuid());
            DataPool.SaveSubmission(null, doc);
            // Callers index the result as a = 0 and x = 1; the reuse node is third.
            return new[] { a, x, reuse };
        }

        /// <summary>
        /// Derives every field from its arguments. For example, Row("app-b", "B", "sub-1", "S1", 2)
        /// gives receipt "R-B", unit UUID "sub-1-2", unit extension "unit2" and filePath
        /// "app-b-sub-1-2".
        /// </summary>
        static Submission Row(string app, string appExt, string sub, string subExt, int seq)
        {
            return new Submission()
            {
                eCTDReceiptNumber = "R-" + appExt,
                ApplicationUUID = app, ApplicationExtension = appExt,
                SubmissionUUID = sub, SubmissionExtension = subExt,
                SubmissionUnitUUID = sub + "-" + seq, SubmissionUnitExtension = "unit" + seq,
                Sequence = seq, ICHCV = "ich", RegionalCV = "jp", UserCV = "user",
                filePath = string.Format("{0}-{1}-{2}", app, sub, seq)
            };
        }

        [Fact]
        public void StartListShowsLatestUnitOfEachSubmissionOrderedByExtensions()
        {
            DataPool.DeleteAll();
            // sub-1 has units 1 and 2. The others have one unit each, and sub-3 (S2) is added
            // before sub-2 (S1).
            staticData.db.Submissions.AddRange(new[] {
                Row("app-b", "B", "sub-1", "S1", 1), Row("app-b", "B", "sub-1", "S1", 2),
                Row("app-a", "A", "sub-3", "S2", 1), Row("app-a", "A", "sub-2", "S1", 1) });
            staticData.db.SaveChanges();

            using (var frm = new frmStart())
            {
                frm.Show();
                var list = Get<ListView>(frm, "SubmissionListView");
                // The list is virtual, so rows are read by index up to VirtualListSize. The first
                // five subitems of each row are joined with "|".
                var rows = Enumerable.Range(0, list.VirtualListSize)
                    .Select(i => string.Join("|", list.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text)))
                    .ToList();
                // sub-1 shows only its unit 2. Rows sort by application extension and then by
                // submission extension, so sub-2 (S1) comes before sub-3 (S2) despite the order
                // the rows were added in.
                Assert.Equal(new[] { "R-A|A|S1|unit1|1", "R-A|A|S2|unit1|1", "R-B|B|S1|unit2|2" }, rows);
            }
            DataPool.DeleteAll();
        }

        [Fact]
        public void CheckHL7ItemsIsOfferedOnlyInDebug()
        {
            foreach (bool debug in new[] { true, false })
            {
                AppSettings.IsDebug = debug;
                using (var frm = new frmStart())
                {
                    frm.Show();
                    // Pending messages are processed after Show, before the button's visibility is
                    // read.
                    Application.DoEvents();
                    Assert.Equal(debug, Get<Button>(frm, "btnCheckHL7Items").Visible);
                }
            }
        }

        [Fact]
        public void SchemaValidationReportsErrorsOrNone()
        {
            // The schema and the sample files are read from the Data folder beside the running
            // executable.
            string data = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Data");
            AppSettings.HL7SchemaPath = Path.Combine(data, "tiny.xsd");

            // The list is emptied first, so only this run's findings remain.
            var errors = new List<ValidationError>() { new ValidationError(XmlSeverityType.Error, "old") };
            // The stale "old" entry must be gone after a valid run.
            Assert.True(frmStart.ValidateHL7WithSchema(Path.Combine(data, "valid.xml"), null, ref errors));
            Assert.Empty(errors);

            Assert.False(frmStart.ValidateHL7WithSchema(Path.Combine(data, "invalid.xml"), null, ref errors));
            Assert.NotEmpty(errors);
            // An invalid file yields only Error-severity findings.
            Assert.All(errors, e => Assert.Equal(XmlSeverityType.Error, e.Severity));

            // A file that does not parse is one error.
            Assert.False(frmStart.ValidateHL7WithSchema(Path.Combine(data, "broken.xml"), null, ref errors));
            // A parse failure reports exactly one finding.
            Assert.Equal(XmlSeverityType.Error, Assert.Single(errors).Severity);
        }

        [Fact]
        public void XPathRulesReportHitsValuesOutsideTheAllowListAndNoHits()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<unit><code code='A'/><title>T</title></unit>");
            // The CSV layout: ID, XPath, then the allowed values (trailing empty cells ignored).
            var deflist = new List<XPathDefine>() {
                new XPathDefine(new[] { "R1", "/unit/code/@code", "A", "B", "" }),
                new XPathDefine(new[] { "R2", "/unit/title", "X" }),
                new XPathDefine(new[] { "R3", "/unit" }) };
            // Each rule's NodeList is selected from this same document, so FindInDefList can match
            // the node it is given against the rules' hits.
            foreach (var def in deflist) def.NodeList = doc.SelectNodes(def.XPath);

            using (var frm = new frmStart())
            {
                // The private FindInDefList is called by name, and its findings are reduced to
                // their messages.
                Func<XmlNode, string[]> check = node =>
                    ((IEnumerable<ValidationError>)Call(frm, "FindInDefList", node, deflist)).Select(e => e.Message).ToArray();

                // R3 has no allow list, so it reports only the hit. The code element is matched by
                // no rule and gets "NO HIT". @code has value A, which R1's list A, B allows, so
                // only the hit is reported.
                Assert.Equal(new[] { "\"unit\" is hit by R3." }, check(doc.DocumentElement));
                Assert.Equal(new[] { "NO HIT!!! \"code\" is not allowed." }, check(doc.SelectSingleNode("/unit/code")));
                Assert.Equal(new[] { "\"@code\" is hit by R1." }, check(doc.SelectSingleNode("/unit/code/@code")));
                // T is not in R2's list, which holds only X, so the mismatch message comes before
                // the hit message.
                Assert.Equal(new[] { "\"title\" is hit by R2. But value \"T\" doesn't match allow list.", "\"title\" is hit by R2." },
                    check(doc.SelectSingleNode("/unit/title")));
            }
        }

        [Fact]
        public void DeleteReleasesPoolFilesAndRowsOnlyWhenNoOtherUseRemains()
        {
            var nodes = SavedSubmission();
            // Names and ids are read now because the nodes' rows and files are removed by the
            // deletes.
            string a = nodes[0].GetAttribute("filename"), x = nodes[1].GetAttribute("filename");
            string xid = nodes[1].GetAttribute("docid");

            using (var frm = new frmStart())
            {
                frm.Show();
                var list = Get<ListView>(frm, "SubmissionListView");
                // The only row is the submission's latest unit, unit 2.
                list.SelectedIndices.Add(0);
                // The dialog scope is the latest unit, followed by one confirmation.
                Answering(() => Click(frm, "btnDeleteSubmission_Click", frm), Delete("rdoLatestSubmissionUnit"), Confirm);

                // x had no other use: its file and rows go. a keeps its first unit's use.
                Assert.False(File.Exists(PoolFile(nodes[1])));
                Assert.Empty(staticData.db.Documents.Where(r => r.FileName == x));
                Assert.Empty(staticData.db.DocumentTitles.Where(r => r.DocumentID == xid));
                Assert.True(File.Exists(PoolFile(nodes[0])));
                // Deleting unit 2 drops the reuse, leaving a with the single use from unit 1.
                Assert.Single(staticData.db.DocumentUses.Where(r => r.FileName == a));
                Assert.Equal(1, staticData.db.Submissions.Single().Sequence);
                // Column 4 of the list shows the sequence, now back to 1.
                Assert.Equal("1", list.Items[0].SubItems[4].Text);

                // A unit whose file cannot be read fails the delete, which is undone; a later delete runs.
                string xml = Path.Combine(DataPool.FolderPath, staticData.db.Submissions.Single().filePath);
                // Moving the unit's XML away makes the next delete fail while reading it.
                File.Move(xml, xml + ".away");
                list.SelectedIndices.Add(0);
                // Two message boxes are answered: the delete confirmation, then the failure.
                Answering(() => Click(frm, "btnDeleteSubmission_Click", frm), Delete("rdoSubmission"), Confirm, Confirm);
                // No transaction is left open, and the unit row is still there, so the failed
                // delete changed nothing.
                Assert.False(staticData.HasTransaction);
                Assert.Single(staticData.db.Submissions);
                File.Move(xml + ".away", xml);

                list.SelectedIndices.Add(0);
                // With the file back in place, deleting the whole submission needs only the
                // confirmation.
                Answering(() => Click(frm, "btnDeleteSubmission_Click", frm), Delete("rdoSubmission"), Confirm);

                Assert.False(File.Exists(PoolFile(nodes[0])));
                Assert.Empty(staticData.db.Documents);
                Assert.Empty(staticData.db.DocumentUses);
                Assert.Empty(staticData.db.Submissions);
                Assert.Empty(staticData.db.UUIDs);
                // Deleting the last submission also empties the data folder and the UUID table,
                // not only the pool.
                Assert.Empty(Directory.GetFiles(DataPool.FolderPath));
                Assert.Equal(0, list.VirtualListSize);
            }
        }

        [Fact]
        public void CopyMakesANewApplicationWithNewIdsPoolFilesAndUses()
        {
            var nodes = SavedSubmission();
            // Sequence order puts unit 1 at index 0.
            var source = staticData.db.Submissions.OrderBy(r => r.Sequence).ToList();

            using (var frm = new frmStart())
            {
                frm.Show();
                Get<ListView>(frm, "SubmissionListView").SelectedIndices.Add(0);
                var target = OK<frmCopyTarget>(f =>
                {
                    Get<TextBox>(f, "txtApplicationExtension").Text = "A2";
                    // The fifth cell of the first grid row gets the copy's new submission
                    // extension S2.
                    Get<DataGridView>(f, "gridSubmissions").Rows[0].Cells[4].Value = "S2";
                });
                // Answers frmCopyTarget and then the one message box that follows.
                Answering(() => Click(frm, "btnCopySubmissoin_Click", frm), target, Confirm);
            }

            string sourceApp = source[0].ApplicationUUID;
            // The copies are the rows whose application UUID differs from the source's.
            var copies = staticData.db.Submissions.Where(r => r.ApplicationUUID != sourceApp).OrderBy(r => r.Sequence).ToList();
            Assert.Equal(2, copies.Count);
            Assert.Single(copies.Select(r => r.ApplicationUUID).Distinct());
            Assert.NotEqual(source[0].SubmissionUUID, copies[0].SubmissionUUID);
            Assert.Empty(copies.Select(r => r.SubmissionUnitUUID).Intersect(source.Select(r => r.SubmissionUnitUUID)));
            // Only the latest unit takes the new extensions.
            Assert.Equal(new[] { "A|S", "A2|S2" }, copies.Select(r => r.ApplicationExtension + "|" + r.SubmissionExtension));

            // a and x are copied to new pool files; the copy's file reuse points at a's copy.
            string app = copies[0].ApplicationUUID;
            var uses = staticData.db.DocumentUses.Where(r => r.ApplicationUUID == app).ToList();
            // Three uses: a and x as originals, and the file reuse.
            Assert.Equal(3, uses.Count);
            var originals = uses.Where(r => r.IsOriginal).ToList();
            Assert.Equal(2, originals.Count);
            Assert.All(originals, u => Assert.True(File.Exists(Path.Combine(DocumentPool.FolderPath, u.FileName))));
            // The copies' pool file names share nothing with the source's, so each original got a
            // new pool file.
            Assert.Empty(originals.Select(u => u.FileName).Intersect(nodes.Select(n => n.GetAttribute("filename"))));
            var reuse = uses.Single(r => !r.IsOriginal);
            // The reuse's file has a's contents and is one of the copy's own originals, not a's
            // source file.
            Assert.Equal(File.ReadAllText(PoolFile(nodes[0])), File.ReadAllText(Path.Combine(DocumentPool.FolderPath, reuse.FileName)));
            Assert.Contains(reuse.FileName, originals.Select(u => u.FileName));
            DataPool.DeleteAll();
        }

        [Fact]
        public void CreateSavesTheNewSubmissionAndOpensItInEditMode()
        {
            DataPool.DeleteAll();
            using (var frm = new frmStart())
            {
                frm.Show();
                var create = OK<frmCreate>(f =>
                {
                    Get<TextBox>(f, "txteCTDReceiptNumber").Text = "R9";
                    Get<TextBox>(f, "txtApplicationExtension").Text = "APP";
                    Get<TextBox>(f, "txtSubmissionExtension").Text = "SUB";
                    Get<TextBox>(f, "txtSubmissionUnitExtension").Text = "U1";
                    Get<ComboBox>(f, "cmbApplicationCode").SelectedIndex = 2;
                });
                // frmSelectCV comes first and frmCreate second. The queue order must match, or the
                // head answer waits forever and the queue is not emptied.
                Answering(() => Click(frm, "btnCreate_Click", frm),
                    OK<frmSelectCV>(f => Get<ComboBox>(f, "cmbUserCV").SelectedItem = "User Defined CV"), create);

                // Each window opened from the start menu is reported as "mode|unit UUID".
                var opened = CloseMainWindows();
                var row = staticData.db.Submissions.Single();
                Assert.Equal(new[] { "Edit|" + row.SubmissionUnitUUID }, opened);
                Assert.Equal("R9|APP|SUB|U1|1|ICH CV|JP Regional CV|User Defined CV", string.Join("|", row.eCTDReceiptNumber, row.ApplicationExtension,
                    row.SubmissionExtension, row.SubmissionUnitExtension, row.Sequence, row.ICHCV, row.RegionalCV, row.UserCV));
                var saved = new eCTDDocument();
                saved.Load(Path.Combine(DataPool.FolderPath, row.filePath));
                // Index 2 of the application code box is saved as code "2" with the OID
                // jp-application-type.
                Assert.Equal("2|jp-application-type", saved.ApplicationCode.innerText + "|" + saved.ApplicationCodeOID.innerText);
            }
        }

        [Fact]
        public void EditAndViewOpenTheSelectedSubmissionAndOnlyOneEditWindow()
        {
            // After SavedSubmission the document is at its second unit, which is the one the list
            // row opens.
            var unit = ((eCTDDocument)SavedSubmission()[0].OwnerDocument).SubmissionUnitUUID.innerText;
            using (var frm = new frmStart())
            {
                frm.Show();
                Get<ListView>(frm, "SubmissionListView").SelectedIndices.Add(0);
                Click(frm, "btnEdit_Click", frm);
                Click(frm, "btnView_Click", frm);
                // A second Edit window is refused while one is open.
                string[] opened;
                try
                {
                    // The second Edit is expected to raise a message box, which Confirm answers.
                    Answering(() => Click(frm, "btnEdit_Click", frm), Confirm);
                }
                finally
                {
                    // The finally block closes the opened windows even when Answering fails, so
                    // they do not leak into later tests.
                    opened = CloseMainWindows();
                }
                Assert.Equal(new[] { "Edit|" + unit, "View|" + unit }, opened);
            }
        }

        [Fact]
        public void StartMenuComesBackWhenTheLastViewWindowCloses()
        {
            SavedSubmission();
            using (var frm = new frmStart())
            {
                frm.Show();
                Get<ListView>(frm, "SubmissionListView").SelectedIndices.Add(0);
                Click(frm, "btnView_Click", frm);
                Click(frm, "btnView_Click", frm);
                // Two View windows of the same unit are opened.
                var views = Application.OpenForms.OfType<frmMain>().ToList();
                views[0].Close();
                // The start menu stays hidden while any View window is still open.
                Assert.False(frm.Visible);
                views[1].Close();
                Assert.True(frm.Visible);
            }
            DataPool.DeleteAll();
        }

        [Fact]
        public void AddSubmissionSavesANewSubmissionOfTheSelectedApplication()
        {
            var source = (eCTDDocument)SavedSubmission()[0].OwnerDocument;
            using (var frm = new frmStart())
            {
                frm.Show();
                Get<ListView>(frm, "SubmissionListView").SelectedIndices.Add(0);
                // frmSelectCV is taken as it comes, and frmCreate gets only the new submission
                // extension.
                Answering(() => Click(frm, "btnAddSubmission_Click", frm),
                    OK<frmSelectCV>(), OK<frmCreate>(f => Get<TextBox>(f, "txtSubmissionExtension").Text = "S2"));

                // The application's UUID, extension and receipt number, a new submission from sequence 1.
                var opened = CloseMainWindows();
                string sub = source.SubmissionUUID.innerText;
                // The new row is the one that is not the fixture's submission.
                var row = staticData.db.Submissions.Single(r => r.SubmissionUUID != sub);
                Assert.Equal(new[] { "Edit|" + row.SubmissionUnitUUID }, opened);
                // The new submission keeps the application's UUID, extension A and receipt R1, and
                // starts again at sequence 1.
                Assert.Equal(source.ApplicationUUID.innerText + "|A|R1|S2|1", string.Join("|", row.ApplicationUUID, row.ApplicationExtension,
                    row.eCTDReceiptNumber, row.SubmissionExtension, row.Sequence));
                Assert.True(File.Exists(Path.Combine(DataPool.FolderPath, row.filePath)));
            }
            DataPool.DeleteAll();
        }

        [Fact]
        public void ConfigurationSavesBothPathsAndDeletesAllData()
        {
            SavedSubmission();
            // The schema path is kept so it can be restored; the temp folder serves as an output
            // path that exists.
            string schema = AppSettings.HL7SchemaPath, output = Path.GetTempPath();
            using (var frm = new frmStart())
            {
                frm.Show();
                var list = Get<ListView>(frm, "SubmissionListView");
                Func<Form, bool> config = f =>
                {
                    if (!(f is frmConfiguration)) return false;
                    Get<TextBox>(f, "txtXMLOutputPath").Text = output;
                    Get<TextBox>(f, "txtHL7SchemaPath").Text = "new.xsd";
                    // Clicked once this answer has returned, as its confirmations are answered next.
                    f.BeginInvoke(new Action(Get<Button>(f, "btnDeleteAll").PerformClick));
                    return true;
                };
                Answering(() => Click(frm, "btnConfiguration_Click", frm), config, Confirm, Confirm, OK<frmConfiguration>());

                // The settings are read and restored before asserting, so a failed assert does not
                // leave them changed for other tests.
                string saved = AppSettings.XMLOutputPath + "|" + AppSettings.HL7SchemaPath;
                AppSettings.XMLOutputPath = "";
                AppSettings.HL7SchemaPath = schema;
                Assert.Equal(output + "|new.xsd", saved);
                Assert.Empty(staticData.db.Submissions);
                Assert.Empty(staticData.db.Documents);
                Assert.Empty(staticData.db.DocumentUses);
                Assert.Empty(Directory.GetFiles(DataPool.FolderPath));
                Assert.Empty(Directory.GetFiles(DocumentPool.FolderPath));
                Assert.Equal(0, list.VirtualListSize);
            }
        }

        [Fact]
        public void DocumentPoolListsEachUseOfThePooledFiles()
        {
            var nodes = SavedSubmission();
            string a = nodes[0].GetAttribute("filename"), x = nodes[1].GetAttribute("filename");
            var rows = new List<string>();
            using (var frm = new frmStart())
            {
                frm.Show();
                Func<Form, bool> browse = f =>
                {
                    if (!(f is frmDocumentPool)) return false;
                    rows = Get<ListView>(f, "listDocuments").Items.Cast<ListViewItem>()
                        .Select(i => string.Join("|", new[] { 4, 5, 6, 7, 9 }.Select(c => i.SubItems[c].Text))).ToList();
                    f.Close();
                    return true;
                };
                Answering(() => Click(frm, "btnBrowseDocumentPool_Click", frm), browse);
                // Each use is its own row, so a's file appears twice: once in unit 1 and once as
                // unit 2's file reuse.
                Assert.Equal(new[] { "1|ich 2.5|||" + a, "2|ich 2.4|||" + x, "2|ich 2.5|FileReuse||" + a }, rows);

                // A later browse shows the rows as they are now, not as first read.
                nodes[0].SuspendDocument();
                DataPool.SaveSubmission(null, (eCTDDocument)nodes[0].OwnerDocument);
                Answering(() => Click(frm, "btnBrowseDocumentPool_Click", frm), browse);
            }
            // rows holds what the second browse read.
            Assert.Equal(new[] { "1|ich 2.5||Suspended|" + a, "2|ich 2.4|||" + x, "2|ich 2.5|FileReuse||" + a }, rows);
            DataPool.DeleteAll();
        }
    }
}
