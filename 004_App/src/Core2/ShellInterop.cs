namespace Core2
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// user32 calls used to show a fatal error dialog over the game (CoreHelpers.ShowErrorMessageBox).
    /// </summary>
    internal static class ShellInterop
    {
        private delegate bool EnumThreadWindowsCallback(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int MessageBoxW(IntPtr hWnd, string text, string caption, ViewFlags type);

        [DllImport("user32.dll")]
        public static extern int ShowCursor(bool show);

        /// <summary>
        /// Destroys every top-level window of the calling thread (the game window), so that the
        /// message box shown next is not hidden behind it.
        /// </summary>
        public static void DestroyThreadWindows()
        {
            EnumThreadWindows(GetCurrentThreadId(), (hWnd, lParam) => DestroyWindow(hWnd) || true, IntPtr.Zero);
        }

        [DllImport("user32.dll")]
        private static extern bool EnumThreadWindows(uint threadId, EnumThreadWindowsCallback callback, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool DestroyWindow(IntPtr hWnd);

        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentThreadId();
    }
}
