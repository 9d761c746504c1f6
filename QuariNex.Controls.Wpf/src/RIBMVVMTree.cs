using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;

using System.Windows.Controls.Primitives;

namespace QuariNex.Controls.Wpf
{
    public class RIBMVVMTree : CALBETOTree 
    {
        public static readonly DependencyProperty SelectedItem_Property =
            DependencyProperty.Register("SelItem", typeof(Object), typeof(RIBMVVMTree), new UIPropertyMetadata(null));

        public RIBMVVMTree()
        {
            SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(RIBMVVMTree_SelectedItemChanged);    
        }

        void RIBMVVMTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            SetValue(SelectedItem_Property, SelectedItem);
        }

        public Object SelItem
        {
            get { return GetValue(SelectedItem_Property); }
            set { SetValue(SelectedItem_Property, value); }
        }    
    }
}
