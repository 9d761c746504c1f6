/*
 * Defines an observable collection of HistoryItem entries, so bound controls see each add, removal
 * or reset.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
using QuariNex.Controls.Wpf.DataBinding;



namespace QuariNex.Controls.Wpf.DataBinding
{
  public class HistoryList : ObservableCollection<HistoryItem>
  {
    public HistoryList():base()
    {

    }
  }
}
