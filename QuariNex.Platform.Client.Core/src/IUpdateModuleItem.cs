/*
 * An update package exposed as a model. It carries name, product, version and build, an optional
 * install date, an enabled flag, a title, description and icon, and release-notes and package
 * paths. Its operations open the release notes, update its XML file, install to a folder, and
 * check for and perform removal, each reporting success as a bool.
 */
using System.Windows.Media;
using QuariNex.Platform.Core;
using System;

namespace QuariNex.Platform.Client.Core
{
  public interface IUpdateModuleItem : IModel
  {
    string Name { get; set; }
    string Product { get; set; }
    string Version { get; set; }
    string Build { get; set; }
    Nullable<DateTime> DateInstalled { get; set; }
    bool Enabled { get; set; }
    ImageSource Icon { get; }
    string Title { get; set; }
    string Description { get; set; }
    string ReleaseNotesPath { get; set; }
    string Path { get; set; }

    void OpenReleaseNotes();
  
    bool UpdateXmlFile();

    bool InstallTo(string destinationFolder);

    bool CanRemoveUpdate();

    bool RemoveUpdate();
  }
}
