// Stand-in for ATL's CString and Win32's MSG (native code, not served).
namespace ATL
{
    public unsafe struct CString
    {
        private char* _text;

        public CString(char* text)
        {
            _text = text;
        }

        public char* GetString()
        {
            return _text;
        }
    }
}

namespace MFC
{
    public struct tagMSG
    {
        public System.IntPtr hwnd;
        public uint message;
        public System.IntPtr wParam;
        public System.IntPtr lParam;
    }
}
