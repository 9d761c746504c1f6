/*
 * Dialog around a colour selector. OK raises ColorSelected with the picked colour as text and then
 * closes; Cancel closes without raising it. ColorString and SetDefaultSelectedColor pass straight
 * through to the embedded selector.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace QuariNex.Controls.Wpf.Controls
{
    /// <summary>
    /// Interaction logic for ColorSelectorDialog.xaml
    /// </summary>
    public partial class ColorSelectorDialog : DialogBase
    {
        public delegate void ColorSelectedEventHandler(object sender, ColorSelectedEventArgs e);
        public event ColorSelectedEventHandler ColorSelected;

        public ColorSelectorDialog()
        {
            InitializeComponent();
        }

        #region Public Properties
        public string ColorString
        {
            get { return colorSelector.ColorString; }
            set { colorSelector.ColorString = value; }
        }
        #endregion

        #region Public methods
        public void SetDefaultSelectedColor(Color cl)
        {
            colorSelector.SetPaletteSelectedItem(cl);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// ColorSelected is raised only when something has subscribed, and the dialog closes either
        /// way.
        /// </summary>
        private void OnRIBOKButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ColorSelected != null)
            {
                ColorSelectedEventArgs args = new ColorSelectedEventArgs();
                // Color.ToString gives the #AARRGGBB form, for example "#FFFF0000" for opaque red.
                args.SelectedColor = colorSelector.ColorPicker.Color.ToString();

                ColorSelected(this, args);
            }

            Close();
        }

        private void CALBETOCancelButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
