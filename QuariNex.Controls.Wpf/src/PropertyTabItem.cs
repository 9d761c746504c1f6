/*
 * Tab item with a CanClose flag, its own default style, content stretched horizontally, and a
 * constructor that requires a header. The static constructor points the default style key at this
 * type, so a theme style defined for PropertyTabItem is applied instead of the plain TabItem
 * style. Both instance constructors go through the parameterless one, so every instance gets the
 * stretched content alignment.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace QuariNex.Controls.Wpf
{
    /// <summary>
    /// PropertyTabItem
    /// </summary>
    public class PropertyTabItem : TabItem
    {
        #region dependency properties

        /// <summary>
        /// Dependency property indicating if the TabItem is closable
        /// </summary>
        public static readonly DependencyProperty CanCloseProperty =
                    DependencyProperty.Register("CanClose",
                                                typeof(bool),
                                                typeof(PropertyTabItem),
                                                new PropertyMetadata(false)
                                                );


        #endregion

        #region constructors

        static PropertyTabItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PropertyTabItem),
                                                     new FrameworkPropertyMetadata(typeof(PropertyTabItem)));
        }

        public PropertyTabItem()
        {
            // Set locally here, so it overrides any value the style gives for this property.
            HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }


        /// <summary>
        /// Create a PropertyTabItem with Header and content.
        /// </summary>
        /// <param name="header"></param>
        /// <param name="content"></param>
        public PropertyTabItem(string header, object content)
            : this()
        {
            // An empty header is rejected as well as null; content may be null.
            if ( String.IsNullOrEmpty(header) )
            {
                throw new ArgumentNullException("header");
            }

            Header = header;
            Content = content;
        }

        #endregion

        #region properties

        /// <summary>
        /// Can the TabItem be closed by the user?
        /// </summary>
        public bool CanClose
        {
            get { return (bool)GetValue(CanCloseProperty); }
            set { SetValue(CanCloseProperty, value); }
        }

        #endregion
    }
}
