using System.Windows.Controls;

namespace QuariNex.Platform.Client.Wpf.Containers
{
    /// <summary>
    /// Shows the views of the frame one below the other, each in its placeholder.
    /// </summary>
    public class BasicContainer : FrameContainerBase
    {
        public override bool OnInit()
        {
            var grid = new Grid();
            foreach (var item in ContainerPlaceholders.Create(this))
            {
                Grid.SetRow(item.Value, grid.RowDefinitions.Count);
                grid.RowDefinitions.Add(new RowDefinition());
                grid.Children.Add(item.Value);
            }
            Content = grid;
            return true;
        }
    }
}
