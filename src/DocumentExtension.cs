/*
 * Derives a document's output name from its source path by removing every space from the bare file
 * name, e.g. "C:\in\Study Report.pdf" gives "StudyReport.pdf".
 */
using System;
using System.IO;

namespace eCTDTool
{
    public static class DocumentExtension
    {
        public static string OutputFileName(this Document doc)
        {
            string filename = Path.GetFileName(doc.SourceFileName);
            filename = filename.Replace(" ", "");  //不能有空格
            return filename;
        }
    }
}
