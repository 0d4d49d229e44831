/*
 * Wraps Windows native calls for a desktop tool: reading and writing INI files through kernel32
 * profile functions, a WinForms message box that appears centred over its owner window, and
 * shell32 declarations for fetching file and folder icons. The message box installs a CBT hook on
 * the calling thread just before showing the standard box. It repositions the box at its first
 * activation and then removes the hook.
 */
using Microsoft.VisualBasic.Devices;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Utilities
{

    /// <summary>
    /// Declares the kernel32 INI-file functions; each takes a section, a key and a file path, and
    /// the read functions also take a default.
    /// </summary>
    class IniFileHandler
    {
        [DllImport("KERNEL32.DLL")]
        public static extern uint GetPrivateProfileString(
        string lpAppName, string lpKeyName,
        string lpDefault, System.Text.StringBuilder lpReturnedString,
        uint nSize, string lpFileName);
        [DllImport("KERNEL32.DLL", EntryPoint = "GetPrivateProfileStringA")]
        public static extern uint GetPrivateProfileStringByByteArray(
        string lpAppName, string lpKeyName,
        string lpDefault, byte[] lpReturnedString,
        uint nSize, string lpFileName);
        [DllImport("KERNEL32.DLL")]
        public static extern uint GetPrivateProfileInt(
        string lpAppName, string lpKeyName,
        int nDefault, string lpFileName);


        [DllImport("KERNEL32.DLL")]
        public static extern uint WritePrivateProfileString(
          string lpAppName, string lpKeyName,
          string lpString, string lpFileName);

        /// <summary>
        /// Returns the value as a string; the 1024-character buffer means longer values come back
        /// truncated, and a missing key yields lpDefault.
        /// </summary>
        public static string GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, string lpFileName)
        {
            var buf = new System.Text.StringBuilder(1024);
            GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, buf, 1024, lpFileName);
            return buf.ToString();
        }
    }

    //windows message box
    public class MessageBox
    {
        private nint m_hHook = 0x0;
        private IWin32Window m_ownerWindow;
        private MessageBox(IWin32Window window)
        {
            m_ownerWindow = window;
        }

        /// <summary>
        /// Positions the box at the centre of owner, whose window handle is read for both its
        /// module handle and its rectangle, so owner must have a live handle.
        /// </summary>
        public static DialogResult Show(IWin32Window owner,
            string messageBoxText, string caption, MessageBoxButtons button,
            MessageBoxIcon icon, MessageBoxDefaultButton defaultbutton = MessageBoxDefaultButton.Button1)
        {
            var msgbox = new MessageBox(owner);
            return msgbox.Show(messageBoxText, caption, button, icon, defaultbutton);
        }

        private DialogResult Show(string messageBoxText, string caption, MessageBoxButtons button,
                MessageBoxIcon icon, MessageBoxDefaultButton defaultbutton)
        {
            // The hook is bound to this thread's id, so it only sees windows created on the
            // calling UI thread.
            var hInstance = WinAPI.GetWindowLong(m_ownerWindow.Handle, WinAPI.GWL_HINSTANCE);
            var threadId = WinAPI.GetCurrentThreadId();
            // The hook is installed on this thread just before the box is shown, so the box's own
            // activation is the first one it sees. The delegate is kept alive while the box is
            // shown, as native code calls it.
            WinAPI.HOOKPROC hookProc = HookProc;
            m_hHook = WinAPI.SetWindowsHookEx(WinAPI.WH_CBT, hookProc, hInstance, threadId);

            var result = System.Windows.Forms.MessageBox.Show(m_ownerWindow, messageBoxText, caption, button, icon, defaultbutton);
            GC.KeepAlive(hookProc);
            return result;
        }

        /// <summary>
        /// CBT callback: every code except window activation passes through unchanged; on
        /// activation, wParam is the handle of the window being activated, which is the message
        /// box.
        /// </summary>
        private nint HookProc(int nCode, nint wParam, nint lParam)
        {
            if (nCode == WinAPI.HCBT_ACTIVATE)
            {
                WinAPI.RECT rectOwner, rectBox;
                rectOwner = rectBox = new WinAPI.RECT(0, 0, 0, 0);
                WinAPI.GetWindowRect(m_ownerWindow.Handle, out rectOwner);
                WinAPI.GetWindowRect(wParam, out rectBox);
                // Example: owner Left 100 and Right 500 with a box 200 wide gives x = 100 + 200 -
                // 100 = 200; y is worked out the same way from Top and Bottom.
                int x = rectOwner.Left + (rectOwner.Right - rectOwner.Left) / 2 - (rectBox.Right - rectBox.Left) / 2;
                int y = rectOwner.Top + (rectOwner.Bottom - rectOwner.Top) / 2 - (rectBox.Bottom - rectBox.Top) / 2;
                WinAPI.SetWindowPos(wParam, 0, x, y, 0, 0, WinAPI.SWP_NOSIZE | WinAPI.SWP_NOZORDER | WinAPI.SWP_NOACTIVATE);
                // The next hook runs before unhooking, and unhooking here means only the first
                // activation repositions the box.
                var result = WinAPI.CallNextHookEx(m_hHook, nCode, wParam, lParam);
                WinAPI.UnhookWindowsHookEx(m_hHook);
                m_hHook = 0;
                return result;
            }
            return WinAPI.CallNextHookEx(m_hHook, nCode, wParam, lParam);
        }
    }
}

