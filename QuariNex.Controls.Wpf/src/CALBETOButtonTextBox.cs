/*
 * Extends the text box with a row of buttons. The ButtonItems collection is handed to an
 * ItemsControl named ItemsCtrl in the control template. Because the collection is observable,
 * buttons added or removed later show up in that row.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    [TemplatePart(Type = typeof(CALBETOTextBox))]
    public class CALBETOButtonTextBox : CALBETOTextBox
    {
        private ItemsControl _ItemsCtrl;

        public static readonly DependencyProperty ButtonItemsProperty;

        static CALBETOButtonTextBox()
        {
            ButtonItemsProperty =
                DependencyProperty.Register("ButtonItems",
                typeof(ObservableCollection<Button>),
                typeof(CALBETOButtonTextBox),
                new FrameworkPropertyMetadata(null));

            // Points the default style key at this type, so the theme style for this type supplies
            // the template that holds ItemsCtrl.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOButtonTextBox), new FrameworkPropertyMetadata(typeof(CALBETOButtonTextBox)));
        }

        public CALBETOButtonTextBox()
            : base()
        {
            // The registered default is null, so each instance gets its own collection here
            // instead of sharing one.
            ButtonItems = new ObservableCollection<Button>();
        }

        public ObservableCollection<Button> ButtonItems
        {
            get
            {
                return (ObservableCollection<Button>)GetValue(ButtonItemsProperty);
            }
            set
            {
                SetValue(ButtonItemsProperty, value);
            }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _ItemsCtrl = GetTemplateChild("ItemsCtrl") as ItemsControl;
            // A template without ItemsCtrl simply shows no buttons.
            if (_ItemsCtrl != null)
            {
                _ItemsCtrl.ItemsSource = ButtonItems;
            }
        }

    }
}
