/*
 * Carries a column URL, an item URL and the navigator event type to change handlers; the URLs are
 * fixed at construction, while the event type can still be reassigned.
 */
namespace QuariNex.Services.Navigator.Wpf.Events
{
    using System;

    using QuariNex.Services.Navigator.ServiceDomain;

    public class ColumnChangedEventArgs : EventArgs
    {
        public ColumnChangedEventArgs(string columnUrl, string itemUrl, NavigatorEventArgs.EventType eventType)
        {
            this.ParentURL = columnUrl;
            this.Url = itemUrl;
            this.EventType = eventType;
        }

        public string ParentURL { get; private set; }

        public string Url { get; private set; }

        public NavigatorEventArgs.EventType EventType { get; set; }
    }
}
