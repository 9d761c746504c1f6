namespace QuariNex.Platform.OperationalManagement.CalbetoDebug
{
    using System;
    using System.IO;
    using System.Net.Mail;
    using System.Runtime.InteropServices;

    internal static class External
    {
        #region kernel32

        // Declare the CreateFile WinAPI method.
        // http://msdn.microsoft.com/en-us/library/aa365200.aspx
        // CharSet.Auto = The runtime marshals the string using for appropriate for the platform, Unicode on Windows NT and Windows 2000 and ANSI on Windows 98 / ME
        // .StdCall = For C and C++ programs on Win32 or x64, use StdCall
        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, EntryPoint = "CreateFile")]
        internal static extern IntPtr CreateFile(
            string lpFileName,
            [MarshalAs(UnmanagedType.U4)] FileAccess dwDesiredAccess,
            [MarshalAs(UnmanagedType.U4)] FileShare dwShareMode,
            uint lpSecurityAttributes,
            [MarshalAs(UnmanagedType.U4)] FileMode dwCreationDisposition,
            [MarshalAs(UnmanagedType.U4)] FileAttributes dwFlagsAndAttributes,
            IntPtr hTemplateFile            
        );

        // Load the library kernel32.dll (C:\Windows\System32\kernel32.dll) and import the 
        // managed WriteFile(…) method. [WinAPI] indicates the C++/Win32 method declaration 
        // of the actual WinAPI WriteFile(…) function. The attribute CallingConvention is defined in the 
        // System.Runtime.InteropServices bundle
        // http://msdn.microsoft.com/en-us/library/windows/desktop/aa365747%28v=vs.85%29.aspx
        // HANDLE = IntPtr
        // LPCVOID = IntPtr
        // LPDWORD = uint
        [DllImport("kernel32.dll", SetLastError = true, CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall, EntryPoint = "WriteFile")]
        internal static extern bool WriteFile(
            IntPtr hFile,
            IntPtr lpBuffer,
            uint nNumberOfBytesToWrite,
            ref uint lpNumberOfBytesWritten,
            [In] ref System.Threading.NativeOverlapped lpOverlapped);


        #endregion
    }
}
