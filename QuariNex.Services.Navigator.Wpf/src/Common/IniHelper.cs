/*
 * Reads values of an ini file (section and key) through the Win32 profile API.
 */
namespace QuariNex.Services.Navigator.Wpf.Common
{
    using System.Runtime.InteropServices;
    using System.Text;

    public class IniHelper
    {
        private readonly string _path;

        public IniHelper(string path)
        {
            _path = path;
        }

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder value, int size, string filePath);

        /// <summary>
        /// Returns the value, or an empty string when the file, section or key is missing.
        /// </summary>
        public string IniReadValue(string section, string key)
        {
            StringBuilder value = new StringBuilder(1024);
            GetPrivateProfileString(section, key, string.Empty, value, value.Capacity, _path);
            return value.ToString();
        }
    }
}
