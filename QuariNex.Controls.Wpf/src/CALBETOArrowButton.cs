/*
 * A toolbar toggle button whose look comes from a default style keyed to its own type, so the
 * theme template decides how it appears. Five boolean dependency properties, all false by default,
 * mark warnings, root position, a selected child and popup ability. The code here never reads
 * them, so they take effect only through bindings or triggers in the style. IsSelected is a plain
 * bool view of IsChecked. Once the template is applied, a left mouse press on its part named
 * GridArrow is forwarded to subscribers as the OnPopup event, separate from the normal check
 * toggling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Controls.Primitives;

namespace QuariNex.Controls.Wpf
{
    ///<summary>
    ///This class will control all the RIL3 Toolbar Arrow Buttons
    ///</summary>
    public class CALBETOArrowButton : ToggleButton
    {
        #region Members

        #region Dependency properties

        #region Dependency properties
        /// <summary>
        /// HasWarning Dependency Property
        /// </summary>
        public static readonly DependencyProperty HasWarningProperty =
            DependencyProperty.Register("HasWarning", typeof(bool), typeof(CALBETOArrowButton),
                new UIPropertyMetadata(false));

    /// <summary>
        /// HasWarningChild Dependency Property
        /// </summary>
        public static readonly DependencyProperty HasWarningChildProperty =
            DependencyProperty.Register("HasWarningChild", typeof(bool), typeof(CALBETOArrowButton),
                new UIPropertyMetadata(false));

        /// <summary>
        /// IsRoot Dependency Property
        /// </summary>
        public static readonly DependencyProperty IsRootProperty =
            DependencyProperty.Register("IsRoot", typeof(bool), typeof(CALBETOArrowButton),
                new UIPropertyMetadata(false));

        /// <summary>
        /// HasSelectedChild Dependency Property
        /// </summary>
        public static readonly DependencyProperty HasSelectedChildProperty =
            DependencyProperty.Register("HasSelectedChild", typeof(bool), typeof(CALBETOArrowButton),
                new UIPropertyMetadata(false));

        /// <summary>
        /// CanHasPopup Dependency Property
        /// </summary>
        public static readonly DependencyProperty CanHasPopupProperty =
            DependencyProperty.Register("CanHasPopup", typeof(bool), typeof(CALBETOArrowButton),
                new UIPropertyMetadata(false));
        #endregion
        #endregion

        #endregion

        #region Properties

        #region Dependency Properties
        /// <summary>
        /// Gets or sets if a button has warnings
        /// </summary>
        public bool HasWarning
        {
            // Being a dependency property, each change is seen at once by template triggers and
            // bindings that use it.
            get { return (bool)GetValue(HasWarningProperty); }
            set { SetValue(HasWarningProperty, value); }
        }

        /// <summary>
        /// Gets or sets if a button has warnings on its children
        /// </summary>
        public bool HasWarningChild
        {
            get { return (bool)GetValue(HasWarningChildProperty); }
            set { SetValue(HasWarningChildProperty, value); }
        }

        /// <summary>
        /// Gets or sets if a button is a root button
        /// </summary>
        public bool IsRoot
        {
            get { return (bool)GetValue(IsRootProperty); }
            set { SetValue(IsRootProperty, value); }
        }

        /// <summary>
        /// Gets or sets if a button has a seleted child
        /// </summary>
        public bool HasSelectedChild
        {
            get { return (bool)GetValue(HasSelectedChildProperty); }
            set { SetValue(HasSelectedChildProperty, value); }
        }

        /// <summary>
        /// Gets or sets if the button can popup a window
        /// </summary>
        public bool CanHasPopup
        {
            get { return (bool)GetValue(CanHasPopupProperty); }
            set { SetValue(CanHasPopupProperty, value); }
        }
        #endregion
        /// <summary>
        /// A shortcut for IsChecked
        /// </summary>
        public virtual bool IsSelected
        {
            // The cast unwraps the nullable IsChecked, so IsChecked must not be null: a
            // three-state button in its indeterminate state makes this getter throw
            // InvalidOperationException.
            get { return (bool)IsChecked; }
            // Writes the IsChecked dependency property directly, so Checked and Unchecked are
            // raised just as when IsChecked is set.
            set { SetValue(IsCheckedProperty, value); }
        }

        #endregion

        #region Events
        /// <summary>
        /// Raised only from the GridArrow mouse handler below, with this button as sender and the
        /// original mouse event arguments.
        /// </summary>
        public event MouseButtonEventHandler OnPopup;
        #endregion

        #region Constructors
        /// <summary>
        /// Static constructor
        /// </summary>
        static CALBETOArrowButton()
        {
            //This OverrideMetadata call tells the system that this element wants to provide
            //a style that is different than its base class.
            //This style is defined in themes\generic.xaml
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOArrowButton), new FrameworkPropertyMetadata(typeof(CALBETOArrowButton)));
        }
        #endregion
        #region Methods
        /// <summary>
        /// Null when the current template has no element named GridArrow or that element is not a
        /// Grid; it is protected so subclasses can reach the part.
        /// </summary>
        protected Grid m_Grid;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();


            // GetTemplateChild returns null for a missing name, and the as cast gives null for a
            // part of another type; either way no handler is attached and OnPopup never fires.
            m_Grid = GetTemplateChild("GridArrow") as Grid;

            if (m_Grid != null)
            {
                // Runs on every template application and hooks the grid of whichever template is
                // now in use.
                m_Grid.MouseLeftButtonDown += new MouseButtonEventHandler(m_Grid_MouseLeftButtonDown);
            }
        }

        void m_Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // With no subscribers the press does nothing beyond its normal routing.
            if (OnPopup != null)
                OnPopup(this, e);
        }


        #endregion
    }
}
