/*
 * Shows items under a header and subheader with a button that toggles between maximized and
 * minimized. The button's icon is the only record of that state. Each click reads the source of
 * the template's imgButton, swaps the Maximize and Minimize images, and raises Maximize with true
 * or false to match.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
namespace QuariNex.Controls.Wpf
{
    public class CALBETOWindowPanel : ItemsControl
    {
        #region Constants

        /// <summary>
        /// These names are matched against the icon's source string to tell which state the panel
        /// is in.
        /// </summary>
        private const String NAME_IMG_MAXIMIZE = "Maximize_16.png";
        private const String NAME_IMG_MINIMIZE = "Minimize_16.png";

        #endregion

        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(CALBETOWindowPanel), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty SubHeaderProperty =
           DependencyProperty.Register("SubHeader", typeof(string), typeof(CALBETOWindowPanel), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty SubHeaderToolTipProperty =
           DependencyProperty.Register("SubHeaderToolTip", typeof(string), typeof(CALBETOWindowPanel), new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty EnableMinMaxEventProperty =
            DependencyProperty.Register("EnableMinMaxEvent", typeof(bool), typeof(CALBETOWindowPanel), new UIPropertyMetadata(true));

        static CALBETOWindowPanel()
        {
            // Makes WPF use the theme style keyed by this type, whose template supplies
            // PART_Maximize and imgButton.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOWindowPanel), new FrameworkPropertyMetadata(typeof(CALBETOWindowPanel)));
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a Button named PART_Maximize, and the click handler is
            // attached each time a template is applied.
            Button btnMaximize = this.Template.FindName("PART_Maximize", this) as Button;
            btnMaximize.Click += new RoutedEventHandler(btnMinMax_Click);
        }

        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public string SubHeader
        {
            get { return (string)GetValue(SubHeaderProperty); }
            set { SetValue(SubHeaderProperty, value); }
        }


        public string SubHeaderToolTip
        {
            get { return (string)GetValue(SubHeaderToolTipProperty); }
            set { SetValue(SubHeaderToolTipProperty, value); }
        }


        public bool EnableMinMaxEvent
        {
            get { return (bool)GetValue(EnableMinMaxEventProperty); }
            set { SetValue(EnableMinMaxEventProperty, value); }
        }

        /// <summary>
        /// A visible maximize icon means the panel is normal, so a click switches to the minimize
        /// icon and raises Maximize(true); the reverse raises Maximize(false). If the source names
        /// neither image, nothing changes and no event fires.
        /// </summary>
        private void btnMinMax_Click(object sender, RoutedEventArgs e)
        {
            Image Icon = this.Template.FindName("imgButton", this) as Image;
            string source = Icon.Source.ToString();
            if (source.Contains(NAME_IMG_MAXIMIZE))
            {
                ImageSourceConverter c = new ImageSourceConverter();
                // The pack URI loads the image compiled into this control library, whichever
                // application hosts the panel.
                Icon.Source = c.ConvertFromString("pack://application:,,,/QuariNex.Controls.Wpf;Component/Resources/Minimize_16.png") as ImageSource;

                if (this.Maximize != null)
                    this.Maximize(true);
            }
            else if (source.Contains(NAME_IMG_MINIMIZE))
            {
                ImageSourceConverter c = new ImageSourceConverter();
                Icon.Source = c.ConvertFromString("pack://application:,,,/QuariNex.Controls.Wpf;Component/Resources/Maximize_16.png") as ImageSource;

                if (this.Maximize != null)
                    this.Maximize(false);
            }
        }

        #region MaximizeEvent
        /// <summary>
        /// Receives true when the panel is to be maximized and false when it is to be restored.
        /// </summary>
        public delegate void MaximizeEventHandler(bool isMaximize);
        public event MaximizeEventHandler Maximize;
        #endregion
    }
}
