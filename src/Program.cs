/*
 * Starts the Windows Forms app and lets only one copy run at a time, unless AppSettings.IsDebug is
 * set. A named mutex blocks a second launch, and under Mono a locked file does the same. Any
 * unhandled UI-thread exception is shown in a message box and then ends the app. frmStart runs as
 * the main form, and the mutex is released after it closes. Other code shows, hides or closes the
 * start form through the static helpers, which reach it through mainForm.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace eCTDTool
{
    static class Program
    {
        /// <summary>
        /// Set in Main just before Application.Run; ShowStartMenu does nothing while it is still
        /// null.
        /// </summary>
        static frmStart mainForm;
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Created unowned, so the WaitOne below decides whether this process holds it.
            var mutex = new System.Threading.Mutex(false, "eCTDTool");

            if (!AppSettings.IsDebug)
            {
                // The zero timeout makes the check immediate, and because || short-circuits, the
                // Mono lock file is tried only after the mutex is won.
                if (mutex.WaitOne(0, true) == false || !LockUnderMono())
                {
                    MessageBox.Show("eCTDTool is already running.", "eCTDTool",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += new ThreadExceptionEventHandler(Application_ThreadException);
            mainForm = new frmStart();
            System.Windows.Forms.Application.Run(mainForm);

            if (!AppSettings.IsDebug)
                mutex.ReleaseMutex();
        }

        /// <summary>
        /// Kept in a static field so the open stream, and the lock on it, last for the whole
        /// process.
        /// </summary>
        static System.IO.FileStream lockFile;

        /// <summary>
        /// Under Mono a named mutex is seen only by its own process, so a locked file beside the
        /// executable also marks the running copy. The lock goes when the process ends.
        /// </summary>
        static bool LockUnderMono()
        {
            if (Type.GetType("Mono.Runtime") == null) return true;
            try
            {
                lockFile = new System.IO.FileStream(System.IO.Path.ChangeExtension(Application.ExecutablePath, ".lock"),
                    System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.ReadWrite, System.IO.FileShare.ReadWrite);
                // Locks the first byte; while another process holds it this throws IOException,
                // which becomes false.
                lockFile.Lock(0, 1);
                return true;
            }
            catch (System.IO.IOException)
            {
                return false;
            }
        }

        public static void ShowStartMenu(bool bShow)
        {
            if (mainForm != null)
            {
                if (bShow)
                {
                    mainForm.Show();
                }
                else
                {
                    mainForm.Hide();
                }
            }
        }

        public static void ExitStartMenu()
        {
            mainForm.Close();
        }

        private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            try
            {
                MessageBox.Show(e.Exception.Message, "Error");
            }
            finally
            {
                // Runs even if showing the message throws, so every unhandled UI-thread exception
                // ends the app.
                Application.Exit();
            }
        }


    }
}
