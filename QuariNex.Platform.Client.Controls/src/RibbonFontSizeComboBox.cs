using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors.Settings;

namespace QuariNex.Platform.Client.Controls
{
    /// <summary>
    /// Puts a font size picker on a ribbon bar (the sibling of RibbonFontComboBox): a bar edit item whose
    /// editor is a drop-down list of the usual font sizes; the command is kept in a plain field.
    /// </summary>
    public class RibbonFontSizeComboBox : BarEditItem
    {
        private static readonly double[] _fontSizes = { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };

        private ComboBoxEditSettings _cbSettings = new ComboBoxEditSettings();

        public RibbonFontSizeComboBox()
        {
            foreach (double size in _fontSizes)
                _cbSettings.Items.Add(size);
            this.EditSettings = _cbSettings;
        }

        private ICommand _iCommand;

        public ICommand Command
        {
            get { return _iCommand; }
            set { this._iCommand = value; }
        }
    }
}
