/*
 * Orders list items by the text at DisplayMemberPath, passing the trimmed strings to a
 * StringLogicalComparer set up for the chosen direction. One Compare method serves both the
 * non-generic and the generic comparer interfaces, so the same instance can sort through either.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using QuariNex.Controls.Wpf.Common;
using QuariNex.Controls.Wpf.Utils;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// 自定义排序方式
    /// </summary>
    public class ListItemComparer : IComparer, IComparer<object>
    {
        private string _displayMemberPath;
        private StringLogicalComparer _comparer;

        /// <summary>
        /// 获取或设置用作UI元素来源的值显示路径
        /// </summary>
        public string DisplayMemberPath
        {
            get { return _displayMemberPath; }
            set { _displayMemberPath = value; }
        }

        /// <summary>
        /// 初始化 <see cref="ListItemComparer"/> 类的新实例
        /// </summary>
        /// <param name="displayMemberPath">用作UI元素来源的值显示路径</param>
        public ListItemComparer(string displayMemberPath)
        {
            this.DisplayMemberPath = displayMemberPath;
            // Without a given direction, sorting is ascending.
            this._comparer = new StringLogicalComparer(ERIBSortDirection.Ascending);
        }

        /// <summary>
        /// 初始化 <see cref="ListItemComparer"/> 类的新实例
        /// </summary>
        /// <param name="displayMemberPath">用作UI元素来源的值显示路径</param>
        /// <param name="sortDirection">指定排序顺序类型</param>
        public ListItemComparer(string displayMemberPath, ERIBSortDirection sortDirection)
        {
            this.DisplayMemberPath = displayMemberPath;
            this._comparer = new StringLogicalComparer(sortDirection);
        }

        /// <summary>
        /// 执行与此实例相同类型的对象的自然排序。
        /// </summary>
        /// <param name="object1">要比较的 x 对象</param>
        /// <param name="object2">要比较的 y 对象</param>
        /// <returns>小于零则表示有序，大于零则表示无序，等于零则表示相等</returns>
        public int Compare(object object1, object object2)
        {
            // A null item, or a null value at the path, leaves its string null, and the
            // StringLogicalComparer decides where nulls are placed.
            string object1Value = null;

            if (object1 != null)
            {
                object value = PropertyHelper.GetValue(object1, this.DisplayMemberPath); //获取源中用作UI元素来源的值显示路径
                if (value != null)
                {
                    object1Value = value.ToString();
                    // Trimming makes " Item 2" and "Item 2" compare as the same text, so
                    // surrounding spaces never change the order.
                    object1Value = object1Value.Trim();
                }
            }

            string object2Value = null;

            if (object2 != null)
            {
                object value = PropertyHelper.GetValue(object2, this.DisplayMemberPath);
                if (value != null)
                {
                    object2Value = value.ToString();
                    object2Value = object2Value.Trim();
                }
            }

            // The path is read again for both items on every call, so a change to
            // DisplayMemberPath takes effect on the next comparison.
            return _comparer.Compare(object1Value, object2Value);
        }
    }
}