namespace eCTDTool
{
    //获取文件图标
    class Win32
    {
        /// <summary>
        /// With SHGFI_USEFILEATTRIBUTES the path need not exist, because the passed attributes are
        /// used instead of reading the file.
        /// </summary>
        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath,
                                    uint dwFileAttributes,
                                    ref SHFILEINFO psfi,
                                    uint cbSizeFileInfo,
                                    uint uFlags);

        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(
                                    IntPtr pIDL,
                                    uint dwFileAttributes,
                                    ref SHFILEINFO psfi,
                                    uint cbSizeFileInfo,
                                    uint uFlags);

        /// <summary>
        /// The returned ID list is allocated by the shell and is released through the IMalloc
        /// obtained from SHGetMalloc.
        /// </summary>
        [DllImport("Shell32.DLL")]
        public static extern int SHGetSpecialFolderLocation(
                                    IntPtr hwndOwner,
                                    int nFolder,
                                    out IntPtr ppidl
                                    );

        [DllImport("Shell32.DLL")]
        public static extern int SHGetMalloc(out IMalloc ppMalloc);

        /// <summary>
        /// Methods map to the native table in declaration order, so their order must not change;
        /// PreserveSig returns raw values instead of turning HRESULTs into exceptions.
        /// </summary>
        [ComImport]
        [Guid("00000002-0000-0000-C000-000000000046")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IMalloc
        {
            [PreserveSig]
            nint Alloc([In] int cb);

            [PreserveSig]
            nint Realloc([In] IntPtr pv, [In] int cb);
            [PreserveSig]
            void Free([In] IntPtr pv);

            [PreserveSig]
            int GetSize([In] IntPtr pv);
            [PreserveSig]
            int DidAlloc(IntPtr pv);
            [PreserveSig]
            void HeapMinimize();
        }

        /// <summary>
        /// Each icon handle obtained with SHGFI_ICON has to be released with this once it is no
        /// longer needed.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern bool DestroyIcon(IntPtr handle);

        public const uint SHGFI_ICON = 0x100;          // get icon
        public const uint SHGFI_LARGEICON = 0x0;    // get large icon
        public const uint SHGFI_SMALLICON = 0x1;    // get small icon
        public const uint SHGFI_PIDL = 0x000000008;     // pszPath is a pidl
        public const uint SHGFI_USEFILEATTRIBUTES = 0x000000010;    // use passed dwFileAttribute

    }
}
