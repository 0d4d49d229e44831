/*
 * Drives the code-set editor forms against the shared seeded database as a user would. A test
 * empties its own code set with Reset and opens frmEditCV non-modally. It then registers with
 * Answer what to do in the next modal dialog, calls a button handler by name with Click, and
 * checks the saved rows. Answer must come before Click, because a modal dialog keeps Click from
 * returning until it closes. Dispose empties every test code set again, so the other test classes
 * see only seeded rows.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static eCTDTool.Tests.TestUtil;

namespace eCTDTool.Tests
{
    /// <summary>
    /// Codeset Setup through frmEditCV and the entry dialogs, against the seeded CVMaster.sqlite.
    /// Modal dialogs are answered by a timer that runs inside their message loop.
    /// </summary>
    public class CodesetTests : IDisposable
    {
        // The test code sets leave the shared database as seeded for the other tests.
        public void Dispose()
        {
            // These are all the code-set names used below; Reset with no rows only deletes.
            foreach (var codeset in new[] { "Test-Add", "Test-Refuse", "Test-Edit", "Test-Delete", "Test-Create" })
                Reset(codeset);
        }

        /// <summary>
        /// Fills the dialog's text boxes by field name and presses OK.
        /// </summary>
        static void Fill(Form dialog, params string[] fieldsAndValues)
        {
            // Arguments come in pairs, a field name at an even index and its value at the next, so
            // an odd count runs past the end of the array.
            for (int i = 0; i < fieldsAndValues.Length; i += 2)
                Get<Control>(dialog, fieldsAndValues[i]).Text = fieldsAndValues[i + 1];
            ((Button)dialog.AcceptButton).PerformClick();
        }

        static void SelectType(Form dialog, string KWDefDescription)
        {
            var cmb = Get<ComboBox>(dialog, "cmbKWDefType");
            // The combo box lists ICHCoUKWDefType rows; First throws if no row has the given
            // description.
            cmb.SelectedItem = cmb.Items.Cast<ICHCoUKWDefType>().First(r => r.KWDefDescription == KWDefDescription);
        }

        /// <summary>
        /// Empties a test code set in the three editable tables, so each test starts from its own rows.
        /// </summary>
        static void Reset(string codeset, params object[] rows)
        {
            // Removes the code set's rows from the ICH, regional and user tables in turn; the
            // keyword type table is not touched.
            staticData.cv.ICHCVs.RemoveRange(staticData.cv.ICHCVs.Where(r => r.CodesetName == codeset));
            staticData.cv.RegionalCVs.RemoveRange(staticData.cv.RegionalCVs.Where(r => r.CodesetName == codeset));
            staticData.cv.UserDefinedCVs.RemoveRange(staticData.cv.UserDefinedCVs.Where(r => r.CodesetName == codeset));
            // Set(row.GetType()) picks the table from each row's runtime type, so one call can
            // seed rows of different kinds, as the edit test does.
            foreach (var row in rows)
                staticData.cv.Set(row.GetType()).Add(row);
            staticData.cv.SaveChanges();
        }

        static frmEditCV OpenEditCV(tableType type, string codeset)
        {
            var frm = new frmEditCV(type, codeset);
            // Show returns at once, unlike ShowDialog, so the test keeps control; DoEvents lets
            // the form handle its pending messages before its controls are read.
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        static void Select(frmEditCV frm, int index)
        {
            // Adding the index to SelectedIndices selects the row as a click would.
            Get<ListView>(frm, "CVListView").SelectedIndices.Add(index);
        }

        [Fact]
        public void BrowseKeywordTypes_ShowsVisibleTypesReadOnly()
        {
            using (var frm = OpenEditCV(tableType.ICHCoUKWDefType, "ICH CV"))
            {
                // The list is virtual, so its row count is VirtualListSize; it must match the
                // visible type rows of the ICH CV set, and Add is hidden because keyword types are
                // only browsed here.
                Assert.Equal(staticData.cv.ICHCoUKWDefTypes.Count(r => r.CodesetName == "ICH CV" && r.VisibleFlag == true), Get<ListView>(frm, "CVListView").VirtualListSize);
                Assert.False(Get<Button>(frm, "btnAdd").Visible);
            }
        }

        [Fact]
        public void AddedEntry_IsSavedUnderCodeset()
        {
            string codeset = "Test-Add";
            // Starting empty means the count of 1 below is the added entry alone.
            Reset(codeset);

            using (var frm = OpenEditCV(tableType.UserDefinedCV, codeset))
            {
                // Each table type has its own entry dialog: frmUserCV here, then frmICHCV and
                // frmRegionCV.
                Answer<frmUserCV>(d => { SelectType(d, "substance"); Fill(d, "txtCode", "SUB-T1", "txtCodeSystemOID", "9.9.1", "txtDescription", "Substance T"); });
                Click(frm, "btnAdd_Click");
                Assert.Equal(1, Get<ListView>(frm, "CVListView").VirtualListSize);
            }
            using (var frm = OpenEditCV(tableType.ICHCV, codeset))
            {
                Answer<frmICHCV>(d => { SelectType(d, "duration"); Fill(d, "txtCode", "mid", "txtCodeSystemOID", "9.9.2", "txtDescription", "Mid term"); });
                Click(frm, "btnAdd_Click");
            }
            using (var frm = OpenEditCV(tableType.RegionalCV, codeset))
            {
                // The code system name goes in as combo-box text through Fill rather than by
                // picking an item.
                Answer<frmRegionCV>(d => Fill(d, "cmbCodeSystemName", "JP Study Type", "txtCode", "3", "txtCodeSystemOID", "jp-study-type", "txtDescription", "Other"));
                Click(frm, "btnAdd_Click");
            }

            // The user entry takes the keyword definition of its type, so a document using the code
            // set finds it by keyword description at once (as the repeated-structure dialogs do).
            var type = staticData.cv.ICHCoUKWDefTypes.First(r => r.KWDefDescription == "substance");
            // Single also proves that exactly one user row was saved under the code set.
            var user = staticData.cv.UserDefinedCVs.Single(r => r.CodesetName == codeset);
            Assert.Equal(new object[] { type.KWDefCode, "substance", type.KWDefCodeSystemOID, "SUB-T1", "9.9.1", "Substance T" },
                new object[] { user.KWDefCode, user.KWDefDescription, user.KWDefCodeSystemOID, user.Code, user.CodeSystemOID, user.Description });
            // A fresh document pointed at the test code set finds the new entry by keyword
            // description and code|OID pair.
            var doc = new eCTDDocument();
            doc.CreateFirstSequence();
            doc.UserCV.innerText = codeset;
            Assert.Equal("Substance T", UserCVUtil.GetDescription("substance", "SUB-T1|9.9.1", doc));
            // The ICH entry's KWDefCode comes from the duration type chosen in its dialog.
            Assert.Equal(114m, staticData.cv.ICHCVs.Single(r => r.CodesetName == codeset && r.Code == "mid").KWDefCode);
            Assert.Equal("Other", staticData.cv.RegionalCVs.Single(r => r.CodesetName == codeset && r.CodeSystemName == "JP Study Type").Description);
        }

        [Fact]
        public void AddDialog_RefusesMissingFieldAndDuplicateKey()
        {
            string codeset = "Test-Refuse";
            // The seeded S1 row under substance makes the second attempt a duplicate of an
            // existing key.
            Reset(codeset, new UserDefinedCV() { CodesetName = codeset, KWDefCode = 2, KWDefDescription = "substance", Code = "S1", CodeSystemOID = "9.9.3", Description = "S" });

            // A missing description, then the code already there for the same keyword type; each
            // is refused with a message and the dialog stays open until Cancel.
            int answered = 0;
            // Counts each round, picks the type, and registers the reply to the refusal message
            // before pressing OK, since that box is modal inside the click.
            Action<frmUserCV, string> tryOK = (d, desc) =>
            {
                answered++;
                SelectType(d, "substance");
                AnswerMessageBox(DialogResult.OK);
                Fill(d, "txtCode", "S1", "txtCodeSystemOID", "9.9.3", "txtDescription", desc);
            };
            using (var frm = OpenEditCV(tableType.UserDefinedCV, codeset))
            {
                Answer<frmUserCV>(d =>
                {
                    tryOK(d, "");
                    // Each handler registers the next one before returning, which gives three
                    // rounds: empty description, duplicate code, then Close.
                    Answer<frmUserCV>(d2 => { tryOK(d2, "Duplicate"); Answer<frmUserCV>(d3 => { answered++; d3.Close(); }); });
                });
                Click(frm, "btnAdd_Click");
            }
            // Three answers prove that all three rounds ran.
            Assert.Equal(3, answered);
            // Saving first means any refused entry left pending in the context would be counted;
            // only the seeded row may remain.
            staticData.cv.SaveChanges();
            Assert.Equal(1, staticData.cv.UserDefinedCVs.Count(r => r.CodesetName == codeset));
        }

        [Fact]
        public void Edit_ChangesOnlyCopiedBackFields()
        {
            string codeset = "Test-Edit";
            var a = new RegionalCV() { CodesetName = codeset, CodeSystemName = "A", Code = "1", CodeSystemOID = "o", Description = "d", DescriptionJP = "j" };
            var b = new RegionalCV() { CodesetName = codeset, CodeSystemName = "B", Code = "1", CodeSystemOID = "o", Description = "d", DescriptionJP = "j" };
            var u = new UserDefinedCV() { CodesetName = codeset, KWDefCode = 2, KWDefDescription = "substance", KWDefCodeSystemOID = "k", Code = "S1", CodeSystemOID = "o", Description = "d" };
            // b is added before a, so the row order in the list comes from sorting, not from
            // insertion.
            Reset(codeset, b, a, u);

            using (var frm = OpenEditCV(tableType.RegionalCV, codeset))
            {
                // Sorted by CodeSystemName, so row 0 is A. Text put into the read-only key boxes is not written back.
                Select(frm, 0);
                // Every box is filled, key boxes included, so the checks below can tell which
                // fields the update copies back.
                Answer<frmRegionCV>(d => Fill(d, "cmbCodeSystemName", "C", "txtCode", "X", "txtCodeSystemOID", "o2", "txtDescription", "d2", "txtDescriptionJP", "j2"));
                Click(frm, "btnUpdate_Click");
            }
            using (var frm = OpenEditCV(tableType.UserDefinedCV, codeset))
            {
                Select(frm, 0);
                // The type and code are changed too; the assertion below expects both to be
                // ignored.
                Answer<frmUserCV>(d => { SelectType(d, "manufacturer"); Fill(d, "txtCode", "X", "txtCodeSystemOID", "o2", "txtDescription", "d2"); });
                Click(frm, "btnUpdate_Click");
            }

            // The asserts read a, b and u themselves, so the edit is expected to change these same
            // tracked objects: a keeps its key (CodeSystemName, Code) and takes the new OID and
            // descriptions.
            Assert.Equal(new[] { "A", "1", "o2", "d2", "j2" }, new[] { a.CodeSystemName, a.Code, a.CodeSystemOID, a.Description, a.DescriptionJP });
            // b shares a's code and values, so its unchanged fields show that only the selected
            // row was edited.
            Assert.Equal(new[] { "o", "d", "j" }, new[] { b.CodeSystemOID, b.Description, b.DescriptionJP });
            // u keeps its keyword type and code; only the OID and description change.
            Assert.Equal(new object[] { 2m, "substance", "k", "S1", "o2", "d2" }, new object[] { u.KWDefCode, u.KWDefDescription, u.KWDefCodeSystemOID, u.Code, u.CodeSystemOID, u.Description });
        }

        [Fact]
        public void Delete_RemovesSelectedRowOfOrderedList()
        {
            string codeset = "Test-Delete";
            // Inserted out of order as 116, 112, 114, so the list's own ordering decides which row
            // index 1 is.
            Reset(codeset, new[] { 116m, 112m, 114m }.Select(k => new ICHCV() { CodesetName = codeset, KWDefCode = k, Code = "c", CodeSystemOID = "o", Description = "d" }).ToArray());

            using (var frm = OpenEditCV(tableType.ICHCV, codeset))
            {
                // Sorted by KWDefCode: 112, 114, 116.
                Select(frm, 1);
                // The deletion asks for confirmation in a modal box, which is answered OK before
                // the click.
                AnswerMessageBox(DialogResult.OK);
                Click(frm, "btnDelete_Click");
                Assert.Equal(2, Get<ListView>(frm, "CVListView").VirtualListSize);
            }
            // Only the middle code, 114, is gone.
            Assert.Equal(new[] { 112m, 116m }, staticData.cv.ICHCVs.Where(r => r.CodesetName == codeset).Select(r => r.KWDefCode).OrderBy(k => k).ToArray());
        }

        [Fact]
        public void Codeset_CreateThenDelete()
        {
            Reset("Test-Create");
            using (var frm = new frmCodeset())
            {
                frm.Show();
                // The table type and the new name are set through the controls before Create is
                // pressed.
                Get<ComboBox>(frm, "cmbTableType").SelectedItem = tableType.UserDefinedCV;
                Get<TextBox>(frm, "txtNewName").Text = "Test-Create";
                // A new code set is listed once its editor has added an entry.
                Answer<frmEditCV>(d =>
                {
                    Answer<frmUserCV>(u => { SelectType(u, "substance"); Fill(u, "txtCode", "S1", "txtCodeSystemOID", "9.9.4", "txtDescription", "S"); });
                    Click(d, "btnAdd_Click");
                    d.Close();
                });
                Click(frm, "btnCreate_Click");
                Assert.Equal("Test-Create", Get<ListBox>(frm, "lstCodeset").SelectedItem);

                AnswerMessageBox(DialogResult.OK);
                Click(frm, "btnDelete_Click");
                // Deleting removes the rows from the table and the name from the list.
                Assert.False(staticData.cv.UserDefinedCVs.Any(r => r.CodesetName == "Test-Create"));
                Assert.DoesNotContain("Test-Create", Get<ListBox>(frm, "lstCodeset").Items.Cast<string>());
            }
        }
    }
}
