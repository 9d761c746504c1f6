/*
 * Marks a field with a display string held in Value; ResourceKey is a separate settable property
 * that has no effect on Value.
 */
using System;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// 显示转译，用于资源文件
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DisplayStringAttribute : Attribute
    {
        readonly string value;

        /// <summary>
        /// Value has no setter, so this constructor is the only way to give it.
        /// </summary>
        public DisplayStringAttribute(string v)
        {
            value = v;
        }

        /// <summary>
        /// Leaves Value null.
        /// </summary>
        public DisplayStringAttribute()
        {

        }

        /// <summary>
        /// 实际匹配值
        /// </summary>
        public string Value
        {
            get
            {
                return value;
            }
        }
        /// <summary>
        /// 暂时不用改项，请用值匹配
        /// </summary>
        public string ResourceKey
        {
            get;
            set;
        }
    }
}
