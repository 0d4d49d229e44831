/*
 * Round trip through import. Two units are exported, then the database is emptied and they are
 * imported again through the start form, with the import dialogs answered in advance. The result
 * must match a snapshot taken before the wipe, along with selected header parts. The test then
 * calls ImportHL7 directly for three cases: a unit that is already present, a file changed after
 * export, and a keyword of an unknown code. Between the cases, DeleteAll clears the database so
 * the earlier import does not trip the UUID checks.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using eCTDTool;
using Xunit;
using static eCTDTool.Tests.TestUtil;

namespace eCTDTool.Tests
{
    /// <summary>
    /// Import from the start menu (frmStart.btnImport_Click, eCTDDocument.ImportHL7) of what Save
    /// and Generate eCTD wrote, into an emptied database.
    /// </summary>
    public class ImportTests
    {
        // Each document: where it sits, ids, state, title, file and keywords.
        static string[] Snapshot(eCTDDocument doc)
        {
            // One pipe-joined string per document. It holds the CoU code, the vfolder attribute
            // values, the group title, the ids, the operation, refid, sequence, priority, title,
            // hash and keywords. Comparing the arrays also compares their order.
            return doc.AllDocuments(false).Select(n => string.Join("|", n.GetParentCoU().GetAttribute("code"),
                string.Join(",", n.SelectNodes("ancestor::vfolder/@*").AsEnumerable().Select(a => a.Value)), n.ParentNode.GetAttribute("title"),
                n.GetAttribute("docid"), n.GetAttribute("couID"), n.GetAttribute("ope"), n.GetAttribute("refid"), n.sequence(), n.GetAttribute("priorityNumber"),
                n.DocumentTitle(), n.Hash(), string.Join(",", n.Keywords().Select(k => k.GetAttribute("code") + "=" + k.GetAttribute("value"))))).ToArray();
        }

        /// <summary>
        /// Compares whole sections as XML text.
        /// </summary>
        static string Part(XmlDocument doc, string xpath) { return doc.SelectSingleNode(xpath).OuterXml; }

        [Fact]
        public void ImportGivesBackTwoExportedUnitsInANewImportCodeSetAndOnlyOnce()
        {
            // Unit 1: a retitled document in a group, one in a 3.2.S set, a review, the definitions used.
            var doc = DeployTests.NewSubmission();
            // These names must match the items chosen in frmSelectCVforImport below.
            doc.ICHCV.innerText = "ICH CV";
            doc.RegionalCV.innerText = "JP Regional CV";
            // Copies the needed definitions from the "User Defined CV" code set, including
            // GRP-001. ToList reads the rows before AddDefinition runs. The import later rebuilds
            // these definitions as Import-0001.
            foreach (var cv in staticData.cv.UserDefinedCVs.Where(r => r.CodesetName == "User Defined CV" && (r.KWDefCode == 2 || r.KWDefCode == 3 || r.Code == "GRP-001")).ToList())
                frmKeywordDefinition.AddDefinition(doc, cv);
            var review = frmReview.AddReview(doc);
            review.ManufacturedProduct = "Product A";
            review.Applicant = "Applicant A";
            review.AddIngredient("Lactose", "EXC-001", "1.2.3.4.3.6");
            var a = CoU(doc, "ich 2.5").AddDocument(NewFile("a.pdf"), "GRP-001|1.2.3.4.3.13");
            a.ChangeProperty("title", "Overview A", a.DocumentTitle());
            // A new 3.2.S set is cloned from the first vfolder and given its own substance and
            // manufacturer.
            var set = doc.m32s.SelectSingleNode("vfolder").Clone();
            set.SetAttribute("substance", "SUB-001|1.2.3.4.3.2");
            set.SetAttribute("manufacturer", "MAN-001|1.2.3.4.3.3");
            doc.m32s.AppendChild(set);
            var s = CoU(set, "ich 3.2.s.1.1").AddDocument(NewFile("s.pdf"), "");
            s.ChangeKeyword(112, "rat", "Rat (1.2.3.4.2.112)");
            DataPool.SaveSubmission(null, doc);
            // Unit 2 replaces the first and suspends the second.
            doc.AddSequence("UNIT2");
            a.ReplaceDocument(NewFile("a 2.pdf"));
            s.SuspendDocument();
            DataPool.SaveSubmission(null, doc);
            // Parent of the sequence folders 1 and 2.
            string folder = Path.Combine(DeployTests.Output, doc.SubmissionExtension.innerText);
            // Taken before the wipe, because the import has to reproduce it.
            var expected = Snapshot(doc);

            // The import then has to recreate every row.
            DataPool.DeleteAll();
            using (var start = new frmStart())
            {
                start.Show();
                // Each answer is registered before the click that opens its dialog: the unit list,
                // then the CV choice, then the closing message box. Both submissionunit.xml files
                // found under the folder are listed.
                Answer<frmSelectImport>(f =>
                {
                    f.submissionUnitXmlPathList.AddRange(Directory.GetFiles(folder, eCTDDocument.SubmissionUnitFileName, SearchOption.AllDirectories));
                    ((Button)f.AcceptButton).PerformClick();
                });
                Answer<frmSelectCVforImport>(f =>
                {
                    Get<ComboBox>(f, "cmbICHCV").SelectedItem = "ICH CV";
                    Get<ComboBox>(f, "cmbRegionalCV").SelectedItem = "JP Regional CV";
                    ((Button)f.AcceptButton).PerformClick();
                });
                AnswerMessageBox(DialogResult.OK);
                Click(start, "btnImport_Click");

                // Asks for sequence 2, which holds the state after both units.
                var imported = DataPool.GetSubmission(doc.ApplicationUUID.innerText, doc.SubmissionUUID.innerText, "2");
                Assert.Equal(expected, Snapshot(imported));
                foreach (var xpath in new[] { "/eCTD/sequences", "/eCTD/reviews", "/eCTD/UserDefinedCVs", "/eCTD/header/SubmissionCode" })
                    Assert.Equal(Part(doc, xpath), Part(imported, xpath));
                // The definitions make the first free Import code set, which the submission uses.
                Assert.Equal("Import-0001", imported.UserCV.innerText);
                Assert.Equal(new[] { "GRP-001", "MAN-001", "SUB-001" }, staticData.cv.UserDefinedCVs.Where(r => r.CodesetName == "Import-0001").Select(r => r.Code).OrderBy(c => c));

                bool warning = false;
                // A unit already there is refused by the UUID checks.
                AnswerMessageBox(DialogResult.OK);
                // Refused: the call returns null, and warning stays false.
                Assert.Null(eCTDDocument.ImportHL7(start, Path.Combine(folder, "2", eCTDDocument.SubmissionUnitFileName), "ICH CV", "JP Regional CV", "Import-0002", true, ref warning));
                Assert.False(warning);

                // A file changed since the export is imported with a warning.
                DataPool.DeleteAll();
                File.AppendAllText(Path.Combine(folder, "1", "m2", "25-clin-over", "a.pdf"), "changed");
                AnswerMessageBox(DialogResult.OK);
                Assert.NotNull(eCTDDocument.ImportHL7(start, Path.Combine(folder, "1", eCTDDocument.SubmissionUnitFileName), "ICH CV", "JP Regional CV", "Import-0001", true, ref warning));
                Assert.True(warning);

                // A keyword of no code set refuses the message; one of a regional code system that
                // no keyword type names is taken.
                DataPool.DeleteAll();
                Click(start, "frmStart_VisibleChanged");
                var hl7 = new HL7Document();
                hl7.Load(Path.Combine(folder, "1", eCTDDocument.SubmissionUnitFileName));
                var keyword = hl7.SelectSingleNode("//hl7:keyword/hl7:code[@code='GRP-001']", hl7.nsmgr);
                // GRP-999 is in no code set, so the message is refused.
                keyword.SetAttribute("code", "GRP-999");
                string edited = Path.Combine(folder, "1", "edited.xml");
                hl7.Save(edited);
                AnswerMessageBox(DialogResult.OK);
                Assert.Null(eCTDDocument.ImportHL7(start, edited, "ICH CV", "JP Regional CV", "Import-0001", true, ref warning));
                // A regional CV with that code is added under a new code system. Once the keyword
                // names "jp-other", the same message is taken.
                var regional = new RegionalCV() { CodesetName = "JP Regional CV", CodeSystemName = "JP Other", CodeSystemOID = "jp-other", Code = "GRP-999", Description = "Other" };
                staticData.cv.RegionalCVs.Add(regional);
                staticData.cv.SaveChanges();
                keyword.SetAttribute("codeSystem", "jp-other");
                hl7.Save(edited);
                Assert.NotNull(eCTDDocument.ImportHL7(start, edited, "ICH CV", "JP Regional CV", "Import-0001", true, ref warning));
                // Removes the added row so the shared regional CVs are as they were.
                staticData.cv.RegionalCVs.Remove(regional);
                staticData.cv.SaveChanges();
            }
            // Leaves an empty database behind.
            DataPool.DeleteAll();
        }
    }
}
