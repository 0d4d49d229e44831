using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// Export of the current submission unit as an HL7 message with its files.
    /// </summary>
    public partial class eCTDDocument
    {
        /// <summary>
        /// File name of the exported submission unit message in its sequence folder.
        /// </summary>
        public const string SubmissionUnitFileName = "submissionunit.xml";

        /// <summary>
        /// Keyword definitions sent with the current sequence: root UserDefinedCVs/UserDefinedCV
        /// elements stamped with their sequence, with the attributes HL7Document.UserDefinedCVs reads.
        /// </summary>
        public IEnumerable<XmlNode> UserDefinedCVs
        {
            get { return DocumentElement.SelectNodes("UserDefinedCVs/UserDefinedCV").Cast<XmlNode>().Where(n => n.GetAttribute("sequence") == this.sequence()); }
        }

        /// <summary>
        /// Writes the current sequence to outputFolder\{submission extension}\{sequence}: the files
        /// of its new (and, with ReusedDocuments, file-reused) documents under their output paths,
        /// then submissionunit.xml, whose references are relative to that folder. An empty
        /// outputFolder (no output folder configured) writes nothing. showResult tells the user
        /// where the output went, or that no folder is set.
        /// </summary>
        public void DeployFiles(IWin32Window parent, string outputFolder, string receiptNumber, string sequence, HL7OutputMode outputMode, bool showResult)
        {
            if (string.IsNullOrEmpty(outputFolder))
            {
                if (showResult)
                {
                    MessageBox.Show(parent, "The XML output folder is not set.", "Generate eCTD", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return;
            }

            string sequenceFolder = Path.Combine(outputFolder, SubmissionExtension.innerText, sequence);
            string userCV = UserCV.innerText;
            var documents = this.AllDocuments(false);

            // Files first, so that file reuse within this sequence finds its OutputDocuments record.
            if (outputMode != HL7OutputMode.XMLonly)
            {
                // The folder is rewritten as a whole, so files undone since the last output go.
                if (Directory.Exists(sequenceFolder))
                {
                    Directory.Delete(sequenceFolder, true);
                }

                foreach (XmlNode node in documents)
                {
                    // The same documents HL7Document.Documents gives a local reference.
                    XmlNode history = node.HistoriesNode().SelectSingleNode(string.Format("history[@sequence='{0}']", sequence));
                    string status = node.GetAttribute("status");
                    if (history == null || history.GetAttribute("ope") == "Suspend") continue;
                    if (!string.IsNullOrEmpty(status) && !(status == "FileReuse" && outputMode == HL7OutputMode.ReusedDocuments)) continue;

                    string folder = Path.Combine(sequenceFolder, node.OutputPath(userCV).Replace('\\', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(folder);
                    string outputFilePath = Path.Combine(folder, node.OutputFileName());
                    File.Copy(Path.Combine(DocumentPool.FolderPath, node.filename()), outputFilePath, true);
                    DataPool.OutputFile(node.filename(), node.GetAttribute("docid"), outputFilePath);
                }
            }

            HL7Document hl7 = new HL7Document();
            hl7.LoadXml(Properties.Resources.submissionunit);
            // References are relative to the message's folder: "../{sequence}/{output path}/{file}"
            // for this sequence's files, "../{earlier sequence}/..." for earlier outputs.
            hl7.indexPath = "../" + sequence;
            hl7.basePath = sequenceFolder + Path.DirectorySeparatorChar;
            hl7.outputMode = outputMode;
            hl7.ICHCV = ICHCV.innerText;
            hl7.RegionalCV = RegionalCV.innerText;
            hl7.UserCV = userCV;

            hl7.ApplicationUUID = ApplicationUUID.innerText;
            hl7.ApplicationExtension = ApplicationExtension.innerText;
            // Each OID before its code: an empty code removes the element the OID is written to.
            hl7.ApplicationCodeOID = ApplicationCodeOID.innerText;
            hl7.ApplicationCode = ApplicationCode.innerText;
            hl7.SubmissionUUID = SubmissionUUID.innerText;
            hl7.SubmissionExtension = SubmissionExtension.innerText;
            hl7.SubmissionCodeOID = SubmissionCodeOID.innerText;
            hl7.SubmissionCode = SubmissionCode.innerText;
            hl7.SubmissionUnitUUID = SubmissionUnitUUID.innerText;
            hl7.SubmissionUnitExtension = SubmissionUnitExtension.innerText;
            hl7.SubmissionUnitCodeOID = SubmissionUnitCodeOID.innerText;
            hl7.SubmissionUnitCode = SubmissionUnitCode.innerText;
            hl7.CategoryEventOID = CategoryEventOID.innerText;
            hl7.CategoryEvent = CategoryEvent.innerText;
            hl7.SequenceNumber = sequence;

            // Each list setter consumes its template, so each runs once.
            hl7.RelatedApplications = RelatedApplications;
            hl7.Reviews = Reviews;
            hl7.UserDefinedCVs = UserDefinedCVs;
            hl7.Documents = documents;
            hl7.CoUs = documents;

            Directory.CreateDirectory(sequenceFolder);
            string xmlPath = Path.Combine(sequenceFolder, SubmissionUnitFileName);
            hl7.Save(xmlPath);

            if (showResult)
            {
                MessageBox.Show(parent, string.Format("eCTD has been generated.\n\n{0}", xmlPath), "Generate eCTD", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
