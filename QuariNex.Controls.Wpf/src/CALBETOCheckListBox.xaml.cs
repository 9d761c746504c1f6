/*
 * Shows each item of SelectionList as a check box in a ListBox and keeps SelectedList in step with
 * the items the user ticks. Setting SelectionList makes it the ItemsSource and checks
 * DisplayMemberPath against the first item, and setting DisplayMemberPath rebuilds the item
 * template. A preview mouse press sets IsMouseDown, and only the next SelectionChanged copies
 * added and removed items into SelectedList, so selection made from code is not written back.
 * Assigning SelectedList clears the current selection and reselects its items.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    public partial class CALBETOCheckListBox : ListBox, QuariNex.Controls.Wpf.Interfaces.IRIBControl
    {
        public static readonly DependencyProperty SelectionListProperty =
        DependencyProperty.Register("SelectionList", typeof(List<object>), typeof(CALBETOCheckListBox),
            new FrameworkPropertyMetadata(new List<object>(), OnSelectionListChanged));

        public static readonly DependencyProperty SelectedListProperty =
        DependencyProperty.Register("SelectedList", typeof(List<object>), typeof(CALBETOCheckListBox),
            new UIPropertyMetadata(new List<object>(), OnSelectedListChanged));

        public static readonly DependencyProperty DisplayMemberPathProperty =
        DependencyProperty.Register("DisplayMemberPath", typeof(string), typeof(CALBETOCheckListBox),
            new FrameworkPropertyMetadata(string.Empty));

        /// <summary>
        /// Set by any mouse press on the list and cleared after one selection change or a reset, so
        /// it lets exactly one SelectionChanged through.
        /// </summary>
        private bool IsMouseDown = false;

        public CALBETOCheckListBox()
        {
            SetValue(SelectedListProperty, new List<object>());
            this.InitializeComponent();
        }
        private void CALBETOCheckListBox_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void CALBETOCheckListBox_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            IsMouseDown = true;
        }

        private void CALBETOCheckListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Changes raised by SelectedItems.Add in the SelectedList setter arrive with the
                // flag off and are skipped, so those items are not added again to the list they
                // came from.
                if (IsMouseDown)
                {
                    foreach (object item in e.AddedItems)
                    {
                        SelectedList.Add(item);
                    }
                    foreach (object item in e.RemovedItems)
                    {
                        SelectedList.Remove(item);
                    }
                    IsMouseDown = false;
                }
            }
            catch
            {
                MessageBox.Show(QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETOCheckListBox_SelectionChangeItemError);
            }
        }


        private DataTemplate CreateDataTemplate()
        {
            // Each row is a CheckBox whose content follows DisplayMemberPath on the row's item; an
            // empty path binds to the item itself.
            var factory = new FrameworkElementFactory(typeof(CheckBox));

            var binding = new Binding();
            binding.Path = new PropertyPath(DisplayMemberPath);
            factory.SetValue(ContentControl.ContentProperty, binding);

            var isSelectedBinding = new Binding();
            // IsChecked binds to the IsSelected of the enclosing ListBoxItem. IsChecked binds
            // two-way by default, so ticking the box selects the row and raises SelectionChanged.
            isSelectedBinding.RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor);
            isSelectedBinding.RelativeSource.AncestorType = typeof(ListBoxItem);
            isSelectedBinding.Path = new PropertyPath(ListBox.IsSelectedProperty);
            factory.SetValue(CheckBox.IsCheckedProperty, isSelectedBinding);

            return new DataTemplate() { VisualTree = factory };
        }

        private void ResetCheckListBox()
        {
            IsMouseDown = false;
            // Only the visible selection is cleared; SelectedList itself is left as is.
            SelectedItems.Clear();
        }

        private void ValidateDisplayMemberPath()
        {
            if (SelectionList != null && SelectionList.Count != 0)
            {
                if (DisplayMemberPath != string.Empty)
                {
                    // Only the first item is probed. Any exception from the lookup shows the
                    // localized error with the path and the item's type name.
                    object item = SelectionList[0];
                    string name = DisplayMemberPath;
                    Type type = null;
                    try
                    {
                        type = item.GetType();
                        QuariNex.Controls.Wpf.Utils.PropertyHelper.GetValue(item, name);
                    }
                    catch
                    {

                        MessageBox.Show(
                            string.Format(QuariNex.Controls.Localization.Properties.Resources.ControlGallery_Wpf_ERR_CALBETOCheckListBox_ValidateDisplayError, name, type != null ? type.FullName : string.Empty));
                    }
                }
            }
        }

        public List<object> SelectionList
        {
            get { return (List<object>)GetValue(SelectionListProperty); }
            set { SetValue(SelectionListProperty, value); }
        }

        private static void OnSelectionListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var current = d as CALBETOCheckListBox;

            current.ItemsSource = e.NewValue as List<object>;
            current.ValidateDisplayMemberPath();
        }

        public List<object> SelectedList
        {
            get { return (List<object>)GetValue(SelectedListProperty); }
            set
            {
                // When the list changes, SetValue first runs OnSelectedListChanged, which clears
                // SelectedItems; the loop then selects the new list's items. Bindings set the
                // value without this setter, so for them only the clearing happens.
                SetValue(SelectedListProperty, value);
                foreach (object item in SelectedList)
                {
                    SelectedItems.Add(item);
                }
            }
        }

        private static void OnSelectedListChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var current = d as CALBETOCheckListBox;
            current.ResetCheckListBox();
        }

        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set
            {
                SetValue(DisplayMemberPathProperty, value);
                // The template is rebuilt here, after the new path is stored, because
                // CreateDataTemplate reads DisplayMemberPath.
                this.ItemTemplate = CreateDataTemplate();
                ValidateDisplayMemberPath();
            }
        }

        public object ControlContent
        {
            get { return SelectedList; }
        }

        public Control CALBETOControl
        {
            get { return this; }
        }
    }
}
