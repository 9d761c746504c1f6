namespace QuariNex.Controls.Wpf.PropertyEditing {
  /// <summary>
  /// Identifies the cause of an exception thrown in the value of a
  /// <see cref="T:QuariNex.Controls.Wpf.PropertyEditing.PropertyItem" />.
  /// </summary>
  public enum ValueExceptionSource {
    /// <summary>
    /// The exception was thrown in the get accessor of the value.
    /// </summary>
    Get,
    /// <summary>
    /// The exception was thrown in the set accessor of the value.
    /// </summary>
    Set,
  }
}
