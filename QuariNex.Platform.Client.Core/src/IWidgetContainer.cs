/*
 * A view that hosts widgets per named container. It registers and unregisters them, sets each
 * one's size and position, and saves and loads widget settings as strings.
 */
using System.Collections.Generic;
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Core
{
  public interface IWidgetContainer : IView
  {
    Dictionary<string, Dictionary<string, IWidgetFrame>> Widgets { get; set; }

    bool RegisterWidgets(string containerName);
    void UnregisterWidget(string containerName);
    void SetSizePosition(IWidgetFrame widget, double LeftIndex, double TopIndex, bool Visible, double Height, double Width);

    /// <summary>
    /// Takes the current settings string and a container name and returns a settings string.
    /// </summary>
    string SaveSettings(string currentSettings, string containerName);
    bool IsSettingsSave { get; set; }

    void LoadWidgetSettings(string containerName);
    string WidgetContainerName { get; set; }

    string CurrentWidgetSettings { get; set;}
  }
}
