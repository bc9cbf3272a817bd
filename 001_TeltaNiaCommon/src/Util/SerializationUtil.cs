/*
 * Turns a TDataType object into bytes on a stream and back through three layers chosen by flags in
 * Settings: an XML or binary formatter, an optional Deflate or GZip compressor, and optional
 * Base64 text. The public Serialize and DeSerialize recheck the flags, pick the formatter and pass
 * it as a delegate to a private overload that wraps the compression and encoding layers around it.
 * Writing nests the formatter inside the compressor inside Base64, and reading peels these off in
 * reverse order, so both sides must use the same Settings.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;

namespace TeltaNia.Common.Util {
    /// <summary>
    /// The class constraint lets the readers cast with "as", so a stream holding an object of
    /// another type yields null instead of an exception.
    /// </summary>
    public class SerializationUtil<TDataType> where TDataType : class, new() {

        public SerializationUtil() {
        }

        /// <summary>
        /// Validates at once, so an inconsistent flag combination throws here rather than at first
        /// use.
        /// </summary>
        public SerializationUtil(SerializationSettings _Settings) {
            Settings = _Settings;
            ChekSettings();
        }

        public SerializationUtil(string _Settings) {
            // Parsing ignores case and, as Enum.Parse does for flag enums, accepts a
            // comma-separated list of names such as "SerializationXml, CompressionNone,
            // EncodingBase64"; an unknown name throws ArgumentException.
            this.Settings = (SerializationSettings)Enum.Parse(typeof(SerializationSettings), _Settings, true);
            ChekSettings();
        }

        /// <summary>
        /// Each of the three flag groups (format, compression, encoding) must have exactly one
        /// member set. Every failing group creates a new ArgumentException that wraps the previous
        /// one as InnerException, so one throw reports every problem. Example: SerializationXml |
        /// CompressionDeflate | CompressionGZip with no encoding flag throws the encoding error,
        /// whose inner exception is the compression error.
        /// </summary>
        private void ChekSettings() {
            ArgumentException vException = null;

            EnumWrapper<SerializationSettings> vSerialization = this.Settings & (SerializationSettings.SerializationBinary | SerializationSettings.SerializationXml);
            if (vSerialization.CountFlags() != 1) {
                vException = new ArgumentException(string.Format("None or multiple Serializations. Specified: '{0:G}', legal values: '{1:g}' ", vSerialization.Value, SerializationSettings.SerializationBinary | SerializationSettings.SerializationXml));
            }

            EnumWrapper<SerializationSettings> vCompression = this.Settings & (SerializationSettings.CompressionNone | SerializationSettings.CompressionDeflate | SerializationSettings.CompressionGZip);
            if (vCompression.CountFlags() != 1) {
                vException = new ArgumentException(string.Format("None or multiple Compressions. Specified: '{0:G}', legal values: '{1:g}' ", vCompression.Value, SerializationSettings.CompressionNone | SerializationSettings.CompressionDeflate | SerializationSettings.CompressionGZip), vException);
            }

            EnumWrapper<SerializationSettings> vEncoding = this.Settings & (SerializationSettings.EncodingNone | SerializationSettings.EncodingBase64);
            if (vEncoding.CountFlags() != 1) {
                vException = new ArgumentException(string.Format("None or multiple Encondings. Specified: '{0:G}', legal values: '{1:g}' ", vEncoding.Value, SerializationSettings.EncodingNone | SerializationSettings.EncodingBase64), vException);
            }

            if (vException != null) {
                throw vException;
            }
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private EnumWrapper<SerializationSettings> zSettings;
        /// <summary>
        /// The getter creates a wrapper on first read, so Settings never returns null, even after
        /// the parameterless constructor or after null is assigned.
        /// </summary>
        public EnumWrapper<SerializationSettings> Settings {
            [System.Diagnostics.DebuggerStepThrough()]
            get {
                return zSettings ?? (zSettings = new EnumWrapper<SerializationSettings>());
            }
            [System.Diagnostics.DebuggerStepThrough()]
              set {
                zSettings = value;
            }
        }

        /// <summary>
        /// Settings are rechecked on each call because the public setter can change them after
        /// construction; the chosen formatter is then handed to the layering overload.
        /// </summary>
        public void Serialize(Stream _Stream, TDataType _Data) {
            ChekSettings();
            if (this.Settings.HasFlag(SerializationSettings.SerializationXml)) {
                Serialize(_Stream, _Data, SerializeXml);
            } else if (this.Settings.HasFlag(SerializationSettings.SerializationBinary)) {
                Serialize(_Stream, _Data, SerializeBinary);
            } else {
                throw new ArgumentException(string.Format("No Serialization type, specify {0} ", SerializationSettings.SerializationBinary | SerializationSettings.SerializationXml));
            }
        }

        /// <summary>
        /// Mirrors Serialize; the returned object is null when the stream holds something that is
        /// not a TDataType.
        /// </summary>
        public TDataType DeSerialize(Stream _Stream) {
            ChekSettings();
            if (this.Settings.HasFlag(SerializationSettings.SerializationXml)) {
                return DeSerialize(_Stream, DeSerializeXml);
            } else if (this.Settings.HasFlag(SerializationSettings.SerializationBinary)) {
                return DeSerialize(_Stream, DeSerializeBinary);
            } else {
                throw new ArgumentException(string.Format("No Serialization type, specify {0} ", SerializationSettings.SerializationBinary | SerializationSettings.SerializationXml));
            }
        }

        private static void SerializeXml(Stream _Stream, TDataType _Data) {
            System.Xml.Serialization.XmlSerializer vSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TDataType));
            // The writer is not disposed here, so it does not close the stream it writes to.
            StreamWriter vStreamWriter = new StreamWriter(_Stream, System.Text.Encoding.UTF8);
            vSerializer.Serialize(vStreamWriter, _Data);
        }

        private static void SerializeBinary(Stream _Stream, TDataType _Data) {
            IFormatter vFormatter = new BinaryFormatter();
            vFormatter.Serialize(_Stream, _Data);
        }

        private delegate void SerializeDelegate(Stream _Stream, TDataType _Data);

        /// <summary>
        /// With EncodingBase64 the whole payload is first built in memory, optionally compressed,
        /// then written to _Stream as one UTF-8 Base64 string. Without it the formatter writes
        /// straight to _Stream or through a compressor around it. Disposing the compressor or the
        /// text writer also closes _Stream, so the caller's stream is closed afterwards on every
        /// path except plain uncompressed output.
        /// </summary>
        private void Serialize(Stream _Stream, TDataType _Data, SerializeDelegate _Serialize) {
            if (this.Settings.HasFlag(SerializationSettings.EncodingBase64)) {
                byte[] vTemp;
                using (MemoryStream m = new MemoryStream()) {
                    if (this.Settings.HasFlag(SerializationSettings.CompressionDeflate)) {
                        using (Stream c = new DeflateStream(m, CompressionMode.Compress)) {
                            _Serialize(c, _Data);
                        }
                    } else if (this.Settings.HasFlag(SerializationSettings.CompressionGZip)) {
                        using (Stream c = new GZipStream(m, CompressionMode.Compress)) {
                            _Serialize(c, _Data);
                        }
                    } else {
                        _Serialize(m, _Data);
                    }
                    // The compressor has already been disposed, so its final block is in m;
                    // MemoryStream.ToArray still returns the data after Close.
                    m.Close();
                    vTemp = m.ToArray();
                }
                // Base64 grows the payload by a third: 300 bytes become 400 characters.
                string vBase64String = Convert.ToBase64String(vTemp);
                using (var vStreamWriter = new StreamWriter(_Stream, Encoding.UTF8)) {
                    vStreamWriter.Write(vBase64String);
                    vStreamWriter.Flush();
                }

            } else if (this.Settings.HasFlag(SerializationSettings.CompressionDeflate)) {
                using (Stream c = new DeflateStream(_Stream, CompressionMode.Compress)) {
                    _Serialize(c, _Data);
                }
            } else if (this.Settings.HasFlag(SerializationSettings.CompressionGZip)) {
                using (Stream c = new GZipStream(_Stream, CompressionMode.Compress)) {
                    _Serialize(c, _Data);
                }
            } else {
                _Serialize(_Stream, _Data);
            }
        }

        private static TDataType DeSerializeXml(Stream _Stream) {
            System.Xml.Serialization.XmlSerializer vSerializer = new System.Xml.Serialization.XmlSerializer(typeof(TDataType));
            object vObj = vSerializer.Deserialize(_Stream);
            return vObj as TDataType;
        }

        private static TDataType DeSerializeBinary(Stream _Stream) {
            IFormatter vFormatter = new BinaryFormatter();
            object vObj = vFormatter.Deserialize(_Stream);
            return vObj as TDataType;
        }

        private delegate TDataType DeSerializeDelegate(Stream _Stream);

        /// <summary>
        /// Works in the reverse order of Serialize: read and decode Base64 from the rest of the
        /// stream, decompress, then run the formatter.
        /// </summary>
        private TDataType DeSerialize(Stream _Stream, DeSerializeDelegate _DeSerialize) {
            TDataType vResult;
            if (this.Settings.HasFlag(SerializationSettings.EncodingBase64)) {

                string vBase64String;
                // Disposing the reader closes _Stream; the reader's default UTF-8 decoding matches
                // the text written by Serialize.
                using (var vStreamReader = new StreamReader(_Stream)) {
                    vBase64String = vStreamReader.ReadToEnd();
                }

                // FromBase64String throws FormatException when the text read is not valid Base64.
                using (MemoryStream m = new MemoryStream(Convert.FromBase64String(vBase64String))) {
                    if (this.Settings.HasFlag(SerializationSettings.CompressionDeflate)) {
                        using (Stream c = new DeflateStream(m, CompressionMode.Decompress)) {
                            vResult = _DeSerialize(c);
                            c.Close();
                        }
                    } else if (this.Settings.HasFlag(SerializationSettings.CompressionGZip)) {
                        using (Stream c = new GZipStream(m, CompressionMode.Decompress)) {
                            vResult = _DeSerialize(c);
                            c.Close();
                        }
                    } else {
                        vResult = _DeSerialize(m);
                    }
                    m.Close();
                }

            } else if (this.Settings.HasFlag(SerializationSettings.CompressionDeflate)) {
                // Without Base64 the decompressor reads _Stream directly and closes it when
                // disposed.
                using (Stream c = new DeflateStream(_Stream, CompressionMode.Decompress)) {
                    vResult = _DeSerialize(c);
                    c.Close();
                }
            } else if (this.Settings.HasFlag(SerializationSettings.CompressionGZip)) {
                using (Stream c = new GZipStream(_Stream, CompressionMode.Decompress)) {
                    vResult = _DeSerialize(c);
                    c.Close();
                }
            } else {
                vResult = _DeSerialize(_Stream);
            }
            return vResult;
        }
    }
}
