/*
 * Wraps a licensing helper loaded by reflection. The static constructor loads the helper assembly
 * and its LicenseHelper type once, and every method looks up a public static method there by name
 * and invokes it. Name and Version hold the current license, shared by the whole process.
 * Overloads without a name use them, a successful Request overwrites both, and Exists fills Name
 * only while it is empty. Request with a description turns a failure into a localized message.
 */
using System;

namespace QuariNex.Platform.OperationalManagement
{
    using System.Reflection;

    public static class License
    {
        private static readonly Assembly _helperAssembly;
        private static readonly Type _helperType;
        private static readonly BindingFlags _helperBindingFlag;

        /// <summary>
        /// If Assembly.Load throws, the first use of License throws a TypeInitializationException
        /// and every later use fails as well.
        /// </summary>
        static License()
        {
            _helperBindingFlag = BindingFlags.Public | BindingFlags.Static;

            _helperAssembly = Assembly.Load("QuariNex.Platform.OperationalManagement.Helper");
            _helperType = _helperAssembly.GetType("QuariNex.Platform.OperationalManagement.Helper.LicenseHelper");

            Version = 768;
        }

        public static string Name { get; set; }

        public static ushort Version { get; set; }

        public static bool Request(string description, out string message)
        {
            return Request(Name, Version, description, out message);
        }

        public static bool Request(string name, string description, out string message)
        {
            return Request(name, Version, description, out message);
        }

        /// <summary>
        /// Asks without the terminate or message flags. On failure, Exists picks the text:
        /// Unavailable when it reports the name and version, NotInstalled otherwise, each formatted
        /// with description. On success, message stays null.
        /// </summary>
        public static bool Request(string name, ushort version, string description, out string message)
        {
            var result = Request(name, version, false, false);
            message = null;
            if (!result)
            {
                if (Exists(name, version))
                {
                    message = string.Format(QuariNex.Platform.Localization.Properties.Resources.License_ERR_Unavailable, description);
                }
                else
                {
                    message = string.Format(QuariNex.Platform.Localization.Properties.Resources.License_ERR_NotInstalled, description);
                }
            }

            return result;
        }

        /// <summary>
        /// Passes message as true, unlike the description overload.
        /// </summary>
        public static bool Request(string name, ushort version, bool terminate)
        {
            return Request(name, version, terminate, true);
        }

        /// <summary>
        /// A null or empty name returns false without calling the helper. The flags are packed into
        /// one ushort: terminate adds 0x0010 and message adds 0x0001, so both true give 0x0011. On
        /// success, name and version become the current Name and Version.
        /// </summary>
        private static bool Request(string name, ushort version, bool terminate, bool message)
        {
            var result = false;

            if (!string.IsNullOrEmpty(name))
            {
                var paramm = new object[] { name, version, (ushort)((terminate ? 0x0010 : 0) | (message ? 0x0001 : 0)) };
                MethodInfo methodInfo = _helperType.GetMethod("Request", _helperBindingFlag);

                result |= (bool)methodInfo.Invoke(null, paramm);

                if (result)
                {
                    Name = name;
                    Version = version;
                }
            }

            return result;
        }

        /// <summary>
        /// With no stored Name this returns false without calling the helper.
        /// </summary>
        public static bool Request(ushort version, bool terminate)
        {
            return Request(Name, version, terminate);
        }

        /// <summary>
        /// Passes name to the helper unchecked; Name and Version keep their values after a release.
        /// </summary>
        public static bool Release(string name)
        {
            var paramm = new object[] { name };
            MethodInfo methodInfo = _helperType.GetMethod("Release", _helperBindingFlag);

            return (bool)methodInfo.Invoke(null, paramm);
        }

        public static bool Release()
        {
            return Release(Name);
        }

        public static bool ReleaseAll()
        {
            MethodInfo methodInfo = _helperType.GetMethod("ReleaseAll", _helperBindingFlag);

            return (bool)methodInfo.Invoke(null, null);
        }

        public static string GetServiceId(string name)
        {
            var paramm = new object[] { name };
            MethodInfo methodInfo = _helperType.GetMethod("GetServiceId", _helperBindingFlag);

            return (string)methodInfo.Invoke(null, paramm);
        }

        /// <summary>
        /// Calls GetServiceId with the stored Name on every access, so the value follows whatever
        /// Name currently is.
        /// </summary>
        public static string ServiceId
        {
            get
            {
                return GetServiceId(Name);
            }
        }

        public static string GetCustomer(string name)
        {
            var paramm = new object[] { name };
            MethodInfo methodInfo = _helperType.GetMethod("GetCustomer", _helperBindingFlag);

            return (string)methodInfo.Invoke(null, paramm);
        }

        public static string Customer
        {
            get
            {
                return GetCustomer(Name);
            }
        }

        public static string GetUser()
        {
            MethodInfo methodInfo = _helperType.GetMethod("GetUser", _helperBindingFlag);

            return (string)methodInfo.Invoke(null, null);
        }

        public static string User
        {
            get
            {
                return GetUser();
            }
        }

        /// <summary>
        /// Unlike Request, a successful Exists only sets Name, and only when none is stored yet;
        /// Version is left unchanged.
        /// </summary>
        public static bool Exists(string name, ushort version)
        {
            var exists = false;

            if (!string.IsNullOrEmpty(name))
            {
                var paramm = new object[] { name, version };
                MethodInfo methodInfo = _helperType.GetMethod("Exists", _helperBindingFlag);

                exists |= (bool)methodInfo.Invoke(null, paramm);

                if (exists && string.IsNullOrEmpty(Name))
                {
                    Name = name;
                }
            }

            return exists;
        }

        public static bool Exists(ushort version)
        {
            return Exists(Name, version);
        }
    }
}
