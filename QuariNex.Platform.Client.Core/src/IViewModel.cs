using System;

namespace QuariNex.Platform.Client.Core
{
  /// <summary>
  /// Represents base interface for view models
  /// </summary>
  public interface IViewModel : IDisposable
  {
    /// <summary>
    /// Gets or sets a value indicating whether [is loading].
    /// </summary>
    /// <value><c>true</c> if [is loading]; otherwise, <c>false</c>.</value>
    /// <remarks>
    /// For example, grid can set such value to signalize data loading to underlying hosting elements
    /// </remarks>
    bool IsLoading { get; set; }
  }
}
