namespace QuariNex.Controls.Wpf.PropertyEditing.Filters {
  using System;
  using QuariNex.Controls.Wpf.EventArguments;

  /// <summary>
  /// Defines the properties and events for a filter target.</summary>
  public interface IPropertyFilterTarget {
    /// <summary>
    /// Occurs when a <see cref="T:QuariNex.Controls.Wpf.PropertyEditing.Filters.PropertyFilter" /> has been applied to the filter target.</summary>
    event EventHandler<PropertyFilterAppliedEventArgs> FilterApplied;

    /// <summary>
    /// Applies a <see cref="T:QuariNex.Controls.Wpf.PropertyEditing.Filters.PropertyFilter" /> to the filter target.</summary>
    /// <param name="filter">
    /// An object that encapsulates a search string and a <see cref="T:QuariNex.Controls.Wpf.PropertyEditing.Filters.PropertyFilterPredicate" /> delegate.</param>
    void ApplyFilter(PropertyFilter filter);

    /// <summary>
    /// Compares the specified <see cref="T:QuariNex.Controls.Wpf.PropertyEditing.Filters.PropertyFilterPredicate" /> to the filter target.</summary>
    /// <param name="predicate">
    /// The predicate to use for the comparison. </param>
    /// <returns>
    /// true if the filter target matches the specified predicate; otherwise, false.</returns>
    bool MatchesPredicate(PropertyFilterPredicate predicate);

    /// <summary>
    /// Gets a value indicating whether the filter target matches the currently applied filter.</summary>
    /// <returns>
    /// true if the filter target matches the currently applied filter; otherwise, false.</returns>
    bool MatchesFilter { get; }
  }
}
