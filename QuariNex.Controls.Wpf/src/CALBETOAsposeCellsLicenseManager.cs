/*
 * Activates the spreadsheet component licences once per process through reflection, from a licence
 * file name or a stream. Both ActivateLicense entry points call DoActivateLicense. It walks the
 * executing assembly's references and, for each Aspose.Cells, GridDesktop or GridWeb reference,
 * loads that assembly and invokes its License.SetLicense with the given value. The combined result
 * is stored in a shared static flag. Once that flag is true, later calls do nothing. While it
 * stays false, each call retries and then throws LicenseNotFoundException.
 */
using System;
using Aspose.Cells;
using System.Reflection;
using System.IO;

namespace QuariNex.Controls.Wpf
{
    /// <include file='CodeDoc\CALBETOAsposeCellsLicenseManager.xml' path='//CodeDoc/class[@name="CALBETOAsposeCellsLicenseManager"]/*' />
    public class CALBETOAsposeCellsLicenseManager
    {
        private const string ASPOSE_CELLS = "Aspose.Cells";
        private const string ASPOSE_CELLS_GRID_DESKTOP = "Aspose.Cells.GridDesktop";
        private const string ASPOSE_CELLS_GRID_WEB = "Aspose.Cells.GridWeb";

        /// <summary>
        /// The single static instance of this class
        /// </summary>
        private static readonly CALBETOAsposeCellsLicenseManager _instance = new CALBETOAsposeCellsLicenseManager();
        /// <summary>
        /// Shared by the static and instance entry points; only DoActivateLicense sets it.
        /// </summary>
        private static bool _isLicensed = false;

        /// <summary>
        /// A flag that determines if the license file has been successfully activated
        /// </summary>
        /// <value><c>true</c> if this instance is licensed; otherwise, <c>false</c>.</value>
        public static bool IsLicensed
        {
            get { return CALBETOAsposeCellsLicenseManager._isLicensed; }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="CALBETOAsposeCellsLicenseManager"/> class from being created from external code
        /// </summary>
        private CALBETOAsposeCellsLicenseManager()
        {
        }

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static CALBETOAsposeCellsLicenseManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Activates the license.
        /// </summary>
        public static void ActivateLicense()
        {
            string file = "Aspose.Cells.lic";
            if (!IsLicensed)
            {
                if (!string.IsNullOrEmpty(file))
                    DoActivateLicense(file);
                if (!IsLicensed)
                    throw new LicenseNotFoundException();
            }
        }

        /// <summary>
        /// Activates the license.
        /// </summary>
        /// <param name="stream">The stream that contains the license.</param>
        public void ActivateLicense(Stream stream)
        {
            if (!IsLicensed)
            {
                // A null stream skips activation, so with no earlier success this path always ends
                // in LicenseNotFoundException.
                if (stream != null)
                    DoActivateLicense(stream);
                if (!IsLicensed)
                    throw new LicenseNotFoundException();
            }
        }

        protected static void DoActivateLicense<T>(T value)
        {
            // Starts true and is ANDed once per matching reference. If Aspose.Cells succeeds and
            // GridDesktop fails, true & true & false gives false. With no matching reference
            // nothing is registered, and the flag is still set to true.
            bool valid = true;
            AssemblyName[] assemblies = Assembly.GetExecutingAssembly().GetReferencedAssemblies();
            foreach(AssemblyName name in assemblies)
            {
                // Names are compared case-insensitively, and each component is registered only if
                // this assembly references it.
                if (string.Compare(name.Name, ASPOSE_CELLS, true) == 0)
                    valid &= RegisterAsposeCells(value, ASPOSE_CELLS, "Aspose.Cells.License");
                else if (string.Compare(name.Name, ASPOSE_CELLS_GRID_DESKTOP, true) == 0)
                    valid &= RegisterAsposeCells(value, ASPOSE_CELLS_GRID_DESKTOP, "Aspose.Cells.GridDesktop.License");
                else if (string.Compare(name.Name, ASPOSE_CELLS_GRID_WEB, true) == 0)
                    valid &= RegisterAsposeCells(value, ASPOSE_CELLS_GRID_WEB, "Aspose.Cells.GridWeb.License");
            }
            _isLicensed = valid;
        }

        private static bool RegisterAsposeCells<T>(T value, string assemblyName, string licClassName)
        {
            bool valid = false;
            // Any failure is swallowed and reported as false. This covers a missing License type
            // (GetType returns null and CreateInstance throws), no matching overload, or
            // SetLicense throwing.
            try
            {
                Assembly assembly = Assembly.Load(assemblyName);
                Type licType = assembly.GetType(licClassName);
                // SetLicense is looked up by the static type T, so a string value selects the
                // file-name overload and a Stream value selects the stream overload.
                Type[] parameterTypes = new Type[] { typeof(T) };
                object licObj = Activator.CreateInstance(licType);
                MethodInfo license = licType.GetMethod("SetLicense", parameterTypes);
                object[] paramValues = new object[] { value };
                license.Invoke(licObj, paramValues);
                valid = true;
            }
            catch (Exception)
            {
            }
            return valid;
        }

    }
}
