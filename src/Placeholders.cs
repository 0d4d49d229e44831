// Temporary: declarations that let the build compile while the real classes are written.
// Each class leaves this file when its issue writes it; the file goes when it is empty.
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    // issue 10
    public class frmSelectImport : Form { public List<string> submissionUnitXmlPathList; }
    public class frmSelectCVforImport : Form { public frmSelectCVforImport(eCTDDocument d, frmSelectImport f) { } public bool UseUserCV; }
}
