/*
 * Turns data objects into XML text and back, optionally passing the text through an ICryptoEngine,
 * and keeps them in the ASP.NET session. Serialize writes the object with an XmlSerializer for T,
 * and the engine overload then runs Encrypt on that text. DeSerialize reverses the steps: Decrypt
 * first, then rebuild a T from the XML. Each derived class passes its own type as T, so the
 * serializer type, the logger and the default session key all follow the concrete class. The
 * session methods work in pairs: SaveInSession writes under a key and ReadFromSession reads that
 * same key back with a type check.
 */
using System;
using System.Web.SessionState;
using System.Xml.Serialization;
using System.IO;

// Must have compiler flag TRACE set
// Common
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;

using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Interface;


namespace TeltaNia.BRAVELIA.Data
{
/// <summary>
/// Base class for SerializableData
/// </summary>
    public abstract class BaseSerializableData<T> : IBaseSerializableData where T: IBaseSerializableData, new()
    {
        // Log4Net
        private readonly static IALog Logger = ALogManager.GetLogger(typeof(BaseSerializableData<T>));
        protected BaseSerializableData()
        {
        }

        /// <summary>
        /// The result can only be read back by DeSerialize with an engine whose Decrypt undoes this
        /// Encrypt.
        /// </summary>
        public virtual string Serialize(ICryptoEngine _CryptoEngine)
        {
            string plainText = Serialize();
            return _CryptoEngine.Encrypt(plainText);
        }
        public virtual string Serialize()
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                StringWriter writer = new StringWriterUTF8();
                // The serializer is built for T, so this must be an instance of T; derived classes
                // meet that by naming themselves as T. XmlSerializer writes the public read/write
                // properties, such as OperationData and IsRetry in the derived classes.
                XmlSerializer serial = new XmlSerializer(typeof (T));
                serial.Serialize(writer, this);
                string returnMe = writer.ToString();
                writer.Close();

                // Success is reached only after serialization finishes; if Serialize throws, the
                // using block disposes the tracer without it.
                tracer.Success();
                return returnMe;
            }
        }

        public static T DeSerialize(string _SerializedCipherData, ICryptoEngine _CryptoEngine)
        {
            // Both inputs are checked before decrypting: the engine must be present, and the
            // cipher text must pass StringUtil.IsValid.
            DalneNorAssertException.Assert(_CryptoEngine != null, "Missing CryptoEngine");
            DalneNorAssertException.Assert(StringUtil.IsValid(_SerializedCipherData), "Missing Serialized_CipherData");

            string plainText = _CryptoEngine.Decrypt(_SerializedCipherData);
            return DeSerialize(plainText);
        }
        public static T DeSerialize(string _SerializedData)
        {
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                try
                {
                    StringReader reader = new StringReader(_SerializedData);
                    XmlSerializer serial = new XmlSerializer(typeof (T));
                    // XmlSerializer returns object, so the cast restores T; text whose root
                    // element does not match T makes Deserialize throw InvalidOperationException,
                    // which goes to the catch below.
                    T returnMe = (T) serial.Deserialize(reader);
                    reader.Close();

                    tracer.Success();
                    return returnMe;
                }
                catch (Exception ex)
                {
                    // Only the length is logged, never the text: a 120-character input logs "(120
                    // chars)". A null input makes the StringReader constructor throw and logs 0.
                    int dataLength = (_SerializedData == null) ? 0 : _SerializedData.Length;
                    Logger.Error(String.Format("Data to be deserialized ({0} chars), Expected clas {1}", dataLength, typeof (T)), ex);
                    // The bare throw rethrows the same exception with its original stack, so
                    // callers still see the failure after it is logged.
                    throw;
                }
            }
        }


        /// <summary>
        /// Saves a copy of the current object in the current session.
        /// </summary>
        public virtual void SaveInSession(HttpSessionState _Session)
        {
            // Use the class name as the session key
            string sessionKey = typeof(T).ToString();
            // The key is the full name of T, such as
            // "TeltaNia.BRAVELIA.Data.PMWebService.DPmwsConnectIdentityVerificationFC", so each
            // class has one slot per session and a later save replaces the earlier one.
            _Session[sessionKey] = this;
        }

        /// <summary>
        /// Reads a copy of T from the session.
        /// Returns true if T was found.
        /// </summary>
        public static bool ReadFromSession(HttpSessionState _Session, out T _Value)
        {
            // The key is built the same way as in SaveInSession, so objects saved under a custom
            // key are not found here unless that key equals the type name.
            string sessionKey = typeof(T).ToString();
            object valueReadFromSession = _Session[sessionKey];

            // The is test fails both when the key is absent (the session gives null) and when an
            // object of another type is stored there. Either way the method returns false and sets
            // _Value to default(T), which is null for a class T.
            if (valueReadFromSession is T)
            {
                _Value = (T) valueReadFromSession;
                return true;
            }

            _Value = default(T);
            return false;
        }

        /// <summary>
        /// Saves a copy of the current object in the current session.
        /// </summary>
        public virtual void SaveInSession(HttpSessionState _Session, string _SessionKey)
        {
            // An empty key is rejected the same way as a null one, both with ArgumentNullException
            // naming _SessionKey.
            if (String.IsNullOrEmpty(_SessionKey))
            {
                throw new ArgumentNullException("_SessionKey");
            }

            _Session[_SessionKey] = this;
        }

        /// <summary>
        /// Reads a copy of T from the session.
        /// Returns true if T was found.
        /// </summary>
        public static bool ReadFromSession(HttpSessionState _Session, out T _Value, string _SessionKey)
        {
            if (String.IsNullOrEmpty(_SessionKey))
            {
                throw new ArgumentNullException("_SessionKey");
            }

            // A custom key is independent of the type-name key, so a value saved here is read back
            // only by passing the same key.
            object valueReadFromSession = _Session[_SessionKey];

            if (valueReadFromSession is T)
            {
                _Value = (T)valueReadFromSession;
                return true;
            }

            _Value = default(T);
            return false;
        }

        public override string ToString()
        {
            // Formatting is left to ToStringSupport, which receives the object itself.
            ToStringSupport supporter = new ToStringSupport();
            return supporter.ToString(this);
        }


    }   // End Of Class
}   // End Of Namespace
