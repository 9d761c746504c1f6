/*
 * Evaluates an integer comparison between an input string and the stored Value using the stored
 * operator. Both strings are parsed as Int32, and the flag given to the constructor decides which
 * side each operand takes, so the condition reads as "input op Value" or "Value op input".
 * ToString renders the same order, with Property standing where the input goes.
 */
using System;

namespace QuariNex.Controls.WpfEditors
{
    public class IntCondition : Condition
    {
        /// <summary>
        /// Sets the operand order for both GetValue and ToString; true puts the input on the left.
        /// </summary>
        private Boolean _isPreCondition = true;

        #region Constructor

        public IntCondition(String property, String operation, String value, Boolean isPreCondition)
        {
            Property = property;
            Operation = operation;
            Value = value;
            _isPreCondition = isPreCondition;
        }

        #endregion

        #region Override

        public override Boolean GetValue(String input)
        {
            var x = 0;
            var y = 0;

            // TryParse leaves 0 on failure and its result is ignored, so null, empty or
            // non-numeric text compares as 0; for example, input "abc" with "==" and Value "0" is
            // true.
            Int32.TryParse(input, out x);

            Int32.TryParse(Value, out y);

            if (_isPreCondition)
            {
                switch (Operation)
                {
                    case "==":
                        return x == y;
                    case "!=":
                        return x != y;
                    case "<=":
                        return x <= y;
                    case "<":
                        return x < y;
                    case ">=":
                        return x >= y;
                    case ">":
                        return x > y;
                    default:
                        return false;
                }
            }

            // Operands are swapped here: with Operation "<" and Value "10", input "5" gives 10 <
            // 5, which is false, whereas the pre-condition branch gives 5 < 10, which is true.
            switch (Operation)
            {
                case "==":
                    return y == x;
                case "!=":
                    return y != x;
                case "<=":
                    return y <= x;
                case "<":
                    return y < x;
                case ">=":
                    return y >= x;
                case ">":
                    return y > x;
                default:
                    return false;
            }
        }

        public override String ToString()
        {
            if (_isPreCondition)
            {

                return Property + Operation + Value;
            }

            return Value + Operation + Property;
        }

        #endregion
    }
}
