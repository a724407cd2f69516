using System;
using System.Runtime.InteropServices;

namespace DortaTor.Plugins.Platforms
{
    /// <summary>
    /// The window calls the analyzer platforms use to bring the analyzer program to the front.
    /// </summary>
    internal static class SafeNativeMethods
    {
        internal enum ShowWindowEnum
        {
            Restore = 9
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool ShowWindow(IntPtr hWnd, ShowWindowEnum flags);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
