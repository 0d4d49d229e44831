/*
 * Holds one submission's receipt number, extension and UUID pairs for application, submission and
 * unit, its sequence number, three CV values and a file path.
 */
namespace eCTDTool
{
    public class Submission
    {
        public string eCTDReceiptNumber { get; set; }
        public string ApplicationExtension { get; set; }
        public string ApplicationUUID { get; set; }
        public string SubmissionExtension { get; set; }
        public string SubmissionUUID { get; set; }
        public string SubmissionUnitExtension { get; set; }
        public string SubmissionUnitUUID { get; set; }
        public decimal Sequence { get; set; }
        public string ICHCV { get; set; }
        public string RegionalCV { get; set; }
        public string UserCV { get; set; }
        public string filePath { get; set; }
    }
}
