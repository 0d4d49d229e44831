/*
 * Flat view row that joins a DocumentUse with its title and pooled file data, and derives how a
 * non-original use reuses its document.
 */
using System.IO;

namespace eCTDTool
{
    public class DocumentPoolView
    {
        public string ID { get; set; }
        public string FileName { get; set; }
        public string DocumentID { get; set; }  //共用欄位來自DocumentTitle
        public string Title { get; set; }       //共用欄位來自DocumentTitle
        public string CoUID { get; set; }
        public string CoUCode { get; set; }
        public string ApplicationUUID { get; set; }
        public string SubmissionUUID { get; set; }
        public string SubmissionUnitUUID { get; set; }
        public bool IsOriginal { get; set; }
        public bool IsSuspend { get; set; }
        //共用欄位來自Document
        public string SourceFileName { get; set; }
        public string SHA256Hash { get; set; }
        public string ApplicationExtension { get; set; }
        public string SubmissionExtension { get; set; }
        public string SubmissionUnitExtension { get; set; }
        /// <summary>
        /// Held as decimal, unlike the Int64 sequence that DocumentNode parses from the XML.
        /// </summary>
        public decimal Sequence { get; set; }
    }

    public static class DocumentPoolViewExtension
    {
        /// <summary>
        /// Original uses give an empty string. Otherwise a file named after its own docid, e.g.
        /// "abc.pdf" with DocumentID "abc", gives "DocumentReuse"; any other name gives
        /// "FileReuse".
        /// </summary>
        public static string Reuse(this DocumentPoolView document)
        {
            string reuse = string.Empty;
            if (!document.IsOriginal)
            {
                if (Path.GetFileNameWithoutExtension(document.FileName) == document.DocumentID)
                {
                    reuse = ReuseMode.DocumentReuse.ToString();
                }
                else
                {
                    reuse = ReuseMode.FileReuse.ToString();
                }
            }
            return reuse;
        }
    }
}
