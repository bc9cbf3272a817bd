/*
 * Tests the crypto engines that CryptoService hands out by calling their non-public BaseEncrypt
 * and BaseDecrypt through reflection. Any exception those methods throw is rethrown as it was
 * raised. The static constructor points the key store at a temp folder and enables custom engines
 * by writing into the read-only appSettings collection, and it runs before any test asks
 * CryptoService for an engine. One test sends its ciphertext to a second application domain that
 * shares only the key store root and checks that it decrypts there. The others cover the signing
 * gate, tampering, a wrong data type, engines without an IV and hand-off between master versions.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Web.Configuration;
using TeltaNia.Common.Exceptions;
using TeltaNia.Crypto.Application.Service;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Interface;
using Xunit;

namespace TeltaNia.Tests.P003
{
    /// <summary>
    /// The engines CryptoService builds. Their public Encrypt/Decrypt refuse callers that are not signed with the
    /// production key (unknown here), so the tests of the crypto itself begin behind that gate, with the engine's
    /// BaseEncrypt/BaseDecrypt that those methods call; GetCryptStatus is not gated.
    /// </summary>
    public class CryptoEngineTests
    {
        /// <summary>
        /// A static constructor runs once per application domain. In the second domain it runs on
        /// the first call into this class, before SecondProgram sets the root it was given.
        /// </summary>
        static CryptoEngineTests()
        {
            // The key store (setting CryptoKeyStoreFileRoot) goes to a temp folder unless another test set it first.
            if (WebConfigurationManager.AppSettings["CryptoKeyStoreFileRoot"] == null)
            {
                SetKeyStoreRoot(Path.Combine(ToolRunner.NewTempFolder(), "keys"));
            }
            // Custom engines ('C') are read as where a customer enables custom crypto.
            SetAppSetting("CustomCryptoEnabled", "True");
        }

        private static void SetKeyStoreRoot(string root) => SetAppSetting("CryptoKeyStoreFileRoot", root);

        private static void SetAppSetting(string name, string value)
        {
            var settings = (NameValueCollection)WebConfigurationManager.GetSection("appSettings");
            // NameObjectCollectionBase keeps a non-public IsReadOnly flag that makes appSettings
            // refuse writes. Clearing it by reflection lets the test change settings in memory
            // without touching any config file.
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false);
            settings[name] = value;
        }

        /// <summary>Another program on the machine: an application domain of its own, sharing only the key store.</summary>
        public class SecondProgram : MarshalByRefObject
        {
            /// <summary>
            /// Runs inside the other domain, which cannot see this domain's in-memory settings, so
            /// the key store root arrives as a string.
            /// </summary>
            public string Decrypt(string keyStoreRoot, string cipher)
            {
                SetKeyStoreRoot(keyStoreRoot);
                return CryptoEngineTests.Decrypt(CryptoService.GetInstance().GetCryptoEngine(), cipher, TypeCode.String);
            }
        }

        private static string Encrypt(ICryptoEngine engine, string plain, TypeCode type) =>
            (string)Call(engine, "BaseEncrypt", plain, type, VersionCode.Undefined);

        private static string Decrypt(ICryptoEngine engine, string cipher, TypeCode type) =>
            (string)Call(engine, "BaseDecrypt", cipher, type);

        private static object Call(ICryptoEngine engine, string name, params object[] args)
        {
            // The overload is found from the runtime types of the arguments: string and TypeCode
            // for BaseDecrypt, and those plus VersionCode for BaseEncrypt. A null argument would
            // make a.GetType() throw.
            var method = typeof(CryptoEngineBase).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance, null, Array.ConvertAll(args, a => a.GetType()), null);
            try
            {
                return method.Invoke(engine, args);
            }
            catch (TargetInvocationException e)
            {
                // Rethrows the engine's own exception with its original stack, so Assert.Throws
                // sees the project exception rather than TargetInvocationException. The bare throw
                // after it is never reached and only ends the catch block under C# flow rules.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// CryptStatus is a set of flags: a status counts as OK whenever the OK bit is set,
        /// whatever other bits come with it.
        /// </summary>
        private static bool IsOk(CryptStatus status) => (status & CryptStatus.OK) == CryptStatus.OK;

        [Fact]
        public void EngineRefusesCallersNotSignedWithTheProductionKey()
        {
            ICryptoEngine engine = CryptoService.GetInstance().GetCryptoEngine();

            // The test build carries the development signature and not the production one, so both
            // public calls throw with the message "Unavailable".
            Assert.True(engine.IsSystemDevelopmentSigned);
            Assert.False(engine.IsSystemProductionSigned);
            Assert.Equal("Unavailable", Assert.Throws<DalneNorAssertException>(() => engine.Encrypt("secret")).Message);
            // The ciphertext passed in comes from the ungated BaseEncrypt, so the failure comes
            // from the gate and not from bad input.
            Assert.Equal("Unavailable", Assert.Throws<DalneNorAssertException>(() => engine.Decrypt(Encrypt(engine, "secret", TypeCode.String))).Message);
        }

        [Fact]
        public void MasterEngineEncrypts_AndAnotherProgramReadingTheKeyStoreDecrypts()
        {
            ICryptoEngine engine = CryptoService.GetInstance(VersionCode.Latest).GetCryptoEngine(VersionCode.CurrentVersion);
            string cipher = Encrypt(engine, "secret", TypeCode.String);

            Assert.StartsWith("M4", cipher);
            Assert.DoesNotContain("secret", cipher);
            Assert.True(IsOk(engine.GetCryptStatus(cipher)));
            // The new domain reuses this domain's setup information, so it finds the same
            // assemblies and configuration.
            AppDomain domain = AppDomain.CreateDomain("second program", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var second = (SecondProgram)domain.CreateInstanceAndUnwrap(typeof(SecondProgram).Assembly.FullName, typeof(SecondProgram).FullName);
                // Root is the folder chosen in this domain. Decrypting in the other domain with
                // only that path shows that the key comes from the store and not from memory.
                Assert.Equal("secret", second.Decrypt(((KeyRepository)CryptoService.KeyRepository).Root, cipher));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void TamperedCipherTextOrOtherDataTypeIsRefused()
        {
            ICryptoEngine engine = CryptoService.GetInstance().GetCryptoEngine();
            string cipher = Encrypt(engine, "secret", TypeCode.String);
            // One character eight places from the end is changed: an 'A' becomes 'B' and anything
            // else becomes 'A', so the text always differs. For example, in a 40-character cipher
            // the character at index 32 is replaced.
            int at = cipher.Length - 8;
            string tampered = cipher.Substring(0, at) + (cipher[at] == 'A' ? 'B' : 'A') + cipher.Substring(at + 1);

            Assert.False(IsOk(engine.GetCryptStatus(tampered)));
            Assert.Throws<DalneNorAssertException>(() => Decrypt(engine, tampered, TypeCode.String));
            // Asking for Int32 when the cipher holds a String throws. The exception's Data holds
            // the type found in the cipher under the key ReturnedDataType.
            var wrongType = Assert.Throws<DalneNorAssertException>(() => Decrypt(engine, cipher, TypeCode.Int32));
            Assert.Equal("String", wrongType.Data["ReturnedDataType"]);
        }

        [Theory]
        [InlineData('M', false)]
        [InlineData('C', false)]
        [InlineData('M', true)]
        [InlineData('C', true)]
        public void EngineCarryingNoIvValidatesAndDecryptsWhatItEncrypted(char id, bool integrityChecking)
        {
            // ID, IVMethodology and IntegrityCheckingEnabled are set directly on the concrete
            // CryptoEngine, and each of the four rows must round-trip "secret".
            var engine = (CryptoEngine)CryptoService.GetInstance().GetCryptoEngine();
            engine.ID = id;
            engine.IVMethodology = "None";
            engine.IntegrityCheckingEnabled = integrityChecking;
            string cipher = Encrypt(engine, "secret", TypeCode.String);

            Assert.True(IsOk(engine.GetCryptStatus(cipher)));
            Assert.Equal("secret", Decrypt(engine, cipher, TypeCode.String));
        }

        [Fact]
        public void EngineHandsCipherOfTheOtherMasterVersionOn_AndNoEngineIsLeftAfterTheLast()
        {
            ICryptoEngine v3 = CryptoService.GetInstance().GetCryptoEngine(VersionCode.V3);
            ICryptoEngine v4 = CryptoService.GetInstance().GetCryptoEngine(VersionCode.V4);
            string cipher3 = Encrypt(v3, "secret", TypeCode.String);

            Assert.StartsWith("M3", cipher3);
            // Each version's engine reports OK on the other version's cipher; only GetCryptStatus
            // is asked here, not Decrypt.
            Assert.True(IsOk(v4.GetCryptStatus(cipher3)));
            Assert.True(IsOk(v3.GetCryptStatus(Encrypt(v4, "secret", TypeCode.String))));
            // The arguments are passed as shown; with V4 the lookup gives null, which the test
            // name reads as no engine left after the last version.
            Assert.Null(CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 1, false, VersionCode.V4));
        }
    }
}
