/*
 * Turns one reset-password response object into an XML document and back, optionally wrapping the
 * XML in an ICryptoEngine encryption layer. Serialize(String) creates an XmlPropertyUtil over an
 * empty root element and writes every property under a ContainerKey. The static
 * DeSerialize(String) reads the same keys back into a new instance, mostly straight into the
 * backing fields. Two config-file settings shape the written form: an integer format version
 * decides whether OperationStatus travels as a typed enum or as its name, and a boolean decides
 * whether the three VPN flags are written as lowercase text. The crypto overloads add Encrypt
 * after serializing and Decrypt before deserializing.
 */
using System;
using TeltaNia.Common.Config;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Interface;



namespace TeltaNia.BRAVELIA.Data.OpenService
{
    /// <summary>
    /// Data holder made of public properties over backing fields, plus paired serialize and
    /// deserialize methods; every setter only assigns its field, except OperationStatus, which
    /// validates first.
    /// </summary>
    public class DWindowsClientGetResetPasswordData_Down
    {
        #region Constructors

        /// <summary>
        /// Keys handed to XmlPropertyUtil.Set and Get to address each property in the XML; a value
        /// round-trips only when both sides use the same key. The enum is protected, so derived
        /// classes can reuse it.
        /// </summary>
        protected enum ContainerKey
            : int
        {
            OperationStatus = 1,
            Domain = 2,
            DomainControllerData = 3,
            EncryptedPassword = 4,
            ImpersonationRetryCount = 5,
            ImpersonationWaitAfter = 6,
            ImpersonationWaitBefore = 7,
            ImpersonationWaitBetweenRetries = 8,
            InitialTrackname = 9,
            PasswordSource = 10,
            UserID = 11,
            VpnAllowed = 12,
            VpnCloseScript = 13,
            VpnCloseWaitAfter = 14,
            VpnCloseWaitBefore = 15,
            VpnCloseWaitOn = 16,
            VpnEnabled = 17,
            VpnLicensed = 18,
            VpnOpenScript = 19,
            VpnOpenWaitAfter = 20,
            VpnOpenWaitBefore = 21,
            VpnOpenWaitOn = 22,
            VpnPassword = 23,
            VpnProfile = 24,
            VpnUsername = 25,
            WCSessionInfoGUID = 26,
            WCSessionInfoHostname = 27,
            WCSessionInfoTimestamp = 28,
            VerifyFileSigningOfCommandLineScripts = 50,
            SignerCertificateRevocationMode = 51,
            SignerCertificateRevocationFlag = 52,
            SignerCertificateVerificationFlags = 53,
            SignerCertificateThumbprint = 54,
        }

