/*
 * An arrow button with its own default style that never stays checked. Every Checked event at once
 * sets IsChecked back to false, so a click raises Checked and then Unchecked and leaves the button
 * unchecked.
 */
using System.Windows;

namespace QuariNex.Controls.Wpf
{
    ///<summary>
    /// This class will control all the RIL3 Toolbar Arrow Jump Buttons
    ///</summary>
    public class CALBETOArrowJumpButton : CALBETOArrowButton
    {
        #region Constructor
        static CALBETOArrowJumpButton()
        {
            //This OverrideMetadata call tells the system that this element wants to provide
            //a style that is different than its base class.
            //This style is defined in themes\generic.xaml
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CALBETOArrowJumpButton), new FrameworkPropertyMetadata(typeof(CALBETOArrowJumpButton)));
        }
        #endregion

        #region Event

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            	
            // Added on each template application; any repeated handler only sets the same false
            // value again.
            Checked += new RoutedEventHandler(CALBETOArrowJumpButton_Checked);
        }

        void CALBETOArrowJumpButton_Checked(object sender, RoutedEventArgs e)
        {
            IsChecked = false;
        }
        #endregion
    }
}
