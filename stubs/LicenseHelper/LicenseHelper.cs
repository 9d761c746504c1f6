// Stand-in for the licence helper that License loads by name (the real one is not shipped): no
// licence is installed here, so every request is refused and nothing is held or released.
namespace QuariNex.Platform.OperationalManagement.Helper
{
    public static class LicenseHelper
    {
        /// <summary>Refuses; with flag 0x01 it says so on the trace, with flag 0x10 it ends the program.</summary>
        public static bool Request(string name, ushort version, ushort flags)
        {
            if ((flags & 0x0001) != 0)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("Licence {0} {1:x4} is not installed.", name, version));
            }
            if ((flags & 0x0010) != 0)
            {
                System.Environment.Exit(1);
            }
            return false;
        }

        public static bool Release(string name)
        {
            return false;
        }

        public static bool ReleaseAll()
        {
            return false;
        }

        public static bool Exists(string name, ushort version)
        {
            return false;
        }

        public static string GetServiceId(string name)
        {
            return null;
        }

        public static string GetCustomer(string name)
        {
            return null;
        }

        public static string GetUser()
        {
            return null;
        }
    }
}
