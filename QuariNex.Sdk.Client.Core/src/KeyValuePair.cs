using System;
using System.Collections.Generic;

namespace QuariNex.Sdk.Client.Core
{
    /// <summary>
    /// Class for storing Key Value Pairs e.g. for a combo box ValueMember & DisplayMember
    /// </summary>
    public class KeyValuePair
    {
        public KeyValuePair() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyValuePair"/> class.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public KeyValuePair(string key, string value)
        {
            Key = key;
            Value = value;
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        public string Key { get; set; }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }
    }

    /// <summary>
    /// Class with implicit Parameters which will be replaced with the related value before calling Widget method e.g. with WidgetBase.GetParameter
    /// </summary>
    public class ParametersStrings : System.Windows.Markup.MarkupExtension
    {
        private string _parameter = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParametersStrings"/> class.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        public ParametersStrings(string parameter)
        {
            _parameter = parameter;
        }

        /// <summary>
        /// Returns the magic string
        /// </summary>
        /// <param name="serviceProvider">The service provider.</param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            switch (_parameter)
            {
                case "PAGE_CONTEXT":
                    return PAGE_CONTEXT;

                case "PAGE_PROJECT_URL":
                    return PAGE_PROJECT_URL;

                case "WIDGET_LASTDOCUMENTS_ACTIVECONTEXT":
                    return WIDGET_LASTDOCUMENTS_ACTIVECONTEXT;

                case "SYSTEM_CONFIGURATION":
                    return SYSTEM_CONFIGURATION;

                case "USER_CONFIGURATION":
                    return USER_CONFIGURATION;
            }

            return string.Empty;
        }

        /// <summary>
        /// Identifier for the LastDocument Widget with active context in the desktop
        /// </summary>
        public const string WIDGET_LASTDOCUMENTS_ACTIVECONTEXT = "%Widget.LastDocuments.ActiveContext%";

        /// <summary>
        /// Identifier for the page context in the desktop
        /// </summary>
        public const string PAGE_CONTEXT = "%Page.Context%";

        /// <summary>
        /// Identifier for the page project url in the desktop
        /// </summary>
        public const string PAGE_PROJECT_URL = "%Page.PRJWebUrl%";

        /// <summary>
        /// Identifier for the profile system configuration
        /// </summary>
        public const string SYSTEM_CONFIGURATION = "%Configuration.System%";

        /// <summary>
        /// Identifier for the profile user configuration
        /// </summary>
        public const string USER_CONFIGURATION = "%Configuration.User%";

    }

    /// <summary>
    /// Argument for the updated exposed parameter
    /// </summary>
    public class ParameterEventArgs : EventArgs
    {
        public string ParameterName { get; set; }
        public string ParameterValue { get; set; }
    }

}
