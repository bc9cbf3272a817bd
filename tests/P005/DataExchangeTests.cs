/*
 * Checks that the objects exchanged between client and backend survive serialization. Plain XML
 * goes through Serialize and DeSerialize, and encrypted packages go through the same methods given
 * an ICryptoEngine. Engine is a transparent proxy built from Base64Engine and is shared by every
 * test; the encrypted tests only require that plain values are hidden and read back. DownXml and
 * UserInformationXml build server replies as text with one part left open, so tests can feed in a
 * present, missing or unknown name. SetAppSetting writes into appSettings so one test can switch
 * the XML format version and then remove the key again.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Web.Configuration;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;
using TeltaNia.BRAVELIA.Data;
using TeltaNia.BRAVELIA.Data.ChallengeResponse;
using TeltaNia.BRAVELIA.Data.FromServer;
using TeltaNia.BRAVELIA.Data.OpenService;
using TeltaNia.BRAVELIA.Data.PMWebService;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Interface;
using Xunit;

namespace TeltaNia.Tests.P005
{
    /// <summary>
    /// The data the client and the backend exchange. The project's crypto engine refuses every caller that is not
    /// production signed (an integrity gate that stays in force), so the encrypted forms go through a reversible
    /// stand-in for ICryptoEngine: the tests begin behind the gate.
    /// </summary>
    public class DataExchangeTests
    {
        /// <summary>
        /// These are the xsi and xsd namespace declarations that XmlSerializer writes on a root
        /// element, so the handmade replies have the same root shape.
        /// </summary>
        private const string Ns = "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"";
        /// <summary>
        /// Created once for the class. Calls on the ICryptoEngine proxy are routed by the runtime
        /// to Base64Engine's proxy handling.
        /// </summary>
        private static readonly ICryptoEngine Engine = (ICryptoEngine)new Base64Engine().GetTransparentProxy();

        /// <summary>Sets the application setting that ConfigBase's config-file source reads (WebConfigurationManager.AppSettings).</summary>
        private static void SetAppSetting(string key, string value)
        {
            var settings = (NameValueCollection)WebConfigurationManager.GetSection("appSettings");
            typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false);
            // A null value removes the key, so afterwards the setting reads as absent again.
            if (value == null) settings.Remove(key); else settings[key] = value;
        }

        /// <summary>
        /// The text passed in goes directly after the root tag, so it can be an OperationStatus
        /// element or "" for a reply that has no status at all.
        /// </summary>
        private static string DownXml(string operationStatusElement) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<DWindowsClientGetResetPasswordData_Down " + Ns + ">" + operationStatusElement +
            "<Domain>CORP</Domain><EncryptedPassword>cipher</EncryptedPassword><ImpersonationRetryCount>3</ImpersonationRetryCount>" +
            "<UserID>jdoe</UserID><VpnAllowed>true</VpnAllowed><VpnEnabled>false</VpnEnabled><WCSessionInfoGUID>g-1</WCSessionInfoGUID>" +
            "</DWindowsClientGetResetPasswordData_Down>";

        /// <summary>
        /// Only the enrollment status varies; the other five values are fixed and are asserted in
        /// the user-information test.
        /// </summary>
        private static string UserInformationXml(string userEnrollmentStatus) =>
            "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<DUserInformation " + Ns + "><OperationStatus>Success</OperationStatus>" +
            "<OperationStatusDetail>Ok</OperationStatusDetail><UserEnrollmentStatus>" + userEnrollmentStatus + "</UserEnrollmentStatus>" +
            "<UserEnrollmentStatusCheckInterval>60</UserEnrollmentStatusCheckInterval><UserEnrollmentEnforcementMethod>Window</UserEnrollmentEnforcementMethod>" +
            "<UserEnrollmentEnforcementGracePeriod>5</UserEnrollmentEnforcementGracePeriod></DUserInformation>";

        [Fact]
        public void GetResetPasswordData_UpIsWrittenToXml_AndTheServersDownIsReadBack_PlainAndEncrypted()
        {
            var up = new DWindowsClientGetResetPasswordData_Up { WCSessionInfoGUID = "g-1", WCSessionInfoHostname = "pc1", WCSessionInfoDomain = "CORP", WCSessionInfoTimestamp = new DateTime(2026, 1, 2, 3, 4, 5) };
            // Serialize with no engine gives plain XML whose root is named after the class.
            XElement root = XDocument.Parse(up.Serialize()).Root;
            Assert.Equal("DWindowsClientGetResetPasswordData_Up", root.Name.LocalName);
            Assert.Equal("g-1", (string)root.Element("WCSessionInfoGUID"));
            Assert.Equal("CORP", DWindowsClientGetResetPasswordData_Up.DeSerialize(up.Serialize()).WCSessionInfoDomain);

            var down = DWindowsClientGetResetPasswordData_Down.DeSerialize(DownXml("<OperationStatus>Success</OperationStatus>"));
            Assert.Equal(OperationStatus.Success, down.OperationStatus);
            Assert.Equal("jdoe", down.UserID);
            Assert.Equal("CORP", down.Domain);
            Assert.Equal(3, down.ImpersonationRetryCount);
            Assert.True(down.VpnAllowed);
            Assert.False(down.VpnEnabled);

            // The server's object, encrypted by the engine as the backend sends it, read by the client.
            string cipher = down.Serialize(Engine, 2);
            Assert.DoesNotContain("jdoe", cipher);
            // The engine-taking DeSerialize is called on a fresh instance, unlike the static plain
            // overload, and must restore every field including the session GUID.
            var read = new DWindowsClientGetResetPasswordData_Down().DeSerialize(cipher, Engine);
            Assert.Equal(OperationStatus.Success, read.OperationStatus);
            Assert.Equal("jdoe", read.UserID);
            Assert.Equal("g-1", read.WCSessionInfoGUID);
            Assert.True(read.VpnAllowed);
        }

        [Fact]
        public void WindowsClientSessionInfo_KeepsItsSessionTypeThroughTheEncryptedPackage()
        {
            var sent = new DWindowsClientSessionInfo_Up { WCSessionInfoGUID = "g-1", WCSessionInfoType = "WindowsClient" };
            // The session type must survive a round trip through the engine with the static
            // DeSerialize that takes the engine.
            Assert.Equal("WindowsClient", DWindowsClientSessionInfo_Up.DeSerialize(sent.Serialize(Engine), Engine).WCSessionInfoType);
        }

        [Fact]
        public void UserIdentification_IsSerialized_AndTheServersUserInformationIsDeserialized()
        {
            // The organization and context IDs are empty strings and AdditionalData is an XML
            // fragment, which must come back as the same text "<a/>".
            var id = new DUserIdentification { UserID = "jdoe", OrganizationID = "", UserContextID = "", AdditionalData = "<a/>" };
            Assert.Equal("jdoe", (string)XDocument.Parse(id.Serialize()).Root.Element("UserID"));
            string cipher = id.Serialize(Engine);
            Assert.DoesNotContain("jdoe", cipher);
            Assert.Equal("<a/>", DUserIdentification.DeSerialize(cipher, Engine).AdditionalData);

            // The reply text is encrypted directly with Engine.Encrypt and then read by the
            // DeSerialize that takes the engine.
            DUserInformation info = DUserInformation.DeSerialize(Engine.Encrypt(UserInformationXml("AwaitingEnrollmentViaWindowsGrace")), Engine);
            Assert.Equal(OperationStatus.Success, info.OperationStatus);
            Assert.Equal("Ok", info.OperationStatusDetail);
            Assert.Equal(UserEnrollmentStatus.AwaitingEnrollmentViaWindowsGrace, info.UserEnrollmentStatus);
            Assert.Equal(60, info.UserEnrollmentStatusCheckInterval);
            Assert.Equal("Window", info.UserEnrollmentEnforcementMethod);
            Assert.Equal(5, info.UserEnrollmentEnforcementGracePeriod);
        }

        [Theory]
        [InlineData(typeof(DActionData), "Open")]
        [InlineData(typeof(DOrganizationData), "ACME")]
        [InlineData(typeof(DCategoryData), "Help")]
        public void APlainValueThatLooksLikeBase64_IsSentEncoded_AndDecodesToItselfAfterTheExchange(Type type, string plain)
        {
            // Each type is built through a constructor taking a key and a value. After an
            // XmlSerializer round trip, Value holds the encoded form, and DecodeBase64 must give
            // the plain word back. "Open", "ACME" and "Help" are each four characters of the
            // base64 alphabet.
            var serializer = new XmlSerializer(type);
            var text = new StringWriter();
            serializer.Serialize(text, Activator.CreateInstance(type, "Key", plain));
            object read = serializer.Deserialize(new StringReader(text.ToString()));
            Assert.Equal(plain, Base64.DecodeBase64((string)type.GetProperty("Value").GetValue(read)));
        }

        [Theory]
        [InlineData(AnswerModifier.Hashed | AnswerModifier.IgnoreCase, "BLUE car", true)]
        [InlineData(AnswerModifier.Hashed | AnswerModifier.IgnoreCase, "Red Car", false)]
        [InlineData(AnswerModifier.Hashed, "Blue Car", true)]
        [InlineData(AnswerModifier.Hashed, "blue car", false)]
        public void AnswerComplex_IsHashedAtEnrollment_AndTheComparerMatchesOnlyTheRightAnswer(AnswerModifier enrolledAs, string given, bool matches)
        {
            // Enrolling as Hashed stores an answer that starts with "H" and no longer contains the
            // plain words.
            var enrolled = new AnswerComplex(Engine, "Blue Car", enrolledAs, AnswerComplex.AnswerOriginatesFromUser);
            Assert.StartsWith("H", enrolled.Answer);
            Assert.DoesNotContain("Blue", enrolled.Answer);

            // The given answer is built as Encrypted with IgnoreCase, and the comparer checks it
            // against the hashed enrollment. When the enrollment also has IgnoreCase, "BLUE car"
            // matches and "Red Car" does not. Against Hashed alone, only "Blue Car" matches and
            // "blue car" does not.
            var input = new AnswerComplex(Engine, given, AnswerModifier.Encrypted | AnswerModifier.IgnoreCase, AnswerComplex.AnswerOriginatesFromUser);
            Assert.Equal(matches, new AnswerComplexComparer(Engine, true).Equals(input, enrolled));
        }

        [Fact]
        public void XmlFormatVersion_1_WritesNoUndefinedStatusAndReadsAMissingOne_2_WritesTheNameAndRefusesAMissingOne()
        {
            // This app setting key selects the XML format version for this reply type; finally
            // removes it so later tests see the default.
            const string key = "WindowsClient_GetResetPasswordDataDown_XmlFormatVersion";
            var undefined = new DWindowsClientGetResetPasswordData_Down { UserID = "jdoe" };
            try
            {
                SetAppSetting(key, "1");
                Assert.Null(XDocument.Parse(undefined.Serialize()).Root.Element("OperationStatus"));
                Assert.Equal(OperationStatus.Undefined, DWindowsClientGetResetPasswordData_Down.DeSerialize(DownXml("")).OperationStatus);
                Assert.Equal(OperationStatus.Fail_Retry, DWindowsClientGetResetPasswordData_Down.DeSerialize(DownXml("<OperationStatus>Fail_Retry</OperationStatus>")).OperationStatus);
            }
            finally
            {
                SetAppSetting(key, null);
            }
            // With the key removed, the default format writes the status by name, and a reply
            // without the element is refused with an ArgumentException or a subclass.
            Assert.Equal("Undefined", (string)XDocument.Parse(undefined.Serialize()).Root.Element("OperationStatus"));
            Assert.ThrowsAny<ArgumentException>(() => DWindowsClientGetResetPasswordData_Down.DeSerialize(DownXml("")));
        }

        [Theory]
        [InlineData("Down", "SUCCESS", OperationStatus.Success)]
        [InlineData("Down", "Pending", null)]
        [InlineData("UpdateDown", "fail_restart", OperationStatus.Fail_Restart)]
        [InlineData("UpdateDown", "Pending", null)]
        [InlineData("UserInformation", "NotEnrolled", UserEnrollmentStatus.UserIsNotEnrolled)]
        [InlineData("UserInformation", "userisenrolled", null)]
        [InlineData("UserInformation", "UserIsAlien", null)]
        public void AReplyStatusIsReadByName_AndAnUnknownNameIsRefused(string reply, string status, object expected)
        {
            // Each branch builds a reader for one reply type, so the single expected-or-refused
            // check below covers all three.
            Func<object> read;
            switch (reply)
            {
                case "Down":
                    read = () => DWindowsClientGetResetPasswordData_Down.DeSerialize(DownXml("<OperationStatus>" + status + "</OperationStatus>")).OperationStatus;
                    break;
                case "UpdateDown":
                    // This reply is bare XML with no declaration and no namespace attributes; the
                    // expected rows show it is still read.
                    read = () => DWindowsClientUpdateOperationStatus_Down.DeSerialize("<DWindowsClientUpdateOperationStatus_Down><OperationStatus>" + status + "</OperationStatus></DWindowsClientUpdateOperationStatus_Down>").OperationStatus;
                    break;
                default:
                    read = () => DUserInformation.DeSerialize(UserInformationXml(status)).UserEnrollmentStatus;
                    break;
            }
            // A null expected value marks the rows that must be refused. OperationStatus accepts
            // "SUCCESS" and "fail_restart", "NotEnrolled" reads as UserIsNotEnrolled, and
            // "userisenrolled", "UserIsAlien" and "Pending" are refused.
            if (expected != null)
            {
                Assert.Equal(expected, read());
            }
            else
            {
                Assert.ThrowsAny<ArgumentException>(() => read());
            }
        }
    }
}
