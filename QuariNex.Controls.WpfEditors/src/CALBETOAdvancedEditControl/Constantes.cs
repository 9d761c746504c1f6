namespace QuariNex.Controls.WpfEditors.CALBETOAdvancedEditControl
{
    /// <summary>
    /// Include many constance value for whole project
    /// </summary>
    public class Constantes
    {
        /// <summary>
        /// all the constance string which are used for xml file operation
        /// </summary>
        #region xml element and attribute name strings
        public const string ATTRIBUTE_KEY = "Key";
        public const string ATTRIBUTE_TOKEN = "Token";
        public const string ATTRIBUTE_TOKEN_TOKENTYPE = "TokenType";
        public const string ATTRIBUTE_TOKEN_LINE = "Line";
        public const string ATTRIBUTE_TOKEN_CHARPOSITIONLINE = "CharPositionLine";
        public const string ATTRIBUTE_TEXT = "Text";
        public const string ATTRIBUTE_ADDITIONALINFO = "AdditionalInfo";
        public const string ATTRIBUTE_ADDITIONALINFO_DESCRIPTION = "Description";
        public const string TOKEN_INFO_SCHEMANAME = "TokenInfoXMLSchema";
        public const string TAG_NAME_TOKENTYPE = "TokenType";
        public const string TAG_NAME_CONFIGURATION_ITEM = "ConfigurationItem";
        public const string TAG_NAME_DOCUMENT_ELEMENT = "CALBETOAdvancedEditControlSection";
        #endregion

        #region Const string values for style definition

        public const string ATTRIBUTE_WAVE_LINE_COLOR = "WaveLineColor";
        public const string ATTRIBUTE_FONTFAMILY = "FontFamily";
        public const string ATTRIBUTE_FONTSIZE = "FontSize";
        public const string ATTRIBUTE_FONTSTYLE = "FontStyle";
        public const string ATTRIBUTE_FOREGCOLOR = "Foreground";
        public const string ATTRIBUTE_ICON = "Icon";
        public const string ATTRIBUTE_FONTWEIGHT = "FontWeight";
        public const string ATTRIBUTE_ISUNDERLINE = "IsUnderLine";

        #endregion

        /// <summary>
        /// Formats to query a token type setting entry using Xpath in the settings
        /// </summary>
        public const string XPATH_OF_CONFIGURATION_ITEM = "CALBETOAdvancedEditControlSection//ConfigurationItem[@Key=\"{0}\"]";
        
        /// <summary>
        /// standard font family name
        /// </summary>
        public const string DEFAULT_FONTFAMILY = "Arial";
       
    }
}
