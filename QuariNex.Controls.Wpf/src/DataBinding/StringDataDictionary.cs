/*
 * Checks that the text of the validated control falls within a configured length range and records
 * every broken bound in Error before handing over to the base Validate.
 */
using QuariNex.Controls.Localization.Properties;

namespace QuariNex.Controls.Wpf.DataBinding
{
    public class StringDataDictionary : DataDictionaryBase
    {
        #region 字段
        private int _maxLength;
        private int _minLength;
        #endregion

        #region 属性
        /// <summary>
        /// 最大长度
        /// </summary>
        public int MaxLength
        {
            get { return _maxLength; }
            set { _maxLength = value; }
        }

        /// <summary>
        /// 最小长度
        /// </summary>
        public int MinLength
        {
            get { return _minLength; }
            set { _minLength = value; }
        }
        #endregion

        #region 方法
        /// <summary>
        /// 验证字典数据值的合法性
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            // State is reset on every call, so messages never pile up across calls; when
            // ControlContent is null no length check runs and the value counts as valid here.
            IsValid = true;
            Error = string.Empty;
            if (this.ControlToValidate.ControlContent != null)
            {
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
            }
            return base.Validate();
        }
        #endregion
    }
}
