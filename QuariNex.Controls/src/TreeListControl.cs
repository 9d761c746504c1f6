using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Utils;

namespace QuariNex.Controls
{
  /// <summary>
  /// Tabellenansicht
  /// </summary>
  public class TreeListControl : DevExpress.Xpf.Grid.TreeListControl
  {
    #region Constructors

    /// <summary>
    /// Konstruktor der Klasse
    /// </summary>
    static TreeListControl()
    {
    }

    /// <summary>
    /// Konstruktor der Klasse
    /// </summary>
    public TreeListControl()
      : base()
    {
    }
    #endregion // Constructors
  }
}
