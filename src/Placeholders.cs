// Temporary: declarations that let the build compile while the real classes are written.
// Each class leaves this file when its issue writes it; the file goes when it is empty.
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    // issue 8
    public class frm23s : Form { public frm23s(eCTDDocument d) { } public string Substance, Manufacturer; }
    public class frm32s : Form { public frm32s(eCTDDocument d, XmlNode v = null) { } public string Substance, Manufacturer; public List<string> List32s73; }
    public class frm23p : Form { public frm23p(eCTDDocument d) { } public string Product, Manufacturer, Dosageform; }
    public class frm32p : Form { public frm32p(eCTDDocument d, XmlNode v = null) { } public string Product, Manufacturer, Dosageform; public List<string> List32p4, List32p7, List32p83; }
    public class frm273 : Form { public frm273(eCTDDocument d) { } public string Indication; }
    public class frmSelectKeyword : Form { public frmSelectKeyword(string s, string k, eCTDDocument d) { } public string Keyword; }
    // issue 10
    public class frmSelectImport : Form { public List<string> submissionUnitXmlPathList; }
    public class frmSelectCVforImport : Form { public frmSelectCVforImport(eCTDDocument d, frmSelectImport f) { } public bool UseUserCV; }
    // issue 7
    public static class TreeNodeExtension
    {
        public static void SetActive(this TreeNode n) { }
        public static IEnumerable<TreeNode> AllNodes(this TreeNode n) { yield return n; }
    }
}
