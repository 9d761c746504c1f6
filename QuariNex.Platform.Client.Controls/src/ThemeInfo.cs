using System.Windows;

// The default styles of the client's ProcessBar and ProcessBarConfig are in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
