/*
 * One entry of the navigation history: a display name and the path it leads to; Parent is the
 * history view that holds it.
 */
namespace QuariNex.Controls.Wpf.DataBinding
{
    public class HistoryItem
    {
        public HistoryItem(string name, string path, bool isVisible)
        {
            Name = name;
            Path = path;
            IsVisible = isVisible;
        }

        public string Name { get; set; }
        public string Path { get; set; }
        public bool IsVisible { get; set; }
        public HistoryListViewCollection Parent { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
