/*
 * Names a widget's assembly and type as strings; both start as empty strings rather than null,
 * although the setters accept null.
 */
using QuariNex.Platform.Client.Core;

namespace QuariNex.Platform.Client.Common
{
    public class WidgetSpecification : IWidgetSpecification
    {
        private string _assembly = string.Empty;
        private string _type = string.Empty;

        public string Assembly
        {
            get { return _assembly; }
            set { _assembly = value; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
