/*
 * Entity for one file held in the document pool, linked to the DocumentUse rows that place it in
 * submissions.
 */
using System.Collections.Generic;

namespace eCTDTool
{
    public class Document
    {
        public Document()
        {
            this.DocumentUses = new HashSet<DocumentUse>();
        }

        public string FileName { get; set; }
        public string DocumentID { get; set; }

        public string SourceFileName { get; set; }

        public string Hash { get; set; }

        /// <summary>
        /// Byte count stored as text; AddDocument fills it from FileInfo.Length of the pooled copy.
        /// </summary>
        public string Size { get; set; }

        public virtual ICollection<DocumentUse> DocumentUses { get; set; }
    }
}
