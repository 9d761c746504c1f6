/*
 * A templated control that exposes a button collection and add and delete commands as dependency
 * properties, so its default style can bind a configuration UI to data and commands supplied by
 * the host; it also implements IConfigDialog through Save.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuariNex.Controls.Common;

namespace QuariNex.Controls {
  public class ProcessBarConfig : Control, IConfigDialog {
    /// <summary>
    /// All three properties default to null until the host assigns them.
    /// </summary>
    public static DependencyProperty ButtonCollectionProperty = DependencyProperty.Register("ButtonCollection", typeof(ICollection), typeof(ProcessBarConfig), new PropertyMetadata(null));
    public static DependencyProperty AddCommandProperty = DependencyProperty.Register("AddCommand", typeof(ICommand), typeof(ProcessBarConfig), new PropertyMetadata(null));
    public static DependencyProperty DeleteCommandProperty = DependencyProperty.Register("DeleteCommand", typeof(ICommand), typeof(ProcessBarConfig), new PropertyMetadata(null));

    public ProcessBarConfig() {
      // Setting DefaultStyleKey to this type makes WPF look up the theme style keyed to
      // ProcessBarConfig instead of the one for Control.
      DefaultStyleKey = typeof(ProcessBarConfig);
    }

    public void Save() {
    }

    public ICollection ButtonCollection {
      get {
        return (ICollection)GetValue(ButtonCollectionProperty);
      }
      set {
        SetValue(ButtonCollectionProperty, value);
      }
    }

    public virtual ICommand AddCommand {
      get {
        return (ICommand)GetValue(AddCommandProperty);
      }
      set {
        SetValue(AddCommandProperty, value);
      }
    }

    public virtual ICommand DeleteCommand {
      get {
        return (ICommand)GetValue(DeleteCommandProperty);
      }
      set {
        SetValue(DeleteCommandProperty, value);
      }
    }
  }
}
