/*
 * Exercises the two databases through staticData's shared contexts and the helpers that query
 * them. It covers ordering submissions against files under DataPool.FolderPath, registering UUIDs,
 * recording output files, looking up the seeded user code set, and rolling back or committing
 * transactions. Each test removes the rows it adds, since the contexts outlive a single test.
 */
using System;
using System.IO;
using System.Linq;
using eCTDTool;
using Xunit;

namespace eCTDTool.Tests
{
    /// <summary>
    /// The two databases through the program's own contexts and the code that queries them.
    /// </summary>
    public class DatabaseTests
    {
        /// <summary>
        /// The filePath joins application, submission and sequence, so the file later written under
        /// that name tells which row GetSubmission returned; SubmissionUnitUUID differs for each
        /// sequence.
        /// </summary>
        static Submission Row(string app, string appExt, string sub, int seq)
        {
            return new Submission()
            {
                eCTDReceiptNumber = "R", ApplicationUUID = app, ApplicationExtension = appExt,
                SubmissionUUID = sub, SubmissionExtension = "S", SubmissionUnitUUID = sub + seq,
                SubmissionUnitExtension = "U", Sequence = seq, ICHCV = "ICH CV", RegionalCV = "JP Regional CV",
                UserCV = "User Defined CV", filePath = string.Format("{0}-{1}-{2}", app, sub, seq)
            };
        }

        [Fact]
        public void GetSubmissionCountsAgainstTheLatestOrder()
        {
            // Emptying the pool makes the indexes below depend only on these three rows.
            DataPool.DeleteAll();
            // Application a has two sequences of submission s2, and b has one.
            staticData.db.Submissions.AddRange(new[] { Row("b", "B", "s1", 1), Row("a", "A", "s2", 1), Row("a", "A", "s2", 2) });
            staticData.db.SaveChanges();
            foreach (var row in staticData.db.Submissions.ToList())
            {
                // Each file holds its sequence and, in its file element, its own filePath.
                File.WriteAllText(Path.Combine(DataPool.FolderPath, row.filePath),
                    string.Format("<eCTD><sequences><sequence value='{0}'/></sequences><file>{1}</file></eCTD>", row.Sequence, row.filePath));
            }

            // Index 0 is submission s2 at its later sequence, index 1 is b, and index 2 runs past
            // the end and yields null; the sequence-1 row of s2 never gets an index of its own.
            Assert.Equal("a-s2-2", DataPool.GetSubmission(0).SelectSingleNode("/eCTD/file").InnerText);
            Assert.Equal("b-s1-1", DataPool.GetSubmission(1).SelectSingleNode("/eCTD/file").InnerText);
            Assert.Null(DataPool.GetSubmission(2));
            DataPool.DeleteAll();
        }

        [Fact]
        public void UUIDsAndOutputFilesAreRecorded()
        {
            var doc = new eCTDDocument();
            doc.CreateFirstSequence();
            // Fresh GUIDs keep rows from other runs from matching.
            doc.ApplicationUUID.innerText = DataPool.NewGuid();
            doc.SubmissionUUID.innerText = DataPool.NewGuid();
            doc.SubmissionUnitUUID.innerText = DataPool.NewGuid();
            Assert.False(DataPool.IsUUIDExist(doc, doc.SubmissionUUID.innerText));

            // Registering makes all three UUIDs of the document known, and unregistering removes
            // them again.
            DataPool.RegisterUUID(doc);
            Assert.True(DataPool.IsUUIDExist(doc, doc.ApplicationUUID.innerText));
            Assert.True(DataPool.IsUUIDExist(doc, doc.SubmissionUnitUUID.innerText));
            DataPool.UnregisterUUID(doc);
            Assert.False(DataPool.IsUUIDExist(doc, doc.SubmissionUUID.innerText));

            // A second write of the same file and docid moves it instead of adding a row.
            string docid = Guid.NewGuid().ToString();
            // The same file and docid written twice keep one row with the later path; a new docid
            // adds a second row for the same file name.
            DataPool.OutputFile("a.pdf", docid, "/out/1/a.pdf");
            DataPool.OutputFile("a.pdf", docid, "/out/2/a.pdf");
            DataPool.OutputFile("a.pdf", Guid.NewGuid().ToString(), "/out/3/a.pdf");
            Assert.Equal("/out/2/a.pdf", staticData.db.OutputDocuments.Single(r => r.DocumentID == docid).OutputPath);
            Assert.Equal(2, staticData.db.OutputDocuments.Count(r => r.FileName == "a.pdf"));
            staticData.db.OutputDocuments.RemoveRange(staticData.db.OutputDocuments.Where(r => r.FileName == "a.pdf"));
            staticData.db.SaveChanges();
        }

        [Fact]
        public void UserCodeSetLookups()
        {
            var doc = new eCTDDocument();
            doc.CreateFirstSequence();
            doc.UserCV.innerText = "User Defined CV";
            // A code|OID value present under substance in the seeded User Defined CV set.
            const string substance = "SUB-001|1.2.3.4.3.2";

            Assert.Equal("Substance A", UserCVUtil.GetUserCV("substance", substance, doc).Description);
            // The same pair under another keyword finds nothing, an empty value is described as
            // [NULL], and an unknown code gives the no-definition text.
            Assert.Null(UserCVUtil.GetUserCV("manufacturer", substance, doc));
            Assert.Equal("[NULL]", UserCVUtil.GetDescription("substance", "", doc));
            Assert.Equal("No Definition found in User Defined CV", UserCVUtil.GetDescription("substance", "SUB-999|1.2.3.4.3.2", doc));
            // GetDescriptionByCode takes the keyword code as a string: "2" finds the entry, while
            // "3" does not.
            Assert.Equal("Substance A", UserCVUtil.GetDescriptionByCode("2", substance, doc));
            Assert.Equal("No Definition found in User Defined CV", UserCVUtil.GetDescriptionByCode("3", substance, doc));

            // Another code set does not see these entries.
            doc.UserCV.innerText = "Other";
            Assert.Null(UserCVUtil.GetUserCV("substance", substance, doc));
        }

        [Fact]
        public void TransactionsRollBackOrCommit()
        {
            var db = staticData.db;
            staticData.BeginTrans();
            db.UUIDs.Add(new UUID() { ApplicationUUID = "a", SubmissionUUID = "s", SubmissionUnitUUID = "u", UUIDValue = "rolled-back", Type = "t" });
            db.SaveChanges();
            // After Rollback no transaction is open, and the row saved inside it is gone.
            staticData.Rollback();
            Assert.False(staticData.HasTransaction);
            Assert.Equal(0, staticData.db.UUIDs.Count(r => r.UUIDValue == "rolled-back"));

            staticData.BeginTrans();
            staticData.db.UUIDs.Add(new UUID() { ApplicationUUID = "a", SubmissionUUID = "s", SubmissionUnitUUID = "u", UUIDValue = "committed", Type = "t" });
            staticData.db.SaveChanges();
            staticData.Commit(false);
            // A Rollback after Commit does not remove the committed row.
            staticData.Rollback();
            Assert.Equal(1, staticData.db.UUIDs.Count(r => r.UUIDValue == "committed"));
            staticData.db.UUIDs.RemoveRange(staticData.db.UUIDs.Where(r => r.UUIDValue == "committed"));
            staticData.db.SaveChanges();
        }
    }
}
