/*
 * Creates the link data model, and its XML serializer, for a data source kind: a spreadsheet
 * source gets the Excel model (sheet and cell), any other kind the plain link model.
 */
using System.Xml.Serialization;

namespace QuariNex.Controls.Wpf
{
    internal static class ModelFactory
    {
        public static ILinkDataModel CreateModel(EDataSource source)
        {
            return source == EDataSource.eExcel ? new ExcelLinkModel() : new LinkDataModel();
        }

        public static XmlSerializer CreateSerializer(EDataSource source)
        {
            return new XmlSerializer(source == EDataSource.eExcel ? typeof(ExcelLinkModel) : typeof(LinkDataModel));
        }
    }
}
