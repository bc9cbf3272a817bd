/*
 * Reindents an XML string: LoadXml parses it into a DOM, and Save writes it back through an
 * XmlWriter set for two-space indents and no XML declaration.
 */
using System.IO;
using System.Text;
using System.Xml;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Writes XML text indented, one element a line, for files that people read.
    /// </summary>
    internal static class NiceXmlUtil
    {
        internal static string NiceXml(string xml)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            StringBuilder builder = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, IndentChars = "  ", OmitXmlDeclaration = true };
            // Both writers are disposed, which flushes their buffered output, before the builder
            // is read.
            using (StringWriter stringWriter = new StringWriter(builder))
            using (XmlWriter writer = XmlWriter.Create(stringWriter, settings))
            {
                document.Save(writer);
            }
            return builder.ToString();
        }
    }
}
