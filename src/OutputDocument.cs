/*
 * Plain holder for a document's file name, ID and output path.
 */
using System.Xml.Serialization;

namespace eCTDTool
{
    public class OutputDocument
    {
        public string FileName{get; set;}
        public string DocumentID { get; set; }
        public string OutputPath { get; set; }
    }
}
