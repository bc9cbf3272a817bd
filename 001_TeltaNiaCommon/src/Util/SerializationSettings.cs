/*
 * Combinable flags with compression, encoding and format in separate bit ranges, so GZip, Base64
 * and Xml together give 548.
 */
using System;

namespace TeltaNia.Common.Util {
    [Flags]
    public enum SerializationSettings {
        Default = 0,

        CompressionNone = 1,
        CompressionDeflate = 2,
        CompressionGZip = 4,

        EncodingNone = 16,
        EncodingBase64 = 32,

        SerializationBinary = 256,
        SerializationXml = 512
    }
}
