/*
 * Extends Expander with a group separator's display settings: whether expanding is allowed, the
 * separator and header text brushes, and the widths on each side of the header. Each setting is a
 * dependency property with a default, so a style or template can bind to it. The static
 * constructor makes the control look up its own theme style instead of the Expander one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf
{
    public class CALBETOGroupSeparator : Expander
    {
        
        public static readonly DependencyProperty AllowExpandProperty = DependencyProperty.Register("AllowExpand", typeof(bool), typeof(CALBETOGroupSeparator), new UIPropertyMetadata(true));

        /// <summary>
        /// The brush defaults come from system colors, read when the type is first initialised.
        /// </summary>
        public static readonly DependencyProperty SeparatorBackgroundProperty = DependencyProperty.Register("SeparatorBackground", typeof(Brush), typeof(CALBETOGroupSeparator), new UIPropertyMetadata(SystemColors.ControlDarkBrush));

        /// <summary>
        /// As star lengths, the defaults 1* and 7* share spare width in a 1:7 ratio. For example,
        /// 320 spare pixels become 40 and 280.
        /// </summary>
        public static readonly DependencyProperty WidthBeforeHeaderProperty = DependencyProperty.Register("WidthBeforeHeader", typeof(GridLength), typeof(CALBETOGroupSeparator), new UIPropertyMetadata(new GridLength(1.0, GridUnitType.Star)));

        public static readonly DependencyProperty WidthAfterHeaderProperty = DependencyProperty.Register("WidthAfterHeader", typeof(GridLength), typeof(CALBETOGroupSeparator), new UIPropertyMetadata(new GridLength(7.0, GridUnitType.Star)));

        public static readonly DependencyProperty HeaderTextColorProperty = DependencyProperty.Register("HeaderTextColor", typeof(Brush), typeof(CALBETOGroupSeparator), new UIPropertyMetadata(SystemColors.ControlTextBrush));

        static CALBETOGroupSeparator()
        {
            // Without this override the control would keep using the Expander style, because the
            // default style key is inherited.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOGroupSeparator), new FrameworkPropertyMetadata(typeof(CALBETOGroupSeparator)));
        }

        public CALBETOGroupSeparator()
        {
            ColumnDefinition widthBeforeHeader = new ColumnDefinition();
            widthBeforeHeader.Width = new GridLength(1, GridUnitType.Star);
        }

        public bool AllowExpand
        {
            get
            {
                return (bool)GetValue(AllowExpandProperty);
            }
            set
            {
                SetValue(AllowExpandProperty, value);
            }
        }
        public Brush SeparatorBackground
        {
            get
            {
                return (Brush)GetValue(SeparatorBackgroundProperty);
            }
            set
            {
                SetValue(SeparatorBackgroundProperty, value);
            }
        }

        public GridLength WidthBeforeHeader
        {
            get
            {
                return (GridLength)GetValue(WidthBeforeHeaderProperty);
            }
            set
            {
                SetValue(WidthBeforeHeaderProperty, value);
            }
        }

        public GridLength WidthAfterHeader
        {
            get
            {
                return (GridLength)GetValue(WidthAfterHeaderProperty);
            }
            set
            {
                SetValue(WidthAfterHeaderProperty, value);
            }
        }

        public Brush HeaderTextColor
        {
            get
            {
                return (Brush)GetValue(HeaderTextColorProperty);
            }
            set
            {
                SetValue(HeaderTextColorProperty, value);
            }
        }
    }
}
