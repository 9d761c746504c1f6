/*
 * Fills the view's font choices from the system font families and the three WPF font styles. It
 * then loads copies of the model's token-type settings and error wave-line brush into the view, so
 * edits stay in the view until they are saved. Saving copies each view entry back onto the model
 * entry at the same index, stores the brush, saves the model and closes the view; cancelling only
 * closes it. When the view is a ConfigurationView, its reset event resets the model and reloads
 * the view from it.
 */
namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Configuration
{
    #region using

    using System;
    using System.Windows;
    using System.Windows.Media;

    using QuariNex.Controls.Common;

    #endregion

    /// <summary>
    /// Shows an <see cref="IConfigurationModel"/> in an <see cref="IConfigurationView"/>: the view edits copies
    /// of the settings; OK writes them back and saves, Cancel drops them, Reset shows the defaults.
    /// </summary>
    public class ConfigurationPresenter
    {
        private readonly IConfigurationView _view;
        private readonly IConfigurationModel _model;

        public ConfigurationPresenter(IConfigurationView view, IConfigurationModel model)
        {
            _view = view;
            _model = model;

            foreach (var fontFamily in Fonts.SystemFontFamilies)
            {
                _view.SystemFontFamilies.Add(fontFamily);
            }

            _view.FontSytles.Add(FontStyles.Normal);
            _view.FontSytles.Add(FontStyles.Italic);
            _view.FontSytles.Add(FontStyles.Oblique);
            ShowModel();

            _view.Save += OnSave;
            _view.Cancel += (sender, e) => _view.Close();
            var window = view as ConfigurationView;
            if (window != null)
            {
                window.ConfigurationReset += (sender, e) =>
                {
                    _model.Reset();
                    ShowModel();
                };
            }
        }

        private void ShowModel()
        {
            // Clearing first lets the reset handler call this again without appending a second set
            // of entries.
            _view.TokenTypes.Clear();
            foreach (var setting in _model.TokenTypeSettings)
            {
                // Each entry is a fresh copy, so editing it in the view leaves the model's entry
                // unchanged until OnSave.
                _view.TokenTypes.Add(Copy(setting, new TokenTypeSettingEntry()));
            }

            _view.ErrorWaveColor = _model.SyntaxErrorSetting.WaveLineColor;
        }

        private void OnSave(object sender, EventArgs e)
        {
            // Pairs entries by index and relies on the view list having the order and count
            // ShowModel gave it; a view list longer than the model's makes the model index throw
            // ArgumentOutOfRangeException.
            for (int i = 0; i < _view.TokenTypes.Count; i++)
            {
                Copy(_view.TokenTypes[i], _model.TokenTypeSettings[i]);
            }

            _model.SyntaxErrorSetting.WaveLineColor = _view.ErrorWaveColor;
            _model.Save();
            _view.Close();
        }

        private static TokenTypeSettingEntry Copy(TokenTypeSettingEntry source, TokenTypeSettingEntry target)
        {
            // TokenType gets a new object carrying the four fields, so source and target never
            // share one TokenType instance; the other properties are assigned directly.
            target.TokenType = new TokenType { Key = source.TokenType.Key, XmlKey = source.TokenType.XmlKey, Name = source.TokenType.Name, Icon = source.TokenType.Icon };
            target.TextColor = source.TextColor;
            target.FontFamily = source.FontFamily;
            target.FontSize = source.FontSize;
            target.FontStyle = source.FontStyle;
            target.FontWeight = source.FontWeight;
            target.IsUnderLine = source.IsUnderLine;
            return target;
        }
    }
}