        /// <summary>
        /// Uses the class name as the root tag; the encrypting Serialize overload relies on this
        /// overload.
        /// </summary>
        public String Serialize()
        {
            return Serialize("DWindowsClientGetResetPasswordData_Down");
        }
		/// <summary>
		/// Writes every property as a child of a root element named by _tag and returns the
		/// resulting XML text.
		/// </summary>
		public String Serialize(String _tag)
		{
			// The format string puts _tag into both the opening and the closing tag, e.g. _tag
			// "Foo" gives <Foo xmlns:xsi=... xmlns:xsd=...></Foo>; the doubled quotes are how a
			// verbatim string holds a literal quote character.
			var x = new XmlPropertyUtil( String.Format(@"<?xml version=""1.0"" encoding=""utf-8""?>
<{0} xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""></{0}>", _tag), false /* bool _UpcaseTags */ );
			// Both flags are set before the first Set call, and DeSerialize sets them the same
			// way, so writing and reading run XmlPropertyUtil with matching settings.
			x.ThrowExceptionAtFail = false;
			x.TreatEmptyAsNull = false;

            // Read from the config file on every call, with 2 as the default; unlike DeSerialize,
            // there is no try/catch or registry fallback around it, so an exception here reaches
            // the caller.
            var WindowsClient_GetResetPasswordDataDown_XmlFormatVersion = new ConfigInteger   ( "WindowsClient_GetResetPasswordDataDown_XmlFormatVersion",     2, ConfigBase.ConfigSource.ConfigFile ) ;
            // Defaults to true, so unless the config file says otherwise the VPN flags are written
            // as lowercase strings.
            var WindowsClient_GetResetPasswordDataDown_XmlBooleanHack   = new ConfigBoolean   ( "WindowsClient_GetResetPasswordDataDown_XmlBooleanHack",       true, ConfigBase.ConfigSource.ConfigFile ) ;
            
            // Only the exact value 1 writes the enum through the typed Set overload; every other
            // value, including 0 or a negative number, takes the else branch and writes the member
            // name.
            if( 1 == WindowsClient_GetResetPasswordDataDown_XmlFormatVersion.Value() ) 
            {
			    x.Set(ContainerKey.OperationStatus, this.OperationStatus);
            }
            else
            {
			    // ToString on a defined enum value yields its member name, which DeSerialize turns
			    // back into the enum with Enum.Parse when its version is 2 or more.
			    x.Set(ContainerKey.OperationStatus, this.OperationStatus.ToString() );
		    }

			// The remaining values are written in ContainerKey order through the Set overload that
			// matches each property type; Int32 values get no range check, so negative waits or
			// retry counts are written as given.
			x.Set(ContainerKey.Domain, this.Domain);
			x.Set(ContainerKey.DomainControllerData, this.DomainControllerData);
			x.Set(ContainerKey.EncryptedPassword, this.EncryptedPassword);
			x.Set(ContainerKey.ImpersonationRetryCount, this.ImpersonationRetryCount);
			x.Set(ContainerKey.ImpersonationWaitAfter, this.ImpersonationWaitAfter);
			x.Set(ContainerKey.ImpersonationWaitBefore, this.ImpersonationWaitBefore);
			x.Set(ContainerKey.ImpersonationWaitBetweenRetries, this.ImpersonationWaitBetweenRetries);
			x.Set(ContainerKey.InitialTrackname, this.InitialTrackname);
			x.Set(ContainerKey.PasswordSource, this.PasswordSource);
			x.Set(ContainerKey.UserID, this.UserID);

			// Consulted only on the writing side; DeSerialize reads the flags the same way
			// whatever this setting is.
			if( WindowsClient_GetResetPasswordDataDown_XmlBooleanHack.Value() )
            {
			    // Boolean.ToString gives "True" or "False"; ToLower turns that into "true" or
			    // "false", the lexical form of an XML Schema boolean.
			    x.Set(ContainerKey.VpnAllowed, this.VpnAllowed.ToString().ToLower() );
            }
            else 
            {
                x.Set(ContainerKey.VpnAllowed, this.VpnAllowed);
            }

			x.Set(ContainerKey.VpnCloseScript, this.VpnCloseScript);
			x.Set(ContainerKey.VpnCloseWaitAfter, this.VpnCloseWaitAfter);
			x.Set(ContainerKey.VpnCloseWaitBefore, this.VpnCloseWaitBefore);
			x.Set(ContainerKey.VpnCloseWaitOn, this.VpnCloseWaitOn);

            // Uses the same config object as the VpnAllowed branch, so VpnEnabled and VpnLicensed
            // are encoded the same way as VpnAllowed.
            if( WindowsClient_GetResetPasswordDataDown_XmlBooleanHack.Value() )
            {
			    x.Set(ContainerKey.VpnEnabled, this.VpnEnabled.ToString().ToLower() );
			    x.Set(ContainerKey.VpnLicensed, this.VpnLicensed.ToString().ToLower() );
            }
            else 
            {
			    x.Set(ContainerKey.VpnEnabled, this.VpnEnabled );
			    x.Set(ContainerKey.VpnLicensed, this.VpnLicensed );
            }

			x.Set(ContainerKey.VpnOpenScript, this.VpnOpenScript);
			x.Set(ContainerKey.VpnOpenWaitAfter, this.VpnOpenWaitAfter);
			x.Set(ContainerKey.VpnOpenWaitBefore, this.VpnOpenWaitBefore);
			x.Set(ContainerKey.VpnOpenWaitOn, this.VpnOpenWaitOn);
			x.Set(ContainerKey.VpnPassword, this.VpnPassword);
			x.Set(ContainerKey.VpnProfile, this.VpnProfile);
			x.Set(ContainerKey.VpnUsername, this.VpnUsername);
			x.Set(ContainerKey.WCSessionInfoGUID, this.WCSessionInfoGUID);
			x.Set(ContainerKey.WCSessionInfoHostname, this.WCSessionInfoHostname);
			x.Set(ContainerKey.WCSessionInfoTimestamp, this.WCSessionInfoTimestamp);

            // Returns the XML text that XmlPropertyUtil holds after all Set calls.
            return x.ToString();

		}
        /// <summary>
        /// Serializes with the class-name root tag, then encrypts the whole XML as one string; the
        /// matching reader is the DeSerialize overload that takes an ICryptoEngine.
        /// </summary>
        public String Serialize( ICryptoEngine _CryptoEngine, Int32 formatVersion )
        {
            var plainText = Serialize();
            // VersionCode.VERSION_1 is fixed here, so every message from this method is encrypted
            // under that crypto version.
            var _Result = _CryptoEngine.Encrypt(plainText, VersionCode.VERSION_1);
            return _Result;
        }
        /// <summary>
        /// Builds a new instance from XML text. Most values go straight into the backing fields
        /// through out arguments, because C# cannot pass a property as an out argument; as a
        /// result, their setters are never run.
        /// </summary>
        public static DWindowsClientGetResetPasswordData_Down DeSerialize(String _SerializedObject)
        {
            // Until Get fills them, the fields hold type defaults: null strings, false booleans
            // and 0 integers.
            var _Result = new DWindowsClientGetResetPasswordData_Down();

			// Parses the incoming text with tag upcasing off, the same as Serialize.
			var x = new XmlPropertyUtil(_SerializedObject, false /* bool _UpcaseTags */);
			x.ThrowExceptionAtFail = false;
			x.ThrowExceptionAtFail = false;
			x.TreatEmptyAsNull = false;

            // Starts at 2, so if neither config lookup below succeeds, the reader uses the name
            // form of OperationStatus.
            var formatVersion = 2;
            try
            {
                // First choice is the same config-file key that Serialize reads, with default 2.
                var WindowsClient_GetResetPasswordDataDown_XmlFormatVersion = new ConfigInteger   ( "WindowsClient_GetResetPasswordDataDown_XmlFormatVersion",     2, ConfigBase.ConfigSource.ConfigFile ) ;
                formatVersion = WindowsClient_GetResetPasswordDataDown_XmlFormatVersion.Value();
            }
            catch
            {
                try
                {
                    // Fallback key without the WindowsClient_ prefix, looked up in both the config
                    // file and the machine registry; it is reached only when the first lookup
                    // throws.
                    var y = new ConfigInteger( "GetResetPasswordDataDown_XmlFormatVersion", 2, ConfigBase.ConfigSource.ConfigFile | ConfigBase.ConfigSource.MachineRegistry );
                    formatVersion = y.Value();
                }
                catch
                {
                    // Both lookups threw, so the version stays 2 and OperationStatus is read as a
                    // name.
                    formatVersion = 2;
                }
            }

            // Version 1 reads the typed value and 2 or more reads a name; a version of 0 or below
            // reads nothing, which leaves OperationStatus at its default.
            if( 1 == formatVersion )
            {
                OperationStatus _OperationStatus;
			    // Goes through a local and then the property setter, so a value that is not a
			    // defined OperationStatus member throws ArgumentOutOfRangeException instead of
			    // being stored.
			    x.Get(ContainerKey.OperationStatus, out _OperationStatus);
                _Result.OperationStatus = _OperationStatus;
            }
            else if( 2 <= formatVersion ) 
            {
                String _OperationStatus;
			    x.Get(ContainerKey.OperationStatus, out _OperationStatus);
                // Parsing ignores case, so a name in any casing maps to the same member. A null or
                // unknown name makes Enum.Parse throw. A numeric string that parses but matches no
                // defined member is rejected by the setter.
                _Result.OperationStatus = (OperationStatus) Enum.Parse( typeof( OperationStatus), _OperationStatus, true );
            }


			// Remaining values are read in the order Serialize writes them, each straight into its
			// backing field.
			x.Get(ContainerKey.Domain, out _Result.zDomain);
			x.Get(ContainerKey.DomainControllerData, out _Result.zDomainControllerData);
			x.Get(ContainerKey.EncryptedPassword, out _Result.zEncryptedPassword);
			x.Get(ContainerKey.ImpersonationRetryCount, out _Result.zImpersonationRetryCount);
			x.Get(ContainerKey.ImpersonationWaitAfter, out _Result.zImpersonationWaitAfter);
			x.Get(ContainerKey.ImpersonationWaitBefore, out _Result.zImpersonationWaitBefore);
			x.Get(ContainerKey.ImpersonationWaitBetweenRetries, out _Result.zImpersonationWaitBetweenRetries);
			x.Get(ContainerKey.InitialTrackname, out _Result.zInitialTrackname);
			x.Get(ContainerKey.PasswordSource, out _Result.zPasswordSource);
			x.Get(ContainerKey.UserID, out _Result.zUserID);
			// Read with the Boolean Get overload whatever the XmlBooleanHack setting is.
			x.Get(ContainerKey.VpnAllowed, out _Result.zVpnAllowed);
			x.Get(ContainerKey.VpnCloseScript, out _Result.zVpnCloseScript);
			x.Get(ContainerKey.VpnCloseWaitAfter, out _Result.zVpnCloseWaitAfter);
			x.Get(ContainerKey.VpnCloseWaitBefore, out _Result.zVpnCloseWaitBefore);
			x.Get(ContainerKey.VpnCloseWaitOn, out _Result.zVpnCloseWaitOn);
			x.Get(ContainerKey.VpnEnabled, out _Result.zVpnEnabled);
			x.Get(ContainerKey.VpnLicensed, out _Result.zVpnLicensed);
			x.Get(ContainerKey.VpnOpenScript, out _Result.zVpnOpenScript);
			x.Get(ContainerKey.VpnOpenWaitAfter, out _Result.zVpnOpenWaitAfter);
			x.Get(ContainerKey.VpnOpenWaitBefore, out _Result.zVpnOpenWaitBefore);
			x.Get(ContainerKey.VpnOpenWaitOn, out _Result.zVpnOpenWaitOn);
			x.Get(ContainerKey.VpnPassword, out _Result.zVpnPassword);
			x.Get(ContainerKey.VpnProfile, out _Result.zVpnProfile);
			x.Get(ContainerKey.VpnUsername, out _Result.zVpnUsername);
			x.Get(ContainerKey.WCSessionInfoGUID, out _Result.zWCSessionInfoGUID);
			x.Get(ContainerKey.WCSessionInfoHostname, out _Result.zWCSessionInfoHostname);
			x.Get(ContainerKey.WCSessionInfoTimestamp, out _Result.zWCSessionInfoTimestamp);

            // No value read here is checked afterwards; the OperationStatus setter is the only
            // validation in this method.
            return _Result;
		}
        /// <summary>
        /// Decrypts the text with the given engine, taking the plain XML from the out parameter,
        /// and passes it to the static DeSerialize. The object returned is new, and the instance
        /// this is called on is left unchanged.
        /// </summary>
        public DWindowsClientGetResetPasswordData_Down DeSerialize(String _SerializedObject, ICryptoEngine _CryptoEngine)
        {
            String decryptedText;
            _CryptoEngine.Decrypt(_SerializedObject, out decryptedText);
            return DeSerialize(decryptedText);
        }
        #endregion
        #region OperationStatus -------------------------------
        /// <summary>
        /// The only property whose setter validates; both Serialize paths write whatever value it
        /// holds.
        /// </summary>
        public OperationStatus OperationStatus {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zOperationStatus; }
            // Enum.IsDefined rejects any number cast to OperationStatus that has no member, e.g.
            // (OperationStatus)999 when no member has that value. It throws
            // ArgumentOutOfRangeException and keeps the old value.
            [System.Diagnostics.DebuggerStepThrough()]
            set { if( ! Enum.IsDefined(typeof(OperationStatus), value ))  throw new ArgumentOutOfRangeException( "value", value, "Not a legal OperationStatus"); else this.zOperationStatus = value; }
		}
        /// <summary>
        /// Hidden from debugger variable windows, so inspection shows only the property; unlike the
        /// other backing fields it is private, and DeSerialize assigns it only through the
        /// property.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		private OperationStatus zOperationStatus;
        #endregion

        #region WCSessionInfoHostname -------------------------------
        /// <summary>
        /// The three WCSessionInfo values are plain strings with no format check; the timestamp
        /// stays text exactly as it is written or read.
        /// </summary>
        public String WCSessionInfoHostname {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zWCSessionInfoHostname; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zWCSessionInfoHostname = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zWCSessionInfoHostname;
        #endregion

        #region WCSessionInfoTimestamp -------------------------------
        public String WCSessionInfoTimestamp {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zWCSessionInfoTimestamp; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zWCSessionInfoTimestamp = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zWCSessionInfoTimestamp;
        #endregion

        #region WCSessionInfoGUID -------------------------------
        public String WCSessionInfoGUID {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zWCSessionInfoGUID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zWCSessionInfoGUID = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zWCSessionInfoGUID;
        #endregion

        #region EncryptedPassword -------------------------------
        /// <summary>
        /// Both the property and its backing field carry the Suppress rendering instruction;
        /// Serialize still writes the value into the XML like any other string.
        /// </summary>
        [Common.Util.RenderingAttribute(Common.Util.RenderingInstruction.Suppress)]
        public String EncryptedPassword {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zEncryptedPassword; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zEncryptedPassword = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [Common.Util.RenderingAttribute(Common.Util.RenderingInstruction.Suppress)]
		protected String zEncryptedPassword;
        #endregion

        #region UserID -------------------------------
        public String UserID {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zUserID; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zUserID = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zUserID;
        #endregion

        #region Domain -------------------------------
        public String Domain {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zDomain; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zDomain = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zDomain;
        #endregion

        #region InitialTrackname -------------------------------
        public String InitialTrackname {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zInitialTrackname; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zInitialTrackname = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zInitialTrackname;
        #endregion

        #region PasswordSource -------------------------------
        public String PasswordSource {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zPasswordSource; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zPasswordSource = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zPasswordSource;
        #endregion

        #region VpnLicensed -------------------------------
        /// <summary>
        /// VpnLicensed, VpnEnabled and VpnAllowed are the only Boolean values, and the only ones
        /// whose written form depends on the XmlBooleanHack setting.
        /// </summary>
        public Boolean VpnLicensed {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnLicensed; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnLicensed = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Boolean zVpnLicensed;
        #endregion

        #region VpnEnabled -------------------------------
        public Boolean VpnEnabled {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnEnabled; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnEnabled = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Boolean zVpnEnabled;
        #endregion

        #region VpnAllowed -------------------------------
        public Boolean VpnAllowed {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnAllowed; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnAllowed = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Boolean zVpnAllowed;
        #endregion

        #region VpnProfile -------------------------------
        public String VpnProfile {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnProfile; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnProfile = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zVpnProfile;
        #endregion

        #region VpnOpenScript -------------------------------
        public String VpnOpenScript {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnOpenScript; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnOpenScript = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zVpnOpenScript;
        #endregion

        #region VpnOpenWaitBefore -------------------------------
        /// <summary>
        /// Int32 wait values are stored and sent as given; this class sets no units or limits, and
        /// a new instance starts at 0.
        /// </summary>
        public Int32 VpnOpenWaitBefore {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnOpenWaitBefore; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnOpenWaitBefore = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Int32 zVpnOpenWaitBefore;
        #endregion

        #region VpnOpenWaitAfter -------------------------------
        public Int32 VpnOpenWaitAfter {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnOpenWaitAfter; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnOpenWaitAfter = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Int32 zVpnOpenWaitAfter;
        #endregion

        #region VpnOpenWaitOn -------------------------------
        public Int32 VpnOpenWaitOn {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnOpenWaitOn; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnOpenWaitOn = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Int32 zVpnOpenWaitOn;
        #endregion

        #region VpnCloseScript -------------------------------
        public String VpnCloseScript {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnCloseScript; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnCloseScript = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zVpnCloseScript;
        #endregion

        #region VpnCloseWaitBefore -------------------------------
        public Int32 VpnCloseWaitBefore {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnCloseWaitBefore; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnCloseWaitBefore = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Int32 zVpnCloseWaitBefore;
        #endregion

        #region VpnCloseWaitAfter -------------------------------
        public Int32 VpnCloseWaitAfter {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnCloseWaitAfter; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnCloseWaitAfter = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Int32 zVpnCloseWaitAfter;
        #endregion

        #region VpnCloseWaitOn -------------------------------
        public Int32 VpnCloseWaitOn {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnCloseWaitOn; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnCloseWaitOn = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Int32 zVpnCloseWaitOn;
        #endregion

        #region VpnUsername -------------------------------
        public String VpnUsername {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnUsername; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnUsername = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zVpnUsername;
        #endregion

        #region VpnPassword -------------------------------
        /// <summary>
        /// Marked Suppress like EncryptedPassword, and Serialize likewise writes it into the XML.
        /// </summary>
        [Common.Util.RenderingAttribute(Common.Util.RenderingInstruction.Suppress)]
        public String VpnPassword {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zVpnPassword; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zVpnPassword = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        [Common.Util.RenderingAttribute(Common.Util.RenderingInstruction.Suppress)]
		protected String zVpnPassword;
        #endregion

        #region ImpersonationWaitBefore -------------------------------
        /// <summary>
        /// Like the VPN waits, the impersonation waits accept any Int32, including negatives, and
        /// pass through serialization unchanged.
        /// </summary>
        public Int32 ImpersonationWaitBefore {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zImpersonationWaitBefore; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zImpersonationWaitBefore = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Int32 zImpersonationWaitBefore;
        #endregion

        #region ImpersonationWaitAfter -------------------------------
        public Int32 ImpersonationWaitAfter {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zImpersonationWaitAfter; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zImpersonationWaitAfter = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Int32 zImpersonationWaitAfter;
        #endregion

        #region ImpersonationRetryCount -------------------------------
        /// <summary>
        /// No bound is enforced, so a zero or negative retry count is serialized as is.
        /// </summary>
        public Int32 ImpersonationRetryCount {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zImpersonationRetryCount; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zImpersonationRetryCount = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Int32 zImpersonationRetryCount;
        #endregion

        #region ImpersonationWaitBetweenRetries -------------------------------
        public Int32 ImpersonationWaitBetweenRetries {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zImpersonationWaitBetweenRetries; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zImpersonationWaitBetweenRetries = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected Int32 zImpersonationWaitBetweenRetries;
        #endregion

        #region DomainControllerData -------------------------------
        /// <summary>
        /// Carried as an opaque string; nothing in this class parses it.
        /// </summary>
        public String DomainControllerData {
            [System.Diagnostics.DebuggerStepThrough()]
			get{ return this.zDomainControllerData; }
            [System.Diagnostics.DebuggerStepThrough()]
            set { this.zDomainControllerData = value; }
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
		protected String zDomainControllerData;
        #endregion
    }
}
