using System.Windows;
using System.Windows.Media;
using QuariNex.Controls.Common;

namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl.Configuration
{
    /// <summary>
    /// A configuration entry that stores settings for a single
    /// <see cref="TokenType"/>.
    /// </summary>
    public class TokenTypeSettingEntry
    {
        private TokenType _tokenType;
        private int _fontSize;

        /// <summary>
        /// Gets or sets the token type.
        /// </summary>
        /// <value>The token type.</value>
        public TokenType TokenType
        {
            get
            {
                if (null == _tokenType)
                    _tokenType = new TokenType();
                return _tokenType;
            }
            set { _tokenType = value; }
        }

        /// <summary>
        /// Gets or sets the color of the text.
        /// </summary>
        /// <value>The color of the text.</value>
        public Brush TextColor { get; set; }

        /// <summary>
        /// Gets or sets the size of the font of the token type.
        /// </summary>
        /// <value>The size of the font.</value>
        public int FontSize
        {
            get { return _fontSize; }
            set
            {
                if (value > 0)
                    _fontSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the font style.
        /// </summary>
        /// <value>The font style.</value>
        public FontStyle FontStyle { get; set; }

        /// <summary>
        /// Gets or sets the font family.
        /// </summary>
        /// <value>The font family.</value>
        public FontFamily FontFamily { get; set; }

        /// <summary>
        /// Gets or sets the font weight.
        /// </summary>
        /// <value>The font weight.</value>
        public FontWeight FontWeight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is underlined.
        /// </summary>
        /// <value><c>true</c> if this instance is underlined; otherwise, <c>false</c>.</value>
        public bool IsUnderLine { get; set; }
    }
}
