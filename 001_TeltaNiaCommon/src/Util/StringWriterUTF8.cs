using System;
using System.IO;
using System.Text;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// String Writer with UTF-8 encoding
    /// </summary>
    public class StringWriterUTF8 : StringWriter
    {
        /// <summary>
        /// UTF-8 encoding of the writer.
        /// </summary>
        public override Encoding Encoding
        {
            get
            {
                // Overridden because StringWriter reports UTF-16 by default, and XML writers take
                // the declared encoding from this property.
                return System.Text.Encoding.UTF8;
            }
        }
    }
}
