using System.Runtime.InteropServices;

namespace QuariNex.Platform.Client.Wpf
{
    /// <summary>
    /// Sequential layout keeps the POINT fields in declared order, matching the Win32 MINMAXINFO
    /// structure so it can be marshalled with the WM_GETMINMAXINFO message.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct MINMAXINFO   // http://msdn.microsoft.com/en-us/library/windows/desktop/ms632605(v=vs.85).aspx
    {
        public POINT ptReserved;
        public POINT ptMaxSize;
        public POINT ptMaxPosition;
        public POINT ptMinTrackSize;
        public POINT ptMaxTrackSize;
    }
}
