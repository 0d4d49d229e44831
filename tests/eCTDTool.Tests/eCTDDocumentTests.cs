/*
 * Tests of the submission document's operations: adding a file to a CoU node, replacing and
 * suspending it in a later sequence, reusing it, recording property changes, building output
 * paths, and copying pooled files. Each test builds a new document with NewDoc and temporary
 * source files with NewFile, then finds a CoU node by its code with CoU. It then checks attributes
 * on the returned nodes and rows in staticData.db. The pool folder and the database are static and
 * shared by every test, so rows are looked up by the docid or pool file name a test created, not
 * by counting whole tables.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using eCTDTool;
using Xunit;
using static eCTDTool.Tests.TestUtil;

namespace eCTDTool.Tests
{
    /// <summary>
    /// The submission document: document operations through XmlNodeExtension and DocumentPool
    /// against the databases beside the test runner, and the template/schema resources.
    /// </summary>
    public class eCTDDocumentTests
    {
        // Nodes are compared by reference (SequenceEqual, predicates): xunit's collection asserts
        // would compare XmlNodes as lists of their children.
        [Fact]
        public void AddDocumentPoolsTheFileAndRecordsIt()
        {
            var doc = NewDoc();
            var cou = CoU(doc, "ich 2.5");
            string src = NewFile("Clinical overview.pdf", "abc");
            // The second argument is empty on each AddDocument call in these tests; the returned
            // node is read as an element through GetAttribute.
            var first = cou.AddDocument(src, "");
            var second = cou.AddDocument(NewFile("b.pdf"), "");

            string docid = first.GetAttribute("docid");
            // The pool renames the file to its docid plus the source extension, so "Clinical
            // overview.pdf" survives only as the row's SourceFileName.
            Assert.Equal(docid + ".pdf", first.GetAttribute("filename"));
            Assert.Equal("abc", File.ReadAllText(Path.Combine(DocumentPool.FolderPath, docid + ".pdf")));
            Assert.Equal("New", first.GetAttribute("ope"));
            Assert.Equal("1", first.sequence());
            Assert.Equal(@"m2\25-clin-over", first.OutputPath(doc.UserCV.innerText));

            var row = staticData.db.Documents.Single(r => r.DocumentID == docid);
            // Hash and Size describe the pooled bytes: "abc" was written as three bytes, hence
            // Size "3", and the hash is the fixed value for that content.
            Assert.Equal("ba7816bf8f01cfea414140de5dae2223b00361a396177a9cb410ff61f20015ad", row.Hash);
            Assert.Equal("3", row.Size);
            Assert.Equal(src, row.SourceFileName);
            var use = staticData.db.DocumentUses.Single(r => r.DocumentID == docid);
            // This first use is marked original; the reuse test below expects exactly one original
            // use per pool file.
            Assert.True(use.IsOriginal);
            Assert.Equal("ich 2.5", use.CoUCode);
            Assert.Equal(first.GetAttribute("couID"), use.CoUID);
            Assert.Equal(doc.SubmissionUnitUUID.innerText, use.SubmissionUnitUUID);

            // The default title is the schema label's text; the history records it.
            Assert.Equal("Clinical Overview", first.DocumentTitle());
            // The single New entry in the file history keeps the title the document was added
            // with.
            var history = first.fileHistories().Single();
            Assert.Equal("New", history.GetAttribute("ope"));
            Assert.Equal("Clinical Overview", history.GetAttribute("title"));

            // Both sit in the untitled group, the later one 1000 further on.
            Assert.True(cou.SelectNodes("group[@title='']/document").AsEnumerable().SequenceEqual(new[] { first, second }));
            // Priority numbers step by 1000 inside the group, so the first document gets 1000 and
            // the next one 2000.
            Assert.Equal("1000", first.GetAttribute("priorityNumber"));
            Assert.Equal("2000", second.GetAttribute("priorityNumber"));
        }

        [Fact]
        public void ReplaceAndSuspendInALaterSequence()
        {
            var doc = NewDoc();
            var cou = CoU(doc, "ich 2.4");
            var old = cou.AddDocument(NewFile("a.pdf"), "");
            var other = cou.AddDocument(NewFile("b.pdf"), "");
            old.ChangeProperty("title", "Overview v1", old.DocumentTitle());
            var group = old.ParentNode;
            // A document cannot be replaced in the sequence that added it; it becomes replaceable
            // only after AddSequence opens sequence 2.
            Assert.False(old.CanReplace());

            doc.AddSequence("U2");
            Assert.True(old.CanReplace());
            var rep = old.ReplaceDocument(NewFile("a2.pdf"));

            // The replacement keeps the title, place and priority; it is a new document and CoU
            // that replaces the old CoU, and the old node no longer shows.
            Assert.Equal("Overview v1", rep.DocumentTitle());
            Assert.Equal("Replace", rep.GetAttribute("ope"));
            Assert.Equal("2", rep.sequence());
            Assert.Equal(old.GetAttribute("priorityNumber"), rep.GetAttribute("priorityNumber"));
            Assert.NotEqual(old.GetAttribute("docid"), rep.GetAttribute("docid"));
            Assert.NotEqual(old.GetAttribute("couID"), rep.GetAttribute("couID"));
            // The last history entry of the replacement holds the replaced document node, which
            // still carries the old couID.
            var replaced = rep.SelectSingleNode("histories/history[last()]/document");
            Assert.Equal(old.GetAttribute("couID"), replaced.GetAttribute("couID"));
            // The old node has left the group's list, and the replacement is listed after the
            // untouched document rather than in the old node's position.
            Assert.True(group.Documents().SequenceEqual(new[] { other, rep }));
            Assert.Equal(1, rep.StateIndex());
            // GetSequencedDocument("1") returns the document as it stood in sequence 1, before the
            // replacement.
            Assert.Equal("1", rep.GetSequencedDocument("1").GetAttribute("sequence"));

            // Suspending creates a new node that points back to the suspended document through
            // refid and shares its couID.
            var suspend = other.SuspendDocument();
            Assert.Equal("Suspend", suspend.GetAttribute("ope"));
            Assert.Equal(other.GetAttribute("docid"), suspend.GetAttribute("refid"));
            Assert.Equal(other.GetAttribute("couID"), suspend.GetAttribute("couID"));
            Assert.Equal("Suspend", suspend.fileHistories().Last().GetAttribute("ope"));
            Assert.Equal(other.DocumentTitle(), suspend.LatestActiveDocument().DocumentTitle());
            Assert.Equal(2, other.StateIndex());
            Assert.True(group.Documents().SequenceEqual(new[] { other, rep }));
            // The suspend node is hidden from AllDocuments(true), and the suspended document drops
            // out of LiveDocuments while Documents still lists it.
            Assert.DoesNotContain(group.AllDocuments(true), n => n == suspend);
            Assert.DoesNotContain(group.LiveDocuments(), n => n == other);
            Assert.True(suspend.IsDeletedDocument());
        }

        [Fact]
        public void ReuseKeepsOrRenewsTheDocumentId()
        {
            var doc = NewDoc();
            var source = CoU(doc, "ich 2.7.1").AddDocument(NewFile("s.pdf"), "");
            string docid = source.GetAttribute("docid"), filename = source.GetAttribute("filename");
            var pooled = staticData.db.Documents.Single(r => r.DocumentID == docid);
            var target = CoU(doc, "ich 2.7.6");

            // Document reuse shares the document and its title, file reuse only the file.
            var docReuse = target.AddReuseDocument(pooled, "", ReuseMode.DocumentReuse);
            var fileReuse = target.AddReuseDocument(pooled, "", ReuseMode.FileReuse, docid: DataPool.NewGuid());
            var nodeReuse = CoU(doc, "ich 2.7.2").ReuseDocumentNode(source, ReuseMode.FileReuse);

            Assert.Equal(docid, docReuse.GetAttribute("docid"));
            Assert.Equal("DocReuse", docReuse.GetAttribute("status"));
            Assert.Equal(source.DocumentTitle(), docReuse.DocumentTitle());
            Assert.Equal("FileReuse", fileReuse.GetAttribute("status"));
            Assert.Equal("FileReuse", nodeReuse.GetAttribute("status"));
            foreach (var node in new[] { docReuse, fileReuse, nodeReuse })
            {
                Assert.Equal(filename, node.GetAttribute("filename"));
                Assert.NotEqual(source.GetAttribute("couID"), node.GetAttribute("couID"));
                Assert.Equal("New", node.GetAttribute("ope"));
            }
            Assert.NotEqual(docid, fileReuse.GetAttribute("docid"));
            Assert.NotEqual(docid, nodeReuse.GetAttribute("docid"));
            // File reuse does not take the source title, so the title defaults to the label of the
            // target CoU, ich 2.7.6.
            Assert.Equal("Synopses of Individual Studies", fileReuse.DocumentTitle());
            Assert.Equal(@"m2\27-clin-sum", fileReuse.OutputPath(""));
            // The priority is 2000 because the document reuse already took 1000 in the same CoU.
            Assert.Equal("2000", fileReuse.GetAttribute("priorityNumber"));
            // Four uses share the file (the source plus three reuses), and only the source use is
            // original.
            Assert.Equal(4, staticData.db.DocumentUses.Count(r => r.FileName == filename));
            Assert.Equal(1, staticData.db.DocumentUses.Count(r => r.FileName == filename && r.IsOriginal));
        }

        [Fact]
        public void ChangePropertyKeepsOnePropertyHistoryPerSequence()
        {
            var doc = NewDoc();
            var node = CoU(doc, "ich 2.2").AddDocument(NewFile("i.pdf"), "");

            // In the sequence that added it, the New history takes the change.
            node.ChangeProperty("priorityNumber", "3000", "1000");
            Assert.Equal("3000", node.fileHistories().Single().GetAttribute("priorityNumber"));
            Assert.Empty(node.SelectNodes("histories/propertyhistory"));

            doc.AddSequence("U2");
            // The two priority changes in sequence 2 merge into one entry that runs from the
            // sequence's first value, 3000, to the latest, 7000.
            node.ChangeProperty("priorityNumber", "5000", "3000");
            node.ChangeProperty("priorityNumber", "7000", "5000");
            node.ChangeProperty("title", "Intro", "Introduction");
            var pn = node.propertyHistories().Single(n => n.GetAttribute("propName") == "priorityNumber");
            Assert.Equal(new[] { "2", "PN update", "3000", "7000" }, new[] { "sequence", "ope", "from", "to" }.Select(pn.GetAttribute));
            Assert.Equal("Intro", node.DocumentTitle());
            Assert.Equal(2, node.propertyHistories().Count());

            // Back to the first value of the sequence: the entry goes.
            node.ChangeProperty("priorityNumber", "3000", "7000");
            node.ChangeProperty("title", "Introduction", "Intro");
            Assert.Empty(node.propertyHistories());
            Assert.Equal("3000", node.GetAttribute("priorityNumber"));
        }

        [Fact]
        public void OutputPathFillsNumberAndStudyId()
        {
            var doc = NewDoc();
            var m32s = doc.m32s;
            XmlNode first = null, second = null;
            foreach (var substance in new[] { "SUB-001|1.2.3.4.3.2", "SUB-002|1.2.3.4.3.2" })
            {
                // As the repeated-structure dialog adds a substance.
                var vfolder = m32s.SelectSingleNode("vfolder").Clone();
                vfolder.SetAttribute("substance", substance);
                m32s.AppendChild(vfolder);
                if (first == null) first = vfolder; else second = vfolder;
            }
            Assert.Equal(2, m32s.vfolders().Count());
            // The cloned vfolder carries the droppable vfolder beneath the ich 3.2.s.7.3 parent.
            Assert.NotNull(second.SelectSingleNode("descendant::*[@code='ich 3.2.s.7.3.parent']/vfolder[@droppable]"));

            // Only vfolders holding documents of this sequence are numbered.
            var spec = CoU(second, "ich 3.2.s.4.1");
            var node = spec.AddDocument(NewFile("spec.pdf"), "");
            // Only the second vfolder holds a document in this sequence, so it is numbered
            // substance-1.
            Assert.Equal(@"m3\32-body-data\32s-drug-sub\substance-1\32s4-contr-drug-sub\32s41-spec", node.OutputPath(""));
            Assert.Equal("SUB-002|1.2.3.4.3.2", node.GetKeywordValue(2));
            CoU(first, "ich 3.2.s.1.1").AddDocument(NewFile("nom.pdf"), "");
            // Once the first vfolder also holds a document, the numbering follows node order: the
            // first vfolder becomes substance-1 and the second substance-2.
            Assert.Equal(@"m3\32-body-data\32s-drug-sub\substance-2\32s4-contr-drug-sub\32s41-spec", node.OutputPath(""));

            var report = CoU(doc, "ich 5.3.1.1").AddDocument(NewFile("report.pdf"), "");
            Assert.Equal(@"m5\53-clin-stud-rep\531-rep-biopharm-stud\5311-ba-stud-rep", report.OutputPath(""));
            report.ChangeKeyword("study_id", "STUDY-001|1.2.3.4.3.9");
            // After the study_id keyword is set, the output path gains a study folder under the
            // CoU path.
            Assert.Equal(@"m5\53-clin-stud-rep\531-rep-biopharm-stud\5311-ba-stud-rep\Study 001", report.OutputPath(""));
        }

        [Fact]
        public void CopyDocumentDuplicatesThePoolFile()
        {
            var doc = NewDoc();
            var node = CoU(doc, "ich 3.3").AddDocument(NewFile("ref.pdf", "reference"), "");
            node.ChangeProperty("title", "References", node.DocumentTitle());

            // CopyDocument receives a pool file name and returns a new row with its own
            // DocumentID.
            var copy = DocumentPool.CopyDocument(node.GetAttribute("filename"));
            // The changes are saved before the checks read rows back from staticData.db.
            staticData.db.SaveChanges();
            Assert.NotEqual(node.GetAttribute("docid"), copy.DocumentID);
            Assert.Equal(copy.DocumentID + ".pdf", copy.FileName);
            Assert.Equal("reference", File.ReadAllText(Path.Combine(DocumentPool.FolderPath, copy.FileName)));
            // The copy holds the same bytes, so its hash equals the original's, and the changed
            // title "References" is copied with it.
            Assert.Equal(node.Hash(), copy.Hash);
            Assert.Equal("References", staticData.db.DocumentTitles.Single(r => r.DocumentID == copy.DocumentID).Title);
        }
    }
}
