/*
 * Keeps a column item's name text block and its view model's Width in step. After the template is
 * applied, the first size change of the text block may auto-fit the view model's Width to the
 * measured text. It then binds the text block's Width to that value, so later widths flow from the
 * view model to the view.
 */
using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using QuariNex.Services.Navigator.Wpf.Commands;
using QuariNex.Services.Navigator.Wpf.ViewModel;


namespace QuariNex.Services.Navigator.Wpf.View
{
    /// <summary>
    /// Interaction logic for CALBETOColumnItemView.xaml
    /// </summary>
    public partial class CALBETOColumnItemView : UserControl
    {
        private System.Windows.Controls.TextBlock _txbColumnItemName;
        public CALBETOColumnItemView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Overridden to watch the size of the column item name once the template is applied.
        /// </summary>
        public override void OnApplyTemplate()
        {
           
            base.OnApplyTemplate();
            
            _txbColumnItemName = this.Template.FindName("TxtColumnItemName", this) as TextBlock;
            if (_txbColumnItemName != null)
            {
                _txbColumnItemName.SizeChanged += new SizeChangedEventHandler(TxbColumnItemName_SizeChanged);
                
            }
        }

        private void TxbColumnItemName_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The binding check limits the fitting to the size changes before the binding is set;
            // once it exists, later size changes skip this whole block.
            if (_txbColumnItemName.GetBindingExpression(TextBlock.WidthProperty) == null)
            {
                ColumnItemViewModel colItemVM = this.DataContext as ColumnItemViewModel;
                if (colItemVM.ColumnRepository.ServiceGateway.GetSetAutoFittedNavigatorColumns() == true)
                {
                    if (colItemVM.Width < _txbColumnItemName.ActualWidth)
                    {
                        colItemVM.Width = _txbColumnItemName.ActualWidth;
                    }
                    else
                    {
                        // When auto-fitting is on and the text fits, the width shrinks by 45 but
                        // never below the text width; for example Width 200 with text 120 gives
                        // 155, while Width 150 with text 120 gives 120.
                        colItemVM.Width = Math.Max(colItemVM.Width - 45, _txbColumnItemName.ActualWidth);
                    }
                }
                Binding b = new Binding("Width");
                b.Source = colItemVM;
                _txbColumnItemName.SetBinding(TextBlock.WidthProperty, b);
            }
        }
    }
}
