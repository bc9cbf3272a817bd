/*
 * Defines, as compile-time string constants, the names of configuration keys for three external
 * identity services, grouped by nested classes into connection, authentication and operational
 * settings. Each key is built by constant string interpolation: a root taken from nameof on its
 * outer class, then a group segment, then the setting name. Renaming a class or editing a root
 * therefore changes every key under it. No values are read or stored here; the strings are only
 * the names a caller looks up. Because the members are const, their text is copied into each
 * assembly that uses them at compile time, so a changed key takes effect there only after that
 * assembly is rebuilt.
 */
namespace TeltaNia.Common.Constants.Configuration
{
    /// <summary>
    /// Configuration setting keys used for information DalneNor Server needs to contact external services.
    /// </summary>
    public class BackendServerSettings
    {
        /// <summary>
        /// Root for the first Duo group; every constant below it, in all three nested classes,
        /// begins with the text of its Default.
        /// </summary>
        public class DuoSecurityWebSdkSettings
        {
            /// <summary>
            /// nameof yields the bare class name, so this resolves to "DuoSecurityWebSdkSettings".
            /// Renaming the class renames every key in this group, and configuration entries
            /// written under the old name would no longer match.
            /// </summary>
            public const string Default = $"{nameof(DuoSecurityWebSdkSettings)}";

            /// <summary>
            /// Keys for reaching the service: credentials, hostname, two timeouts and a proxy. All
            /// nine take their prefix from the Default below.
            /// </summary>
            public class DuoSecurityWebSdkConnectionSettings
            {
                /// <summary>
                /// Resolves to "DuoSecurityWebSdkSettings--ConnectionSettings", with a double
                /// hyphen before the group name where the authentication and operational groups of
                /// this class use one. The nine keys below carry that double hyphen.
                /// </summary>
                public const string Default = $"{DuoSecurityWebSdkSettings.Default}--ConnectionSettings";

                /// <summary>
                /// Example: this resolves to
                /// "DuoSecurityWebSdkSettings--ConnectionSettings-ClientId". Each key appends a
                /// single hyphen and its setting name to the group Default.
                /// </summary>
                public const string ClientId = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkConnectionSettings.Default}-ClientId";
                public const string ClientSecret = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkConnectionSettings.Default}-ClientSecret";
                public const string ApiHostname = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkConnectionSettings.Default}-ApiHostname";

