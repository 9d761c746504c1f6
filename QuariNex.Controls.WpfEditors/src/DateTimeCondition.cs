using System;

namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// A condition comparing points in time.
    /// </summary>
    public class DateTimeCondition : Condition {
        private bool _isPreCondition = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DateTimeCondition"/> class.
        /// </summary>
        /// <param name="property">The property name.</param>
        /// <param name="operation">The comparison operator.</param>
        /// <param name="value">The value to compare with.</param>
        /// <param name="isPreCondition">Whether the property stands left of the operator.</param>
        public DateTimeCondition(string property, string operation, string value, bool isPreCondition) {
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
            DateTime inputValue;
            DateTime conditionValue;
            DateTime.TryParse(input, out inputValue);
            DateTime.TryParse(Value, out conditionValue);

            int result = _isPreCondition ? inputValue.CompareTo(conditionValue) : conditionValue.CompareTo(inputValue);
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
