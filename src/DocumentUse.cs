/*
 * Entity recording one placement of a pooled file in a CoU of one application, submission and
 * submission unit, linked to its Document and DocumentTitle.
 */
namespace eCTDTool
{
    public class DocumentUse
    {
        public string ID { get; set; }
        public string FileName { get; set; }
        public string DocumentID { get; set; }
        public string CoUID { get; set; }
        public string CoUCode { get; set; }
        public string ApplicationUUID { get; set; }
        public string SubmissionUUID { get; set; }
        public string SubmissionUnitUUID { get; set; }
        /// <summary>
        /// AddDocument sets this true; AddDocumentReuse sets it false.
        /// </summary>
        public bool IsOriginal { get; set; }
        public bool IsSuspend { get; set; }

        public virtual Document Document { get; set; }
        public virtual DocumentTitle DocumentTitle { get; set; }
    }
}
