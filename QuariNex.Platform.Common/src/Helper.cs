using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace QuariNex.Platform.Common
{
    /// <summary>
    /// XML (de)serialization of settings objects, and the thread culture of the product's language.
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

        /// <summary>
        /// Sets the calling thread's UI culture to the language that the environment variable CALBETO_LANGUAGE names.
        /// </summary>
        public static void SetCurrentThreadCultureInfo()
        {
            string language = Environment.GetEnvironmentVariable("CALBETO_LANGUAGE");
            if (!String.IsNullOrEmpty(language))
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);
            }
        }
    }
}
