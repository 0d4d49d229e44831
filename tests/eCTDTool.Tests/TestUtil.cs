using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using eCTDTool;

namespace eCTDTool.Tests
{
    /// <summary>
    /// What the test classes share: new documents and files, and answering the dialogs a handler
    /// shows.
    /// </summary>
    static class TestUtil
    {
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        internal static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, Private).GetValue(form);
        }

        internal static object Call(object form, string method, params object[] args)
        {
            return form.GetType().GetMethod(method, Private).Invoke(form, args);
        }

        /// <summary>
        /// Runs an event handler as its control would.
        /// </summary>
        internal static void Click(object form, string handler, object sender = null)
        {
            Call(form, handler, sender, EventArgs.Empty);
        }

        internal static frmMain Open(eCTDDocument doc, frmMain.ViewMode mode = frmMain.ViewMode.Edit)
        {
            var form = new frmMain(doc, mode);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Closes the window, discarding (or saving) unsaved changes.
        /// </summary>
        internal static void Close(frmMain form, DialogResult answer = DialogResult.No)
        {
            if (Get<bool>(form, "modified"))
                AnswerMessageBox(answer);
            form.Close();
        }

        /// <summary>
        /// Closes the open main windows (discarding changes), so none stays open for later tests,
        /// and tells each as "mode|unit UUID".
        /// </summary>
        internal static string[] CloseMainWindows()
        {
            var mains = Application.OpenForms.OfType<frmMain>().ToList();
            var seen = mains.Select(m => Get<frmMain.ViewMode>(m, "viewMode") + "|" + Get<eCTDDocument>(m, "ectdDoc").SubmissionUnitUUID.innerText).ToArray();
            foreach (var main in mains) Close(main);
            return seen;
        }

        /// <summary>
        /// Runs answer on the next visible form of type T (the dialog a handler is about to show),
        /// inside the message loop of its ShowDialog.
        /// </summary>
        internal static void Answer<T>(Action<T> answer, Func<T, bool> which = null) where T : Form
        {
            var timer = new Timer() { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form == null)
                    return;
                timer.Dispose();
                answer(form);
            };
            timer.Start();
        }

        /// <summary>
        /// Answers the next message box (a form of the Windows Forms library itself).
        /// </summary>
        internal static void AnswerMessageBox(DialogResult result)
        {
            Answer<Form>(f => f.DialogResult = result, f => f.GetType().Assembly == typeof(Form).Assembly);
        }

        internal static eCTDDocument NewDoc()
        {
            var doc = new eCTDDocument();
            doc.CreateFirstSequence();
            doc.ApplicationUUID.innerText = Guid.NewGuid().ToString();
            doc.SubmissionUUID.innerText = Guid.NewGuid().ToString();
            doc.SubmissionUnitUUID.innerText = Guid.NewGuid().ToString();
            doc.ApplicationExtension.innerText = "APP-MAIN";
            doc.ICHCV.innerText = "ICH CV";
            doc.RegionalCV.innerText = "JP Regional CV";
            doc.UserCV.innerText = "User Defined CV";
            return doc;
        }

        internal static string NewFile(string name, string text = null)
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text == null ? Guid.NewGuid().ToString() : text);
            return path;
        }

        internal static XmlNode CoU(XmlNode root, string code) { return root.SelectSingleNode(string.Format("descendant::*[@code='{0}']", code)); }
    }
}
