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
    public class SubmissionJobsTests
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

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
            doc.SubmissionExtension.innerText = "S" + doc.SubmissionUUID.innerText.Substring(0, 8);
            return doc;
        }

        /// <summary>
        /// The current unit's HL7 message as DeployFiles writes it (XML only).
        /// </summary>
        static HL7Document Export(eCTDDocument doc)
        {
            string folder = Path.Combine(Path.GetTempPath(), "subjobs-" + Guid.NewGuid().ToString("N"));
            doc.DeployFiles(null, folder, doc.ectdReceiptNumber.innerText, doc.sequence.innerText, HL7OutputMode.XMLonly, false);
            var hl7 = new HL7Document();
            hl7.Load(Path.Combine(folder, doc.SubmissionExtension.innerText, doc.sequence.innerText, eCTDDocument.SubmissionUnitFileName));
            return hl7;
        }

        static UserDefinedCV UserCV(string KWDefDescription)
        {
            return staticData.cv.UserDefinedCVs.First(r => r.CodesetName == "User Defined CV" && r.KWDefDescription == KWDefDescription);
        }

        [Fact]
        public void Reviews_WrittenByTheEditor_AreSentWithTheirSequence()
        {
            var doc = NewSubmission();
            var review = frmReview.AddReview(doc);
            review.ManufacturedProduct = "Product A";
            review.Applicant = "Applicant A";
            var substance = UserCV("substance");
            review.AddIngredient(substance.Description, substance.Code, substance.CodeSystemOID);
            review.AddProductCategory("PC1", "9.9.9");
            frmReview.AddReview(doc).StatusCode = "suspended";

            var hl7 = Export(doc);
            var sent = hl7.Reviews.ToList();
            Assert.Equal(2, sent.Count);
            var ns = hl7.nsmgr;
            Assert.Equal(review.uuid, sent[0].SelectSingleNode("hl7:id", ns).GetAttribute("root"));
            Assert.Equal("active", sent[0].SelectSingleNode("hl7:statusCode", ns).GetAttribute("code"));
            Assert.Equal("Product A", sent[0].SelectSingleNode("hl7:subject1/hl7:manufacturedProduct/hl7:manufacturedProduct/hl7:name/hl7:part", ns).GetAttribute("value"));
            Assert.Equal(substance.Code, sent[0].SelectSingleNode(".//hl7:ingredientSubstance/hl7:name/hl7:part", ns).GetAttribute("code"));
            Assert.Equal("PC1", sent[0].SelectSingleNode("hl7:subject2/hl7:productCategory/hl7:code", ns).GetAttribute("code"));
            Assert.Equal("suspended", sent[1].SelectSingleNode("hl7:statusCode", ns).GetAttribute("code"));
            Assert.Null(sent[1].SelectSingleNode("hl7:subject1", ns));

            // In the next unit only the review edited there is sent again.
            doc.AddSequence("U2");
            using (var frm = new frmReview(doc))
            {
                frm.Show();
                Get<ListView>(frm, "lvReviews").Items[0].Selected = true;
                Application.DoEvents();
                Get<TextBox>(frm, "txtProduct").Text = "Product B";
            }
            sent = Export(doc).Reviews.ToList();
            Assert.Single(sent);
            Assert.Equal(review.uuid, sent[0].SelectSingleNode("hl7:id", ns).GetAttribute("root"));
            Assert.Equal("2", doc.Reviews.Cast<XmlNode>().First().GetAttribute("sequence"));
        }

        [Fact]
        public void AddSubmissionUnit_SavesTheNextSequenceAsItsOwnUnit()
        {
            var doc = NewSubmission();
            DataPool.SaveSubmission(null, doc);
            string firstUnit = doc.SubmissionUnitUUID.innerText;

            // Shown and closed, so the window counts go back.
            var main = new frmMain(doc, frmMain.ViewMode.Edit);
            main.Show();
            Action<string> add = extension =>
            {
                Answer<frmInput>(f => { Get<TextBox>(f, "txtValue").Text = extension; Get<Button>(f, "btnOK").PerformClick(); });
                main.GetType().GetMethod("tbtnAddSubmissionUnit_Click", Private).Invoke(main, new object[] { null, EventArgs.Empty });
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
            Assert.Equal(firstUnit, doc.SelectSingleNode("/eCTD/sequences/sequence[1]/submissionUnitUUID").InnerText);
            Assert.Empty(doc.RelatedApplications);

            // Each unit is its own file and row; the latest is the new one.
            var rows = staticData.db.Submissions.Where(r => r.SubmissionUUID == doc.SubmissionUUID.innerText).OrderBy(r => r.Sequence).ToList();
            Assert.Equal(new decimal[] { 1, 2 }, rows.Select(r => r.Sequence).ToArray());
            Assert.Equal(firstUnit, rows[0].SubmissionUnitUUID);
            Assert.Equal("1", DataPool.GetSubmission(doc.ApplicationUUID.innerText, doc.SubmissionUUID.innerText, "1").sequence.innerText);
            Assert.Equal(2m, DataPool.LatestSubmissions().Single(r => r.SubmissionUUID == doc.SubmissionUUID.innerText).Sequence);
        }

        [Fact]
        public void KeywordDefinitions_StatusAndUpdateModeFollowTheirSequence()
        {
            var doc = NewSubmission();
            var def = frmKeywordDefinition.AddDefinition(doc, UserCV("substance"));
            var other = frmKeywordDefinition.AddDefinition(doc, UserCV("manufacturer"));
            Assert.Null(frmKeywordDefinition.AddDefinition(doc, UserCV("substance")));

            // A change in the sequence that added it needs no update mode.
            Assert.Same(def, frmKeywordDefinition.ChangeDefinition(doc, def, "Renamed", "active"));
            Assert.Equal("", def.GetAttribute("updateMode"));

            doc.AddSequence("U2");
            var renamed = frmKeywordDefinition.ChangeDefinition(doc, def, "Renamed again", "active");
            var suspended = frmKeywordDefinition.ChangeDefinition(doc, other, other.GetAttribute("Description"), "suspended");
            Assert.Equal(new[] { "2", "R" }, new[] { renamed.GetAttribute("sequence"), renamed.GetAttribute("updateMode") });
            Assert.Equal(new[] { "1", "Renamed" }, new[] { def.GetAttribute("sequence"), def.GetAttribute("Description") });
            Assert.Equal(new[] { "suspended", "" }, new[] { suspended.GetAttribute("status"), suspended.GetAttribute("updateMode") });

            var hl7 = Export(doc);
            var sent = hl7.UserDefinedCVs.ToList();
            Assert.Equal(2, sent.Count);
            var name = sent[0].SelectSingleNode("hl7:value/hl7:item/hl7:displayName", hl7.nsmgr);
            Assert.Equal(new[] { "Renamed again", "R" }, new[] { name.GetAttribute("value"), name.GetAttribute("updateMode") });
            Assert.Equal("suspended", sent[1].SelectSingleNode("hl7:statusCode", hl7.nsmgr).GetAttribute("code"));
        }

        [Fact]
        public void StudyKeywords_OfAFolder_NameItsOutputFolder()
        {
            var doc = NewSubmission();
            XmlNode cou = doc.SelectSingleNode("//*[@code='ich 5.3.1.1']");
            var study = UserCV("study id");

            using (var frm = new frmStudyKeywords(cou, doc))
            {
                frm.Show();
                var cmb = Get<System.Collections.Generic.List<ComboBox>>(frm, "combos")[0];
                cmb.SelectedItem = cmb.Items.Cast<object>().First(i => i.ToString().StartsWith(study.Code));
                ((Button)frm.AcceptButton).PerformClick();
            }
            Assert.Equal(study.GetCodeAndCodeSystem(), cou.GetAttribute("study_id"));
            Assert.EndsWith(study.Description, cou.CoUOutputPath(doc.UserCV.innerText));

            frmStudyKeywords.SetStudyKeyword(cou, doc, "study id", "");
            Assert.Equal("", cou.GetAttribute("study_id"));
            Assert.DoesNotContain("[study-id]", cou.CoUOutputPath(doc.UserCV.innerText));
        }

        [Fact]
        public void RepeatedStructure_32S_AddsASetWithItsStabilities()
        {
            var doc = NewSubmission();
            using (var frm = new frmRepeatedStructureKeywords(doc))
            {
                frm.Show();
                Get<TabControl>(frm, "tabControl1").SelectedIndex = 1;
                Answer<frm32s>(f =>
                {
                    foreach (var cmb in f.Controls.OfType<ComboBox>()) cmb.SelectedIndex = 0;
                    f.Controls.OfType<CheckedListBox>().Single().SetItemChecked(0, true);
                    ((Button)f.AcceptButton).PerformClick();
                });
                frm.GetType().GetMethod("btnAdd_Click", Private).Invoke(frm, new object[] { null, EventArgs.Empty });
            }

            var set = doc.m32s.vfolders().Single();
            Assert.Equal(UserCV("substance").GetCodeAndCodeSystem(), set.GetAttribute("substance"));
            Assert.Equal(UserCV("stability").GetCodeAndCodeSystem(),
                set.SelectSingleNode("descendant::*[@code='ich 3.2.s.7.3.parent']/vfolder[@stability!='']").GetAttribute("stability"));

            // Editing the set shows its pair fixed and its stability checked.
            using (var edit = new frm32s(doc, set))
            {
                Assert.False(edit.Controls.OfType<ComboBox>().First().Enabled);
                Assert.Single(edit.Controls.OfType<CheckedListBox>().Single().CheckedItems);
            }
        }
    }
}
