/*
 * Declares the user32 structures and imports used to read and restore a window's placement and to
 * answer WM_GETMINMAXINFO. WmGetMinMaxInfo reads the MINMAXINFO that lParam points to and finds
 * the monitor nearest the window. It sets the maximized position and size from that monitor's work
 * area, then writes the struct back to the same memory.
 */
using System;
using System.Runtime.InteropServices;

namespace QuariNex.Platform.Client.Wpf
{
    /// <summary>
    /// Win32 point, as used by MINMAXINFO and WINDOWPLACEMENT.
    /// </summary>
    [Serializable]
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }

    /// <summary>
    /// Window placement (saved with the frame's settings) and the maximized size of a frame without
    /// system border, through user32.
    /// </summary>
    public static class WindowHelper
    {
        public const int SW_SHOWNORMAL = 1;
        public const int SW_SHOWMINIMIZED = 2;
        public const int WM_GETMINMAXINFO = 0x0024;
        /// <summary>
        /// Makes MonitorFromWindow return the nearest monitor, not none, when the window lies off
        /// every screen.
        /// </summary>
        private const int MONITOR_DEFAULTTONEAREST = 2;

        [Serializable]
        [StructLayout(LayoutKind.Sequential)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [Serializable]
        [StructLayout(LayoutKind.Sequential)]
        public struct WINDOWPLACEMENT
        {
            public int length;
            public int flags;
            public int showCmd;
            public POINT minPosition;
            public POINT maxPosition;
            public RECT normalPosition;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct MONITORINFO
        {
            public int cbSize;
            public RECT rcMonitor;
            public RECT rcWork;
            public int dwFlags;
        }

        [DllImport("user32.dll")]
        public static extern bool SetWindowPlacement(IntPtr hWnd, [In] ref WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        public static extern bool GetWindowPlacement(IntPtr hWnd, out WINDOWPLACEMENT lpwndpl);

        [DllImport("user32.dll")]
        private static extern IntPtr MonitorFromWindow(IntPtr hwnd, int flags);

        [DllImport("user32.dll")]
        private static extern bool GetMonitorInfo(IntPtr hMonitor, ref MONITORINFO lpmi);

        /// <summary>
        /// Answers WM_GETMINMAXINFO: a maximized window fills the work area of its monitor (not the
        /// task bar).
        /// </summary>
        public static void WmGetMinMaxInfo(IntPtr hwnd, IntPtr lParam)
        {
            var mmi = (MINMAXINFO)Marshal.PtrToStructure(lParam, typeof(MINMAXINFO));
            IntPtr monitor = MonitorFromWindow(hwnd, MONITOR_DEFAULTTONEAREST);
            if (monitor != IntPtr.Zero)
            {
                // GetMonitorInfo reads cbSize to know which structure it is filling, so it must be
                // set first.
                var info = new MONITORINFO { cbSize = Marshal.SizeOf(typeof(MONITORINFO)) };
                GetMonitorInfo(monitor, ref info);
                RECT work = info.rcWork;
                RECT area = info.rcMonitor;
                // The maximized position is relative to the monitor's top-left corner, so the work
                // area's offset inside the monitor is used. For example, a 40 pixel task bar on
                // the top edge gives y = 40.
                mmi.ptMaxPosition.x = Math.Abs(work.left - area.left);
                mmi.ptMaxPosition.y = Math.Abs(work.top - area.top);
                // For example, a 1920 by 1080 monitor with a 40 pixel task bar at the bottom gives
                // a maximized size of 1920 by 1040.
                mmi.ptMaxSize.x = Math.Abs(work.right - work.left);
                mmi.ptMaxSize.y = Math.Abs(work.bottom - work.top);
            }
            // The new limits reach Windows only through this write back into the buffer it passed
            // in.
            Marshal.StructureToPtr(mmi, lParam, true);
        }
    }
}
