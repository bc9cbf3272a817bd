using System;
using System.Xml;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Writes a DateTime or TimeSpan as one XML element holding its XML text form (round-trip
    /// date with its kind, ISO 8601 duration), and reads the value back from such an element,
    /// also when it is wrapped in an outer element such as "&lt;doc&gt;".
    /// </summary>
    public static class FirstClassSerializeToXml
    {
        public static string SerializeToXml(string _Name, DateTime _Value)
        {
            return Element(_Name, XmlConvert.ToString(_Value, XmlDateTimeSerializationMode.RoundtripKind));
        }

        public static string SerializeToXml(DateTime _Value)
        {
            return SerializeToXml(TypeCode.DateTime.ToString(), _Value);
        }

        public static string SerializeToXml(string _Name, TimeSpan _Value)
        {
            return Element(_Name, XmlConvert.ToString(_Value));
        }

        public static string SerializeToXml(TimeSpan _Value)
        {
            return SerializeToXml(typeof(TimeSpan).Name, _Value);
        }

        /// <summary>
        /// Null when the text is empty or not XML; a FormatException when the element holds no date.
        /// </summary>
        public static DateTime? DeserializeXmlToDateTimeRoundtrip(string _Xml)
        {
            string text = InnerValue(_Xml);
            return text == null ? (DateTime?)null : XmlConvert.ToDateTime(text, XmlDateTimeSerializationMode.RoundtripKind);
        }

        /// <summary>
        /// Null when the text is empty or not XML; a FormatException when the element holds no duration.
        /// </summary>
        public static TimeSpan? DeserializeXmlToTimeSpan(string _Xml)
        {
            string text = InnerValue(_Xml);
            return text == null ? (TimeSpan?)null : XmlConvert.ToTimeSpan(text);
        }

        private static string Element(string _Name, string _Text)
        {
            var doc = new XmlDocument();
            XmlElement element = doc.CreateElement(XmlConvert.EncodeLocalName(_Name));
            element.InnerText = _Text;
            return element.OuterXml;
        }

        /// <summary>
        /// The text of the innermost first element, or null.
        /// </summary>
        private static string InnerValue(string _Xml)
        {
            if (string.IsNullOrWhiteSpace(_Xml))
            {
                return null;
            }

            var doc = new XmlDocument();
            try
            {
                doc.LoadXml(_Xml);
            }
            catch (XmlException)
            {
                return null;
            }

            XmlNode node = doc.DocumentElement;
            while (node.FirstChild is XmlElement)
            {
                node = node.FirstChild;
            }

            return node.InnerText;
        }
    }
}