                /// <summary>
                /// Two separate timeout keys, so connecting and requesting can be given different
                /// values. Nothing here fixes a unit or type for those values.
                /// </summary>
                public const string ConnectionTimeout = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkConnectionSettings.Default}-ConnectionTimeout";
                public const string RequestTimeout = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkConnectionSettings.Default}-RequestTimeout";

                /// <summary>
                /// The proxy is described by four independent keys, e.g.
                /// "DuoSecurityWebSdkSettings--ConnectionSettings-ProxyHost". Nothing in this class
                /// ties them together or marks any as required.
                /// </summary>
                public const string ProxyHost = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkConnectionSettings.Default}-ProxyHost";
                public const string ProxyPort = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkConnectionSettings.Default}-ProxyPort";
                public const string ProxyUsername = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkConnectionSettings.Default}-ProxyUsername";
                public const string ProxyPassword = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkConnectionSettings.Default}-ProxyPassword";
            }

            /// <summary>
            /// Three pairs of keys. Each pair is a base key and a SelectedAuthentications key built
            /// from that base.
            /// </summary>
            public class DuoSecurityWebSdkAuthenticationSettings
            {
                /// <summary>
                /// Resolves to "DuoSecurityWebSdkSettings-AuthenticationSettings", with a single
                /// hyphen after the root.
                /// </summary>
                public const string Default = $"{DuoSecurityWebSdkSettings.Default}-AuthenticationSettings";

                /// <summary>
                /// Resolves to
                /// "DuoSecurityWebSdkSettings-AuthenticationSettings-SelfServiceServerConfigurableAuthentications".
                /// </summary>
                public const string SelfServiceServerConfigurableAuthentications = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkAuthenticationSettings.Default}-SelfServiceServerConfigurableAuthentications";
                /// <summary>
                /// Built from the constant above rather than from Default, so it is that full key
                /// plus "-SelectedAuthentications". Changing the text of the key above changes both
                /// keys together.
                /// </summary>
                public const string SelfServiceServerConfigurableAuthenticationsSelectedAuthentications = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkAuthenticationSettings.SelfServiceServerConfigurableAuthentications}-SelectedAuthentications";

                /// <summary>
                /// Same two-key pattern for the user-selectable context: the second key is the
                /// first plus "-SelectedAuthentications".
                /// </summary>
                public const string SelfServiceUserSelectableAuthentications = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkAuthenticationSettings.Default}-SelfServiceUserSelectableAuthentications";
                public const string SelfServiceUserSelectableAuthenticationsSelectedAuthentications = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkAuthenticationSettings.SelfServiceUserSelectableAuthentications}-SelectedAuthentications";

                /// <summary>
                /// Third pair, for the identity verification client context, built the same way
                /// from this group's Default.
                /// </summary>
                public const string IdentityVerificationClientAuthentications = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkAuthenticationSettings.Default}-IdentityVerificationClientAuthentications";
                public const string IdentityVerificationClientAuthenticationsSelectedAuthentications = $"{DuoSecurityWebSdkSettings.DuoSecurityWebSdkAuthenticationSettings.IdentityVerificationClientAuthentications}-SelectedAuthentications";
            }

            /// <summary>
            /// This group has no Default constant. Each key spells out "-OperationalSettings-"
            /// after the root, so changing the group segment means editing every line below.
            /// </summary>
            public class DuoSecurityWebSdkOperationalSettings
            {
                /// <summary>
                /// Example: resolves to
                /// "DuoSecurityWebSdkSettings-OperationalSettings-UsernameAttribute", with the root
                /// joined by single hyphens.
                /// </summary>
                public const string UsernameAttribute = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-UsernameAttribute";
                public const string UsernameFormat = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-UsernameFormat";

                /// <summary>
                /// Separate keys for the allow case and the deny case. The format of each value is
                /// not defined here.
                /// </summary>
                public const string PreAuthAllowAction = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-PreAuthAllowAction";
                public const string PreAuthDenyAction = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-PreAuthDenyAction";

                /// <summary>
                /// Two distinct cache timeouts, one for user data and one for handlers, so each can
                /// be set to its own value.
                /// </summary>
                public const string UserDataCacheTimeout = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-UserDataCacheTimeout";
                public const string HandlerCacheTimeout = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-HandlerCacheTimeout";

                public const string DisplayLoadingIndicator = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-DisplayLoadingIndicator";
                /// <summary>
                /// A single key for the allowed client types; how several types would be encoded in
                /// one value is not fixed here.
                /// </summary>
                public const string AllowedClientTypes = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AllowedClientTypes";

                /// <summary>
                /// The Before and After sets mirror each other: three keys each with matching
                /// suffixes, e.g. "...-BeforeDisplayUserId" and "...-AfterDisplayUserId". This lets
                /// the two phases be configured apart.
                /// </summary>
                public const string BeforeDisplayUserId = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-BeforeDisplayUserId";
                public const string BeforeDisplayDomain = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-BeforeDisplayDomain";
                public const string BeforeAutomatedContinue = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-BeforeAutomatedContinue";

                /// <summary>
                /// After set: the same three suffixes as the Before set, with the prefix changed.
                /// </summary>
                public const string AfterDisplayUserId = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AfterDisplayUserId";
                public const string AfterDisplayDomain = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AfterDisplayDomain";
                public const string AfterAutomatedContinue = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AfterAutomatedContinue";

                /// <summary>
                /// Two keys, so whether the health check runs and whether a failed check aborts are
                /// set independently.
                /// </summary>
                public const string PerformDuoHealthCheck = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-PerformDuoHealthCheck";
                public const string AbortOnFailedDuoHealthCheck = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AbortOnFailedDuoHealthCheck";

                /// <summary>
                /// Each authentication method below gets a block of keys named Authentication +
                /// method + setting. For the call method these are AuthenticationTimeout,
                /// VerificationCodeFormat and the minimum and maximum code lengths, e.g.
                /// "DuoSecurityWebSdkSettings-OperationalSettings-AuthenticationCallVerificationCodeMinimumLength".
                /// </summary>
                public const string AuthenticationCallAuthenticationTimeout = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationCallAuthenticationTimeout";
                public const string AuthenticationCallVerificationCodeFormat = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationCallVerificationCodeFormat";
                /// <summary>
                /// Minimum and maximum length are two separate keys, each holding one bound of the
                /// range.
                /// </summary>
                public const string AuthenticationCallVerificationCodeMinimumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationCallVerificationCodeMinimumLength";
                public const string AuthenticationCallVerificationCodeMaximumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationCallVerificationCodeMaximumLength";

                /// <summary>
                /// Email block, with the same four settings as the call block.
                /// </summary>
                public const string AuthenticationEmailAuthenticationTimeout = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationEmailAuthenticationTimeout";
                public const string AuthenticationEmailVerificationCodeFormat = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationEmailVerificationCodeFormat";
                public const string AuthenticationEmailVerificationCodeMinimumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationEmailVerificationCodeMinimumLength";
                public const string AuthenticationEmailVerificationCodeMaximumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationEmailVerificationCodeMaximumLength";

                /// <summary>
                /// The push block has no code format or length keys. Next to its timeout it has a
                /// polling interval and a polling length.
                /// </summary>
                public const string AuthenticationPushAuthenticationTimeout = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationPushAuthenticationTimeout";
                public const string AuthenticationPushPollingInterval = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationPushPollingInterval";
                public const string AuthenticationPushPollingLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationPushPollingLength";

                /// <summary>
                /// The question block names its format and lengths after an answer. This gives
                /// AnswerFormat, AnswerMinimumLength and AnswerMaximumLength in place of the
                /// VerificationCode keys.
                /// </summary>
                public const string AuthenticationQuestionAuthenticationTimeout = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationQuestionAuthenticationTimeout";
                public const string AuthenticationQuestionAnswerFormat = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationQuestionAnswerFormat";
                public const string AuthenticationQuestionAnswerMinimumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationQuestionAnswerMinimumLength";
                public const string AuthenticationQuestionAnswerMaximumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationQuestionAnswerMaximumLength";

                /// <summary>
                /// SMS block, with the same four-key pattern as call and email.
                /// </summary>
                public const string AuthenticationSmsAuthenticationTimeout = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationSmsAuthenticationTimeout";
                public const string AuthenticationSmsVerificationCodeFormat = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationSmsVerificationCodeFormat";
                public const string AuthenticationSmsVerificationCodeMinimumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationSmsVerificationCodeMinimumLength";
                public const string AuthenticationSmsVerificationCodeMaximumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationSmsVerificationCodeMaximumLength";

                /// <summary>
                /// First TOTP block; the method part of each key is "TotpGoogle", followed by the
                /// usual four settings.
                /// </summary>
                public const string AuthenticationTotpGoogleAuthenticationTimeout = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationTotpGoogleAuthenticationTimeout";
                public const string AuthenticationTotpGoogleVerificationCodeFormat = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationTotpGoogleVerificationCodeFormat";
                public const string AuthenticationTotpGoogleVerificationCodeMinimumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationTotpGoogleVerificationCodeMinimumLength";
                public const string AuthenticationTotpGoogleVerificationCodeMaximumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationTotpGoogleVerificationCodeMaximumLength";

                /// <summary>
                /// Second TOTP block, with the method part "TotpDuo", giving keys such as
                /// "DuoSecurityWebSdkSettings-OperationalSettings-AuthenticationTotpDuoAuthenticationTimeout".
                /// </summary>
                public const string AuthenticationTotpDuoAuthenticationTimeout = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationTotpDuoAuthenticationTimeout";
                public const string AuthenticationTotpDuoVerificationCodeFormat = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationTotpDuoVerificationCodeFormat";
                public const string AuthenticationTotpDuoVerificationCodeMinimumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationTotpDuoVerificationCodeMinimumLength";
                public const string AuthenticationTotpDuoVerificationCodeMaximumLength = $"{DuoSecurityWebSdkSettings.Default}-OperationalSettings-AuthenticationTotpDuoVerificationCodeMaximumLength";
            }
        }

        /// <summary>
        /// Root for the second Duo group. It has the same three-part layout as the first, but its
        /// connection keys hold two integration key, secret and hostname triples, one prefixed
        /// AdminApi and one prefixed AuthApi.
        /// </summary>
        public class DuoSecurityAuthApiSettings
        {
            /// <summary>
            /// Resolves to "DuoSecurityAuthApiSettings" through nameof; renaming the class has the
            /// same effect on every key here as in the first group.
            /// </summary>
            public const string Default = $"{nameof(DuoSecurityAuthApiSettings)}";

            public class DuoSecurityAuthApiConnectionSettings
            {
                /// <summary>
                /// Resolves to "DuoSecurityAuthApiSettings-ConnectionSettings", with one hyphen.
                /// </summary>
                public const string Default = $"{DuoSecurityAuthApiSettings.Default}-ConnectionSettings";

                /// <summary>
                /// These keys are not built from the Default above. Each takes the outer root plus
                /// a literal "--ConnectionSettings-", e.g.
                /// "DuoSecurityAuthApiSettings--ConnectionSettings-AdminApiIntegrationKey". Editing
                /// this group's Default therefore leaves all twelve keys unchanged.
                /// </summary>
                public const string AdminApiIntegrationKey = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-AdminApiIntegrationKey";
                public const string AdminApiSecretKey = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-AdminApiSecretKey";
                public const string AdminApiApiHostname = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-AdminApiApiHostname";

                /// <summary>
                /// Second triple: the same suffixes with an AuthApi prefix, so the two APIs can be
                /// given different credentials and hosts.
                /// </summary>
                public const string AuthApiIntegrationKey = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-AuthApiIntegrationKey";
                public const string AuthApiSecretKey = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-AuthApiSecretKey";
                public const string AuthApiApiHostname = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-AuthApiApiHostname";

                /// <summary>
                /// The timeout keys repeat the first group's names and differ only in the root,
                /// e.g. "DuoSecurityAuthApiSettings--ConnectionSettings-RequestTimeout".
                /// </summary>
                public const string ConnectionTimeout = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-ConnectionTimeout";
                public const string RequestTimeout = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-RequestTimeout";

                /// <summary>
                /// Four proxy keys, each built from the outer root and the literal double-hyphen
                /// segment like the keys above.
                /// </summary>
                public const string ProxyHost = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-ProxyHost";
                public const string ProxyPort = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-ProxyPort";
                public const string ProxyUsername = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-ProxyUsername";
                public const string ProxyPassword = $"{DuoSecurityAuthApiSettings.Default}--ConnectionSettings-ProxyPassword";
            }

            /// <summary>
            /// The same three pairs as the first group's authentication settings, under this
            /// group's root.
            /// </summary>
            public class DuoSecurityAuthApiAuthenticationSettings
            {
                /// <summary>
                /// Resolves to "DuoSecurityAuthApiSettings-AuthenticationSettings"; the keys below
                /// are built from it.
                /// </summary>
                public const string Default = $"{DuoSecurityAuthApiSettings.Default}-AuthenticationSettings";

                public const string SelfServiceServerConfigurableAuthentications = $"{DuoSecurityAuthApiSettings.DuoSecurityAuthApiAuthenticationSettings.Default}-SelfServiceServerConfigurableAuthentications";
                /// <summary>
                /// Example:
                /// "DuoSecurityAuthApiSettings-AuthenticationSettings-SelfServiceServerConfigurableAuthentications-SelectedAuthentications",
                /// again derived from the key just above.
                /// </summary>
                public const string SelfServiceServerConfigurableAuthenticationsSelectedAuthentications = $"{DuoSecurityAuthApiSettings.DuoSecurityAuthApiAuthenticationSettings.SelfServiceServerConfigurableAuthentications}-SelectedAuthentications";

                public const string SelfServiceUserSelectableAuthentications = $"{DuoSecurityAuthApiSettings.DuoSecurityAuthApiAuthenticationSettings.Default}-SelfServiceUserSelectableAuthentications";
                /// <summary>
                /// User-selectable pair, the second key being the first plus
                /// "-SelectedAuthentications".
                /// </summary>
                public const string SelfServiceUserSelectableAuthenticationsSelectedAuthentications = $"{DuoSecurityAuthApiSettings.DuoSecurityAuthApiAuthenticationSettings.SelfServiceUserSelectableAuthentications}-SelectedAuthentications";

                public const string IdentityVerificationClientAuthentications = $"{DuoSecurityAuthApiSettings.DuoSecurityAuthApiAuthenticationSettings.Default}-IdentityVerificationClientAuthentications";
                /// <summary>
                /// Identity verification client pair, derived the same way from the key above it.
                /// </summary>
                public const string IdentityVerificationClientAuthenticationsSelectedAuthentications = $"{DuoSecurityAuthApiSettings.DuoSecurityAuthApiAuthenticationSettings.IdentityVerificationClientAuthentications}-SelectedAuthentications";
            }

            /// <summary>
            /// Like the first group's operational keys, this class has no Default and writes
            /// "-OperationalSettings-" literally on each line.
            /// </summary>
            public class DuoSecurityAuthApiOperationalSettings
            {
                /// <summary>
                /// Example: "DuoSecurityAuthApiSettings-OperationalSettings-UsernameAttribute".
                /// </summary>
                public const string UsernameAttribute = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-UsernameAttribute";
                public const string UsernameFormat = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-UsernameFormat";

                public const string PreAuthAllowAction = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-PreAuthAllowAction";
                public const string PreAuthDenyAction = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-PreAuthDenyAction";

                /// <summary>
                /// Two separate cache timeouts, as in the first group, so user data and handlers
                /// can be set apart.
                /// </summary>
                public const string UserDataCacheTimeout = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-UserDataCacheTimeout";
                public const string HandlerCacheTimeout = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-HandlerCacheTimeout";

                public const string DisplayLoadingIndicator = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-DisplayLoadingIndicator";
                public const string AllowedClientTypes = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AllowedClientTypes";

                /// <summary>
                /// One unprefixed set of display and continue keys, where the first group has
                /// Before and After variants. The same setting therefore has different key names in
                /// the two Duo groups.
                /// </summary>
                public const string DisplayUserId = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-DisplayUserId";
                public const string DisplayDomain = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-DisplayDomain";
                public const string AutomatedContinue = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AutomatedContinue";

                /// <summary>
                /// Health check pair, with the same suffixes as the first group.
                /// </summary>
                public const string PerformDuoHealthCheck = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-PerformDuoHealthCheck";
                public const string AbortOnFailedDuoHealthCheck = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AbortOnFailedDuoHealthCheck";

                /// <summary>
                /// The method blocks here are passcode, phone, push and SMS. Passcode uses the
                /// four-key pattern, e.g.
                /// "DuoSecurityAuthApiSettings-OperationalSettings-AuthenticationPasscodeAuthenticationTimeout".
                /// </summary>
                public const string AuthenticationPasscodeAuthenticationTimeout = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPasscodeAuthenticationTimeout";
                public const string AuthenticationPasscodeVerificationCodeFormat = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPasscodeVerificationCodeFormat";
                public const string AuthenticationPasscodeVerificationCodeMinimumLength = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPasscodeVerificationCodeMinimumLength";
                public const string AuthenticationPasscodeVerificationCodeMaximumLength = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPasscodeVerificationCodeMaximumLength";

                /// <summary>
                /// Phone block, with the same four suffixes; its code keys use VerificationCode
                /// like the other code-based methods.
                /// </summary>
                public const string AuthenticationPhoneAuthenticationTimeout = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPhoneAuthenticationTimeout";
                public const string AuthenticationPhoneVerificationCodeFormat = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPhoneVerificationCodeFormat";
                public const string AuthenticationPhoneVerificationCodeMinimumLength = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPhoneVerificationCodeMinimumLength";
                public const string AuthenticationPhoneVerificationCodeMaximumLength = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPhoneVerificationCodeMaximumLength";

                /// <summary>
                /// Push again pairs its timeout with a polling interval and a polling length rather
                /// than code-format keys.
                /// </summary>
                public const string AuthenticationPushAuthenticationTimeout = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPushAuthenticationTimeout";
                public const string AuthenticationPushPollingInterval = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPushPollingInterval";
                public const string AuthenticationPushPollingLength = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationPushPollingLength";

                /// <summary>
                /// SMS block, the last method block in this group, with the four-key pattern.
                /// </summary>
                public const string AuthenticationSmsAuthenticationTimeout = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationSmsAuthenticationTimeout";
                public const string AuthenticationSmsVerificationCodeFormat = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationSmsVerificationCodeFormat";
                public const string AuthenticationSmsVerificationCodeMinimumLength = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationSmsVerificationCodeMinimumLength";
                public const string AuthenticationSmsVerificationCodeMaximumLength = $"{DuoSecurityAuthApiSettings.Default}-OperationalSettings-AuthenticationSmsVerificationCodeMaximumLength";
            }
        }

        /// <summary>
        /// Root for the Okta group. Its nested classes have unprefixed names, and the file refers
        /// to them through the OktaCloudSettings qualifier, e.g.
        /// OktaCloudSettings.ConnectionSettings.Default.
        /// </summary>
        public class OktaCloudSettings
        {
            /// <summary>
            /// Resolves to "OktaCloudSettings" through nameof.
            /// </summary>
            public const string Default = $"{nameof(OktaCloudSettings)}";

            /// <summary>
            /// Connection keys for this service: a domain and an API token in place of client or
            /// integration credentials, plus the same timeout and proxy set.
            /// </summary>
            public class ConnectionSettings
            {
                /// <summary>
                /// Resolves to "OktaCloudSettings-ConnectionSettings" with a single hyphen, and
                /// every key in this class is built from it.
                /// </summary>
                public const string Default = $"{OktaCloudSettings.Default}-ConnectionSettings";

                /// <summary>
                /// Example: "OktaCloudSettings-ConnectionSettings-OktaDomain".
                /// </summary>
                public const string OktaDomain = $"{OktaCloudSettings.ConnectionSettings.Default}-OktaDomain";
                public const string ApiToken = $"{OktaCloudSettings.ConnectionSettings.Default}-ApiToken";

                /// <summary>
                /// Timeouts follow the same shape, e.g.
                /// "OktaCloudSettings-ConnectionSettings-RequestTimeout".
                /// </summary>
                public const string ConnectionTimeout = $"{OktaCloudSettings.ConnectionSettings.Default}-ConnectionTimeout";
                public const string RequestTimeout = $"{OktaCloudSettings.ConnectionSettings.Default}-RequestTimeout";

                /// <summary>
                /// Four proxy keys, each its own entry under the connection Default.
                /// </summary>
                public const string ProxyHost = $"{OktaCloudSettings.ConnectionSettings.Default}-ProxyHost";
                public const string ProxyPort = $"{OktaCloudSettings.ConnectionSettings.Default}-ProxyPort";
                public const string ProxyUsername = $"{OktaCloudSettings.ConnectionSettings.Default}-ProxyUsername";
                public const string ProxyPassword = $"{OktaCloudSettings.ConnectionSettings.Default}-ProxyPassword";
            }

            /// <summary>
            /// Three base-and-selected pairs, the same as the Duo groups, under this group's root.
            /// </summary>
            public class AuthenticationSettings
            {
                /// <summary>
                /// Resolves to "OktaCloudSettings-AuthenticationSettings".
                /// </summary>
                public const string Default = $"{OktaCloudSettings.Default}-AuthenticationSettings";

                public const string SelfServiceServerConfigurableAuthentications = $"{OktaCloudSettings.AuthenticationSettings.Default}-SelfServiceServerConfigurableAuthentications";
                /// <summary>
                /// Derived from the key above, giving
                /// "OktaCloudSettings-AuthenticationSettings-SelfServiceServerConfigurableAuthentications-SelectedAuthentications".
                /// </summary>
                public const string SelfServiceServerConfigurableAuthenticationsSelectedAuthentications = $"{OktaCloudSettings.AuthenticationSettings.SelfServiceServerConfigurableAuthentications}-SelectedAuthentications";

                public const string SelfServiceUserSelectableAuthentications = $"{OktaCloudSettings.AuthenticationSettings.Default}-SelfServiceUserSelectableAuthentications";
                /// <summary>
                /// User-selectable pair, built the same way from its base key.
                /// </summary>
                public const string SelfServiceUserSelectableAuthenticationsSelectedAuthentications = $"{OktaCloudSettings.AuthenticationSettings.SelfServiceUserSelectableAuthentications}-SelectedAuthentications";

                public const string IdentityVerificationClientAuthentications = $"{OktaCloudSettings.AuthenticationSettings.Default}-IdentityVerificationClientAuthentications";
                /// <summary>
                /// Identity verification client pair, the last of the three.
                /// </summary>
                public const string IdentityVerificationClientAuthenticationsSelectedAuthentications = $"{OktaCloudSettings.AuthenticationSettings.IdentityVerificationClientAuthentications}-SelectedAuthentications";
            }

            /// <summary>
            /// The group segment of these keys comes from nameof of this class. The keys still read
            /// "-OperationalSettings-", but renaming the class renames all of them.
            /// </summary>
            public class OperationalSettings
            {
                /// <summary>
                /// Example: "OktaCloudSettings-OperationalSettings-DisplayLoadingIndicator". nameof
                /// on a qualified name gives only the last identifier, so just
                /// "OperationalSettings" is inserted.
                /// </summary>
                public const string DisplayLoadingIndicator = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-DisplayLoadingIndicator";
                /// <summary>
                /// An unprefixed continue key, like the AuthApi group and unlike the first group's
                /// Before and After pair.
                /// </summary>
                public const string AutomatedContinue = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AutomatedContinue";

                public const string AllowedClientTypes = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AllowedClientTypes";

                /// <summary>
                /// Only a username attribute key exists here; this group has no username format,
                /// pre-auth action or health-check keys.
                /// </summary>
                public const string UsernameAttribute = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-UsernameAttribute";

                /// <summary>
                /// User data and handler cache timeouts, as separate keys.
                /// </summary>
                public const string UserDataCacheTimeout = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-UserDataCacheTimeout";
                public const string HandlerCacheTimeout = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-HandlerCacheTimeout";

                /// <summary>
                /// The method blocks here are call, email, push, question, SMS and two TOTP
                /// variants, with the same suffixes as the first Duo group.
                /// </summary>
                public const string AuthenticationCallAuthenticationTimeout = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationCallAuthenticationTimeout";
                public const string AuthenticationCallVerificationCodeFormat = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationCallVerificationCodeFormat";
                public const string AuthenticationCallVerificationCodeMinimumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationCallVerificationCodeMinimumLength";
                public const string AuthenticationCallVerificationCodeMaximumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationCallVerificationCodeMaximumLength";

                /// <summary>
                /// Email block: timeout, code format and the two length bounds.
                /// </summary>
                public const string AuthenticationEmailAuthenticationTimeout = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationEmailAuthenticationTimeout";
                public const string AuthenticationEmailVerificationCodeFormat = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationEmailVerificationCodeFormat";
                public const string AuthenticationEmailVerificationCodeMinimumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationEmailVerificationCodeMinimumLength";
                public const string AuthenticationEmailVerificationCodeMaximumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationEmailVerificationCodeMaximumLength";

                /// <summary>
                /// Push block with its polling interval and polling length in place of code keys.
                /// </summary>
                public const string AuthenticationPushAuthenticationTimeout = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationPushAuthenticationTimeout";
                public const string AuthenticationPushPollingInterval = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationPushPollingInterval";
                public const string AuthenticationPushPollingLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationPushPollingLength";

                /// <summary>
                /// The question block uses Answer keys for format and lengths.
                /// </summary>
                public const string AuthenticationQuestionAuthenticationTimeout = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationQuestionAuthenticationTimeout";
                public const string AuthenticationQuestionAnswerFormat = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationQuestionAnswerFormat";
                public const string AuthenticationQuestionAnswerMinimumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationQuestionAnswerMinimumLength";
                public const string AuthenticationQuestionAnswerMaximumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationQuestionAnswerMaximumLength";

                /// <summary>
                /// SMS block, with the four-key pattern.
                /// </summary>
                public const string AuthenticationSmsAuthenticationTimeout = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationSmsAuthenticationTimeout";
                public const string AuthenticationSmsVerificationCodeFormat = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationSmsVerificationCodeFormat";
                public const string AuthenticationSmsVerificationCodeMinimumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationSmsVerificationCodeMinimumLength";
                public const string AuthenticationSmsVerificationCodeMaximumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationSmsVerificationCodeMaximumLength";

                /// <summary>
                /// First TOTP block, with the method part "TotpGoogle".
                /// </summary>
                public const string AuthenticationTotpGoogleAuthenticationTimeout = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationTotpGoogleAuthenticationTimeout";
                public const string AuthenticationTotpGoogleVerificationCodeFormat = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationTotpGoogleVerificationCodeFormat";
                public const string AuthenticationTotpGoogleVerificationCodeMinimumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationTotpGoogleVerificationCodeMinimumLength";
                public const string AuthenticationTotpGoogleVerificationCodeMaximumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationTotpGoogleVerificationCodeMaximumLength";

                /// <summary>
                /// The second TOTP variant is named TotpOkta, giving keys such as
                /// "OktaCloudSettings-OperationalSettings-AuthenticationTotpOktaVerificationCodeMaximumLength".
                /// </summary>
                public const string AuthenticationTotpOktaAuthenticationTimeout = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationTotpOktaAuthenticationTimeout";
                public const string AuthenticationTotpOktaVerificationCodeFormat = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationTotpOktaVerificationCodeFormat";
                public const string AuthenticationTotpOktaVerificationCodeMinimumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationTotpOktaVerificationCodeMinimumLength";
                public const string AuthenticationTotpOktaVerificationCodeMaximumLength = $"{OktaCloudSettings.Default}-{nameof(OktaCloudSettings.OperationalSettings)}-AuthenticationTotpOktaVerificationCodeMaximumLength";
            }
        }
    }
}
