/*
 * Carries the items added to and removed from a selection for a routed selection-change
 * notification.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// 选择项改变的事件变元类
    /// </summary>
    public class SelectedListChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// 初始化选择内容改变的事件变元的新实例
        /// </summary>
        /// <param name="addedItems">改变后选择的内容</param>
        /// <param name="removedItems">改变前选择的内容</param>
        public SelectedListChangedEventArgs(System.Collections.IList addedItems, System.Collections.IList removedItems)
        {
            // The lists are stored as passed, so later changes to them show through AddedItems and
            // RemovedItems, and null is accepted. The base parameterless constructor leaves
            // RoutedEvent unset, so whoever raises the event must assign it first.
            this._addedItems = addedItems;
            this._removedItems = removedItems;
        }

        /// <summary>
        /// 获取一个集合值,改变后选择的内容
        /// </summary>
        public System.Collections.IList AddedItems
        {
            // Returns the same list object given to the constructor, which may be null.
            get { return _addedItems; }
        }
        /// <summary>
        /// 获取一个集合值,改变前选择的内容
        /// </summary>
        public System.Collections.IList RemovedItems
        {
            get { return _removedItems; }
        }
        // 构造方法
        #region 构造方法
        #endregion
        // 属性
        #region 属性
        #endregion
        // 方法
        #region 方法
        #region 重写方法
        #region 公开重写方法
        #endregion
        #region 受保护的重写方法
        #endregion
        #endregion
        #region 重载方法
        #region 公开重载方法
        #endregion
        #region 受保护的重载方法
        #endregion
        #endregion
        #endregion
        // 字段成员
        #region 成员
        #region 私有和保护
        System.Collections.IList _addedItems;
        System.Collections.IList _removedItems;
        #endregion
        #region 公开和内部
        #endregion
        #endregion
    }
}
