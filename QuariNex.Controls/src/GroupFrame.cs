/*
 * Subclasses the DevExpress GroupFrame without adding behavior; its constructor only calls the
 * base.
 */
using DevExpress.Xpf.Core;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls
{
  public class GroupFrame : DevExpress.Xpf.Core.GroupFrame
  {
    public GroupFrame()
      : base()
    {
    }
  }
}
