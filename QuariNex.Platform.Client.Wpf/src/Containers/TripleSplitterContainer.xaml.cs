/*
 * Loads the XAML layout: a top pane above left and right panes, each divided by a draggable
 * splitter.
 */
using QuariNex.Platform.Core;

namespace QuariNex.Platform.Client.Wpf.Containers
{
	/// <summary>
	/// Interaction logic for TripleSplitterContainer.xaml
	/// </summary>
	public partial class TripleSplitterContainer
	{
		public TripleSplitterContainer()
		{
			InitializeComponent();
		}
	}
}
