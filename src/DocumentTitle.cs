/*
 * Entity holding the display title for a document id, linked to the DocumentUse rows that carry
 * it; the collection starts empty.
 */
using System.Collections.Generic;

namespace eCTDTool
{
    public class DocumentTitle
    {
        public DocumentTitle()
        {
            this.DocumentUses = new HashSet<DocumentUse>();
        }

        public string DocumentID { get; set; }
        public string Title { get; set; }
        public virtual ICollection<DocumentUse> DocumentUses { get; set; }
    }
}
