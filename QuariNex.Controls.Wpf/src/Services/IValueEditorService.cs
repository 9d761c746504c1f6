namespace QuariNex.Controls.Wpf.Services {
  using System;
  using QuariNex.Controls.Wpf.Design;

  /// <summary>
  /// Defines the methods required to create a <see cref="T:QuariNex.Controls.Wpf.Design.PropertyValueEditor" />.
  /// </summary>
  public interface IValueEditorService {
    /// <summary>
    /// Gets a new value editor appropriate for the specified property.
    /// </summary>
    /// <param name="propertyItem">
    /// The property for which to retrieve an editor.</param>
    /// <returns>
    /// A <see cref="T:QuariNex.Controls.Wpf.Design.PropertyValueEditor" /> named "ValueEditor" with an empty <see cref="T:System.Windows.FrameworkElementFactory" />.</returns>
    PropertyValueEditor GetEditor(PropertyItem propertyItem);

    /// <summary>
    /// Gets a new value editor appropriate for the specified property type.
    /// </summary>
    /// <param name="propertyType">
    /// The type of property for which to retrieve an editor.</param>
    /// <returns>
    /// A <see cref="T:QuariNex.Controls.Wpf.Design.PropertyValueEditor" /> named "ValueEditor" with an empty <see cref="T:System.Windows.FrameworkElementFactory" />.</returns>
    PropertyValueEditor GetEditor(Type propertyType);
  }
}
