/*
 * Checks what saving a submission writes to disk: a submissionunit.xml and copies of the new files
 * under Output/{submission extension}/{sequence}, read back through HL7Document. NewSubmission
 * points the output path at a temporary folder and fills the header. The small helpers find the
 * unit of the current sequence and match each HL7 document and context of use to its eCTD node by
 * the node's docid or couID attribute. Each test saves sequence 1, calls AddSequence, edits, then
 * saves or calls DeployFiles again, so SequenceFolder follows the sequence that is current at that
 * moment.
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
    /// Save and Generate eCTD: DataPool.SaveSubmission and eCTDDocument.DeployFiles write
    /// {output}/{submission extension}/{sequence}/submissionunit.xml and the files, read back with
    /// HL7Document.
    /// </summary>
    public class DeployTests
    {
        /// <summary>
        /// ImportTests writes under this folder too. The random submission extension from
        /// NewSubmission keeps each run's folders apart.
        /// </summary>
        internal static readonly string Output = Path.Combine(Path.GetTempPath(), "deploy-tests");

        /// <summary>
        /// Builds a one-sequence submission with fresh UUIDs and fixed codes. XMLOutputPath is set
        /// first, so SaveSubmission writes under Output. The extension is "SUB" plus the first 8
        /// hex digits of a new GUID, for example "SUB3f9a0c12". That is why tests check only the
        /// "SUB" prefix.
        /// </summary>
        internal static eCTDDocument NewSubmission()
        {
            AppSettings.XMLOutputPath = Output;
            var doc = new eCTDDocument();
            doc.CreateFirstSequence();
            doc.ApplicationUUID.innerText = DataPool.NewGuid();
            doc.SubmissionUUID.innerText = DataPool.NewGuid();
            doc.SubmissionUnitUUID.innerText = DataPool.NewGuid();
            doc.ApplicationExtension.innerText = "APP";
            doc.SubmissionExtension.innerText = "SUB" + Guid.NewGuid().ToString("N").Substring(0, 8);
            doc.SubmissionUnitExtension.innerText = "UNIT";
            doc.UserCV.innerText = "User Defined CV";
            doc.SubmissionCode.innerText = "SC1";
            doc.SubmissionCodeOID.innerText = "1.2.3.4";
            return doc;
        }

        /// <summary>
        /// Folder of the sequence that is current now, for example Output/SUB3f9a0c12/2 after
        /// AddSequence("U2").
        /// </summary>
        static string SequenceFolder(eCTDDocument doc) { return Path.Combine(Output, doc.SubmissionExtension.innerText, doc.sequence.innerText); }

        /// <summary>
        /// Reads the unit file from disk each time, so a call after DeployFiles sees what was just
        /// written.
        /// </summary>
        static HL7Document Unit(eCTDDocument doc)
        {
            var hl7 = new HL7Document();
            hl7.Load(Path.Combine(SequenceFolder(doc), eCTDDocument.SubmissionUnitFileName));
            return hl7;
        }

        /// <summary>
        /// Uses the document's namespace manager so the "hl7:" prefixes in the paths resolve.
        /// </summary>
        static XmlNode Hl7Node(HL7Document hl7, XmlNode parent, string path) { return parent.SelectSingleNode(path, hl7.nsmgr); }

        /// <summary>
        /// The value attribute holds the file path relative to the message folder, for example
        /// "../1/m1/jp/form.pdf".
        /// </summary>
        static string Reference(HL7Document hl7, XmlNode document) { return Hl7Node(hl7, document, "hl7:text/hl7:reference").GetAttribute("value"); }

        /// <summary>
        /// Single throws unless exactly one HL7 document has an id root equal to the node's docid,
        /// so each lookup also asserts a one-to-one match.
        /// </summary>
        static XmlNode Hl7Doc(HL7Document hl7, XmlNode node) { return hl7.Documents.Single(d => Hl7Node(hl7, d, "hl7:id").GetAttribute("root") == node.GetAttribute("docid")); }

        /// <summary>
        /// Same as Hl7Doc, matching a context of use by the node's couID.
        /// </summary>
        static XmlNode Hl7CoU(HL7Document hl7, XmlNode node) { return hl7.CoUs.Single(c => Hl7Node(hl7, c, "hl7:id").GetAttribute("root") == node.GetAttribute("couID")); }

        [Fact]
        public void SaveWritesTheUnitAndCopiesTheNewFiles()
        {
            var doc = NewSubmission();
            var overview = CoU(doc, "ich 2.5").AddDocument(NewFile("Clinical overview.pdf"), "");
            // The keyword value is "code|code system", so keyword type 300 comes out as code "K1"
            // with codeSystem "1.2.3".
            overview.ChangeKeyword(300, "K1|1.2.3", "K1");
            var form = CoU(doc, "jp 1.2").AddDocument(NewFile("form.pdf"), "");
            // Adds a definition for the K1 keyword of type 300, so the unit carries the single
            // keyword definition counted below.
            doc.SelectSingleNode("/eCTD/UserDefinedCVs").AppendChild(doc.CreateElement("UserDefinedCV"));
            var kwdef = (XmlElement)doc.SelectSingleNode("/eCTD/UserDefinedCVs/UserDefinedCV");
            kwdef.SetAttribute("sequence", "1");
            kwdef.SetAttribute("KWDefCode", "300");
            kwdef.SetAttribute("Code", "K1");
            kwdef.SetAttribute("CodeSystemOID", "1.2.3");
            kwdef.SetAttribute("Description", "Keyword one");

            // Returns true once the unit and files are written under XMLOutputPath.
            Assert.True(DataPool.SaveSubmission(null, doc));

            var hl7 = Unit(doc);
            Assert.Equal(doc.ApplicationUUID.innerText, hl7.ApplicationUUID);
            Assert.Equal(doc.SubmissionUUID.innerText, hl7.SubmissionUUID);
            Assert.Equal(doc.SubmissionUnitUUID.innerText, hl7.SubmissionUnitUUID);
            Assert.Equal("SUB", hl7.SubmissionExtension.Substring(0, 3));
            Assert.Equal("1", hl7.SequenceNumber);
            Assert.Equal("SC1", hl7.SubmissionCode);
            Assert.Equal("1.2.3.4", hl7.SubmissionCodeOID);
            // Empty codes leave no code element; every template node is consumed.
            Assert.Null(hl7.SelectSingleNode("//hl7:application/hl7:code", hl7.nsmgr));
            Assert.Null(hl7.CategoryEvent);
            // No element with a template attribute may remain in the written message.
            Assert.Empty(hl7.SelectNodes("//*[@template]").AsEnumerable());
            Assert.Empty(hl7.Reviews);
            Assert.Empty(hl7.RelatedApplications);
            Assert.Equal(1, hl7.CheckKeywordDefinitionCount());

            // One document per new file: reference relative to the message, spaces stripped.
            Assert.Equal(2, hl7.Documents.Count());
            var hl7Overview = Hl7Doc(hl7, overview);
            // Worked example: "Clinical overview.pdf" in CoU ich 2.5 becomes
            // m2/25-clin-over/Clinicaloverview.pdf in sequence folder 1. The reference starts with
            // "../1/" because it is relative to the message.
            Assert.Equal("../1/m2/25-clin-over/Clinicaloverview.pdf", Reference(hl7, hl7Overview));
            Assert.Equal(overview.Hash(), Hl7Node(hl7, hl7Overview, "hl7:text/hl7:integrityCheck").InnerText);
            // The title comes from the CoU heading, not from the file name, which has a lower-case
            // "o".
            Assert.Equal("Clinical Overview", Hl7Node(hl7, hl7Overview, "hl7:title").GetAttribute("value"));
            Assert.Equal("../1/m1/jp/form.pdf", Reference(hl7, Hl7Doc(hl7, form)));

            // One context of use per document, with its code system and keyword.
            Assert.Equal(2, hl7.CoUs.Count());
            var cou = Hl7CoU(hl7, overview);
            Assert.Equal("ich 2.5", Hl7Node(hl7, cou, "hl7:code").GetAttribute("code"));
            // ICH contexts of use take this code system OID. Regional ones, such as jp 1.2, use
            // "jp-context-of-use".
            Assert.Equal("2.16.840.1.113883.3.989.2.2.4.1.1", Hl7Node(hl7, cou, "hl7:code").GetAttribute("codeSystem"));
            Assert.Equal(overview.GetAttribute("docid"), Hl7Node(hl7, cou, "hl7:derivedFrom/hl7:documentReference/hl7:id").GetAttribute("root"));
            // The priority number sits on the parent of the context of use. The first document in
            // a CoU gets 1000.
            Assert.Equal("1000", Hl7Node(hl7, cou.ParentNode, "hl7:priorityNumber").GetAttribute("value"));
            var keyword = Hl7Node(hl7, cou, "hl7:referencedBy/hl7:keyword/hl7:code");
            Assert.Equal("K1", keyword.GetAttribute("code"));
            Assert.Equal("1.2.3", keyword.GetAttribute("codeSystem"));
            Assert.Equal("jp-context-of-use", Hl7Node(hl7, Hl7CoU(hl7, form), "hl7:code").GetAttribute("codeSystem"));

            // The files sit at their references, and OutputDocuments points at them.
            string copy = Path.Combine(SequenceFolder(doc), "m2", "25-clin-over", "Clinicaloverview.pdf");
            // The copy must have the same text as the file in the document pool.
            Assert.Equal(File.ReadAllText(Path.Combine(DocumentPool.FolderPath, overview.filename())), File.ReadAllText(copy));
            Assert.True(File.Exists(Path.Combine(SequenceFolder(doc), "m1", "jp", "form.pdf")));
            string docid = overview.GetAttribute("docid");
            // The OutputDocuments row for this docid records the full path of the copy.
            Assert.Equal(copy, staticData.db.OutputDocuments.Single(r => r.DocumentID == docid).OutputPath);
        }

        [Fact]
        public void LaterSequenceReplacesAndSuspends()
        {
            var doc = NewSubmission();
            var cou = CoU(doc, "ich 2.5");
            var old = cou.AddDocument(NewFile("a.pdf"), "");
            var other = cou.AddDocument(NewFile("b.pdf"), "");
            other.ChangeKeyword(300, "K1|1.2.3", "K1");
            // Sequence 1 is written with both files and a keyword on b.pdf.
            DataPool.SaveSubmission(null, doc);

            // Sequence 2 becomes current, so SequenceFolder and Unit now use folder 2.
            doc.AddSequence("U2");
            var rep = old.ReplaceDocument(NewFile("a 2.pdf"));
            other.SuspendDocument();
            DataPool.SaveSubmission(null, doc);

            var hl7 = Unit(doc);
            Assert.Equal("2", hl7.SequenceNumber);
            // Only the replacement is a new file, so sequence 2 has one document. "a 2.pdf" loses
            // its space and becomes a2.pdf.
            Assert.Equal(new[] { "../2/m2/25-clin-over/a2.pdf" }, hl7.Documents.Select(d => Reference(hl7, d)));
            Assert.Equal(2, hl7.CoUs.Count());

            var replacing = Hl7CoU(hl7, rep);
            // The replacing context of use points back to the old couID through replacementOf.
            Assert.Equal(old.GetAttribute("couID"), Hl7Node(hl7, replacing, "hl7:replacementOf/hl7:relatedContextOfUse/hl7:id").GetAttribute("root"));
            Assert.Equal("ich 2.5", Hl7Node(hl7, replacing, "hl7:code").GetAttribute("code"));
            Assert.Equal(rep.GetAttribute("docid"), Hl7Node(hl7, replacing, "hl7:derivedFrom/hl7:documentReference/hl7:id").GetAttribute("root"));

            // The suspended context of use keeps the couID of b.pdf. It carries only a "suspended"
            // status, with no code, document link or keyword.
            var suspended = Hl7CoU(hl7, other);
            Assert.Equal("suspended", Hl7Node(hl7, suspended, "hl7:statusCode").GetAttribute("code"));
            Assert.Null(Hl7Node(hl7, suspended, "hl7:code"));
            Assert.Null(Hl7Node(hl7, suspended, "hl7:derivedFrom"));
            Assert.Null(Hl7Node(hl7, suspended, "hl7:referencedBy"));

            // Each sequence keeps its own folder.
            Assert.True(File.Exists(Path.Combine(SequenceFolder(doc), "m2", "25-clin-over", "a2.pdf")));
            // Sequence 1's folder and file are left in place when sequence 2 is written.
            Assert.True(File.Exists(Path.Combine(Output, doc.SubmissionExtension.innerText, "1", "m2", "25-clin-over", "a.pdf")));
        }

        [Fact]
        public void FileReuseRefersToTheFirstOutputUnlessCopied()
        {
            var doc = NewSubmission();
            var first = CoU(doc, "ich 2.5").AddDocument(NewFile("shared.pdf"), "");
            DataPool.SaveSubmission(null, doc);

            doc.AddSequence("U2");
            string docid = first.GetAttribute("docid");
            // The document pool row of the first file, which is used as the reuse source.
            var pooled = staticData.db.Documents.Single(r => r.DocumentID == docid);
            // A file reuse in another CoU under a new docid. The arguments are given as the pool
            // dialog passes them.
            var reuse = CoU(doc, "jp 1.2").AddReuseDocument(pooled, "", ReuseMode.FileReuse, null, DataPool.NewGuid());
            DataPool.SaveSubmission(null, doc);

            var hl7 = Unit(doc);
            // A plain save refers to the copy already written for sequence 1 and copies nothing.
            // The unit file is then the only file in folder 2.
            Assert.Equal("../1/m2/25-clin-over/shared.pdf", Reference(hl7, Hl7Doc(hl7, reuse)));
            Assert.Equal(new[] { eCTDDocument.SubmissionUnitFileName }, Directory.GetFiles(SequenceFolder(doc), "*", SearchOption.AllDirectories).Select(Path.GetFileName));

            // In ReusedDocuments mode the reused file is copied into sequence 2, and its reference
            // points there.
            doc.DeployFiles(null, Output, "", "2", HL7OutputMode.ReusedDocuments, false);
            hl7 = Unit(doc);
            Assert.Equal("../2/m1/jp/shared.pdf", Reference(hl7, Hl7Doc(hl7, reuse)));
            Assert.True(File.Exists(Path.Combine(SequenceFolder(doc), "m1", "jp", "shared.pdf")));

            // XML only: the message is written again, no file is copied.
            Directory.Delete(SequenceFolder(doc), true);
            doc.DeployFiles(null, Output, "", "2", HL7OutputMode.XMLonly, false);
            Assert.Equal(new[] { eCTDDocument.SubmissionUnitFileName }, Directory.GetFiles(SequenceFolder(doc), "*", SearchOption.AllDirectories).Select(Path.GetFileName));

            // No output folder set: nothing is written.
            Directory.Delete(SequenceFolder(doc), true);
            // With an empty output folder, DeployFiles writes nothing, not even the sequence
            // folder.
            doc.DeployFiles(null, "", "", "2", HL7OutputMode.XMLandFiles, false);
            Assert.False(Directory.Exists(SequenceFolder(doc)));
        }
    }
}
