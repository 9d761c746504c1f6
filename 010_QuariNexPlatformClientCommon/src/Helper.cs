using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace QuariNex.Platform.Client.Common
{
    /// <summary>
    /// XML (de)serialization of settings objects.
    /// </summary>
    public static class Helper
    {
        public static string SerializeObject(object value)
        {
            var serializer = new XmlSerializer(value.GetType());
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                serializer.Serialize(writer, value);
            }
            return text.ToString();
        }

        public static object DeserializeObject(string xml, Type type)
        {
            var serializer = new XmlSerializer(type);
            using (var reader = new StringReader(xml))
            {
                return serializer.Deserialize(reader);
            }
        }
    }
}
