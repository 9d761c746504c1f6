/*
 * The user32/psapi calls and Win32 constants the window helpers (WindowExtensions) use.
 */
namespace QuariNex.Services.Navigator.Wpf.Win
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Marked as flags, so the style value from GetWindowLong can be tested bit by bit; only four
    /// style bits are named, and other bits stay in the value unnamed.
    /// </summary>
    [Flags]
    public enum WindowStyles : uint
    {
        WS_MAXIMIZE = 0x01000000,
        WS_VISIBLE = 0x10000000,
        WS_MINIMIZE = 0x20000000,
        WS_GROUP = 0x00020000
    }

    /// <summary>
    /// These are passed as the show command of ShowWindow.
    /// </summary>
    public enum StateWindow
    {
        SW_HIDE = 0,
        SW_MAXIMIZE = 3,
        SW_SHOW = 5,
        SW_MINIMIZE = 6
    }

    public enum WindowMessages
    {
        WM_NCHITTEST = 0x0084,
        WM_NCRBUTTONDOWN = 0x00A4
    }

    public enum GetWindowLongValue
    {
        /// <summary>
        /// This is the negative offset that makes GetWindowLong return the window's style bits,
        /// typed here as WindowStyles.
        /// </summary>
        GWL_STYLE = -16
    }

    /// <summary>
    /// For GetWindow, First gets the first window at the same level and Next the one below the
    /// given window in z-order, so a walk starts with First and repeats Next until it returns zero.
    /// </summary>
    public enum GetWndCmd : uint
    {
        First = 0,
        Next = 2
    }

    public static class PInvoke
    {
        /// <summary>
        /// The count includes the terminating null, so a buffer of GetWindowTextLength plus one
        /// holds the whole title.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int count);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        /// <summary>
        /// This takes a process handle; a zero module handle asks for the path of the process's
        /// main executable.
        /// </summary>
        [DllImport("psapi.dll", CharSet = CharSet.Unicode)]
        public static extern uint GetModuleFileNameEx(IntPtr hProcess, IntPtr hModule, StringBuilder fileName, int size);

        [DllImport("user32.dll")]
        public static extern WindowStyles GetWindowLong(IntPtr hWnd, GetWindowLongValue index);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindow(IntPtr hWnd, GetWndCmd cmd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool IsWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool ShowWindow(IntPtr hWnd, StateWindow cmd);
    }
}
