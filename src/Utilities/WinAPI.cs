/*
 * Declares the user32 and kernel32 functions for a CBT hook on the calling thread and for moving a
 * window. SetWindowsHookEx with WH_CBT and GetCurrentThreadId installs a HOOKPROC. The hook sees
 * HCBT_ACTIVATE, can move that window with GetWindowRect and SetWindowPos, and passes on through
 * CallNextHookEx. UnhookWindowsHookEx removes it.
 */
using System;
using System.Runtime.InteropServices;

namespace Utilities
{
    /// <summary>
    /// The Windows calls that MessageBox uses to centre a message box on its owner.
    /// </summary>
    class WinAPI
    {
        /// <summary>
        /// Index for GetWindowLong that returns the module instance handle, the kind of value
        /// SetWindowsHookEx takes as hInstance.
        /// </summary>
        public const int GWL_HINSTANCE = -6;
        public const int WH_CBT = 5;
        public const int HCBT_ACTIVATE = 5;
        /// <summary>
        /// OR-ed together, these three flags make SetWindowPos ignore cx, cy and hWndInsertAfter
        /// and leave activation alone, so only x and y take effect.
        /// </summary>
        public const uint SWP_NOSIZE = 0x0001;
        public const uint SWP_NOZORDER = 0x0004;
        public const uint SWP_NOACTIVATE = 0x0010;

        public delegate nint HOOKPROC(int nCode, nint wParam, nint lParam);

        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public RECT(int left, int top, int right, int bottom)
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
            }
        }

        [DllImport("user32.dll")]
        public static extern nint GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("kernel32.dll")]
        public static extern int GetCurrentThreadId();

        [DllImport("user32.dll")]
        public static extern nint SetWindowsHookEx(int idHook, HOOKPROC lpfn, nint hInstance, int threadId);

        [DllImport("user32.dll")]
        public static extern bool UnhookWindowsHookEx(nint hHook);

        [DllImport("user32.dll")]
        public static extern nint CallNextHookEx(nint hHook, int nCode, nint wParam, nint lParam);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(nint hWnd, out RECT lpRect);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(nint hWnd, nint hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
    }
}
