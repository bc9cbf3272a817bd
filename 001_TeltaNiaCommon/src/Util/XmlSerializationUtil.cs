/*
 * Fixes the base class to plain uncompressed XML and adds string-based calls. Serialize returns
 * the root element's XML without the XML declaration and without its first two attributes, and
 * DeSerialize turns a string back into a stream for the base reader.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace TeltaNia.Common.Util {
    public class XmlSerializationUtil<TDataType> : SerializationUtil<TDataType> where TDataType : class, new() {
        public XmlSerializationUtil()
            : base(SerializationSettings.CompressionNone | SerializationSettings.EncodingNone | SerializationSettings.SerializationXml) {
        }

        public string Serialize(TDataType _Data) {
            MemoryStream vMemoryStream = new MemoryStream();
            Serialize(vMemoryStream, _Data);
            vMemoryStream.Seek(0, SeekOrigin.Begin);

            XmlDocument vXmlDocument = new XmlDocument();
            StreamReader vStreamReader = new StreamReader(vMemoryStream);
            vXmlDocument.Load(vStreamReader);
            XmlNode vXmlNode = vXmlDocument.DocumentElement;
            // Removes the first two root attributes, which XmlSerializer by default fills with the
            // xsi and xsd namespace declarations.
            vXmlNode.Attributes.Remove(vXmlNode.Attributes[0]);
            vXmlNode.Attributes.Remove(vXmlNode.Attributes[0]);
            string vResult = vXmlNode.OuterXml;
            vMemoryStream.Close();
            return vResult;
        }

        public TDataType DeSerialize(string _Text) {
            MemoryStream vMemoryStream = new MemoryStream();
            StreamWriter vStreamWriter = new StreamWriter(vMemoryStream);
            // The text is written with the default UTF-8 writer and the stream is rewound, so the
            // base DeSerialize reads from the start.
            vStreamWriter.WriteLine(_Text);
            vStreamWriter.Flush();
            vMemoryStream.Seek(0, SeekOrigin.Begin);
            TDataType vResult = DeSerialize(vMemoryStream);
            vMemoryStream.Close();
            return vResult;
        }
    }
}
