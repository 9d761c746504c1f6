/*
 * The user32/gdi32 calls the navigator panel makes: window capture (Utils.CaptureWindow), parent
 * lookup, and closing a foreign window by posting it a message.
 */
namespace QuariNex.Services.Navigator.Wpf.Common
{
    using System;
    using System.Runtime.InteropServices;

    public static class NativeMethods
    {
        /// <summary>
        /// PostMessage only queues the message and returns without waiting for the window to handle
        /// it, so true means the message was queued, not that it was acted on.
        /// </summary>
        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool PostMessage(IntPtr hWnd, uint msg, int wParam, int lParam);

        public static class User32
        {
            /// <summary>
            /// Sequential layout keeps the four ints in the order Win32 expects, so GetWindowRect
            /// can fill the struct in place; width is right minus left.
            /// </summary>
            [StructLayout(LayoutKind.Sequential)]
            public struct RECT
            {
                public int left;
                public int top;
                public int right;
                public int bottom;
            }

            /// <summary>
            /// This device context covers the whole window, title bar and borders included, and
            /// must be handed back with ReleaseDC for the same window.
            /// </summary>
            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowDC(IntPtr hWnd);

            [DllImport("user32.dll")]
            public static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hDC);

            /// <summary>
            /// Win32 returns a BOOL here, so a nonzero result means the rectangle was filled.
            /// </summary>
            [DllImport("user32.dll")]
            public static extern IntPtr GetWindowRect(IntPtr hWnd, ref RECT rect);

            /// <summary>
            /// Returns IntPtr.Zero when the window has neither a parent nor an owner.
            /// </summary>
            [DllImport("user32.dll")]
            public static extern IntPtr GetParent(IntPtr hWnd);

            [DllImport("user32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool IsWindowEnabled(IntPtr hWnd);
        }

        public static class Gdi32
        {
            public enum TernaryRasterOperations : uint
            {
                /// <summary>
                /// SRCCOPY copies the source pixels onto the destination unchanged.
                /// </summary>
                SRCCOPY = 0x00CC0020
            }

            [DllImport("gdi32.dll")]
            public static extern IntPtr CreateCompatibleDC(IntPtr hDC);

            /// <summary>
            /// A bitmap made from a fresh memory DC is monochrome, so it is made from the window's
            /// DC.
            /// </summary>
            [DllImport("gdi32.dll")]
            public static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int width, int height);

            /// <summary>
            /// Returns the object previously selected into the DC.
            /// </summary>
            [DllImport("gdi32.dll")]
            public static extern IntPtr SelectObject(IntPtr hDC, IntPtr hObject);

            [DllImport("gdi32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool BitBlt(IntPtr hdcDest, int xDest, int yDest, int width, int height, IntPtr hdcSrc, int xSrc, int ySrc, TernaryRasterOperations rop);

            [DllImport("gdi32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool DeleteDC(IntPtr hDC);

            [DllImport("gdi32.dll")]
            [return: MarshalAs(UnmanagedType.Bool)]
            public static extern bool DeleteObject(IntPtr hObject);
        }
    }
}
