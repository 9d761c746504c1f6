namespace QuariNex.Controls.Wpf.Services {
  using System.ComponentModel;

  /// <summary>
  /// Defines the methods to retrieve a type converter for a property.
  /// </summary>
  public interface ITypeConverterService {
    /// <summary>
    /// Gets the converter for the specified property.
    /// </summary>
    /// <param name="property">
    /// The property descriptor for which to get the converter.</param>
    /// <returns>
    /// A <see cref="T:System.ComponentModel.TypeConverter" /> that can convert the property's value.</returns>
    TypeConverter GetConverter(PropertyDescriptor property);
  }
}
