namespace QuariNex.Platform.Client.Wpf
{
    /// <summary>
    /// Opens the help file (Help.Url), optionally at a topic.
    /// </summary>
    public static class HelpProvider
    {
        public static void ShowHelp(string url)
        {
            System.Windows.Forms.Help.ShowHelp(null, url);
        }

        public static void ShowHelp(string url, string topic)
        {
            System.Windows.Forms.Help.ShowHelp(null, url, System.Windows.Forms.HelpNavigator.Topic, topic);
        }
    }
}
