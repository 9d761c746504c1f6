/*
 * Holds the state of a read-only lookup: a selected item and a default item. Both are stored as
 * plain objects, and each setter raises a property-change notification. The constructor clears the
 * inherited ItemsSource, so a list has to be supplied later. GetDefaultItem returns the default
 * item cast to the caller's type.
 */
namespace QuariNex.Platform.Client.ViewModels
{
    using QuariNex.Platform.Client.Core;
    using QuariNex.Platform.Client.Logic;
    using QuariNex.Platform.Core;
    using QuariNex.Platform.Client.Common;
    using QuariNex.Platform.Localization;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Messaging;
    using GalaSoft.MvvmLight.Command;
    using System.ComponentModel.Composition;

    /// <summary>
    /// 这是用于选择控件的表现类
    /// </summary>
    public sealed class LookupReadOnlyViewModel : ReadOnlyViewModelBase
    {
        /// <summary>
        /// Untyped on purpose, so any item type from the lookup list can be held.
        /// </summary>
        private object _selItem = null;

        private object _defaultItem = null;

        /// <summary>
        /// 业务层构造表现模型.
        /// </summary>
        public LookupReadOnlyViewModel()
        {
            this.ItemsSource = null;
        }

        /// <summary>
        /// 选择对象.
        /// </summary>
        public object SelectedItem
        {
            get
            {
                return _selItem;
            }

            set
            {
                _selItem = value;
                // Raised on every assignment, even when the same value is set again.
                RaisePropertyChanged(() => this.SelectedItem);
            }
        }

        /// <summary>
        /// 默认选择对象.
        /// </summary>
        public object DefaultItem
        {
            get
            {
                return _defaultItem;
            }

            set
            {
                _defaultItem = value;
                RaisePropertyChanged(() => this.DefaultItem);
            }
        }

        /// <summary>
        /// 获得默认初始选择对象.
        /// </summary>
        /// <typeparam name="T">参数类型</typeparam>
        public T GetDefaultItem<T>()
        {
            // A direct cast: a mismatched type throws InvalidCastException, and a null default
            // item throws NullReferenceException when T is a non-nullable value type.
            return (T)DefaultItem;
        }
    }
}
