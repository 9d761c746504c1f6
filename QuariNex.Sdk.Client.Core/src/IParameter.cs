using System;
using System.Collections;
using System.ComponentModel;
using System.Windows;

namespace QuariNex.Sdk.Client.Core
{
    /// <summary>
    /// Base Interface for all kind of parameters
    /// </summary>
    public interface IParameter
    {
        #region "Properties"

        /// <summary>
        /// Which could reference the widgetdata for a parameter
        /// </summary>
        string Id { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        Type Type { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        string Value { get; set; }

        /// <summary>
        /// Gets or sets the values.
        /// </summary>
        /// <value>The values.</value>
        KeyValuePair[] Values { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [read only].
        /// </summary>
        /// <value><c>true</c> if [read only]; otherwise, <c>false</c>.</value>
        bool ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is input.
        /// </summary>
        /// <value><c>true</c> if this instance is input; otherwise, <c>false</c>.</value>
        bool IsInput { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is output.
        /// </summary>
        /// <value><c>true</c> if this instance is output; otherwise, <c>false</c>.</value>
        bool IsOutput { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        string Description { get; set; }

        /// <summary>
        /// possibles parameters
        /// </summary>
        IEnumerable ParameterOptions { get; set; }

        /// <summary>
        /// Gets or sets the visibility.
        /// </summary>
        /// <value>
        /// The visibility.
        /// </value>
        Visibility Visibility { get; set; }

        #endregion "Properties"
    }
}
