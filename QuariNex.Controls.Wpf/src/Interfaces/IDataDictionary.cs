/*
 * Describes a validation rule for a control reached through IRIBControl: the expected TypeCode, a
 * regular expression with its own error text, whether null is allowed, and whether checking runs
 * on lost focus.
 */
namespace QuariNex.Controls.Wpf.Interfaces
{
    using System;

    /// <summary>
    /// Validate returns a bool while IsValid and Error are also settable, so the interface alone
    /// does not tie the returned result to those properties.
    /// </summary>
    public interface IDataDictionary
    {
        /// <summary>
        /// Gets or sets the data type
        /// </summary>
        TypeCode DataType { get; set; }

        /// <summary>
        /// Gets or sets the regular expression
        /// </summary>
        string RegularExpression { get; set; }

        /// <summary>
        /// Gets or sets wether data model is valid or not
        /// </summary>
        bool IsValid { get; set; }

        /// <summary>
        /// Gets or sets wether null values are allowed or not
        /// </summary>
        bool AllowNull { get; set; }

        /// <summary>
        /// Validate data model against data dictionary interface
        /// </summary>
        bool Validate();

        /// <summary>
        /// Gets or sets a control to validate
        /// </summary>
        IRIBControl ControlToValidate { get; set; }

        /// <summary>
        /// Gets or sets the regular expression error message
        /// </summary>
        string RegularExpressionError { get; set; }

        /// <summary>
        /// Gets or sets the error message
        /// </summary>
        string Error { get; set; }

        /// <summary>
        /// Gets or sets wether validation triggers when focus lost
        /// </summary>
        bool ValidateOnLostFocus { get; set; }
    }

}
