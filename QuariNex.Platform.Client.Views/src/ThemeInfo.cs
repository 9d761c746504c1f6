using System.Windows;

// The default style of ModuleFrameBase (its template parts) is in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
