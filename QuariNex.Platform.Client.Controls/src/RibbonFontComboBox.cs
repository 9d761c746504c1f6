/*
 * Puts a font picker on a ribbon bar as a bar edit item whose editor is a font drop-down list. The
 * constructor assigns the font combo box settings held in a field to EditSettings, so each item
 * gets its own settings instance. It also carries an image alignment dependency property,
 * defaulting to Left, and a command kept in a plain field.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Office.UI;
using System.Windows;
using System.Windows.Input;

namespace QuariNex.Platform.Client.Controls
{
    public class RibbonFontComboBox : BarEditItem
    {
        private ComboBoxEditSettings _cbSettings = new FontComboBoxEditSettings();

        public static readonly DependencyProperty ImageAlignmentProperty = DependencyProperty.Register("ImageAlignment", typeof(System.Windows.HorizontalAlignment),
                                                                                                        typeof(RibbonFontComboBox), new System.Windows.PropertyMetadata(System.Windows.HorizontalAlignment.Left));
        public HorizontalAlignment ImageAlignment
        {
            get
            {
                return (HorizontalAlignment)GetValue(ImageAlignmentProperty);
            }
            set
            {
                SetValue(ImageAlignmentProperty, value);
            }
        }



        public RibbonFontComboBox()
        {
             this.EditSettings = _cbSettings;
        }

        private ICommand _iCommand;
        /// <summary>
        /// Only stores and returns the command; nothing in this class invokes it.
        /// </summary>
        public ICommand Command
        {
            get
            {
                return _iCommand;
            }
            set
            {
                this._iCommand = value;
            }
        }
    }
}
