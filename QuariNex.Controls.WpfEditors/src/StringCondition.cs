using System;

namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// A condition comparing strings. The value is written in quotes; == and != match it as a pattern
    /// with the wildcards * and ? (<see cref="FormulaHelper.HandleWildcard"/>).
    /// </summary>
    public class StringCondition : Condition {
        private bool _isPreCondition = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="StringCondition"/> class.
        /// </summary>
        /// <param name="property">The property name.</param>
        /// <param name="operation">The comparison operator.</param>
        /// <param name="value">The quoted value to compare with.</param>
        /// <param name="isPreCondition">Whether the property stands left of the operator.</param>
        public StringCondition(string property, string operation, string value, bool isPreCondition) {
            Property = property;
            Operation = operation;
            Value = value;
            _isPreCondition = isPreCondition;
        }

        /// <summary>
        /// Evaluates the condition for the given input.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <returns>Whether the condition holds.</returns>
        public override bool GetValue(string input) {
            string value = Value.Substring(1, Value.Length - 2);
            switch (Operation) {
                case "==":
                    return FormulaHelper.HandleWildcard(value, input);
                case "!=":
                    return !FormulaHelper.HandleWildcard(value, input);
            }

            int result = _isPreCondition ? string.Compare(input, value, StringComparison.CurrentCulture) : string.Compare(value, input, StringComparison.CurrentCulture);
            return Satisfies(result);
        }

        /// <summary>
        /// Returns the formula text of this condition.
        /// </summary>
        /// <returns>The formula text.</returns>
        public override string ToString() {
            if (_isPreCondition) {
                return Property + Operation + Value;
            }

            return Value + Operation + Property;
        }
    }
}
