using System.Windows;

// The default styles of the controls (ProcessBar, ProcessButton, HeaderedList, ProcessBarConfig) are in Themes/Generic.xaml.
[assembly: ThemeInfo(ResourceDictionaryLocation.None, ResourceDictionaryLocation.SourceAssembly)]
