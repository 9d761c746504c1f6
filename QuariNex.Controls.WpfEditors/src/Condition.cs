namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// A condition of a formula of the <see cref="CALBETOFormulaEditor"/>: a property compared with a value,
    /// evaluated against the value of the property.
    /// </summary>
    public abstract class Condition {
        /// <summary>
        /// Gets or sets the property name.
        /// </summary>
        public string Property { get; set; }

        /// <summary>
        /// Gets or sets the comparison (or, for a <see cref="MultiCondition"/>, the boolean) operator.
        /// </summary>
        public string Operation { get; set; }

        /// <summary>
        /// Gets or sets the value to compare with, as written in the formula.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Evaluates the condition for the given input.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <returns>Whether the condition holds.</returns>
        public abstract bool GetValue(string input);

        /// <summary>
        /// Whether a comparison result (less than, equal to or greater than zero, as CompareTo gives it)
        /// satisfies the operator.
        /// </summary>
        /// <param name="comparison">The comparison result.</param>
        /// <returns>Whether the operator holds.</returns>
        protected bool Satisfies(int comparison) {
            switch (Operation) {
                case "==":
                    return comparison == 0;
                case "!=":
                    return comparison != 0;
                case "<=":
                    return comparison <= 0;
                case "<":
                    return comparison < 0;
                case ">=":
                    return comparison >= 0;
                case ">":
                    return comparison > 0;
                default:
                    return false;
            }
        }
    }
}
