/*
 * Validates that the content of a control parses as a number and, if it does, checks it against
 * optional value bounds, text-length bounds and a sign rule, appending one message per failed rule
 * to Error. IsNumeric writes the parsed number into the static retNum, which Validate reads right
 * after, so the parse must run before any range check.
 */
using System;
using System.Globalization;
using System.Linq;
using QuariNex.Controls.Localization.Properties;

namespace QuariNex.Controls.Wpf.DataBinding
{
    public class NumericDataDictionary : DataDictionaryBase
    {
        #region 字段
        /// <summary>
        /// NaN marks an unset bound; each range check is skipped while its bound is NaN.
        /// </summary>
        private double _minValue = double.NaN;
        private double _maxValue = double.NaN;
        /// <summary>
        /// Length bounds are doubles compared with the integer length of the raw text; 0 means no
        /// limit.
        /// </summary>
        private double _maxLength;
        private double _minLength;
        private bool _isPositive;
        #endregion

        #region 属性
        /// <summary>
        /// 最小值
        /// </summary>
        public double MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        public double MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
        /// <summary>
        /// 最大长度
        /// </summary>
        public double MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        /// <summary>
        /// 最小长度
        /// </summary>
        public double MinLength
        {
            get { return _minLength; }
            set { _minLength = value; }
        }

        /// <summary>
        /// 是否是正数
        /// </summary>
        public bool IsPositive
        {
            get { return _isPositive; }
            set { _isPositive = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 验证字典数据值的合法性
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            Error = string.Empty;
            IsValid = true;
            if (this.ControlToValidate.ControlContent != null)
            {
                //是否为数字判断
                if (!IsNumeric(this.ControlToValidate.ControlContent))
                {
                    IsValid = false;
                    Error += Resources.Client_ERR_ValueNotNumeric;
                }
                else
                {
                    //验证最小值
                    if (!double.IsNaN(this.MinValue) && retNum < this.MinValue)
                    {

                        IsValid = false;
                        Error += Resources.Client_ERR_ValueSmallerMinValue + this.MinValue.ToString();
                    }
                    //验证最大值
                    if (!double.IsNaN(this.MaxValue) && retNum > this.MaxValue)
                    {
                        IsValid = false;
                        Error += Resources.Client_ERR_ValueGreaterMaxValue + this.MaxValue.ToString();
                    }
                    //验证最小长度
                    if (this.MinLength != 0 && this.ControlToValidate.ControlContent.ToString().Length < this.MinLength)
                    {
                        IsValid = false;
                        Error += Resources.Client_ERR_ValueLesserMinLength + this.MinLength.ToString();
                    }
                    //验证最大长度
                    if (this.MaxLength != 0 && this.ControlToValidate.ControlContent.ToString().Length > this.MaxLength)
                    {
                        IsValid = false;
                        Error += Resources.Client_ERR_ValueGreaterMaxLength + this.MaxLength.ToString();
                    }

                    // Zero passes, since only values below 0 fail.
                    if (this.IsPositive && retNum < 0)
                    {
                        IsValid = false;
                        Error += Resources.Client_ERR_ValueMustPositive;
                    }
                }
            }
            return base.Validate();
        }
        /// <summary>
        /// Holds the last parse result for the whole type, shared by every instance, and is
        /// overwritten on each IsNumeric call.
        /// </summary>
        static double retNum;
        ///// <summary>
        ///// 是否是数字
        ///// </summary>
        ///// <param name="Expression">值的表达式</param>
        ///// <returns>为数字返回true，否则返回false</returns>
        private static bool IsNumeric(object Expression)
        {
            // NumberStyles.Any with invariant format accepts thousands separators, signs,
            // parentheses, exponents and the invariant currency symbol, with a dot as decimal
            // point; on failure TryParse sets retNum to 0.
            return double.TryParse(Convert.ToString(Expression), System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out retNum);
        }
        #endregion
    }
}
