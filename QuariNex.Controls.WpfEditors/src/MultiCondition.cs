namespace QuariNex.Controls.WpfEditors {
    /// <summary>
    /// Two conditions joined by a boolean operator (&amp;&amp;, ||, AND, OR), or one condition alone
    /// (no second condition, empty operator), as <see cref="FeatureParser"/> builds them from left to right.
    /// </summary>
    public class MultiCondition : Condition {
        private readonly Condition _first;
        private readonly Condition _second;

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiCondition"/> class.
        /// </summary>
        /// <param name="first">The first condition.</param>
        /// <param name="second">The second condition, or null.</param>
        /// <param name="operation">The boolean operator.</param>
        public MultiCondition(Condition first, Condition second, string operation) {
            _first = first;
            _second = second;
            Operation = operation;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the condition stands in brackets.
        /// </summary>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Evaluates the condition for the given input.
        /// </summary>
        /// <param name="input">The input value.</param>
        /// <returns>Whether the condition holds; false for an unknown operator.</returns>
        public override bool GetValue(string input) {
            if (_second == null) {
                return _first.GetValue(input);
            }

            switch (Operation.ToUpperInvariant()) {
                case "&&":
                case "AND":
                    return _first.GetValue(input) && _second.GetValue(input);
                case "||":
                case "OR":
                    return _first.GetValue(input) || _second.GetValue(input);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the formula text of this condition.
        /// </summary>
        /// <returns>The formula text.</returns>
        public override string ToString() {
            string text = _second == null ? _first.ToString() : _first + " " + Operation + " " + _second;
            return IsPrimary ? "(" + text + ")" : text;
        }
    }
}
