/*
 * Checks parts of TeltaNia.Common in process: registry-backed settings, XmlPropertyUtil
 * serialization, PasswordGeneratorV2, HashingUtilV2, QueryStringUtil, GlobalConfigManager and
 * ErrorCode. Registry tests write under ConfigBase.TELTANIA_SUBKEY_MAIN, or through settings bound
 * to a config source, with names made unique by a new Guid so runs do not collide. The static
 * constructor first moves Mono's file-based registry to a temp folder. The hashing tests read the
 * salt length, round count and salt out of a stored hash, then recompute the hash and compare it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.Win32;
using TeltaNia.Common.Config;
using TeltaNia.Common.ConfigManager;
using TeltaNia.Common.ErrorCodes;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Util;
using Xunit;

namespace TeltaNia.Tests.P001
{
    public class CommonTests
    {
        /// <summary>
        /// An enum key for XmlPropertyUtil, to show that Set and Get accept an enum value as the
        /// property name.
        /// </summary>
        private enum Field { Day }

        /// <summary>
        /// Runs once, before the first test of this class.
        /// </summary>
        static CommonTests()
        {
            // Mono keeps the registry in files; point it at a temp folder unless another test already did.
            if (Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH") == null)
            {
                string registry = ToolRunner.NewTempFolder();
                Environment.SetEnvironmentVariable("HOME", registry);
                Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", registry);
            }
        }

        [Fact]
        public void RegistrySettingIsReadAndFallsBackToItsDefault()
        {
            string name = "P001_" + Guid.NewGuid().ToString("N");
            var setting = new ConfigString(name, "fallback", ConfigBase.ConfigSource.RegistryPasswordManager);
            // Nothing is stored under this name yet, so Value returns the default given to the
            // constructor.
            Assert.Equal("fallback", setting.Value());

            // Written under HKEY_LOCAL_MACHINE at ConfigBase.TELTANIA_SUBKEY_MAIN, where this
            // RegistryPasswordManager setting reads.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ConfigBase.TELTANIA_SUBKEY_MAIN))
            {
                key.SetValue(name, "configured");
            }
            // The same setting object now sees the new value, so Value reads the registry on each
            // call instead of keeping its first answer.
            Assert.Equal("configured", setting.Value());

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ConfigBase.TELTANIA_SUBKEY_MAIN))
            {
                key.DeleteValue(name);
            }
            // Once the value is deleted, the setting falls back to its default again.
            Assert.Equal("fallback", setting.Value());
        }

        [Fact]
        public void UpdateableDateTimeSettingRoundTripsThroughTheRegistry()
        {
            // With a null default, Value is null until something is stored.
            var setting = new ConfigDateTimeUpdateable("P001_" + Guid.NewGuid().ToString("N"), null, ConfigBase.ConfigSource.RegistryWindowsClient);
            var when = new DateTime(2026, 12, 13, 23, 58, 12, DateTimeKind.Utc);

            Assert.Null(setting.Value());
            setting.Update(when);
            Assert.Equal(when, setting.Value());
            // Besides the instant itself, the UTC kind must come back.
            Assert.Equal(DateTimeKind.Utc, setting.Value().Value.Kind);
            // Updating with null clears the stored value, and Value returns null again.
            setting.Update((DateTime?)null);
            Assert.Null(setting.Value());
        }

        [Fact]
        public void XmlPropertyUtilWritesAndReadsBackAnObject()
        {
            var when = new DateTime(2026, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            var inner = new XmlDocument();
            // The inner document holds an attribute and an escaped ampersand, which must come back
            // unchanged through the outer XML.
            inner.LoadXml("<inner a=\"1\">text &amp; more</inner>");

            var writer = new XmlPropertyUtil();
            // The angle brackets must be escaped on writing and restored on reading.
            writer.Set("Name", "Alice <admin>");
            writer.Set("Count", 42);
            writer.Set("Enabled", true);
            writer.Set("When", when);
            writer.Set("Span", TimeSpan.FromMinutes(90));
            writer.Set("Tags", new List<string> { "a", "b" });
            writer.Set("Doc", inner);
            writer.Set(Field.Day, DayOfWeek.Friday);

            // The reader is built from the writer's string alone, so each value is serialized and
            // then parsed back.
            var reader = new XmlPropertyUtil(writer.ToString());
            Assert.True(reader.Get("Name", out string name));
            Assert.Equal("Alice <admin>", name);
            Assert.True(reader.Get("Count", out int count));
            Assert.Equal(42, count);
            Assert.True(reader.Get("Enabled", out bool enabled));
            Assert.True(enabled);
            Assert.True(reader.Get("When", out DateTime readWhen));
            Assert.Equal(when, readWhen);
            Assert.Equal(DateTimeKind.Utc, readWhen.Kind);
            Assert.True(reader.Get("Span", out TimeSpan span));
            Assert.Equal(TimeSpan.FromMinutes(90), span);
            Assert.True(reader.Get("Tags", out List<string> tags));
            Assert.Equal(new[] { "a", "b" }, tags);
            Assert.True(reader.Get("Doc", out XmlDocument doc));
            Assert.Equal(inner.OuterXml, doc.OuterXml);
            Assert.True(reader.Get(Field.Day, out DayOfWeek day));
            Assert.Equal(DayOfWeek.Friday, day);
            // By default, a missing property throws ArgumentOutOfRangeException. With
            // ThrowExceptionAtFail off, Get returns false and sets the out value to null.
            Assert.Throws<ArgumentOutOfRangeException>(() => reader.Get("Missing", out string missing));
            reader.ThrowExceptionAtFail = false;
            Assert.False(reader.Get("Missing", out string notThere));
            Assert.Null(notThere);
        }

        [Fact]
        public void PasswordGeneratorV2MeetsItsPolicy()
        {
            // The policy is 16 characters using all 4 character kinds. The loop runs 25 times
            // because each password is random.
            var generator = new PasswordGeneratorV2 { PasswordSize = 16, MinDifferentTypes = 4 };
            for (int i = 0; i < 25; i++)
            {
                string password = generator.GetRandomPassword();
                Assert.Equal(16, password.Length);
                // This overload treats the password as a sequence of characters and passes when at
                // least one of them is in the given set.
                Assert.Contains(password, generator.LegalCharactersLowercase.Contains);
                Assert.Contains(password, generator.LegalCharactersUppercase.Contains);
                Assert.Contains(password, generator.LegalCharactersSpecial.Contains);
                Assert.Contains(password, generator.LegalCharactersNumber.Contains);
                // Every character must come from one of the four legal sets.
                Assert.All(password, c => Assert.Contains(c, generator.LegalCharactersLowercase + generator.LegalCharactersUppercase + generator.LegalCharactersSpecial + generator.LegalCharactersNumber));
                // Specials and numbers may not start the password by default.
                Assert.Contains(password[0], generator.LegalCharactersLowercase + generator.LegalCharactersUppercase);
            }
        }

        [Fact]
        public void HashingUtilV2HashesAndVerifiesAPassword()
        {
            // The hash string has two leading characters followed by Base64 text. Once decoded,
            // characters 3 to 5 give the salt length in hex, and the salt starts at index 11.
            string hash = HashingUtilV2.ComputeHash("Secret#1");
            Assert.True(HashingUtilV2.IsValid(hash));

            // The stored hash carries its salt; hashing again with it verifies the password.
            string decoded = Base64.DecodeBase64(hash.Substring(2));
            int saltLength = int.Parse(decoded.Substring(3, 3), System.Globalization.NumberStyles.HexNumber);
            string salt = decoded.Substring(11, saltLength);

            var util = new HashingUtilV2();
            // Hashing the right password with the same salt gives a hash that Compare matches; a
            // wrong password does not.
            Assert.True(util.Compare(hash, HashingUtilV2.ComputeHash("Secret#1", "PBKDF2", salt)));
            Assert.False(util.Compare(hash, HashingUtilV2.ComputeHash("Secret#2", "PBKDF2", salt)));
            // Hashing the same password again without a salt gives a different result.
            Assert.NotEqual(hash, HashingUtilV2.ComputeHash("Secret#1"));
        }

        [Fact]
        public void HashingUtilV2IteratesAConfiguredShaAndItsHeaderNamesTheRounds()
        {
            // Sets the hash algorithm to SHA512 in the main subkey. The finally block deletes it,
            // so later tests use the default again.
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ConfigBase.TELTANIA_SUBKEY_MAIN))
            {
                key.SetValue("CryptoSpecification_HashAlgorithm", "SHA512");
            }
            try
            {
                string hash = HashingUtilV2.ComputeHash("Secret#1");
                // A stored hash is checked by hashing again with the rounds its header names.
                int rounds = int.Parse(Base64.DecodeBase64(hash.Substring(2)).Substring(6, 5), System.Globalization.NumberStyles.HexNumber);
                // Characters 6 to 10 of the decoded header give the rounds in hex. Hashing with
                // SHA512, an empty salt and those rounds reproduces the stored hash exactly, so
                // here the hash depends only on the password and the round count.
                Assert.Equal(hash, HashingUtilV2.ComputeHash("Secret#1", "SHA512", "", rounds));
                // With 0 rounds the result differs, so the round count named in the header
                // matters.
                Assert.NotEqual(HashingUtilV2.ComputeHash("Secret#1", "SHA512", "", 0), hash);
            }
            finally
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ConfigBase.TELTANIA_SUBKEY_MAIN))
                {
                    key.DeleteValue("CryptoSpecification_HashAlgorithm");
                }
            }
        }

        [Theory]
        [InlineData(true, "x=y")]
        [InlineData(false, "x%3Dy")]
        public void QueryStringUtilKeepsAnEncodedEqualsSignInItsValue(bool urlDecode, string expected)
        {
            // Pairs are separated by ';' and split at the first '=' only. %3D becomes '=' only
            // when urlDecode is true.
            Assert.Equal(expected, QueryStringUtil.GetDictionary("a=x%3Dy;b=1", urlDecode)["a"]);
        }

        [Theory]
        [InlineData("Nullable<String>:abc", "abc")]
        [InlineData("abc", "abc")]
        [InlineData("Nullable<String>:", "")]
        public void GlobalConfigItemStringDropsTheNullablePrefix(string stored, string expected)
        {
            // A fresh organization id keeps each case's stored entry apart.
            string organization = Guid.NewGuid().ToString();
            GlobalConfigManager.SetConfig(organization, "P001Key", stored, ConfigItemStatus.Found);

            // The stored text comes back without the "Nullable<String>:" prefix. An empty
            // remainder gives "" rather than the default.
            Assert.Equal(expected, GlobalConfigManager.GetConfigValue("P001Key", "default", ConfigBase.ConfigSource.RegistryBase, organization, 0, true, true));
        }

        [Fact]
        public void ErrorCodeRaisesTheExceptionKindItNames()
        {
            // Assert(false, ...) throws the exception kind tied to this code, carrying the given
            // message and the same ErrorCode instance.
            var notFound = Assert.Throws<DalneNorUserNotFoundException>(() => ErrorCode.ecRepository_UserNotFound.Assert(false, "no such user"));
            Assert.Equal("no such user", notFound.Message);
            Assert.Same(ErrorCode.ecRepository_UserNotFound, notFound.ErrorCode);

            // GetException builds the exception for a code and returns it without throwing.
            Assert.IsType<DalneNorSystemException>(ErrorCode.ecSystemException.GetException());
            Assert.IsType<DalneNorAssertException>(ErrorCode.ecAssertException.GetException());
            // A true condition throws nothing; the test would fail if it did.
            ErrorCode.ecAssertException.Assert(true, "not thrown");
        }
    }
}
