/*
 * An attached property that limits how many characters can be typed into an editable ComboBox.
 * Once the combo box has loaded, the value is copied onto the text box inside its control
 * template.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuariNex.Controls.Wpf
{
    public class EditableComboBox
    {
        /// <summary>
        /// The metadata gives no default, so the default is 0, which TextBox.MaxLength treats as no
        /// limit.
        /// </summary>
        public static readonly DependencyProperty MaxLengthProperty =
            DependencyProperty.RegisterAttached("MaxLength", typeof(int), typeof(EditableComboBox),
                new UIPropertyMetadata(OnMaxLenghtChanged));

        public static int GetMaxLength(DependencyObject obj)
        {
            return (int)obj.GetValue(MaxLengthProperty);
        }

        public static void SetMaxLength(DependencyObject obj, int value)
        {
            obj.SetValue(MaxLengthProperty, value);
        }

        private static void OnMaxLenghtChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            var comboBox = obj as ComboBox;
            // The property is ignored on any element that is not a ComboBox.
            if (comboBox == null)
                return;

            //create a Anonymous Method
            comboBox.Loaded += (s, e) =>
                                   {
                                       //http://msdn.microsoft.com/zh-cn/library/ms754244.aspx
                                       var textBox =
                                           (TextBox)comboBox.Template.FindName("PART_EditableTextBox", comboBox);
                                       // PART_EditableTextBox is the editable text box in the
                                       // standard ComboBox template; a template without it leaves
                                       // the length unchanged.
                                       if (textBox == null)
                                           return;
                                        
                                       // The value is applied only on Loaded. Each earlier change
                                       // added its own handler, and the handlers run in the order
                                       // they were added, so the latest value is applied last.
                                       textBox.SetValue(TextBox.MaxLengthProperty, args.NewValue);
                                   };
        }
    }
}
