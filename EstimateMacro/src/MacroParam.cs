/*
 * Describes one macro input parameter declared by INPUT: its type (the OptionType marker for a
 * choice list), its default value, its prefix and postfix text and, for choices, the allowed
 * values. MacroFactory fills it while parsing, and ParseResult carries the array out.
 */
using System;

namespace EstimateMacro
{
    /// <summary>
    /// 宏参数类型
    /// </summary>
    public class MacroParam
    {
        private Type _type;
        private object _default;
        private string _prefix;
        private string _postfix;
        private string[] _options; //可选项直接写在这里

        /// <summary>
        /// 类型是必须不能为空的
        /// </summary>
        /// <param name="type">参数类型</param>
        public MacroParam(Type type)
        {
            // The type is set here; the other properties start null and are filled by MacroFactory
            // when the INPUT call provides them.
            this.ParamType = type;
        }

        /// <summary>
        /// 参数类型，其可以为Option的 伪类型(用于表示传入参数为选择类型) 和 其他类型的
        /// </summary>
        public Type ParamType
        {
            set { this._type = value; }
            get { return _type; }
        }

        /// <summary>
        /// 默认值，要求必须与类型一致
        /// </summary>
        public object Default
        {
            set { _default = value; }
            get { return _default; }
        }

        /// <summary>
        /// 前缀
        /// </summary>
        public string Prefix
        {
            set { this._prefix = value; }
            get { return _prefix; }
        }

        /// <summary>
        /// 后缀
        /// </summary>
        public string Postfix
        {
            set { this._postfix = value; }
            get { return _postfix; }
        }

        /// <summary>
        /// 当类型为Option时，可选项
        /// </summary>
        public string[] Options
        {
            set { this._options = value; }
            get { return this._options; }
        }
    }
}
