using System.Xml;

namespace eCTDTool
{
    public partial class eCTDDocument
    {
        /// <summary>
        /// Starts the next submission unit of this submission: a new last sequence entry numbered
        /// one up, with a new submission unit id and the given extension and no related
        /// applications yet. Earlier documents stay as they are, to be replaced or suspended.
        /// </summary>
        public void AddSequence(string submissionUnitExtension)
        {
            XmlNode last = SelectSingleNode("/eCTD/sequences/sequence[last()]");
            XmlNode next = last.CloneNode(true);
            foreach (XmlNode child in next.ChildNodes)
            {
                child.RemoveAll();
            }
            next.SetAttribute("value", (long.Parse(sequence.innerText) + 1).ToString());
            last.ParentNode.AppendChild(next);
            SubmissionUnitUUID.innerText = DataPool.NewGuid();
            SubmissionUnitExtension.innerText = submissionUnitExtension;
        }
    }
}
