/*
 * Holds the style of each token type (colour, font, size, style, weight, underline, icon) and the
 * syntax-error wave line colour for one configuration key, stored in an XML file that can hold
 * other keys as well. The constructor copies the token types, builds defaults with Reset, then
 * overlays whatever Load finds under the key. Save rewrites only this key's element, leaving other
 * keys untouched, then raises DataChanged whether or not a path is set. Reset swaps in new objects
 * and raises nothing, so holders of the old lists go stale.
 */
namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Configuration
{
    #region using

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using System.Xml;

    using QuariNex.Controls.Common;
    using QuariNex.Controls.Core;
    using QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Common;

    #endregion

    /// <summary>
    /// The style configuration of the token types of a parser, kept in the XML file <c>path</c> under
    /// CALBETOAdvancedEditControlSection/ConfigurationItem[@Key=<c>key</c>] (see <see cref="Constantes"/>).
    /// </summary>
    public class ConfigurationModel : IConfigurationModel
    {
        /// <summary>
        /// Materialized so the token types are enumerated once and Reset can rebuild from the same
        /// list.
        /// </summary>
        private readonly List<ITokenType> _tokenTypes;
        private readonly string _path;
        private readonly string _key;

        public ConfigurationModel(IEnumerable<ITokenType> tokenTypes, string path, string key)
        {
            _tokenTypes = tokenTypes.ToList();
            _path = path;
            _key = key;
            // Reset must run first: Load only updates existing entries and writes into
            // SyntaxErrorSetting, which would otherwise be null.
            Reset();
            Load();
        }

        public List<TokenTypeSettingEntry> TokenTypeSettings { get; private set; }

        public SyntaxErrorSettingEntry SyntaxErrorSetting { get; private set; }

        public event EventHandler DataChanged;

        /// <summary>
        /// Sets the default style: black Arial 12 for every token type, a red wave line for errors.
        /// </summary>
        public void Reset()
        {
            // Each entry gets its own TokenType copy, so Load replacing Icon changes the copy, not
            // the parser's token type.
            TokenTypeSettings = _tokenTypes.Select(t => new TokenTypeSettingEntry
            {
                TokenType = new TokenType { Key = t.Key, Name = t.Name, Icon = t.Icon },
                TextColor = Brushes.Black,
                FontFamily = new FontFamily(Constantes.DEFAULT_FONTFAMILY),
                FontSize = 12,
                FontStyle = FontStyles.Normal,
                FontWeight = FontWeights.Normal
            }).ToList();
            SyntaxErrorSetting = new SyntaxErrorSettingEntry { WaveLineColor = Brushes.Red };
        }

        /// <summary>
        /// Writes the configuration to its file (if a path is set) and tells the editor.
        /// </summary>
        public void Save()
        {
            if (!string.IsNullOrEmpty(_path))
            {
                var document = new XmlDocument();
                if (File.Exists(_path))
                {
                    document.Load(_path);
                }
                else
                {
                    document.AppendChild(document.CreateElement(Constantes.TAG_NAME_DOCUMENT_ELEMENT));
                }

                var item = document.SelectSingleNode(string.Format(Constantes.XPATH_OF_CONFIGURATION_ITEM, _key)) as XmlElement;
                if (item == null)
                {
                    item = document.CreateElement(Constantes.TAG_NAME_CONFIGURATION_ITEM);
                    item.SetAttribute(Constantes.ATTRIBUTE_KEY, _key);
                    document.DocumentElement.AppendChild(item);
                }

                // Emptying removes every child and attribute of the item, so the key is set again
                // and all token types are rewritten; elements for token types no longer known are
                // dropped.
                item.IsEmpty = true;
                item.SetAttribute(Constantes.ATTRIBUTE_KEY, _key);
                item.SetAttribute(Constantes.ATTRIBUTE_WAVE_LINE_COLOR, ConvertHelper.ConvertBrush2String(SyntaxErrorSetting.WaveLineColor));
                foreach (var setting in TokenTypeSettings)
                {
                    var element = document.CreateElement(Constantes.TAG_NAME_TOKENTYPE);
                    element.SetAttribute(Constantes.ATTRIBUTE_KEY, setting.TokenType.XmlKey);
                    element.SetAttribute(Constantes.ATTRIBUTE_FOREGCOLOR, ConvertHelper.ConvertBrush2String(setting.TextColor));
                    element.SetAttribute(Constantes.ATTRIBUTE_FONTFAMILY, setting.FontFamily.Source);
                    // Invariant culture matches the invariant int.Parse in Load, so the size reads
                    // back the same under any locale.
                    element.SetAttribute(Constantes.ATTRIBUTE_FONTSIZE, setting.FontSize.ToString(CultureInfo.InvariantCulture));
                    element.SetAttribute(Constantes.ATTRIBUTE_FONTSTYLE, setting.FontStyle.ToString());
                    element.SetAttribute(Constantes.ATTRIBUTE_FONTWEIGHT, setting.FontWeight.ToString());
                    element.SetAttribute(Constantes.ATTRIBUTE_ISUNDERLINE, setting.IsUnderLine.ToString());
                    element.SetAttribute(Constantes.ATTRIBUTE_ICON, ConvertHelper.ConvertBytes2String(setting.TokenType.Icon));
                    item.AppendChild(element);
                }

                document.Save(_path);
            }

            // Raised even without a path, so listeners restyle from the in-memory settings.
            if (DataChanged != null)
            {
                DataChanged(this, EventArgs.Empty);
            }
        }

        private void Load()
        {
            // With no path, no file or no item for the key, the defaults from Reset stay.
            if (string.IsNullOrEmpty(_path) || !File.Exists(_path))
            {
                return;
            }

            var document = new XmlDocument();
            document.Load(_path);
            var item = document.SelectSingleNode(string.Format(Constantes.XPATH_OF_CONFIGURATION_ITEM, _key)) as XmlElement;
            if (item == null)
            {
                return;
            }

            SyntaxErrorSetting.WaveLineColor = ConvertHelper.ConvertString2Brush(item.GetAttribute(Constantes.ATTRIBUTE_WAVE_LINE_COLOR));
            foreach (XmlElement element in item.SelectNodes(Constantes.TAG_NAME_TOKENTYPE))
            {
                // Elements whose key matches no known token type are skipped; if two elements
                // share a key, the later one wins.
                var setting = TokenTypeSettings.FirstOrDefault(s => s.TokenType.XmlKey == element.GetAttribute(Constantes.ATTRIBUTE_KEY));
                if (setting == null)
                {
                    continue;
                }

                setting.TextColor = ConvertHelper.ConvertString2Brush(element.GetAttribute(Constantes.ATTRIBUTE_FOREGCOLOR));
                setting.FontFamily = new FontFamily(element.GetAttribute(Constantes.ATTRIBUTE_FONTFAMILY));
                // GetAttribute gives an empty string for a missing attribute, so a missing size or
                // underline makes int.Parse or bool.Parse throw FormatException out of the
                // constructor, with earlier entries already updated.
                setting.FontSize = int.Parse(element.GetAttribute(Constantes.ATTRIBUTE_FONTSIZE), CultureInfo.InvariantCulture);
                setting.FontStyle = ConvertHelper.ConvertString2FontStyle(element.GetAttribute(Constantes.ATTRIBUTE_FONTSTYLE));
                setting.FontWeight = ConvertHelper.ConvertString2FontWeight(element.GetAttribute(Constantes.ATTRIBUTE_FONTWEIGHT));
                setting.IsUnderLine = bool.Parse(element.GetAttribute(Constantes.ATTRIBUTE_ISUNDERLINE));
                setting.TokenType.Icon = ConvertHelper.ConvertString2Bytes(element.GetAttribute(Constantes.ATTRIBUTE_ICON));
            }
        }
    }
}
