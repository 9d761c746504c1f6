/*
 * Event data that carries the one PropertyFilter given to its constructor. The filter is stored
 * once and exposed read-only, so every handler sees the same object.
 */
using System;
using QuariNex.Controls.Wpf.PropertyEditing.Filters;

namespace QuariNex.Controls.Wpf.EventArguments
{
    /// <summary>
    /// Provides information about the <see cref="QuariNex.Controls.Wpf.PropertyEditing.Filters.PropertyFilter"/> applied in the current
    /// <see cref="ZalleviaPropertyGrid"/>.
    /// </summary>
    public class PropertyFilterAppliedEventArgs : EventArgs
    {
        private PropertyFilter _filter;

        /// <summary>
        /// Initializes a new instance of the <b>PropertyFilterAppliedEventArgs</b> type.
        /// </summary>
        /// <param name="filter">The property filter applied in the property grid.</param>
        public PropertyFilterAppliedEventArgs(PropertyFilter filter)
        {
            // The argument is not checked, so a null filter reaches handlers as null.
            this._filter = filter;
        }

        /// <summary>
        /// Gets the applied property filter.
        /// </summary>
        public PropertyFilter Filter
        {
            get
            {
                return this._filter;
            }
        }
    }
}
