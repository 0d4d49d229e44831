using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using eCTDTool;
using Xunit;

namespace eCTDTool.Tests
{
    /// <summary>
    /// The start menu's jobs through frmStart's own handlers and methods.
    /// </summary>
    public class StartTests
    {
        static object Private(object obj, string name)
        {
            return obj.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(obj);
        }

        internal static object Invoke(object obj, string name, params object[] args)
        {
            return obj.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(obj, args);
        }

        static Submission Row(string app, string appExt, string sub, string subExt, int seq)
        {
            return new Submission()
            {
                eCTDReceiptNumber = "R-" + appExt,
                ApplicationUUID = app, ApplicationExtension = appExt,
                SubmissionUUID = sub, SubmissionExtension = subExt,
                SubmissionUnitUUID = sub + "-" + seq, SubmissionUnitExtension = "unit" + seq,
                Sequence = seq, ICHCV = "ich", RegionalCV = "jp", UserCV = "user",
                filePath = string.Format("{0}-{1}-{2}", app, sub, seq)
            };
        }

        [Fact]
        public void StartListShowsLatestUnitOfEachSubmissionOrderedByExtensions()
        {
            DataPool.DeleteAll();
            staticData.db.Submissions.AddRange(new[] {
                Row("app-b", "B", "sub-1", "S1", 1), Row("app-b", "B", "sub-1", "S1", 2),
                Row("app-a", "A", "sub-3", "S2", 1), Row("app-a", "A", "sub-2", "S1", 1) });
            staticData.db.SaveChanges();

            using (var frm = new frmStart())
            {
                frm.Show();
                var list = (ListView)Private(frm, "SubmissionListView");
                var rows = Enumerable.Range(0, list.VirtualListSize)
                    .Select(i => string.Join("|", list.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(5).Select(s => s.Text)))
                    .ToList();
                Assert.Equal(new[] { "R-A|A|S1|unit1|1", "R-A|A|S2|unit1|1", "R-B|B|S1|unit2|2" }, rows);
            }
            DataPool.DeleteAll();
        }

        [Fact]
        public void SchemaValidationReportsErrorsOrNone()
        {
            string data = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Data");
            AppSettings.HL7SchemaPath = Path.Combine(data, "tiny.xsd");

            // The list is emptied first, so only this run's findings remain.
            var errors = new List<ValidationError>() { new ValidationError(XmlSeverityType.Error, "old") };
            Assert.True(frmStart.ValidateHL7WithSchema(Path.Combine(data, "valid.xml"), null, ref errors));
            Assert.Empty(errors);

            Assert.False(frmStart.ValidateHL7WithSchema(Path.Combine(data, "invalid.xml"), null, ref errors));
            Assert.NotEmpty(errors);
            Assert.All(errors, e => Assert.Equal(XmlSeverityType.Error, e.Severity));
        }

        [Fact]
        public void XPathRulesReportHitsValuesOutsideTheAllowListAndNoHits()
        {
            var doc = new XmlDocument();
            doc.LoadXml("<unit><code code='A'/><title>T</title></unit>");
            // The CSV layout: ID, XPath, then the allowed values (trailing empty cells ignored).
            var deflist = new List<XPathDefine>() {
                new XPathDefine(new[] { "R1", "/unit/code/@code", "A", "B", "" }),
                new XPathDefine(new[] { "R2", "/unit/title", "X" }),
                new XPathDefine(new[] { "R3", "/unit" }) };
            foreach (var def in deflist) def.NodeList = doc.SelectNodes(def.XPath);

            using (var frm = new frmStart())
            {
                Func<XmlNode, string[]> check = node =>
                    ((IEnumerable<ValidationError>)Invoke(frm, "FindInDefList", node, deflist)).Select(e => e.Message).ToArray();

                Assert.Equal(new[] { "\"unit\" is hit by R3." }, check(doc.DocumentElement));
                Assert.Equal(new[] { "NO HIT!!! \"code\" is not allowed." }, check(doc.SelectSingleNode("/unit/code")));
                Assert.Equal(new[] { "\"@code\" is hit by R1." }, check(doc.SelectSingleNode("/unit/code/@code")));
                Assert.Equal(new[] { "\"title\" is hit by R2. But value \"T\" doesn't match allow list.", "\"title\" is hit by R2." },
                    check(doc.SelectSingleNode("/unit/title")));
            }
        }
    }
}
