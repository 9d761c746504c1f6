/*
 * Lists the dialog modes, with None for no dialog.
 */
namespace QuariNex.Services.Navigator.Wpf
{
  public enum DialogMode
  {
    Administration,
    Help,
    None
  }
}
