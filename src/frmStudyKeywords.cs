using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace eCTDTool
{
    /// <summary>
    /// The study keywords of an m4/m5 folder or document. A document keeps them as keywords
    /// (ChangeKeyword); a folder keeps them as attributes under their short names (study_id is the
    /// one OutputPath/CoUOutputPath read), passed on to the documents under it whose keywords can
    /// still be edited.
    /// </summary>
    public class frmStudyKeywords : Form
    {
        static readonly string[] Keywords = { "study id", "study title", "site id", "species for non clinical study",
            "route of administration for non clinical study", "duration", "type of control", "JP Study Type" };

        XmlNode node;
        eCTDDocument ectdDoc;
        List<ComboBox> combos = new List<ComboBox>();

        public frmStudyKeywords(XmlNode node, eCTDDocument ectdDoc)
        {
            this.node = node;
            this.ectdDoc = ectdDoc;
            InitializeComponent();
        }

        /// <summary>
        /// The values a keyword may take, as stored: "code|OID" of the user code set, the bare
        /// code of the ICH (112-116) and regional (207) code sets. The first is the empty value.
        /// </summary>
        private List<frmSelectKeyword.CVItem> Items(string KWDefDescription, string current)
        {
            var defType = staticData.cv.ICHCoUKWDefTypes.FirstOrDefault(r => r.KWDefDescription == KWDefDescription);
            int code = defType == null ? 0 : decimal.ToInt32(defType.KWDefCode);
            var items = new List<frmSelectKeyword.CVItem> { new frmSelectKeyword.CVItem { Value = string.Empty, Text = string.Empty } };
            if (code >= 112 && code <= 116)
                items.AddRange(staticData.cv.ICHCVs.Where(r => r.CodesetName == ectdDoc.ICHCV.innerText && r.KWDefCode == code).OrderBy(r => r.Code).ToList()
                    .Select(r => new frmSelectKeyword.CVItem { Value = r.Code, Text = r.Code + " : " + r.Description }));
            else if (code == 207)
                items.AddRange(staticData.cv.RegionalCVs.Where(r => r.CodesetName == ectdDoc.RegionalCV.innerText && r.CodeSystemName == KWDefDescription).OrderBy(r => r.Code).ToList()
                    .Select(r => new frmSelectKeyword.CVItem { Value = r.Code, Text = r.Code + " : " + r.GetDescription() }));
            else
                items.AddRange(frmSelectKeyword.Items(KWDefDescription, ectdDoc, new[] { current }));
            if (!items.Any(i => i.Value == current))
                items.Add(new frmSelectKeyword.CVItem { Value = current, Text = current });
            return items;
        }

        private string GetValue(string KWDefDescription)
        {
            if (node.Name != "document") return node.GetAttribute(staticData.GetShortKeywordName(KWDefDescription));
            var defType = staticData.cv.ICHCoUKWDefTypes.FirstOrDefault(r => r.KWDefDescription == KWDefDescription);
            XmlNode keyword = defType == null ? null : node.SelectSingleNode(string.Format("keywords/keyword[@code='{0}']", decimal.ToInt32(defType.KWDefCode)));
            return keyword == null ? string.Empty : keyword.GetAttribute("value");
        }

        /// <summary>
        /// Sets one study keyword on a document, or on a folder and its editable documents. An
        /// empty value removes it.
        /// </summary>
        public static void SetStudyKeyword(XmlNode node, eCTDDocument ectdDoc, string KWDefDescription, string value)
        {
            if (node.Name == "document")
            {
                node.ChangeKeyword(KWDefDescription, value);
                return;
            }
            string attr = staticData.GetShortKeywordName(KWDefDescription);
            if (string.IsNullOrEmpty(value)) ((XmlElement)node).RemoveAttribute(attr);
            else node.SetAttribute(attr, value);
            foreach (var nodeDoc in node.AllDocuments(true).Where(d => d.CanEditKeyword(ectdDoc)))
                nodeDoc.ChangeKeyword(KWDefDescription, value);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < Keywords.Length; i++)
            {
                string value = frmSelectKeyword.Value(combos[i]);
                if (value != GetValue(Keywords[i])) SetStudyKeyword(node, ectdDoc, Keywords[i], value);
            }
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            int y = 12;
            foreach (var keyword in Keywords)
            {
                Controls.Add(new Label { Text = keyword + " :", Location = new Point(12, y + 3), Size = new Size(260, 15) });
                var cmb = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(280, y), Width = 300 };
                string current = GetValue(keyword);
                cmb.Items.AddRange(Items(keyword, current).ToArray());
                cmb.SelectedItem = cmb.Items.Cast<frmSelectKeyword.CVItem>().First(i => i.Value == current);
                combos.Add(cmb);
                Controls.Add(cmb);
                y += 30;
            }
            frmSelectKeyword.AddButtons(this, "Study Keywords", y, btnOK_Click, 592);
        }
    }
}
