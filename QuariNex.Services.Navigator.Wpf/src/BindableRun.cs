/*
 * Adds a bindable BoundText property to a text Run and copies each new value into Run.Text.
 */
using System.Windows;
using System.Windows.Documents;

namespace QuariNex.Services.Navigator.Wpf
{
    public class BindableRun : Run
    {
        // Using a DependencyProperty as the backing store for BoundText.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty BoundTextProperty =
            DependencyProperty.Register("BoundText", typeof(string), typeof(BindableRun), new PropertyMetadata(onBoundTextChanged));

        /// <summary>
        /// Fires only when BoundText changes, so setting the same value again leaves a Text changed
        /// elsewhere untouched.
        /// </summary>
        private static void onBoundTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Run)d).Text = (string)e.NewValue;
        }

        public string BoundText
        {
            get { return (string)GetValue(BoundTextProperty); }
            set { SetValue(BoundTextProperty, value); }
        }
    }
}
