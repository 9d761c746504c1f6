/*
 * Turns a ComboBox into a multi-select list: each item container gets a template made of a single
 * CheckBox showing the item. Clicking a box adds or removes that item in the caller-supplied
 * SelectedItems list. The list is read when containers are prepared, to pre-tick items, and is
 * changed in place on clicks, so no property-changed notification follows a click. SelectedItems
 * and the control itself are exposed through IRIBControl.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using QuariNex.Controls.Wpf.Interfaces;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// Interaction logic for CALBETOCheckComboBox.xaml
    /// </summary>
    public partial class CALBETOCheckComboBox : ComboBox, IRIBControl
    {
        #region Properties

        /// <summary>
        /// Defaults to null; the caller must assign a list, otherwise boxes start unticked and
        /// clicks are ignored.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register("SelectedItems", typeof(List<object>), typeof(CALBETOCheckComboBox),
            new UIPropertyMetadata(null, new PropertyChangedCallback((sender, e) => { })));

        #endregion Properties

        #region Constructor

        public CALBETOCheckComboBox()
        {
            InitializeComponent();
        }

        #endregion Constructor

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            // Built as a factory so a CheckBox is created each time the template is applied, with
            // the click handler attached to every box.
            FrameworkElementFactory chkBox = new FrameworkElementFactory(typeof(CheckBox));
            chkBox.SetValue(CheckBox.ContentProperty, item);
            chkBox.SetValue(CheckBox.MarginProperty, new Thickness(2));

            chkBox.AddHandler(CheckBox.ClickEvent, new RoutedEventHandler(ChkBox_Clicked));

            if (this.SelectedItems != null)
            {
                // Membership uses the list's Contains, so the item's Equals decides whether its
                // box starts ticked.
                if (this.SelectedItems.Contains(item) == true)
                {
                    chkBox.SetValue(CheckBox.IsCheckedProperty, true);
                }
            }

            ControlTemplate cmi = new ControlTemplate();
            // The template replaces the item's whole look, so the CheckBox is all that is shown
            // for the item.
            cmi.VisualTree = chkBox;

            ComboBoxItem cmbBxItm = element as ComboBoxItem;
            cmbBxItm.Template = cmi;

            base.PrepareContainerForItemOverride(cmbBxItm, item);
        }

        #region SelectedItems

        public List<object> SelectedItems
        {
            get { return (List<object>)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        #endregion SelectedItems

        #region EVENTS

        private void ChkBox_Clicked(object sender, RoutedEventArgs e)
        {
            CheckBox cBox = sender as CheckBox;

            if (cBox != null)
            {
                if (this.SelectedItems == null)
                    return;

                // IsChecked is already toggled when Click fires, so a ticked box adds its content
                // and an unticked one removes its first occurrence.
                if (cBox.IsChecked == true)
                {
                    this.SelectedItems.Add(cBox.Content);
                }
                else
                {
                    this.SelectedItems.Remove(cBox.Content);
                }
            }
        }

        #endregion EVENTS

        #region Interface

        /// <summary>
        /// Exposes the chosen items as the control's content.
        /// </summary>
        public object ControlContent
        {
            get
            {
                return SelectedItems;
            }
        }

        public System.Windows.Controls.Control CALBETOControl
        {
            get 
            {
                return this;
            }
        }

        #endregion Interface
    }
}
