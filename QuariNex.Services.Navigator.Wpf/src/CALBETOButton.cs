/*
 * Provides a Button whose IsChecked flag turns true when the left mouse button is pressed on it
 * and false when the button is released. The constructor subscribes to the preview down and up
 * events, and their handlers write IsChecked through the CLR setter. That setter stores the
 * dependency property and then raises PropertyChanged, so both dependency-property bindings and
 * INotifyPropertyChanged listeners see the change. Alignment is a separate dependency property
 * whose default is Center.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Media;
using System.Windows.Input;

namespace QuariNex.Services.Navigator.Wpf
{
    public class CALBETOButton : Button, INotifyPropertyChanged
    {
        #region Dependency Properties
        public static readonly DependencyProperty AlignmentProperty = 
            DependencyProperty.Register("Alignment", typeof(HorizontalAlignment), typeof(CALBETOButton), 
            new UIPropertyMetadata(HorizontalAlignment.Center));
        /// <summary>
        /// IsChecked has no change callback, so PropertyChanged comes only from the CLR setter.
        /// Code that calls SetValue directly, including a binding writing into the property, does
        /// not raise it.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool), typeof(CALBETOButton), new UIPropertyMetadata(false));
        #endregion

        static CALBETOButton()
        {
            // Points the default style key at this type, so WPF looks up a theme style keyed by
            // CALBETOButton instead of using Button's style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOButton), new FrameworkPropertyMetadata(typeof(CALBETOButton)));
        }

        public CALBETOButton()
        {
            // Tunneling preview events run before Button's own mouse-down handling, which marks
            // the press as handled. Because of that, the flag still changes on every press.
            PreviewMouseLeftButtonDown += new MouseButtonEventHandler(CALBETOButton_PreviewMouseLeftButtonDown);
            PreviewMouseLeftButtonUp += new MouseButtonEventHandler(CALBETOButton_PreviewMouseLeftButtonUp);
        }

        void CALBETOButton_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            this.IsChecked = false;
        }

        void CALBETOButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            this.IsChecked = true;
        }
          
        public HorizontalAlignment Alignment
        {
            get { return (HorizontalAlignment)GetValue(AlignmentProperty); }
            set { SetValue(AlignmentProperty, value); }
        }

        public bool IsChecked
        {
            get { return (bool)GetValue(IsCheckedProperty); }
            set 
            { 
                SetValue(IsCheckedProperty, value);
                // Raised on every set, even when the value is unchanged. For example, two presses
                // without a release each raise the event.
                OnPropertyChanged("IsChecked");
            }
        }
        
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, args);
            }
        }
        #endregion
    }
}
