/*
 * Loads only the XAML layout of task, grid and detail placeholders.
 */
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Wpf.Containers
{
    public partial class TaskGridDetailContainer
    {
        public TaskGridDetailContainer()
        {
            InitializeComponent();
        }
        
    }
}
