/*
 * Declares handler delegates in two namespaces. The confirmation and list change handlers sit in
 * the main namespace. The category, property item, value change and descriptor handlers sit beside
 * their argument types in EventArguments. Each delegate takes the sender plus its own argument
 * type.
 */
using QuariNex.Controls.Wpf.EventArguments;

namespace QuariNex.Controls.Wpf
{
    public delegate void PreviewConfirmHandler(object sender, PreviewConfirmArgs args);

    public delegate void OpenLinkConfirmHandler(object sender, OpenLinkConfirmArgs args);

    public delegate void SelectedListChangedEventHandler(object sender, SelectedListChangedEventArgs e);

}

namespace QuariNex.Controls.Wpf.EventArguments
{
    public delegate void CategoryItemEventHandler(object sender, CategoryItemEventArgs e);
    public delegate void CategoryEventHandler(object sender, CategoryEventArgs e);
    public delegate void PropertyItemEventHandler(object sender, PropertyItemEventArgs e);
    public delegate void PropertyValueChangedEventHandler(object sender, PropertyValueChangedEventArgs e);
    public delegate void PropertyDescriptorEventHandler(object sender, PropertyDescriptorEventArgs e);

}
