namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// A condition comparing boolean values (true/false); only == and != apply.
    /// </summary>
    public class BooleanCondition : Condition {
        private bool _isPreCondition = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="BooleanCondition"/> class.
        /// </summary>
        /// <param name="property">The property name.</param>
        /// <param name="operation">The comparison operator.</param>
        /// <param name="value">The value to compare with.</param>
        /// <param name="isPreCondition">Whether the property stands left of the operator.</param>
        public BooleanCondition(string property, string operation, string value, bool isPreCondition) {
            Property = property;
            Operation = operation;
            Value = value;
            _isPreCondition = isPreCondition;
        }

        /// <summary>
        /// Evaluates the condition for the given input.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <returns>Whether the condition holds; false for an operator other than == and !=.</returns>
        public override bool GetValue(string input) {
            bool inputValue;
            bool conditionValue;
            bool.TryParse(input, out inputValue);
            bool.TryParse(Value, out conditionValue);

            switch (Operation) {
                case "==":
                    return inputValue == conditionValue;
                case "!=":
                    return inputValue != conditionValue;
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
