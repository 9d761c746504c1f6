/*
 * Subclasses the DevExpress MapControl without adding behavior; its constructor only calls the
 * base constructor.
 */
using DevExpress.Xpf.Map;
using System.Windows;
using DevExpress.Xpf.Core;
using GalaSoft.MvvmLight.Messaging;
using System.Diagnostics.CodeAnalysis;

namespace QuariNex.Controls
{
  public class MapControl : DevExpress.Xpf.Map.MapControl
  {
    public MapControl()
      : base()
    {

    }
  }
}
