/*
 * Drives the main window, frmMain, through its handlers for whole-submission jobs: reviews, new
 * units, keyword definitions, study keywords, the 3.2.S repeated structure, output generation,
 * extension editing and returning to the start menu. Each test builds a fresh document with
 * NewSubmission and opens it. It queues answers for the dialog a handler will show, then clicks
 * the handler. The result is checked in the document, in the database, or in the HL7 message that
 * Export writes and reloads. The xUnit "Forms" collection keeps these tests from running in
 * parallel with one another, and Dispose closes any main windows a test leaves behind.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;
using static eCTDTool.Tests.TestUtil;

namespace eCTDTool.Tests
{
    /// <summary>
    /// The main window's jobs on the whole submission, against the seeded code sets. What the
    /// dialogs write is read back from the HL7 message DeployFiles exports.
    /// </summary>
    [Collection("Forms")]
    public class SubmissionJobsTests : IDisposable
    {
        /// <summary>
        /// xUnit calls this after each test, which runs on its own instance, so a failing test
        /// still has its windows closed.
        /// </summary>
        public void Dispose()
        {
            CloseMainWindows();
        }

        /// <summary>
        /// The button of the text (the index-th of them), which the dialogs keep only as a local.
        /// </summary>
        static Button Button(Control parent, string text, int index = 0)
        {
            // When several buttons share a caption, index picks among them in control order. The
            // review panel, for example, has two "Add" buttons. ElementAt throws if there are too
            // few.
            return parent.Controls.OfType<Button>().Where(b => b.Text == text).ElementAt(index);
        }

        /// <summary>
        /// Chooses the first entry whose text begins with the code.
        /// </summary>
        static void Pick(ComboBox cmb, string code)
        {
            // First throws when no entry matches. An empty code matches the first entry, since
            // every string starts with "".
            cmb.SelectedItem = cmb.Items.Cast<object>().First(i => i.ToString().StartsWith(code));
        }

        static eCTDDocument NewSubmission()
        {
            var doc = new eCTDDocument();
            doc.CreateFirstSequence();
            doc.ICHCV.innerText = "ICH CV";
            doc.RegionalCV.innerText = "JP Regional CV";
            doc.UserCV.innerText = "User Defined CV";
            doc.ApplicationUUID.innerText = DataPool.NewGuid();
            doc.SubmissionUUID.innerText = DataPool.NewGuid();
            doc.SubmissionUnitUUID.innerText = DataPool.NewGuid();
            doc.sequence.innerText = "1";
            doc.ectdReceiptNumber.innerText = "R1";
            // The extension takes the first 8 characters of the new submission UUID, so each test
            // exports to its own folder.
            doc.SubmissionExtension.innerText = "S" + doc.SubmissionUUID.innerText.Substring(0, 8);
            return doc;
        }

        /// <summary>
        /// The current unit's HL7 message as DeployFiles writes it (XML only).
        /// </summary>
        static HL7Document Export(eCTDDocument doc)
        {
            // Each export goes to a new temp folder, so repeated exports in one test never read an
            // earlier file.
            string folder = Path.Combine(Path.GetTempPath(), "subjobs-" + Guid.NewGuid().ToString("N"));
            doc.DeployFiles(null, folder, doc.ectdReceiptNumber.innerText, doc.sequence.innerText, HL7OutputMode.XMLonly, false);
            var hl7 = new HL7Document();
            // DeployFiles writes the unit under folder, then submission extension, then sequence.
            hl7.Load(Path.Combine(folder, doc.SubmissionExtension.innerText, doc.sequence.innerText, eCTDDocument.SubmissionUnitFileName));
            return hl7;
        }

        static UserDefinedCV UserCV(string KWDefDescription)
        {
            // First throws if the seeded code set has no such keyword definition.
            return staticData.cv.UserDefinedCVs.First(r => r.CodesetName == "User Defined CV" && r.KWDefDescription == KWDefDescription);
        }

        [Fact]
        public void Reviews_WrittenByTheEditor_AreSentWithTheirSequence()
        {
            var doc = NewSubmission();
            var substance = UserCV("substance");
            var main = Open(doc);
            Answer<frmReview>(f =>
            {
                // Adds the first review, then an ingredient with the panel's first Add and a
                // category with its second.
                Button(f, "Add").PerformClick();
                Get<TextBox>(f, "txtProduct").Text = "Product A";
                Get<TextBox>(f, "txtApplicant").Text = "Applicant A";
                var panel = Get<Panel>(f, "panelReview");
                Pick(Get<ComboBox>(f, "cmbIngredient"), substance.Code);
                Button(panel, "Add", 0).PerformClick();
                Get<ComboBox>(f, "cmbCategory").SelectedIndex = 0;
                Button(panel, "Add", 1).PerformClick();
                // A second review, left with no product and set to suspended.
                Button(f, "Add").PerformClick();
                Get<ComboBox>(f, "cmbStatus").SelectedItem = "suspended";
                f.AcceptButton.PerformClick();
            });
            // The handler opens frmReview, which the queued answer fills and accepts.
            Click(main, "tbtnEditReview_Click");

            var hl7 = Export(doc);
            var sent = hl7.Reviews.ToList();
            Assert.Equal(2, sent.Count);
            var ns = hl7.nsmgr;
            // The first review's uuid must be the id root of the first review sent.
            string uuid = new Review(doc.Reviews.Cast<XmlNode>().First()).uuid;
            Assert.Equal(uuid, sent[0].SelectSingleNode("hl7:id", ns).GetAttribute("root"));
            Assert.Equal("active", sent[0].SelectSingleNode("hl7:statusCode", ns).GetAttribute("code"));
            Assert.Equal("Product A", sent[0].SelectSingleNode("hl7:subject1/hl7:manufacturedProduct/hl7:manufacturedProduct/hl7:name/hl7:part", ns).GetAttribute("value"));
            Assert.Equal(substance.Code, sent[0].SelectSingleNode(".//hl7:ingredientSubstance/hl7:name/hl7:part", ns).GetAttribute("code"));
            Assert.Equal("1", sent[0].SelectSingleNode("hl7:subject2/hl7:productCategory/hl7:code", ns).GetAttribute("code"));
            Assert.Equal("suspended", sent[1].SelectSingleNode("hl7:statusCode", ns).GetAttribute("code"));
            // The suspended review is sent with its status alone, without a product subject.
            Assert.Null(sent[1].SelectSingleNode("hl7:subject1", ns));

            // In the next unit only the review edited there is sent again.
            doc.AddSequence("U2");
            Answer<frmReview>(f =>
            {
                Get<ListView>(f, "lvReviews").Items[0].Selected = true;
                Get<TextBox>(f, "txtProduct").Text = "Product B";
                f.AcceptButton.PerformClick();
            });
            Click(main, "tbtnEditReview_Click");
            sent = Export(doc).Reviews.ToList();
            Assert.Single(sent);
            Assert.Equal(uuid, sent[0].SelectSingleNode("hl7:id", ns).GetAttribute("root"));
            Assert.Equal("2", doc.Reviews.Cast<XmlNode>().First().GetAttribute("sequence"));
            Close(main);
        }

        [Fact]
        public void AddSubmissionUnit_SavesTheNextSequenceAsItsOwnUnit()
        {
            var doc = NewSubmission();
            DataPool.SaveSubmission(null, doc);
            string firstUnit = doc.SubmissionUnitUUID.innerText;

            var main = Open(doc);
            Action<string> add = extension =>
            {
                // frmInput receives the new unit's extension and is accepted.
                Answer<frmInput>(f => { Get<TextBox>(f, "txtValue").Text = extension; Get<Button>(f, "btnOK").PerformClick(); });
                Click(main, "tbtnAddSubmissionUnit_Click");
            };
            // An extension CheckAN refuses adds nothing.
            AnswerMessageBox(DialogResult.OK);
            add("U*2");
            Assert.Equal("1", doc.sequence.innerText);
            add("U2");
            Assert.Equal("U2", Get<TextBox>(main, "txtSubmissionUnitExtension").Text);
            main.Close();

            Assert.Equal(new[] { "1", "2" }, doc.Sequences().ToArray());
            Assert.Equal("2", doc.sequence.innerText);
            Assert.Equal("U2", doc.SubmissionUnitExtension.innerText);
            Assert.NotEqual(firstUnit, doc.SubmissionUnitUUID.innerText);
            // The first sequence entry keeps unit 1's UUID, while the document now carries a new
            // one for unit 2.
            Assert.Equal(firstUnit, doc.SelectSingleNode("/eCTD/sequences/sequence[1]/submissionUnitUUID").InnerText);
            Assert.Empty(doc.RelatedApplications);

            // Each unit is its own file and row; the latest is the new one.
            var rows = staticData.db.Submissions.Where(r => r.SubmissionUUID == doc.SubmissionUUID.innerText).OrderBy(r => r.Sequence).ToList();
            // Both units are saved as their own rows, with sequences 1 and 2.
            Assert.Equal(new decimal[] { 1, 2 }, rows.Select(r => r.Sequence).ToArray());
            Assert.Equal(firstUnit, rows[0].SubmissionUnitUUID);
            Assert.Equal("1", DataPool.GetSubmission(doc.ApplicationUUID.innerText, doc.SubmissionUUID.innerText, "1").sequence.innerText);
            // LatestSubmissions gives the submission's unit 2 as its latest row.
            Assert.Equal(2m, DataPool.LatestSubmissions().Single(r => r.SubmissionUUID == doc.SubmissionUUID.innerText).Sequence);
        }

        [Fact]
        public void KeywordDefinitions_StatusAndUpdateModeFollowTheirSequence()
        {
            var doc = NewSubmission();
            var main = Open(doc);
            // Selects a definition row, sets its description and status, and applies them with
            // Change.
            Action<Form, int, string, string> change = (f, row, description, status) =>
            {
                Get<ListView>(f, "lvDefinitions").Items[row].Selected = true;
                Get<TextBox>(f, "txtDescription").Text = description;
                Get<ComboBox>(f, "cmbStatus").SelectedItem = status;
                Button(f, "Change").PerformClick();
            };
            Answer<frmKeywordDefinition>(f =>
            {
                Action<string> add = keyword => { Pick(Get<ComboBox>(f, "cmbDefinition"), keyword); Button(f, "Add").PerformClick(); };
                add("substance:");
                add("manufacturer:");
                // One the application has already is refused.
                AnswerMessageBox(DialogResult.OK);
                add("substance:");
                // A change in the sequence that added it needs no update mode.
                change(f, 0, "Renamed", "active");
                f.AcceptButton.PerformClick();
            });
            Click(main, "tbtnKeywordDefinition_Click");
            var all = doc.SelectNodes("/eCTD/UserDefinedCVs/UserDefinedCV").Cast<XmlNode>().ToList();
            Assert.Equal(2, all.Count);
            // Both definitions were stored, and the first carries the new description with no
            // update mode.
            Assert.Equal(new[] { "Renamed", "" }, new[] { all[0].GetAttribute("Description"), all[0].GetAttribute("updateMode") });

            doc.AddSequence("U2");
            Answer<frmKeywordDefinition>(f =>
            {
                // In unit 2 the first entry is renamed again and the second is suspended.
                change(f, 0, "Renamed again", "active");
                change(f, 1, all[1].GetAttribute("Description"), "suspended");
                f.AcceptButton.PerformClick();
            });
            Click(main, "tbtnKeywordDefinition_Click");
            var renamed = doc.UserDefinedCVs.First();
            // The renamed entry now belongs to sequence 2 with update mode R. The node read
            // earlier still holds sequence 1 and "Renamed".
            Assert.Equal(new[] { "2", "R" }, new[] { renamed.GetAttribute("sequence"), renamed.GetAttribute("updateMode") });
            Assert.Equal(new[] { "1", "Renamed" }, new[] { all[0].GetAttribute("sequence"), all[0].GetAttribute("Description") });
            var suspended = doc.UserDefinedCVs.Last();
            // A status-only change to suspended sets no update mode.
            Assert.Equal(new[] { "suspended", "" }, new[] { suspended.GetAttribute("status"), suspended.GetAttribute("updateMode") });

            var hl7 = Export(doc);
            var sent = hl7.UserDefinedCVs.ToList();
            Assert.Equal(2, sent.Count);
            var name = sent[0].SelectSingleNode("hl7:value/hl7:item/hl7:displayName", hl7.nsmgr);
            // The export carries the latest name together with its update mode R.
            Assert.Equal(new[] { "Renamed again", "R" }, new[] { name.GetAttribute("value"), name.GetAttribute("updateMode") });
            Assert.Equal("suspended", sent[1].SelectSingleNode("hl7:statusCode", hl7.nsmgr).GetAttribute("code"));
            Close(main);
        }

        [Fact]
        public void StudyKeywords_OfAFolder_NameItsOutputFolder()
        {
            var doc = NewSubmission();
            XmlNode cou = doc.SelectSingleNode("//*[@code='ich 5.3.1.1']");
            var study = UserCV("study id");
            var main = Open(doc);
            var tree = Get<eCTDTreeView>(main, "treeView");
            tree.SelectedNode = tree.AllNodes.First(t => t.Tag == cou);
            Action<string> set = code =>
            {
                Answer<frmStudyKeywords>(f =>
                {
                    // The dialog's first keyword combo gets the entry that starts with code.
                    Pick(Get<System.Collections.Generic.List<ComboBox>>(f, "combos")[0], code);
                    f.AcceptButton.PerformClick();
                });
                Click(main, "mnuStudyKeywords_Click");
            };

            set(study.Code);
            // The attribute holds the code with its code system, and the folder's output path ends
            // with the study's description.
            Assert.Equal(study.GetCodeAndCodeSystem(), cou.GetAttribute("study_id"));
            Assert.EndsWith(study.Description, cou.CoUOutputPath(doc.UserCV.innerText));

            set("");
            Assert.Equal("", cou.GetAttribute("study_id"));
            Assert.DoesNotContain("[study-id]", cou.CoUOutputPath(doc.UserCV.innerText));
            Close(main);
        }

        [Fact]
        public void RepeatedStructure_32S_AddsASetWithItsStabilities()
        {
            var doc = NewSubmission();
            using (var frm = new frmRepeatedStructureKeywords(doc))
            {
                frm.Show();
                // The second tab is selected before Add, so the click opens frm32s.
                Get<TabControl>(frm, "tabControl1").SelectedIndex = 1;
                Answer<frm32s>(f =>
                {
                    // Each combo takes its first entry, and the first stability is checked.
                    foreach (var cmb in f.Controls.OfType<ComboBox>()) cmb.SelectedIndex = 0;
                    f.Controls.OfType<CheckedListBox>().Single().SetItemChecked(0, true);
                    ((Button)f.AcceptButton).PerformClick();
                });
                Click(frm, "btnAdd_Click");
            }

            // One set results, tagged with the substance. The stability is set on a vfolder under
            // the 'ich 3.2.s.7.3.parent' node.
            var set = doc.m32s.vfolders().Single();
            Assert.Equal(UserCV("substance").GetCodeAndCodeSystem(), set.GetAttribute("substance"));
            Assert.Equal(UserCV("stability").GetCodeAndCodeSystem(),
                set.SelectSingleNode("descendant::*[@code='ich 3.2.s.7.3.parent']/vfolder[@stability!='']").GetAttribute("stability"));

            // Editing the set shows its pair fixed and its stability checked.
            using (var edit = new frm32s(doc, set))
            {
                // In edit mode the first combo is disabled, and the one stability chosen is
                // checked.
                Assert.False(edit.Controls.OfType<ComboBox>().First().Enabled);
                Assert.Single(edit.Controls.OfType<CheckedListBox>().Single().CheckedItems);
            }
        }

        [Fact]
        public void GenerateECTD_WritesTheUnitWhereAndAsTheDialogChose()
        {
            var doc = NewSubmission();
            var source = CoU(doc, "ich 2.5").AddDocument(NewFile("shared.pdf"), "");
            // The same PDF sits at 2.5 and is file-reused at jp 1.2, so the generated output must
            // hold both copies.
            CoU(doc, "jp 1.2").ReuseDocumentNode(source, ReuseMode.FileReuse);
            string folder = Path.Combine(Path.GetTempPath(), "generate-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var main = Open(doc);
            Answer<frmGenerate>(f =>
            {
                Get<TextBox>(f, "txtOutputFolder").Text = folder;
                // All files, the reused one included.
                Get<RadioButton[]>(f, "radios")[1].Checked = true;
                f.AcceptButton.PerformClick();
            });
            // Answers the message box shown after generation.
            AnswerMessageBox(DialogResult.OK);
            Click(main, "tbtnGenerateECTD_Click");

            // The unit is written under the chosen folder, then the submission extension, then
            // sequence 1.
            string unit = Path.Combine(folder, doc.SubmissionExtension.innerText, "1");
            Assert.True(File.Exists(Path.Combine(unit, eCTDDocument.SubmissionUnitFileName)));
            Assert.True(File.Exists(Path.Combine(unit, "m2", "25-clin-over", "shared.pdf")));
            Assert.True(File.Exists(Path.Combine(unit, "m1", "jp", "shared.pdf")));
            Close(main);
        }

        [Fact]
        public void EditECTDExtension_EditsTheOpenUnitInPlace()
        {
            var doc = NewSubmission();
            var main = Open(doc);
            Answer<frmCreate>(f =>
            {
                Get<TextBox>(f, "txteCTDReceiptNumber").Text = "R2";
                Get<TextBox>(f, "txtSubmissionExtension").Text = "S2";
                f.AcceptButton.PerformClick();
            });
            // frmCreate edits the receipt number and submission extension of the open unit.
            Click(main, "tbtnEditeCTDExtension_Click");

            Assert.Equal(new[] { "R2", "S2" }, new[] { doc.ectdReceiptNumber.innerText, doc.SubmissionExtension.innerText });
            Assert.Equal(new[] { "R2", "S2" }, new[] { Get<TextBox>(main, "txteCTDReceiptNumber").Text, Get<TextBox>(main, "txtSubmissionExtension").Text });
            // The main window's modified flag is set by the edit.
            Assert.True(Get<bool>(main, "modified"));
            Close(main);
        }

        [Fact]
        public void ViewOtherSubmission_ShowsTheStartMenu()
        {
            // The private static Program.mainForm field is set by reflection to the start form, so
            // the handler has a start menu to show. It is cleared again afterward.
            var field = typeof(frmStart).Assembly.GetType("eCTDTool.Program").GetField("mainForm", BindingFlags.Static | BindingFlags.NonPublic);
            var main = Open(NewSubmission());
            using (var start = new frmStart())
            {
                field.SetValue(null, start);
                Click(main, "mnuViewOtherSubmission_Click");
                field.SetValue(null, null);
                Assert.True(start.Visible);
                Close(main);
            }
        }
    }
}
