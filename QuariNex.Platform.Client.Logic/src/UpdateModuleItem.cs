/*
 * Reads a module's metadata from UpdateModule.xml, either from an installed directory or from the
 * root of a zip package. Both readers pass the element to FromXml, so the same attributes always
 * map to the same properties. What Path holds depends on the reader.
 * GetUpdateModuleItemFromPackage stores the package file, which InstallTo extracts.
 * GetUpdateModuleItem stores the directory that Icon, UpdateXmlFile, CanRemoveUpdate and
 * RemoveUpdate work on. An item read from a package therefore has no icon and no release notes,
 * and it must be read again from its install directory before its Enabled and DateInstalled can be
 * saved.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Logic
{
    /// <summary>
    /// An update package of a module: a zip archive (*.pzip, *.zip) holding UpdateModule.xml
    /// (Name, Product, Version, Build, Title, Description, ReleaseNotes) and the module's files.
    /// Installed, it is unpacked into {updates root}\{Name}.{Build}, where UpdateModule.xml also
    /// keeps Enabled and DateInstalled.
    /// </summary>
    public class UpdateModuleItem : ModelBase, IUpdateModuleItem
    {
        /// <summary>
        /// Looked up by this exact entry name with ZipArchive.GetEntry, so in a package the file
        /// must lie at the archive root, not in a subfolder.
        /// </summary>
        public const string XmlFileName = "UpdateModule.xml";

        public string Name { get; set; }
        public string Product { get; set; }
        public string Version { get; set; }
        public string Build { get; set; }
        /// <summary>
        /// Read from the attribute with the invariant culture and written back in the sortable "s"
        /// format (yyyy-MM-ddTHH:mm:ss); a missing or empty attribute gives null.
        /// </summary>
        public DateTime? DateInstalled { get; set; }
        public bool Enabled { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Set only by GetUpdateModuleItem; an item read from a package keeps null here, so
        /// OpenReleaseNotes does nothing for it.
        /// </summary>
        public string ReleaseNotesPath { get; set; }

        /// <summary>
        /// Installation directory, or the package file for an item read from a package.
        /// </summary>
        public string Path { get; set; }

        public ImageSource Icon
        {
            get
            {
                // Only an existing directory is searched for icon.png; for an item read from a
                // package Path is a file, so Icon is null. Each get creates a new BitmapImage.
                string file = Directory.Exists(Path) ? System.IO.Path.Combine(Path, "icon.png") : null;
                return file != null && File.Exists(file) ? new BitmapImage(new Uri(file)) : null;
            }
        }

        public static IUpdateModuleItem GetUpdateModuleItem(string directory)
        {
            string file = System.IO.Path.Combine(directory, XmlFileName);
            if (!File.Exists(file))
            {
                return null;
            }
            // Malformed XML is not caught here: the exception from XElement.Load, or from
            // DateTime.Parse in FromXml, reaches the caller.
            XElement element = XElement.Load(file);
            UpdateModuleItem item = FromXml(element, directory);
            string releaseNotes = (string)element.Attribute("ReleaseNotes");
            // The attribute is a path relative to the module directory, e.g. "notes.html" becomes
            // {directory}\notes.html; a rooted value is returned unchanged by Path.Combine.
            item.ReleaseNotesPath = string.IsNullOrEmpty(releaseNotes) ? null : System.IO.Path.Combine(directory, releaseNotes);
            return item;
        }

        public static IUpdateModuleItem GetUpdateModuleItemFromPackage(string packageFile)
        {
            try
            {
                // OpenRead of a file that is not a zip archive throws InvalidDataException, which
                // the catch turns into null; a missing file or malformed XML still throws.
                using (ZipArchive archive = ZipFile.OpenRead(packageFile))
                {
                    ZipArchiveEntry entry = archive.GetEntry(XmlFileName);
                    if (entry == null)
                    {
                        return null;
                    }
                    using (Stream stream = entry.Open())
                    {
                        // The XML is loaded while the entry stream and archive are still open; the
                        // returned item keeps the package file as its Path.
                        return FromXml(XElement.Load(stream), packageFile);
                    }
                }
            }
            catch (InvalidDataException)
            {
                return null;
            }
        }

        /// <summary>
        /// A package is valid when it describes a module whose version starts with the accepted prefix.
        /// </summary>
        public static bool IsValidPackage(string packageFile, string acceptableVersionPrefix)
        {
            IUpdateModuleItem item = GetUpdateModuleItemFromPackage(packageFile);
            // Example: prefix "2.1" accepts Version "2.1.5" and also "2.10", since only the start
            // is compared. An empty prefix accepts any version, a null Version counts as empty,
            // and an item without a Name is always rejected.
            return item != null && !string.IsNullOrEmpty(item.Name)
                && (string.IsNullOrEmpty(acceptableVersionPrefix) || (item.Version ?? string.Empty).StartsWith(acceptableVersionPrefix));
        }

        public static bool CanInstallPackage(string updatesRootDirectory)
        {
            // Only checks that the updates root exists; neither the package nor an existing
            // {Name}.{Build} folder is looked at.
            return Directory.Exists(updatesRootDirectory);
        }

        private static UpdateModuleItem FromXml(XElement element, string path)
        {
            string dateInstalled = (string)element.Attribute("DateInstalled");
            // Enabled falls back to false when the attribute is missing. A value that the
            // XAttribute bool conversion cannot read throws instead, and so does a DateInstalled
            // that DateTime.Parse cannot read.
            return new UpdateModuleItem
            {
                Name = (string)element.Attribute("Name"),
                Product = (string)element.Attribute("Product"),
                Version = (string)element.Attribute("Version"),
                Build = (string)element.Attribute("Build"),
                Title = (string)element.Attribute("Title"),
                Description = (string)element.Attribute("Description"),
                Enabled = (bool?)element.Attribute("Enabled") ?? false,
                DateInstalled = string.IsNullOrEmpty(dateInstalled) ? (DateTime?)null : DateTime.Parse(dateInstalled, CultureInfo.InvariantCulture),
                Path = path
            };
        }

        public void OpenReleaseNotes()
        {
            if (!string.IsNullOrEmpty(ReleaseNotesPath))
            {
                Process.Start(ReleaseNotesPath);
            }
        }

        /// <summary>
        /// Writes Enabled and DateInstalled into the installed UpdateModule.xml.
        /// </summary>
        public bool UpdateXmlFile()
        {
            // Path must be the install directory here; for an item read from a package the
            // combined path is not an existing file, so false is returned.
            string file = System.IO.Path.Combine(Path, XmlFileName);
            if (!File.Exists(file))
            {
                return false;
            }
            XElement element = XElement.Load(file);
            element.SetAttributeValue("Enabled", Enabled);
            // Setting a null value removes the attribute, so a cleared DateInstalled is dropped
            // from the file and FromXml reads it back as null; Enabled is written as true or
            // false.
            element.SetAttributeValue("DateInstalled", DateInstalled.HasValue ? DateInstalled.Value.ToString("s", CultureInfo.InvariantCulture) : null);
            // All other attributes and children loaded above are saved back unchanged.
            element.Save(file);
            return true;
        }

        /// <summary>
        /// Unpacks the package into {destinationFolder}\{Name}.{Build}.
        /// </summary>
        public bool InstallTo(string destinationFolder)
        {
            // Example: Name "Reports" and Build "42" give {destinationFolder}\Reports.42; a null
            // part adds nothing, so a missing Build gives "Reports.".
            string target = System.IO.Path.Combine(destinationFolder, Name + "." + Build);
            Directory.CreateDirectory(target);
            // Path must be the package file. ExtractToDirectory does not overwrite, so a file
            // already present in the target makes it throw; otherwise true is returned.
            ZipFile.ExtractToDirectory(Path, target);
            return true;
        }

        public bool CanRemoveUpdate()
        {
            return Directory.Exists(Path);
        }

        public bool RemoveUpdate()
        {
            // Deletes the whole installed folder recursively; a missing folder throws, which the
            // caller can check first with CanRemoveUpdate.
            Directory.Delete(Path, true);
            return true;
        }
    }
}
