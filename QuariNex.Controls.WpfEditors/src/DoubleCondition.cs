namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// A condition comparing floating point values.
    /// </summary>
    public class DoubleCondition : Condition {
        private bool _isPreCondition = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="DoubleCondition"/> class.
        /// </summary>
        /// <param name="property">The property name.</param>
        /// <param name="operation">The comparison operator.</param>
        /// <param name="value">The value to compare with.</param>
        /// <param name="isPreCondition">Whether the property stands left of the operator.</param>
        public DoubleCondition(string property, string operation, string value, bool isPreCondition) {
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
            double inputValue = 0d;
            double conditionValue = 0d;
            double.TryParse(input, out inputValue);
            double.TryParse(Value, out conditionValue);

            if (_isPreCondition) {
                return Compare(inputValue, conditionValue);
            }

            return Compare(conditionValue, inputValue);
        }

        /// <summary>
        /// Compares two values with the operator of this condition.
        /// </summary>
        /// <param name="left">The left operand.</param>
        /// <param name="right">The right operand.</param>
        /// <returns>The comparison result; false for an unknown operator.</returns>
        private bool Compare(double left, double right) {
            switch (Operation) {
                case "==":
                    return left == right;
                case "!=":
                    return left != right;
                case "<=":
                    return left <= right;
                case "<":
                    return left < right;
                case ">=":
                    return left >= right;
                case ">":
                    return left > right;
                default:
                    return false;
            }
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
