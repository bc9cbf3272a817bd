/*
 * Loads the Windows client settings from an XML file under the 32-bit program files folder,
 * validates it against an XSD, deserializes it into WindowsClientConfig and copies its options
 * into the WindowsClientConfigOptions dictionary. A long run of helper calls then gives each
 * expected key a default and checks its form, and some keys are overwritten with fixed values
 * whatever the file said. State is shared through static members of the partial Config class: two
 * validation flags, the parsed object, the options dictionary, two audit-logging flags and
 * FlowControl. Failures are logged and signalled through FlowControl and WindowsClientConfig
 * rather than thrown to the caller.
 */
using TeltaNia.Common.Config;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.CryptoInterface;
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

namespace TeltaNia.PasswordManager.WindowsClient.Common.Configuration
{
    internal partial class Config
    {
        /// <summary>
        /// Callers get no result value. Success shows as WindowsClientConfig being non-null and
        /// FlowControl carrying ConfigurationLoaded. With forceRead false, a call made after a
        /// successful read returns at once. Passing true rereads the file, clears the validation
        /// flags and rebuilds the options dictionary from nothing, so any value other code wrote
        /// into WindowsClientConfigOptions since the last read is gone afterwards. Exceptions
        /// raised inside the outer try are logged and not rethrown.
        /// </summary>
        internal static void ReadConfiguration(Boolean forceRead = false)
        {
            // The tracer is disposed when this using block ends, including on the early return two
            // lines down, because leaving a using block through return still runs Dispose.
            using (Tracer.GetTracer(Logger))
            {
                // This outer try covers the whole load, including the long defaults section. If
                // something throws after WindowsClientConfig has been assigned, the catch at the
                // bottom only removes ConfigurationLoaded from FlowControl. WindowsClientConfig
                // stays non-null, so a later call without forceRead takes the early return and
                // keeps an options dictionary that was only partly filled.
                try
                {
                    // If file is already read and read is not forced, return to avoid the file is read again
                    if (WindowsClientConfig != null && !forceRead)
                        return;

                    // Set time to log the time spend during the method call
                    DateTime startTime = DateTime.UtcNow;

                    // Get file to read maching configuration
                    String windowsClientConfigurationXmlFilePath = Path.Combine(Config.ProgramFilesX86Folder, @"TeltaNia\Configuration\PMWindowsClient\PMWindowsClient.Config.xml");

                    // Reset status params
                    WindowsClientConfigHasWarnings = false;
                    // Both flags are cleared before any validation, so a forced re-read does not
                    // carry a result over from the previous file. The checks further down read
                    // them only after the reader pass and the XmlDocument.Validate pass have both
                    // run.
                    WindowsClientConfigHasErrors = false;
                    // The dictionary is replaced before the file is touched. A failed read
                    // therefore leaves an empty dictionary, not the values of an earlier
                    // successful read.
                    WindowsClientConfigOptions = new Dictionary<String, String>();

                    // Every failure in the file step ends in the catch after this block: a missing
                    // XML or XSD file, text that is not XML, a schema error while
                    // ThrowExceptionOnWindowsClientConfigHasErrors is on, or a deserialization
                    // exception. Whichever it is, the outcome is WindowsClientConfig set to null.
                    // That null value is what the build-machine fallback and the assertion further
                    // down test.
                    try
                    {
                        // Check that file exist
                        DalneNorAssertException.Assert
                            (
                                File.Exists(windowsClientConfigurationXmlFilePath),
                                "The configuration XML file does not exist or is not readable!"
                            );

                        // Get file to read xsd configuration
                        String windowsClientConfigurationXsdFilePath = Path.Combine(Config.ProgramFilesX86Folder, @"TeltaNia\Configuration\PMWindowsClient\PMWindowsClient.Config.xsd");

                        // Check that file exist
                        DalneNorAssertException.Assert
                            (
                                File.Exists(windowsClientConfigurationXsdFilePath),
                                "The configuration XSD file does not exist or is not readable!"
                            );

                        // Get content from file
                        String rawContentOfWindowsClientConfigFile = File.ReadAllText(windowsClientConfigurationXmlFilePath);

                        // IsValidXml suppresses exception from XmlDocument.LoadXml, so this will not throw any exception
                        DalneNorAssertException.Assert
                            (
                                !String.IsNullOrEmpty(rawContentOfWindowsClientConfigFile) && XMLUtil.IsValidXml(rawContentOfWindowsClientConfigFile),
                                "The configuration file does not contain valid configuration data!"
                            );

                        // Validate File XML with XSD
                        XmlReaderSettings readerSettings = new XmlReaderSettings();

                        // Configure XML reader for schema
                        readerSettings.Schemas.Add("http://www.teltania.com/WindowsClient", windowsClientConfigurationXsdFilePath);

                        // Settings for validation, will trigger the ValidateCallbackMethod via delegate
                        readerSettings.ValidationType = ValidationType.Schema;
                        // ProcessInlineSchema lets schemas embedded in the XML document take part
                        // in validation, in addition to the XSD registered just above.
                        readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
                        // ProcessSchemaLocation makes the reader follow xsi:schemaLocation hints
                        // in the document. A file can therefore bring in further schemas on top of
                        // the registered one.
                        readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
                        // Without ReportValidationWarnings the reader raises no warning events at
                        // all, and the warnings check further down would have nothing from this
                        // pass to act on. One warning the reader raises is for elements for which
                        // it finds no schema information.
                        readerSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
                        // A ValidationEventHandler is attached, so the validating reader passes
                        // schema errors to ValidationCallBack instead of throwing
                        // XmlSchemaValidationException. Loading therefore goes on past invalid
                        // content, and whether to abort is decided later by the ThrowExceptionOn
                        // settings.
                        readerSettings.ValidationEventHandler += new ValidationEventHandler(ValidationCallBack);

                        // The file is opened a second time here, after the ReadAllText call above.
                        // The stream feeds only validation and the XmlDocument; the object graph
                        // is later built from the string read earlier. FileMode.Open throws if the
                        // file disappeared after the existence check, and the surrounding catch
                        // absorbs that.
                        using (FileStream fileStream = new FileStream(windowsClientConfigurationXmlFilePath, FileMode.Open, FileAccess.Read))
                        using (StreamReader textReader = new StreamReader(fileStream, System.Text.Encoding.UTF8))
                        {
                            // The reader combines the UTF-8 text reader with the schema settings.
                            // Reading through it parses the XML and validates it in one pass,
                            // reporting to ValidationCallBack as it goes.
                            XmlReader xmlReader = XmlReader.Create(textReader, readerSettings);

                            // Load XML and validate contets of XML
                            XmlDocument xmlDocument = new XmlDocument();
                            // Load pulls every node through the validating reader. Schema problems
                            // arrive as callback events, while malformed XML still throws
                            // XmlException and ends in the catch below.
                            xmlDocument.Load(xmlReader);

                            // DocumentElement is the root element. An empty NamespaceURI means the
                            // root is in no namespace, and a schema registered for a specific
                            // target namespace is not applied to elements outside that namespace.
                            DalneNorAssertException.Assert
                            (
                                !String.IsNullOrEmpty(xmlDocument.DocumentElement.NamespaceURI),
                                "XML Validation not possible as namespace information is missing!"
                            );

                            // String.Equals here is ordinal and case-sensitive, so the root
                            // namespace must match the string given to readerSettings.Schemas.Add
                            // exactly. A root in another namespace would otherwise draw only
                            // warnings from the reader, which the default settings accept.
                            DalneNorAssertException.Assert
                            (
                                xmlDocument.DocumentElement.NamespaceURI.Equals("http://www.teltania.com/WindowsClient"),
                                "XML Validation not possible as namespace is wrong!"
                            );

                            // Variable to hold the possible validation warnings
                            ValidationEventHandler eventHandler = new ValidationEventHandler(ValidationCallBack);

                            // Validate File XML with XSD
                            xmlDocument.Validate(eventHandler);

                            // This boolean decides if an exception is thrown on validation errors or if the application should continue
                            Boolean throwExceptionOnWindowsClientConfigHasErrors = new ConfigBoolean("ThrowExceptionOnWindowsClientConfigHasErrors", defaultValue: true, source: ConfigBase.ConfigSource.Any).Value();

                            // The error check has two switches: the flag set during validation,
                            // and ThrowExceptionOnWindowsClientConfigHasErrors, which defaults to
                            // true and is read from any configuration source. With the default, a
                            // file that produced even one schema error is rejected. Setting the
                            // option to false keeps such a file and deserializes it anyway.
                            if (WindowsClientConfigHasErrors && WindowsClientConfigHasErrors && throwExceptionOnWindowsClientConfigHasErrors)
                            {
                                // Inside this branch the flag is already known to be true, so the
                                // asserted condition is always false. This assertion is how the
                                // branch leaves the try block with this message, which the catch
                                // below then logs before clearing WindowsClientConfig.
                                DalneNorAssertException.Assert
                               (
                                    !WindowsClientConfigHasErrors,
                                    "XML Validation of the configuration file produced errors!"
                               );
                            }

                            // This boolean decides if an exception is thrown on validation warnings or if the application should continue
                            Boolean throwExceptionOnWindowsClientConfigHasWarnings = new ConfigBoolean("ThrowExceptionOnWindowsClientConfigHasWarnings", defaultValue: false, source: ConfigBase.ConfigSource.Any).Value();

                            // Warnings are handled the opposite way:
                            // ThrowExceptionOnWindowsClientConfigHasWarnings defaults to false. A
                            // file that produced only warnings, such as elements the schema has no
                            // information for, is therefore accepted unless that option is turned
                            // on.
                            if (WindowsClientConfigHasWarnings && WindowsClientConfigHasWarnings && throwExceptionOnWindowsClientConfigHasWarnings)
                            {
                                // As in the error branch, the condition is always false once
                                // inside, so the assertion always fails. Its message is what ends
                                // up in the log through the catch below.
                                DalneNorAssertException.Assert
                               (
                                    !WindowsClientConfigHasWarnings,
                                    "XML Validation of the configuration file produced warnins!"
                               );
                            }

                            // Reader to read raw configuration data from file and place it in configuration objects
                            XmlSerializationUtil<DWindowsClientConfig> xmlSerializationUtil = new XmlSerializationUtil<DWindowsClientConfig>();

                            // Deserialize XML data to object hierarchy, and receive configuration from object hierarchy
                            WindowsClientConfig = xmlSerializationUtil.DeSerialize(rawContentOfWindowsClientConfigFile);

                        }
                    }
                    catch (Exception exc)
                    {
                        // Log error
                        Logger.Error("An Exception occurred during validation of the configuration file!", exc);

                        // Set config to null to make sure that it does not introduce errors
                        WindowsClientConfig = null;
                    }

                    // Create test configuration file when configuration is null, and machine is the development machine
                    if (WindowsClientConfig == null &&
                        SystemInformation.ComputerName.Equals("BUILDHOST01", StringComparison.InvariantCultureIgnoreCase) &&
                        new ConfigBoolean("GenerateConfigurationOnFailStart", defaultValue: false, source: ConfigBase.ConfigSource.Any).Value())
                    {
                        // This object is built only when three conditions all hold: the file step
                        // left WindowsClientConfig null, the computer name equals BUILDHOST01
                        // ignoring case under the invariant culture, and
                        // GenerateConfigurationOnFailStart, which defaults to false, is on. On any
                        // other machine a failed read falls straight through to the assertion that
                        // WindowsClientConfig is not null.
                        DWindowsClientConfig windowsClientConfig = new DWindowsClientConfig()
                        {
                            Options = new List<DOption>() 
                            {
                                new DOption
                                {
                                    // None of the default checks below look for the names of these
                                    // four placeholder options. The resulting dictionary holds
                                    // OptA to OptD alongside the real settings, and the real
                                    // settings all come from the defaults section.
                                    Name = "OptA",
                                    Value = "ValA"
                                },
                                new DOption
                                {
                                    Name = "OptB",
                                    Value = "ValB"
                                },
                                new DOption
                                {
                                    Name = "OptC",
                                    Value = "ValC"
                                },
                                new DOption
                                {
                                    Name = "OptD",
                                    Value = "ValD"
                                }
                            },
                            Services = new List<DService>()
                            {
                                new DService
                                {
                                    // Each generated service has exactly one condition and one
                                    // server. The two services are built from the same shape, so
                                    // the generated file lists two entries under Services.
                                    Conditions = new List<DCondition>()
                                    {
                                        new DCondition
                                        {
                                            // The condition type is the plain string WebProbe.
                                            // This method writes it as given and checks it against
                                            // no list.
                                            Type = "WebProbe"
                                        }
                                    },
                                    Servers = new List<DServer>()
                                    {
                                        new DServer
                                        {
                                            // Proxy is null and Timeout is the integer 10000. The
                                            // second service repeats both values; only the Url
                                            // differs.
                                            Url = @"https://devserver02.example/DalneNorClient/",
                                            Proxy = null,
                                            Timeout = 10000
                                        }
                                    }
                                },
                                new DService
                                {
                                    Conditions = new List<DCondition>()
                                    {
                                        new DCondition
                                        {
                                            Type = "WebProbe"
                                        }
                                    },
                                    Servers = new List<DServer>()
                                    {
                                        new DServer
                                        {
                                            // This server entry differs from the one in the first
                                            // service only in its Url. Conditions, Proxy and
                                            // Timeout match, so the two services differ only in
                                            // the host they point at.
                                            Url = @"https://devserver01.example/DalneNorClient/",
                                            Proxy = null,
                                            Timeout = 10000
                                        }
                                    }
                                }
                            },
                            BrowseRestrictions = new List<DBrowseRestriction>()
                            {
                                new DBrowseRestriction
                                {
                                    // The three browse restrictions appear in this order. First is
                                    // an allow rule matching request URLs with the regexp method
                                    // and ignoring case. Second is a deny rule using nregexp on
                                    // the same pattern without ignoring case. Third is an allow
                                    // rule that also matches the source URL against a pattern
                                    // ending in a specific page. All three are Enabled with scope
                                    // * and the ECMAScript variant for both URL matches.
                                    Behavior = "hidden",
                                    Status = "Enabled",
                                    Scope = "*",
                                    Type = "allow",
                                    SourceUrlMatchMethod = "",
                                    SourceUrlMatchOptionIgnoreCase = false,
                                    SourceUrlMatchOptionRegExpVariant = "ECMAScript",
                                    SourceUrlMatchValue = "",
                                    RequestUrlMatchMethod = "regexp",
                                    RequestUrlMatchOptionIgnoreCase = true,
                                    RequestUrlMatchOptionRegExpVariant = "ECMAScript",
                                    RequestUrlMatchValue = @".*/DalneNorClient/.*"
                                },
                                new DBrowseRestriction
                                {
                                    Behavior = "visible",
                                    Status = "Enabled",
                                    Scope = "*",
                                    Type = "deny",
                                    SourceUrlMatchMethod = "",
                                    SourceUrlMatchOptionIgnoreCase = false,
                                    SourceUrlMatchOptionRegExpVariant = "ECMAScript",
                                    SourceUrlMatchValue = "",
                                    RequestUrlMatchMethod = "nregexp",
                                    RequestUrlMatchOptionIgnoreCase = false,
                                    RequestUrlMatchOptionRegExpVariant = "ECMAScript",
                                    RequestUrlMatchValue = @".*/DalneNorClient/.*"
                                },
                                new DBrowseRestriction
                                {
                                    Behavior = "hidden",
                                    Status = "Enabled",
                                    Scope = "*",
                                    Type = "allow",
                                    SourceUrlMatchMethod = "regexp",
                                    SourceUrlMatchOptionIgnoreCase = true,
                                    SourceUrlMatchOptionRegExpVariant = "ECMAScript",
                                    SourceUrlMatchValue = @".*/DalneNorClient/IdentifyOperation.aspx$",
                                    RequestUrlMatchMethod = "regexp",
                                    RequestUrlMatchOptionIgnoreCase = true,
                                    RequestUrlMatchOptionRegExpVariant = "ECMAScript",
                                    RequestUrlMatchValue = @".*/DalneNorClient/.*"
                                }
                            }
                        };

                        // The generated object is serialized with the same XmlSerializationUtil
                        // type used for reading, then passed through NiceXmlUtil.NiceXml. From
                        // here on only the resulting text is used: it is written to disk and read
                        // back.
                        String windowsClientConfigurationXml = NiceXmlUtil.NiceXml(new XmlSerializationUtil<DWindowsClientConfig>().Serialize(windowsClientConfig));

                        // WriteAllText replaces whatever is at the path computed at the top,
                        // including a file that exists but failed validation. The next start on
                        // this machine then reads the generated file. This line is outside the
                        // inner try, so an exception from it goes to the outer catch.
                        File.WriteAllText(windowsClientConfigurationXmlFilePath, windowsClientConfigurationXml);

                        // Read data which will initialize the WindowsClientConfig object
                        WindowsClientConfig = new XmlSerializationUtil<DWindowsClientConfig>().DeSerialize(windowsClientConfigurationXml);

                    }

                    // Now at least one option should exists - this makes sure that configuration does not overwrite hard coded values with blank values
                    DalneNorAssertException.Assert
                    (
                        WindowsClientConfig != null,
                        "Failed to read configuration file!"
                    );

                    // Populate the configuration options dictionary
                    if (WindowsClientConfig != null)
                    {
                        // The dictionary is created anew here too. Whether the object came from
                        // the file or from the generated fallback, the defaults section starts
                        // from a dictionary holding only that object's options.
                        WindowsClientConfigOptions = new Dictionary<String, String>();

                        // Options is taken directly from the deserialized object. If it were null,
                        // this foreach would throw NullReferenceException, and the outer catch
                        // would run with WindowsClientConfig already set.
                        foreach (DOption option in WindowsClientConfig.Options)
                        {
                            // The first occurrence of a name wins. With two DOption entries named
                            // DisplayProfile holding Default and then Compact, the first adds
                            // DisplayProfile=Default and the second is skipped. The dictionary
                            // uses the default ordinal, case-sensitive string comparer, so an
                            // entry named displayprofile becomes a separate key, and the
                            // DisplayProfile default check below does not see it.
                            if (WindowsClientConfigOptions.ContainsKey(option.Name) == false)
                            {
                                // Add is reached only after ContainsKey returned false, so it
                                // cannot raise a duplicate-key ArgumentException. A null option
                                // name would already have made ContainsKey throw
                                // ArgumentNullException.
                                WindowsClientConfigOptions.Add(option.Name, option.Value);
                            }
                        }
                    }

                    // List product unique product ids, which are valid
                    List<String> productIds = new List<String>()
                    { 
                        @"16739871-35D5-4118-B929-922007B27B42"
                    };

                    // The product id is handled in two steps. The first adds the listed id when
                    // the key is missing, and the second replaces any value not found in
                    // productIds. When both steps complete, GlobalSettings-ProductId holds the one
                    // id the list contains, whatever the file held.
                    if (ConfigOptionExistAndIsNotNull("GlobalSettings-ProductId") == false)
                    {
                        // Add is used rather than the indexer, so this line expects the key to be
                        // absent whenever ConfigOptionExistAndIsNotNull reports false.
                        WindowsClientConfigOptions.Add("GlobalSettings-ProductId", @"16739871-35D5-4118-B929-922007B27B42");
                    }

                    // List.Contains uses string equality, which is ordinal and case-sensitive. The
                    // same id written in lower case, with braces or with surrounding spaces does
                    // not match and is replaced on the next line.
                    if (productIds.Contains(WindowsClientConfigOptions["GlobalSettings-ProductId"]) == false)
                    {
                        // The indexer overwrites the value in place. The value read from the file
                        // is lost, and nothing here logs that a replacement took place.
                        WindowsClientConfigOptions["GlobalSettings-ProductId"] = @"16739871-35D5-4118-B929-922007B27B42";
                    }

                    // Check forced or default locale values for authentication services
                    CheckConfigOptionForStringValue("ForcedLocale", true, "");
                    // ForcedLocale and DefaultLocale go through the plain string check with the
                    // same flag and fallback. Unlike the restricted checks below, no list of
                    // accepted values is passed for them.
                    CheckConfigOptionForStringValue("DefaultLocale", true, "");

                    // Check LocaleIdentificationMethod configuration option, set to any value if missing
                    CheckConfigOptionForIntegerValue(@"LocaleIdentificationMethod", false, 1, 3, @"3");

                    // Check export configuration option
                    CheckConfigOptionForStringValueWithRestriction(@"ExportConfigurationOptionsToFile", new List<String>() { @"True", @"False" }, @"False");
                    // The configured value is first checked against True and False and then
                    // replaced with False on every machine. The file therefore cannot switch the
                    // export on; only the machine-name test just below sets True.
                    WindowsClientConfigOptions["ExportConfigurationOptionsToFile"] = @"False";

                    // Enable for developer machines
                    if (SystemInformation.ComputerName.Equals("BUILDHOST01", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // On BUILDHOST01 the option ends up True whatever the file says. The
                        // export at the end of this method needs both this machine name and this
                        // option being True, so on that machine the export always runs.
                        WindowsClientConfigOptions["ExportConfigurationOptionsToFile"] = @"True";
                    }

                    // Check password cache configuration options, set to a default value if missing
                    if (ConfigOptionExistAndIsNotNull("UpdatePasswordCache") == false)
                    {
                        // These presence checks only fill gaps. An existing non-null value is kept
                        // whatever its text, because no list of accepted values is applied to this
                        // key here. UpdatePasswordCache gets True when it is missing.
                        WindowsClientConfigOptions.Add("UpdatePasswordCache", @"True");
                    }


                    // UpdatePasswordCacheForAnyDomain is filled with False when absent, the
                    // opposite of UpdatePasswordCache. A file that sets neither ends with the
                    // cache update on and the any-domain variant off.
                    if (ConfigOptionExistAndIsNotNull("UpdatePasswordCacheForAnyDomain") == false)
                    {
                        WindowsClientConfigOptions.Add("UpdatePasswordCacheForAnyDomain", @"False");
                    }

                    // Check Initialize Session action, set to a default value if missing
                    if (ConfigOptionExistAndIsNotNull("IdentifyComputerDomainAndUserInformationAtStart") == false)
                    {
                        // With neither identification key in the file, the start key reads False
                        // and the InitializeSession key reads True. The two keys are filled
                        // independently, and both may be True if the file says so.
                        WindowsClientConfigOptions.Add("IdentifyComputerDomainAndUserInformationAtStart", @"False");
                    }

                    // Check Initialize Session action, set to a default value if missing
                    if (ConfigOptionExistAndIsNotNull("IdentifyComputerDomainAndUserInformationAtInitializeSession") == false)
                    {
                        WindowsClientConfigOptions.Add("IdentifyComputerDomainAndUserInformationAtInitializeSession", @"True");
                    }

                    // The three partial VPN keys default to True, False and False, in that order.
                    // Each is filled on its own, so a file that sets only
                    // UsePartialVpnConnectionAlways still gets the other two defaults.
                    if (ConfigOptionExistAndIsNotNull("UsePartialVpnConnection") == false)
                    {
                        WindowsClientConfigOptions.Add("UsePartialVpnConnection", @"True");
                    }

                    if (ConfigOptionExistAndIsNotNull("UsePartialVpnConnectionOnLocalNetwork") == false)
                    {
                        WindowsClientConfigOptions.Add("UsePartialVpnConnectionOnLocalNetwork", @"False");
                    }

                    if (ConfigOptionExistAndIsNotNull("UsePartialVpnConnectionAlways") == false)
                    {
                        WindowsClientConfigOptions.Add("UsePartialVpnConnectionAlways", @"False");
                    }

                    // CollectIPAddressEnabled is filled with True when missing, and later goes
                    // through the restricted check with True, False and default True. Because of
                    // this presence check, the later call always finds a non-null value under this
                    // key.
                    if (ConfigOptionExistAndIsNotNull("CollectIPAddressEnabled") == false)
                    {
                        WindowsClientConfigOptions.Add("CollectIPAddressEnabled", @"True");
                    }

                    // ######################################
                    // Check that domain type support is set
                    if (ConfigOptionExistAndIsNotNull("SupportedDomainType-Ad-Enabled") == false)
                    {
                        // All three domain-type switches default to True. A file that mentions
                        // none of them leaves Ad, AzureAd and HybridAd all set to True, so turning
                        // one off needs an explicit False in the file.
                        WindowsClientConfigOptions.Add("SupportedDomainType-Ad-Enabled", @"True");
                    }

                    if (ConfigOptionExistAndIsNotNull("SupportedDomainType-AzureAd-Enabled") == false)
                    {
                        WindowsClientConfigOptions.Add("SupportedDomainType-AzureAd-Enabled", @"True");
                    }

                    if (ConfigOptionExistAndIsNotNull("SupportedDomainType-HybridAd-Enabled") == false)
                    {
                        WindowsClientConfigOptions.Add("SupportedDomainType-HybridAd-Enabled", @"True");
                    }

                    // ####################################################
                    // Check that domain type user repository type is set
                    if (ConfigOptionExistAndIsNotNull("SupportedDomainType-Ad-UserRepositoryType") == false)
                    {
                        // The repository types default to AD for Ad and HybridAd and to AzureAd
                        // for AzureAd. They are free strings with no accepted-value list, so a
                        // misspelt value from the file stays in the dictionary exactly as written.
                        WindowsClientConfigOptions.Add("SupportedDomainType-Ad-UserRepositoryType", @"AD");
                    }

                    if (ConfigOptionExistAndIsNotNull("SupportedDomainType-AzureAd-UserRepositoryType") == false)
                    {
                        WindowsClientConfigOptions.Add("SupportedDomainType-AzureAd-UserRepositoryType", @"AzureAd");
                    }

                    if (ConfigOptionExistAndIsNotNull("SupportedDomainType-HybridAd-UserRepositoryType") == false)
                    {
                        WindowsClientConfigOptions.Add("SupportedDomainType-HybridAd-UserRepositoryType", @"AD");
                    }

                    // Check value for configuration options
                    CheckConfigOptionForStringValueWithRestriction(
                        "CollectGeolocationEnabled",
                        new List<string>() { "True", "False" },
                        defaultValue: "False"
                    );

                    // These restricted calls for CollectIPAddressEnabled pass the same list and
                    // default as each other. The key already holds a non-null value at this point,
                    // so the result turns on whether that value is one of True or False.
                    CheckConfigOptionForStringValueWithRestriction(
                        "CollectIPAddressEnabled",
                        new List<string>() { "True", "False" },
                        defaultValue: "True"
                    );

                    CheckConfigOptionForStringValueWithRestriction(
                        "CollectIPAddressEnabled",
                        new List<string>() { "True", "False" },
                        defaultValue: "True"
                    );

                    CheckConfigOptionForStringValueWithRestriction(
                        "CollectIPAddressEnabled",
                        new List<string>() { "True", "False" },
                        defaultValue: "True"
                    );

                    CheckConfigOptionForStringValueWithRestriction(
                        "CollectIPAddressEnabled",
                        new List<string>() { "True", "False" },
                        defaultValue: "True"
                    );

                    // Display profile
                    if (ConfigOptionExistAndIsNotNull("DisplayProfile") == false)
                    {
                        // DisplayProfile falls back to Default only when it is missing. Any other
                        // profile name from the file is kept, since no list of profiles is passed
                        // here.
                        WindowsClientConfigOptions.Add("DisplayProfile", @"Default");
                    }

                    #region Launch window

                    // Set AutoScaleMode in window
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-AutoScaleMode", new List<String>() { "None", "Font", "Dpi", "Inherit" }, defaultValue: "Dpi");

                    // Window margins
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-MarginLeft", false, 0, 10000, @"3");
                    // The four launch window margins all receive the integer pair 0 and 10000 and
                    // the default 3. The dictionary maps strings to strings, so every checked
                    // value, numbers included, is stored as text such as 3, and a reader of the
                    // dictionary has to convert it.
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-MarginRight", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-MarginTop", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-MarginBottom", false, 0, 10000, @"3");

                    // Window Padding
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-Window-PaddingLeft", false, 0, 10000, @"0");
                    // The padding keys use the prefix LaunchWindowV0, not LaunchWindow. A file
                    // entry named LaunchWindow-DisplayOptions-Window-PaddingLeft is therefore a
                    // different key from the one checked here, and these checks leave it
                    // untouched.
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-Window-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-Window-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-Window-PaddingBottom", false, 0, 10000, @"0");

                    // Window Anchor and Dock
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-Anchor", new List<String>() { "None", "Left", "Right", "Top", "Bottom" }, defaultValue: @"Top|Right");
                    // The Dock list is the anchor names plus Fill. The Window-Anchor default just
                    // above is Top|Right, a pipe-joined pair of names from that list rather than a
                    // single entry.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-Dock", new List<String>() { "None", "Left", "Right", "Top", "Bottom", "Fill" }, defaultValue: @"None");

                    // Window location
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-LocationX", false, -10000, 10000, @"0");
                    // The location checks pass a pair starting at -10000, so negative coordinates
                    // are in range, unlike margins, whose pair starts at 0. Both coordinates
                    // default to 0.
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-LocationY", false, -10000, 10000, @"0");

                    // Window icon
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-Icon", true, "DalneNorIcon");

                    // Window appearance
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-BorderStyle", new List<String>() { "None", "FixedSingle", "Fixed3D", "FixedDialog", "Sizable", "FixedToolWindow", "SizableToolWindow" }, defaultValue: "None");
                    // Each appearance flag is restricted to the exact strings True and False. The
                    // launch window defaults turn off the caption bar, minimize and maximize
                    // buttons, control box and taskbar entry, while Draggable, CancelOnEscapeKey
                    // and DisplayTopMost default to True.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-DisplayCaptionBar", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-DisplayMinimizeButton", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-DisplayMaximizeButton", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-DisplayControlBox", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-ShowInTaskbar", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-Draggable", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-CancelOnEscapeKey", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-DisplayTopMost", new List<String>() { "True", "False" }, defaultValue: "True");

                    // Window sizing
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-SizingWidthMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Fixed");
                    // Each sizing method has its own value, and all of them are checked whatever
                    // SizingWidthMethod holds, so switching the method in the file needs no other
                    // key. With the defaults, the Fixed value is 444 within 100 to 5000, the
                    // Dynamic value is 30 within 1 to 100, and Combined has 30 with minimum 800
                    // and maximum 1000.
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-SizingWidthMethodFixedValue", false, 100, 5000, "444");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-SizingWidthMethodDynamicValue", false, 1, 100, "30");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-SizingWidthMethodCombinedValue", false, 1, 100, "30");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-SizingWidthMethodCombinedMinimumValue", false, 10, 5000, "800");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-SizingWidthMethodCombinedMaximumValue", false, 100, 5000, "1000");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-Window-SizingHeightMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Fixed");
                    // Height follows the width pattern, with Fixed defaulting to 110 within 20 to
                    // 5000. The Dynamic and Combined height values get the pair 10 and 100 with
                    // default 10, the low end of that pair.
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-SizingHeightMethodFixedValue", false, 20, 5000, "110");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-SizingHeightMethodDynamicValue", false, 10, 100, "10");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-SizingHeightMethodCombinedValue", false, 10, 100, "10");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-SizingHeightMethodCombinedMinimumValue", false, 100, 5000, "200");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-Window-SizingHeightMethodCombinedMaximumValue", false, 100, 5000, "200");

                    // Background color
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-BackColor", false, "Custom");
                    // The colour components go through the string check, not
                    // CheckConfigOptionForIntegerValue, so no numeric range is passed for them.
                    // The defaults 255, 0, 76 and 138 fill the A, R, G and B keys, and that same
                    // quadruple recurs for many elements across these windows.
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-BackColorR", false, "0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-BackColorG", false, "76");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-BackColorB", false, "138");
                    // Foreground color
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-ForeColor", false, "White");
                    // The foreground components default to 255 on all four channels. In
                    // System.Drawing terms, ARGB 255, 255, 255, 255 is the same colour as White,
                    // the ForeColor name default above.
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-ForeColorR", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-ForeColorG", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-Window-ForeColorB", false, "255");

                    // Outer frame color, margin and padding
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-OuterFrame-Color", false, "Custom");
                    // The outer frame takes the same component defaults as the window background.
                    // Its margin and padding keys use the LaunchWindowV0 prefix and all default to
                    // 0.
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-OuterFrame-ColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-OuterFrame-ColorR", false, "0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-OuterFrame-ColorG", false, "76");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-OuterFrame-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-OuterFrame-MarginLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-OuterFrame-MarginRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-OuterFrame-MarginTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-OuterFrame-MarginBottom", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-OuterFrame-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-OuterFrame-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-OuterFrame-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-OuterFrame-PaddingBottom", false, 0, 10000, @"0");

                    // Middle frame color, margin and padding
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-MiddleFrame-Color", false, "White");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-MiddleFrame-ColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-MiddleFrame-ColorR", false, "0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-MiddleFrame-ColorG", false, "76");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-MiddleFrame-ColorB", false, "138");
                    // Middle frame margins default to 2 on every side and its paddings to 0. Added
                    // to the inner frame defaults below, the margin and padding defaults across
                    // the three frames come to 0 + 2 + 2 + 1 = 5 per side.
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-MiddleFrame-MarginLeft", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-MiddleFrame-MarginRight", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-MiddleFrame-MarginTop", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-MiddleFrame-MarginBottom", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-MiddleFrame-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-MiddleFrame-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-MiddleFrame-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-MiddleFrame-PaddingBottom", false, 0, 10000, @"0");

                    // Inner frame color, margin and padding
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-InnerFrame-Color", false, "Custom");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-InnerFrame-ColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-InnerFrame-ColorR", false, "0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-InnerFrame-ColorG", false, "76");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-InnerFrame-ColorB", false, "138");
                    // Inner frame margins default to 2 and its paddings to 1. This makes it the
                    // only frame whose padding defaults are above 0.
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-InnerFrame-MarginLeft", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-InnerFrame-MarginRight", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-InnerFrame-MarginTop", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-InnerFrame-MarginBottom", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-InnerFrame-PaddingLeft", false, 0, 10000, @"1");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-InnerFrame-PaddingRight", false, 0, 10000, @"1");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-InnerFrame-PaddingTop", false, 0, 10000, @"1");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-InnerFrame-PaddingBottom", false, 0, 10000, @"1");

                    // No "Status panel" exists for this window, only "Status split"

                    // Status split color, margin and padding
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-StatusSplit-Color", false, "Transparent");
                    // Transparent is the default colour name for the status split, but its A, R, G
                    // and B keys are still filled with 255, 0, 76 and 138. The name key and the
                    // component keys are checked independently of each other.
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-StatusSplit-ColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-StatusSplit-ColorR", false, "0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-StatusSplit-ColorG", false, "76");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-StatusSplit-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-StatusSplit-MarginLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-StatusSplit-MarginRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-StatusSplit-MarginTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-StatusSplit-MarginBottom", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-StatusSplit-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-StatusSplit-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-StatusSplit-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-StatusSplit-PaddingBottom", false, 0, 10000, @"0");

                    // Row
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindowV0-DisplayOptions-StatusSplit-Row1-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Percentage");
                    // Row1 defaults to Percentage with size 100 and Row2 to Auto with size 0. The
                    // size keys are integers checked with the pair 0 and 10000 whatever the sizing
                    // method, so 100 is valid here even though a percentage would rarely exceed
                    // it.
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-StatusSplit-Row1-Size", false, 0, 10000, @"100");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindowV0-DisplayOptions-StatusSplit-Row2-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Auto");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-StatusSplit-Row2-Size", false, 0, 10000, @"0");

                    // Icon split color, margin and padding
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconSplit-Color", false, "Transparent");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconSplit-ColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconSplit-ColorR", false, "0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconSplit-ColorG", false, "76");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconSplit-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-IconSplit-MarginLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-IconSplit-MarginRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-IconSplit-MarginTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-IconSplit-MarginBottom", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-IconSplit-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-IconSplit-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-IconSplit-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-IconSplit-PaddingBottom", false, 0, 10000, @"0");

                    // Column
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindowV0-DisplayOptions-IconSplit-Column1-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Auto");
                    // The icon split columns reverse the status split rows: Column1 is Auto with 0
                    // and Column2 is Percentage with 100. The allowed methods are the same three
                    // names, Absolute, Percentage and Auto.
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-IconSplit-Column1-Size", false, 0, 10000, @"0");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindowV0-DisplayOptions-IconSplit-Column2-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Percentage");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-IconSplit-Column2-Size", false, 0, 10000, @"100");

                    // Label split color, margin and padding
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-LabelSplit-Color", false, "Transparent");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-LabelSplit-ColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-LabelSplit-ColorR", false, "0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-LabelSplit-ColorG", false, "76");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-LabelSplit-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-LabelSplit-MarginLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-LabelSplit-MarginRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-LabelSplit-MarginTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-LabelSplit-MarginBottom", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-LabelSplit-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-LabelSplit-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-LabelSplit-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-LabelSplit-PaddingBottom", false, 0, 10000, @"0");

                    // Row
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindowV0-DisplayOptions-LabelSplit-Row1-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Percentage");
                    // The label split defaults divide into two Percentage rows of 50 each, which
                    // add up to 100.
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-LabelSplit-Row1-Size", false, 0, 10000, @"50");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindowV0-DisplayOptions-LabelSplit-Row2-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Percentage");
                    CheckConfigOptionForIntegerValue("LaunchWindowV0-DisplayOptions-LabelSplit-Row2-Size", false, 0, 10000, @"50");

                    // Icon Box
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-IconBox-Visible", new List<String>() { "True", "False" }, defaultValue: "True");
                    // The icon box anchor defaults to the single name Left. The window anchor
                    // defaults above combine two names.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-IconBox-Anchor", new List<String>() { "None", "Left", "Right", "Top", "Bottom" }, defaultValue: @"Left");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-IconBox-Dock", new List<String>() { "None", "Left", "Right", "Top", "Bottom", "Fill" }, defaultValue: @"None");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-IconBox-AutoSize", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-IconBox-SizingWidthMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined", "SameAsHeight" }, defaultValue: @"None");
                    // Whatever the file or the check left here, the width method is then set to
                    // Fixed. The list passed above includes SameAsHeight and the default is None,
                    // but neither can survive this line, so only the Fixed value below matters for
                    // the width.
                    WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBox-SizingWidthMethod"] = "Fixed";
                    // The Fixed width defaults to 90 within the pair 20 and 5000, and the Fixed
                    // height below uses the same numbers, so the icon box defaults to 90 by 90.
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-SizingWidthMethodFixedValue", false, 20, 5000, "90");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-SizingWidthMethodDynamicValue", false, 1, 100, "95");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-SizingWidthMethodCombinedValue", false, 1, 100, "30");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-SizingWidthMethodCombinedMinimumValue", false, 10, 5000, "50");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-SizingWidthMethodCombinedMaximumValue", false, 100, 5000, "1000");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-IconBox-SizingHeightMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined", "SameAsWidth" }, defaultValue: @"None");
                    // The height method is forced to Fixed as well, so neither SameAsWidth nor the
                    // None default can take effect. With both methods forced, the Dynamic and
                    // Combined values nearby are still checked but cannot be selected by the
                    // method keys.
                    WindowsClientConfigOptions["LaunchWindow-DisplayOptions-IconBox-SizingHeightMethod"] = "Fixed";
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-SizingHeightMethodFixedValue", false, 20, 5000, "90");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-SizingHeightMethodDynamicValue", false, 10, 100, "95");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-SizingHeightMethodCombinedValue", false, 10, 100, "95");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-SizingHeightMethodCombinedMinimumValue", false, 100, 5000, "50");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-SizingHeightMethodCombinedMaximumValue", false, 100, 5000, "200");
                    // The icon box location defaults to 20 and 10 within -10000 to 10000.
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-LocationX", false, -10000, 10000, @"20");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-LocationY", false, -10000, 10000, @"10");
                    // Icon box margins and paddings receive the pair 0 and 1000, a tenth of the
                    // 10000 used for the window margins. Margins default to 6 on each side and
                    // paddings to 0.
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-MarginLeft", false, 0, 1000, @"6");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-MarginRight", false, 0, 1000, @"6");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-MarginTop", false, 0, 1000, @"6");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-MarginBottom", false, 0, 1000, @"6");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-PaddingLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-PaddingRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-PaddingTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-IconBox-PaddingBottom", false, 0, 1000, @"0");
                    // The nine alignment names form a 3 by 3 grid, Top, Middle and Bottom combined
                    // with Left, Center and Right. MiddleCenter is the middle cell.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-IconBox-ImageAlignment", new List<String>() { "TopLeft", "TopCenter", "TopRight", "MiddleLeft", "MiddleCenter", "MiddleRight", "BottomLeft", "BottomCenter", "BottomRight" }, defaultValue: @"MiddleCenter");
                    // The first five names in this list match the System.Windows.Forms ImageLayout
                    // values; FitIntoBounds is an extra name accepted here. The default is Zoom.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-IconBox-ImageLayout", new List<String>() { "None", "Tile", "Center", "Stretch", "Zoom", "FitIntoBounds" }, defaultValue: @"Zoom");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BackColor", false, "Transparent");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BackColorR", false, "0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BackColorG", false, "76");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BackColorB", false, "138");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-ForeColor", false, "White");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-ForeColorR", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-ForeColorG", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-ForeColorB", false, "255");
                    // BorderVisible defaults to False, yet the border width and colour keys are
                    // still filled, so turning the border on in the file needs no other key.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-IconBox-BorderVisible", new List<String>() { "True", "False" }, defaultValue: @"False");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BorderWidth", false, @"1");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BorderColor", false, "Transparent");
                    // The border alpha defaults to 128, about half of 255. The colour components
                    // are 255 each, so the default border colour is a half-opaque white in ARGB
                    // terms.
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BorderColorA", false, @"128");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BorderColorR", false, @"255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BorderColorG", false, @"255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-BorderColorB", false, @"255");
                    // The image default is a resource-style name string. This method checks it
                    // against no list, so any name from the file is kept.
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-IconBox-Image", false, "Symbols_DarkBlue_White_Lock_Key_128x128");

                    // Header Text
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-HeaderText-Visible", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-HeaderText-AutoSize", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-HeaderText-AutoEllipsis", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-HeaderText-UseCompatibleTextRendering", new List<String>() { "True", "False" }, defaultValue: "False");
                    // Header text Anchor accepts the five single names and defaults to
                    // Bottom|Left. The Dock list on the next line instead holds Fill and nine
                    // vertical|horizontal pairs.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-HeaderText-Anchor", new List<String>() { "None", "Left", "Right", "Top", "Bottom" }, defaultValue: @"Bottom|Left");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-HeaderText-Dock", new List<String>() { "Fill", "Top|Left", "Top|Center", "Top|Right", "Middle|Left", "Middle|Center", "Middle|Right", "Bottom|Left", "Bottom|Center", "Bottom|Right" }, defaultValue: @"Fill");
                    // TextAlignment accepts the same nine grid names as the icon box
                    // ImageAlignment. The header defaults to BottomLeft and the detail text below
                    // to TopLeft.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-HeaderText-TextAlignment", new List<String>() { "TopLeft", "TopCenter", "TopRight", "MiddleLeft", "MiddleCenter", "MiddleRight", "BottomLeft", "BottomCenter", "BottomRight" }, defaultValue: @"BottomLeft");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-HeaderText-TextWrap", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-LocationX", false, -10000, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-LocationY", false, -10000, 10000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-MarginLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-MarginRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-MarginTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-MarginBottom", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-PaddingLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-PaddingRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-PaddingTop", false, 0, 1000, @"0");
                    // PaddingBottom is the only header padding with a non-zero default, 5. Every
                    // other header margin and padding defaults to 0.
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-PaddingBottom", false, 0, 1000, @"5");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-BackColor", false, "Transparent");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-BackColorR", false, "0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-BackColorG", false, "76");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-BackColorB", false, "138");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-ForeColor", false, "White");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-ForeColorR", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-ForeColorG", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-ForeColorB", false, "255");
                    // Font, FontFamily and FontStyle are passed true and a null fallback, while
                    // FontSize goes through the integer check with the pair 6 and 200. Header text
                    // defaults to size 21 and detail text below to 12.
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-Font", true, null);
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-FontFamily", true, null);
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-HeaderText-FontSize", false, 6, 200, @"21");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-HeaderText-FontStyle", true, null);

                    // Detail Text
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-DetailText-Visible", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-DetailText-AutoSize", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-DetailText-AutoEllipsis", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-DetailText-UseCompatibleTextRendering", new List<String>() { "True", "False" }, defaultValue: "False");
                    // Unlike the header, the detail text Anchor list holds the nine
                    // vertical|horizontal pairs, and its default Top|Left is one of them.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-DetailText-Anchor", new List<String>() { "Top|Left", "Top|Center", "Top|Right", "Middle|Left", "Middle|Center", "Middle|Right", "Bottom|Left", "Bottom|Center", "Bottom|Right" }, defaultValue: @"Top|Left");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-DetailText-Dock", new List<String>() { "Fill", "Top|Left", "Top|Center", "Top|Right", "Middle|Left", "Middle|Center", "Middle|Right", "Bottom|Left", "Bottom|Center", "Bottom|Right" }, defaultValue: @"Fill");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-DetailText-TextAlignment", new List<String>() { "TopLeft", "TopCenter", "TopRight", "MiddleLeft", "MiddleCenter", "MiddleRight", "BottomLeft", "BottomCenter", "BottomRight" }, defaultValue: @"TopLeft");
                    // Detail text wraps by default while the header does not. AutoEllipsis
                    // defaults to True for both.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-DisplayOptions-DetailText-TextWrap", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-LocationX", false, -10000, 10000, @"0");
                    // Detail text LocationY defaults to 47, while the header defaults to 0. Both X
                    // coordinates default to 0.
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-LocationY", false, -10000, 10000, @"47");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-MarginLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-MarginRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-MarginTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-MarginBottom", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-PaddingLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-PaddingRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-PaddingTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-PaddingBottom", false, 0, 1000, @"0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-BackColor", false, "Transparent");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-BackColorR", false, "0");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-BackColorG", false, "76");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-BackColorB", false, "138");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-ForeColor", false, "White");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-ForeColorR", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-ForeColorG", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-ForeColorB", false, "255");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-Font", true, null);
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-FontFamily", true, null);
                    CheckConfigOptionForIntegerValue("LaunchWindow-DisplayOptions-DetailText-FontSize", false, 6, 200, @"12");
                    CheckConfigOptionForStringValue("LaunchWindow-DisplayOptions-DetailText-FontStyle", true, null);

                    // Features
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-FeatureEnabledForLogon", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-FeatureEnabledForUnlockWorkstation", new List<String>() { "True", "False" }, defaultValue: "True");

                    // CredUi
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-FeatureEnabledForCredUi", new List<String>() { "True", "False" }, defaultValue: "False");
                    // The CredUi flag is checked and then set to False on every machine. Only the
                    // machine-name test below sets it back to True, so the file value never takes
                    // effect.
                    WindowsClientConfigOptions["LaunchWindow-FeatureEnabledForCredUi"] = "False";

                    if (SystemInformation.ComputerName.Equals("BUILDHOST01", StringComparison.InvariantCultureIgnoreCase))
                    {
                        WindowsClientConfigOptions["LaunchWindow-FeatureEnabledForCredUi"] = "True";
                    }

                    // Plap
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-FeatureEnabledForPlap", new List<String>() { "True", "False" }, defaultValue: "False");
                    // Plap is forced to False with no machine exception, unlike CredUi just above.
                    WindowsClientConfigOptions["LaunchWindow-FeatureEnabledForPlap"] = "False";

                    // Some Authenticode checks
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CheckAuhenticodeOfCredentialProvider", new List<String>() { "True", "False" }, defaultValue: "True");
                    // The credential-provider Authenticode check is forced to True after
                    // validation, so the file cannot turn it off. Its OnClick companion on the
                    // next line is only defaulted and is left as the file gives it.
                    WindowsClientConfigOptions["LaunchWindow-CheckAuhenticodeOfCredentialProvider"] = "True";

                    // The OnClick variants default to False and are not overwritten, so these are
                    // the Authenticode keys in the launch window a file can change.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CheckAuhenticodeOfCredentialProvider-OnClick", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CheckAuhenticodeOfBrowserMain", new List<String>() { "True", "False" }, defaultValue: "True");
                    WindowsClientConfigOptions["LaunchWindow-CheckAuhenticodeOfBrowserMain"] = "True";

                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CheckAuhenticodeOfBrowserMain-OnClick", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CheckAuhenticodeOfAllDalneNorFiles", new List<String>() { "True", "False" }, defaultValue: "True");
                    WindowsClientConfigOptions["LaunchWindow-CheckAuhenticodeOfAllDalneNorFiles"] = "True";

                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CheckAuhenticodeOfAllDalneNorFiles-OnClick", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Set default flags
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-KeepAliveEnabled", new List<String>() { "True", "False" }, defaultValue: "False");
                    // The keep-alive interval receives the pair 2500 and 60000 with default 5000,
                    // while keep-alive itself defaults to False.
                    CheckConfigOptionForIntegerValue("LaunchWindow-KeepAliveInterval", false, 2500, 60000, "5000");

                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-BrowserProcessMonitorEnabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    // The browser process monitor is on by default, with an interval of 500 within
                    // 100 to 60000.
                    CheckConfigOptionForIntegerValue("LaunchWindow-BrowserProcessMonitorInterval", false, 100, 60000, "500");

                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-OnActivateSetFocusToLogonUI", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-OnShownSetFocusToLogonUI", new List<String>() { "True", "False" }, defaultValue: "True");
                    // ShowWindowAsync defaults to False. The two focus flags above it default to
                    // True.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-ShowWindowAsync", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-FeatureSwitchToAlternateColorEnabled", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-FeatureAdjustResolutionEnabled", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-FeatureCheckLongTextEnabled", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-FeatureAdjustFontSizeEnabled", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CheckScreenSizeAndScalingEnabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    // The screen size and scaling check is on by default, with an interval of 200
                    // within 100 to 60000.
                    CheckConfigOptionForIntegerValue("LaunchWindow-CheckScreenSizeAndScalingInterval", false, 100, 60000, "200");

                    // Five close-action switches are checked. ExecuteProcessClose defaults to
                    // False and the other four to True.
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CloseActions-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CloseActions-ExecuteProcessCloseMainWindow-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CloseActions-ExecuteProcessClose-Enabled", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CloseActions-ExecuteProcessKill-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("LaunchWindow-CloseActions-ExecuteProcessKillRelated-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");

                    #endregion

                    #region Splash window

                    // Set AutoScaleMode in window
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-AutoScaleMode", new List<String>() { "None", "Font", "Dpi", "Inherit" }, defaultValue: "Dpi");

                    // Window margins
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-MarginLeft", false, 0, 10000, @"0");
                    // The splash window margins default to 0, where the launch window uses 3.
                    // Paddings again use the V0 prefix with default 0.
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-MarginRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-MarginTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-MarginBottom", false, 0, 10000, @"0");

                    // Window Padding
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-Window-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-Window-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-Window-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-Window-PaddingBottom", false, 0, 10000, @"0");

                    // Window Anchor and Dock
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-Anchor", new List<String>() { "None", "Left", "Right", "Top", "Bottom" }, defaultValue: @"None");
                    // Both Anchor and Dock default to None for the splash window. The launch
                    // window anchor defaults to Top|Right.
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-Dock", new List<String>() { "None", "Left", "Right", "Top", "Bottom", "Fill" }, defaultValue: @"None");

                    // Window location
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-LocationX", false, -10000, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-LocationY", false, -10000, 10000, @"0");

                    // Window icon
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-Icon", true, "DalneNorIcon");

                    // Window appearance
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-BorderStyle", new List<String>() { "None", "FixedSingle", "Fixed3D", "FixedDialog", "Sizable", "FixedToolWindow", "SizableToolWindow" }, defaultValue: "None");
                    // These appearance flags repeat the launch window defaults exactly, so with no
                    // file entries both windows carry the same True and False settings.
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-DisplayCaptionBar", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-DisplayMinimizeButton", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-DisplayMaximizeButton", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-DisplayControlBox", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-ShowInTaskbar", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-Draggable", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-CancelOnEscapeKey", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-DisplayTopMost", new List<String>() { "True", "False" }, defaultValue: "True");

                    // Window sizing
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-SizingWidthMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Fixed");
                    // The splash window Fixed width defaults to 600 and its Fixed height below to
                    // 140, against 444 by 110 for the launch window.
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-SizingWidthMethodFixedValue", false, 100, 5000, "600");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-SizingWidthMethodDynamicValue", false, 1, 100, "30");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-SizingWidthMethodCombinedValue", false, 1, 100, "30");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-SizingWidthMethodCombinedMinimumValue", false, 10, 5000, "800");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-SizingWidthMethodCombinedMaximumValue", false, 100, 5000, "1000");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-Window-SizingHeightMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Fixed");
                    // The Fixed height of 140 falls within 20 to 5000. The other height defaults
                    // match the launch window's.
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-SizingHeightMethodFixedValue", false, 20, 5000, "140");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-SizingHeightMethodDynamicValue", false, 10, 100, "10");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-SizingHeightMethodCombinedValue", false, 10, 100, "10");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-SizingHeightMethodCombinedMinimumValue", false, 100, 5000, "200");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-Window-SizingHeightMethodCombinedMaximumValue", false, 100, 5000, "200");

                    // Background color
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-BackColor", false, "Custom");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-BackColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-BackColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-BackColorB", false, "138");
                    // Foreground color
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-ForeColor", false, "White");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-ForeColorR", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-ForeColorG", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-Window-ForeColorB", false, "255");

                    // Outer frame color, margin and padding
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-OuterFrame-Color", false, "Custom");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-OuterFrame-ColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-OuterFrame-ColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-OuterFrame-ColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-OuterFrame-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-OuterFrame-MarginLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-OuterFrame-MarginRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-OuterFrame-MarginTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-OuterFrame-MarginBottom", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-OuterFrame-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-OuterFrame-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-OuterFrame-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-OuterFrame-PaddingBottom", false, 0, 10000, @"0");

                    // Middle frame color, margin and padding
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-MiddleFrame-Color", false, "White");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-MiddleFrame-ColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-MiddleFrame-ColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-MiddleFrame-ColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-MiddleFrame-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-MiddleFrame-MarginLeft", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-MiddleFrame-MarginRight", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-MiddleFrame-MarginTop", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-MiddleFrame-MarginBottom", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-MiddleFrame-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-MiddleFrame-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-MiddleFrame-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-MiddleFrame-PaddingBottom", false, 0, 10000, @"0");

                    // Inner frame color, margin and padding
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-InnerFrame-Color", false, "Custom");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-InnerFrame-ColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-InnerFrame-ColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-InnerFrame-ColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-InnerFrame-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-InnerFrame-MarginLeft", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-InnerFrame-MarginRight", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-InnerFrame-MarginTop", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-InnerFrame-MarginBottom", false, 0, 10000, @"2");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-InnerFrame-PaddingLeft", false, 0, 10000, @"1");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-InnerFrame-PaddingRight", false, 0, 10000, @"1");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-InnerFrame-PaddingTop", false, 0, 10000, @"1");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-InnerFrame-PaddingBottom", false, 0, 10000, @"1");

                    // Status split color, margin and padding
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-StatusSplit-Color", false, "Transparent");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-StatusSplit-ColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-StatusSplit-ColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-StatusSplit-ColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-StatusSplit-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-StatusSplit-MarginLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-StatusSplit-MarginRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-StatusSplit-MarginTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-StatusSplit-MarginBottom", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-StatusSplit-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-StatusSplit-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-StatusSplit-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-StatusSplit-PaddingBottom", false, 0, 10000, @"0");

                    // Row
                    CheckConfigOptionForStringValueWithRestriction("SplashWindowV0-DisplayOptions-StatusSplit-Row1-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Percentage");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-StatusSplit-Row1-Size", false, 0, 10000, @"100");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindowV0-DisplayOptions-StatusSplit-Row2-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Auto");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-StatusSplit-Row2-Size", false, 0, 10000, @"0");

                    // Icon split color, margin and padding
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconSplit-Color", false, "Transparent");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconSplit-ColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconSplit-ColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconSplit-ColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconSplit-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-IconSplit-MarginLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-IconSplit-MarginRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-IconSplit-MarginTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-IconSplit-MarginBottom", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-IconSplit-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-IconSplit-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-IconSplit-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-IconSplit-PaddingBottom", false, 0, 10000, @"0");

                    // Column
                    CheckConfigOptionForStringValueWithRestriction("SplashWindowV0-DisplayOptions-IconSplit-Column1-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Auto");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-IconSplit-Column1-Size", false, 0, 10000, @"0");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindowV0-DisplayOptions-IconSplit-Column2-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Percentage");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-IconSplit-Column2-Size", false, 0, 10000, @"100");

                    // Label split color, margin and padding
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-LabelSplit-Color", false, "Transparent");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-LabelSplit-ColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-LabelSplit-ColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-LabelSplit-ColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-LabelSplit-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-LabelSplit-MarginLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-LabelSplit-MarginRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-LabelSplit-MarginTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-LabelSplit-MarginBottom", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-LabelSplit-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-LabelSplit-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-LabelSplit-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-LabelSplit-PaddingBottom", false, 0, 10000, @"0");

                    // Row
                    CheckConfigOptionForStringValueWithRestriction("SplashWindowV0-DisplayOptions-LabelSplit-Row1-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Percentage");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-LabelSplit-Row1-Size", false, 0, 10000, @"50");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindowV0-DisplayOptions-LabelSplit-Row2-SizingMethod", new List<String>() { "Absolute", "Percentage", "Auto" }, defaultValue: @"Percentage");
                    CheckConfigOptionForIntegerValue("SplashWindowV0-DisplayOptions-LabelSplit-Row2-Size", false, 0, 10000, @"50");

                    // Icon Box
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-IconBox-Visible", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-IconBox-Anchor", new List<String>() { "None", "Left", "Right", "Top", "Bottom" }, defaultValue: @"Left");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-IconBox-Dock", new List<String>() { "None", "Left", "Right", "Top", "Bottom", "Fill" }, defaultValue: @"None");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-IconBox-AutoSize", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-IconBox-SizingWidthMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined", "SameAsHeight" }, defaultValue: @"None");
                    WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBox-SizingWidthMethod"] = "Fixed";
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-SizingWidthMethodFixedValue", false, 20, 5000, "90");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-SizingWidthMethodDynamicValue", false, 1, 100, "95");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-SizingWidthMethodCombinedValue", false, 1, 100, "30");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-SizingWidthMethodCombinedMinimumValue", false, 10, 5000, "50");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-SizingWidthMethodCombinedMaximumValue", false, 100, 5000, "1000");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-IconBox-SizingHeightMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined", "SameAsWidth" }, defaultValue: @"None");
                    WindowsClientConfigOptions["SplashWindow-DisplayOptions-IconBox-SizingHeightMethod"] = "Fixed";
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-SizingHeightMethodFixedValue", false, 20, 5000, "90");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-SizingHeightMethodDynamicValue", false, 10, 100, "95");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-SizingHeightMethodCombinedValue", false, 10, 100, "95");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-SizingHeightMethodCombinedMinimumValue", false, 100, 5000, "50");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-SizingHeightMethodCombinedMaximumValue", false, 100, 5000, "200");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-LocationX", false, -10000, 10000, @"20");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-LocationY", false, -10000, 10000, @"10");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-MarginLeft", false, 0, 1000, @"6");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-MarginRight", false, 0, 1000, @"6");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-MarginTop", false, 0, 1000, @"6");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-MarginBottom", false, 0, 1000, @"6");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-PaddingLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-PaddingRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-PaddingTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-IconBox-PaddingBottom", false, 0, 1000, @"0");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-IconBox-ImageAlignment", new List<String>() { "TopLeft", "TopCenter", "TopRight", "MiddleLeft", "MiddleCenter", "MiddleRight", "BottomLeft", "BottomCenter", "BottomRight" }, defaultValue: @"MiddleCenter");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-IconBox-ImageLayout", new List<String>() { "None", "Tile", "Center", "Stretch", "Zoom", "FitIntoBounds" }, defaultValue: @"Zoom");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BackColor", false, "Transparent");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BackColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BackColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BackColorB", false, "138");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-ForeColor", false, "White");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-ForeColorR", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-ForeColorG", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-ForeColorB", false, "255");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-IconBox-BorderVisible", new List<String>() { "True", "False" }, defaultValue: @"False");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BorderWidth", false, @"1");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BorderColor", false, "Transparent");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BorderColorA", false, @"128");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BorderColorR", false, @"255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BorderColorG", false, @"255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-BorderColorB", false, @"255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-IconBox-Image", false, "Symbols_DarkBlue_White_Lock_Key_128x128");

                    // Header Text
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-HeaderText-Visible", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-HeaderText-AutoSize", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-HeaderText-AutoEllipsis", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-HeaderText-UseCompatibleTextRendering", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-HeaderText-Anchor", new List<String>() { "None", "Left", "Right", "Top", "Bottom" }, defaultValue: @"Bottom|Left");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-HeaderText-Dock", new List<String>() { "Fill", "Top|Left", "Top|Center", "Top|Right", "Middle|Left", "Middle|Center", "Middle|Right", "Bottom|Left", "Bottom|Center", "Bottom|Right" }, defaultValue: @"Fill");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-HeaderText-TextAlignment", new List<String>() { "TopLeft", "TopCenter", "TopRight", "MiddleLeft", "MiddleCenter", "MiddleRight", "BottomLeft", "BottomCenter", "BottomRight" }, defaultValue: @"BottomLeft");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-HeaderText-TextWrap", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-LocationX", false, -10000, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-LocationY", false, -10000, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-MarginLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-MarginRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-MarginTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-MarginBottom", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-PaddingLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-PaddingRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-PaddingTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-PaddingBottom", false, 0, 1000, @"5");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-BackColor", false, "Transparent");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-BackColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-BackColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-BackColorB", false, "138");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-ForeColor", false, "White");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-ForeColorR", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-ForeColorG", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-ForeColorB", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-Font", true, null);
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-FontFamily", true, null);
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-HeaderText-FontSize", false, 6, 200, @"21");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-HeaderText-FontStyle", true, null);

                    // Detail Text
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-DetailText-Visible", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-DetailText-AutoSize", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-DetailText-AutoEllipsis", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-DetailText-UseCompatibleTextRendering", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-DetailText-Anchor", new List<String>() { "Top|Left", "Top|Center", "Top|Right", "Middle|Left", "Middle|Center", "Middle|Right", "Bottom|Left", "Bottom|Center", "Bottom|Right" }, defaultValue: @"Top|Left");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-DetailText-Dock", new List<String>() { "Fill", "Top|Left", "Top|Center", "Top|Right", "Middle|Left", "Middle|Center", "Middle|Right", "Bottom|Left", "Bottom|Center", "Bottom|Right" }, defaultValue: @"Fill");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-DetailText-TextAlignment", new List<String>() { "TopLeft", "TopCenter", "TopRight", "MiddleLeft", "MiddleCenter", "MiddleRight", "BottomLeft", "BottomCenter", "BottomRight" }, defaultValue: @"TopLeft");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-DetailText-TextWrap", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-LocationX", false, -10000, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-LocationY", false, -10000, 10000, @"47");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-MarginLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-MarginRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-MarginTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-MarginBottom", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-PaddingLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-PaddingRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-PaddingTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-PaddingBottom", false, 0, 1000, @"0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-BackColor", false, "Transparent");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-BackColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-BackColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-BackColorB", false, "138");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-ForeColor", false, "White");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-ForeColorR", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-ForeColorG", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-ForeColorB", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-Font", true, null);
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-FontFamily", true, null);
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-DetailText-FontSize", false, 6, 200, @"12");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-DetailText-FontStyle", true, null);

                    // Progress Panel
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-ProgressPanel-Color", false, "Transparent");
                    // The progress panel is the only splash element with no launch window
                    // counterpart. Its colour keys follow the transparent-name,
                    // component-quadruple pattern of the splits.
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-ProgressPanel-ColorA", false, "255");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-ProgressPanel-ColorR", false, "0");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-ProgressPanel-ColorG", false, "76");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-ProgressPanel-ColorB", false, "138");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-MarginLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-MarginRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-MarginTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-MarginBottom", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-PaddingBottom", false, 0, 10000, @"0");
                    // Width defaults to Dynamic with value 100, the top of the 1 to 100 pair,
                    // while the Fixed fallback is 800.
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-ProgressPanel-SizingWidthMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Dynamic");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-SizingWidthMethodFixedValue", false, 100, 5000, "800");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-SizingWidthMethodDynamicValue", false, 1, 100, "100");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-SizingWidthMethodCombinedValue", false, 1, 100, "100");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-SizingWidthMethodCombinedMinimumValue", false, 10, 5000, "800");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-SizingWidthMethodCombinedMaximumValue", false, 100, 5000, "1000");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-ProgressPanel-SizingHeightMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Fixed");
                    // Height defaults to Fixed with 30 within 10 to 5000, and the Dynamic and
                    // Combined height values default to 20.
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-SizingHeightMethodFixedValue", false, 10, 5000, "30");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-SizingHeightMethodDynamicValue", false, 10, 100, "20");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-SizingHeightMethodCombinedValue", false, 10, 100, "20");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-SizingHeightMethodCombinedMinimumValue", false, 100, 5000, "30");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressPanel-SizingHeightMethodCombinedMaximumValue", false, 100, 5000, "200");

                    // Progress Text
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-ProgressText-Visible", new List<String>() { "True", "False" }, defaultValue: "True");
                    // Progress text differs from the header and detail text: AutoSize and
                    // UseCompatibleTextRendering both default to True.
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-ProgressText-AutoSize", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-ProgressText-AutoEllipsis", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-ProgressText-UseCompatibleTextRendering", new List<String>() { "True", "False" }, defaultValue: "True");
                    // This key ends in Alignment, not TextAlignment as for header and detail text,
                    // so a file entry must use this exact name to be picked up.
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-DisplayOptions-ProgressText-Alignment", new List<String>() { "TopLeft", "TopCenter", "TopRight", "MiddleLeft", "MiddleCenter", "MiddleRight", "BottomLeft", "BottomCenter", "BottomRight" }, defaultValue: @"BottomLeft");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressText-MarginLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressText-MarginRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressText-MarginTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressText-MarginBottom", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressText-PaddingLeft", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressText-PaddingRight", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressText-PaddingTop", false, 0, 1000, @"0");
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressText-PaddingBottom", false, 0, 1000, @"3");
                    // Progress text has only ForeColor and BackColor name keys. No A, R, G or B
                    // component keys are checked for it.
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-ProgressText-ForeColor", false, "White");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-ProgressText-BackColor", false, "Transparent");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-ProgressText-Font", true, null);
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-ProgressText-FontFamily", true, null);
                    // Progress text defaults to font size 9, the smallest of the splash text
                    // defaults, which are 21, 12 and 9.
                    CheckConfigOptionForIntegerValue("SplashWindow-DisplayOptions-ProgressText-FontSize", false, 6, 200, @"9");
                    CheckConfigOptionForStringValue("SplashWindow-DisplayOptions-ProgressText-FontStyle", true, null);

                    // Set default flags
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-KeepAliveEnabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    // The splash keep-alive defaults to on, where the launch window's defaults to
                    // off. Its pair is 1000 to 60000 with default 2000.
                    CheckConfigOptionForIntegerValue("SplashWindow-KeepAliveInterval", false, 1000, 60000, "2000");

                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-StartWorkWithDelayEnabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    // Delayed start is on by default, with timing 500 within 100 to 10000.
                    CheckConfigOptionForIntegerValue("SplashWindow-StartWorkWithDelayTiming", false, 100, 10000, "500");

                    // Three close delays share the pair 100 and 15000. The successful close
                    // defaults to 500, and the unsuccessful and cancelled closes to 1000 each.
                    CheckConfigOptionForIntegerValue("SplashWindow-DelayAtSuccessfulClose", false, 100, 15000, "500");
                    CheckConfigOptionForIntegerValue("SplashWindow-DelayAtUnsuccessfulClose", false, 100, 15000, "1000");
                    CheckConfigOptionForIntegerValue("SplashWindow-DelayAtCancelClose", false, 100, 15000, "1000");

                    // PreventCloseDuringProbing defaults to True.
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-PreventCloseDuringProbing", new List<String>() { "True", "False" }, defaultValue: "True");

                    // ==========

                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-ServiceAndServerSelection-CheckDomainControllerConnection", new List<String>() { "True", "False" }, defaultValue: "True");

                    // Only the two listed method names are accepted, and OnRequestObject is the
                    // default.
                    CheckConfigOptionForStringValueWithRestriction
                        (
                            "SplashWindow-ServiceAndServerSelection-ProxySettingsMethod",
                            new List<String>()
                            {
                                "InRegistryInternetSettings",
                                "OnRequestObject"
                            },
                            defaultValue: @"OnRequestObject"
                        );

                    // The session info package is added by default and includes the IP address by
                    // default but not the geolocation. This matches the defaults of
                    // CollectIPAddressEnabled, True, and CollectGeolocationEnabled, False, above.
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-ServiceAndServerSelection-AddSessionInfoPackageToRequest", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-ServiceAndServerSelection-IncludeIPAddressInSessionInfoPackage", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("SplashWindow-ServiceAndServerSelection-IncludeGeolocationInSessionInfoPackage", new List<String>() { "True", "False" }, defaultValue: "False");

                    #endregion

                    #region Browser window

                    // Set AutoScaleMode in window
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-AutoScaleMode", new List<String>() { "None", "Font", "Dpi", "Inherit" }, defaultValue: "Dpi");

                    // Window margins
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-MarginLeft", false, 0, 10000, @"3");
                    // Browser window margins default to 3, matching the launch window.
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-MarginRight", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-MarginTop", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-MarginBottom", false, 0, 10000, @"3");

                    // Window Padding
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-PaddingBottom", false, 0, 10000, @"0");

                    // Window Anchor and Dock
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-Anchor", new List<String>() { "None", "Left", "Right", "Top", "Bottom" }, defaultValue: @"Left|Right|Top|Bottom");
                    // The browser window Anchor defaults to Left|Right|Top|Bottom, all four single
                    // names joined by pipes, with Dock left at None.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-Dock", new List<String>() { "None", "Left", "Right", "Top", "Bottom", "Fill" }, defaultValue: @"None");

                    // Window location
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-LocationX", false, -10000, 10000, @"0");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-LocationY", false, -10000, 10000, @"0");

                    // Window icon
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-Icon", true, "DalneNorIcon");

                    // Window appearance
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-BorderStyle", new List<String>() { "None", "FixedSingle", "Fixed3D", "FixedDialog", "Sizable", "FixedToolWindow", "SizableToolWindow" }, defaultValue: "Sizable");
                    // The StartPosition names match the System.Windows.Forms FormStartPosition
                    // values, and the BorderStyle list above matches FormBorderStyle, with Sizable
                    // as the browser default. The AutoScaleMode lists in this method likewise
                    // match the AutoScaleMode values.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-StartPosition", new List<String>() { "CenterParent", "CenterScreen", "Manual", "WindowsDefaultBounds", "WindowsDefaultLocation" }, defaultValue: @"CenterScreen");
                    // Unlike the launch and splash windows, the browser window defaults to showing
                    // the caption bar, maximize button, control box and taskbar entry. The
                    // minimize button stays False and CancelOnEscapeKey defaults to False.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-DisplayCaptionBar", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-DisplayMinimizeButton", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-DisplayMaximizeButton", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-DisplayControlBox", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-ShowInTaskbar", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-Draggable", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-CancelOnEscapeKey", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-DisplayTopMost", new List<String>() { "True", "False" }, defaultValue: "True");

                    // Window sizing
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-SizingWidthMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Combined");
                    // Both browser dimensions default to Combined. Width uses value 50 with
                    // minimum 1050 and maximum 2000; the Fixed 1200 and Dynamic 50 are only
                    // alternatives.
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-SizingWidthMethodFixedValue", false, 100, 5000, "1200");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-SizingWidthMethodDynamicValue", false, 1, 100, "50");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-SizingWidthMethodCombinedValue", false, 1, 100, "50");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-SizingWidthMethodCombinedMinimumValue", false, 10, 5000, "1050");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-SizingWidthMethodCombinedMaximumValue", false, 100, 5000, "2000");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-Window-SizingHeightMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Combined");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-SizingHeightMethodFixedValue", false, 100, 5000, "800");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-SizingHeightMethodDynamicValue", false, 10, 100, "80");
                    // Height under Combined defaults to 90 with minimum 800 and maximum 2000. The
                    // Dynamic height default is 80, so the two percentage-like values differ here
                    // although they match for width.
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-SizingHeightMethodCombinedValue", false, 10, 100, "90");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-SizingHeightMethodCombinedMinimumValue", false, 100, 5000, "800");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-Window-SizingHeightMethodCombinedMaximumValue", false, 100, 5000, "2000");

                    // Background color
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-BackColor", false, "White");
                    // The browser background defaults to White with all four components at 255,
                    // and the foreground below to Black with A at 255 and R, G and B at 0. Here
                    // the name and component defaults describe the same colours.
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-BackColorR", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-BackColorG", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-BackColorB", false, "255");
                    // Foreground color
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-ForeColor", false, "Black");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-ForeColorR", false, "0");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-ForeColorG", false, "0");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-Window-ForeColorB", false, "0");

                    // No "Outer frame" exists for this window

                    // No "Middle frame" for this window

                    // No "Inner frame" for this window

                    // Web browser margin, padding and color
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-WebBrowser-MarginLeft", false, 0, 10000, @"3");
                    // The embedded browser control gets its own margins of 3 and paddings of 0,
                    // besides the window's.
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-WebBrowser-MarginRight", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-WebBrowser-MarginTop", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-WebBrowser-MarginBottom", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-WebBrowser-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-WebBrowser-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-WebBrowser-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-WebBrowser-PaddingBottom", false, 0, 10000, @"0");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-WebBrowser-BackColor", false, "White");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-WebBrowser-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-WebBrowser-BackColorR", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-WebBrowser-BackColorG", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindow-DisplayOptions-WebBrowser-BackColorB", false, "255");

                    // Status strip
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-StatusStrip-Visible", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-StatusStrip-AutoSize", new List<String>() { "True", "False" }, defaultValue: "False");
                    // The status strip height is an integer within 0 to 1000 with default 36.
                    // AutoSize defaults to False.
                    CheckConfigOptionForIntegerValue("BrowserWindow-DisplayOptions-StatusStrip-Height", false, 0, 1000, @"36");

                    // Status items
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-StatusStrip-ItemStatusText-Visible", new List<String>() { "True", "False" }, defaultValue: "True");
                    // Of the three status items, the progress bar is hidden by default, while the
                    // status text and server information are shown.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-StatusStrip-ItemProgressBar-Visible", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DisplayOptions-StatusStrip-ItemServerInformation-Visible", new List<String>() { "True", "False" }, defaultValue: "True");

                    // Some Authenticode checks
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CheckAuhenticodeOfCredentialProvider", new List<String>() { "True", "False" }, defaultValue: "True");
                    // The three browser window Authenticode checks are each forced to True after
                    // validation. Unlike the launch window, no OnClick variants are checked here.
                    WindowsClientConfigOptions["BrowserWindow-CheckAuhenticodeOfCredentialProvider"] = "True";

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CheckAuhenticodeOfBrowserMain", new List<String>() { "True", "False" }, defaultValue: "True");
                    WindowsClientConfigOptions["BrowserWindow-CheckAuhenticodeOfBrowserMain"] = "True";

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CheckAuhenticodeOfAllDalneNorFiles", new List<String>() { "True", "False" }, defaultValue: "True");
                    WindowsClientConfigOptions["BrowserWindow-CheckAuhenticodeOfAllDalneNorFiles"] = "True";

                    // Settings
                    CheckConfigOptionForStringValue("BrowserWindow-BrowserSettings-TempDirectory", false, "UserTemp");

                    // These browser settings and logging switches all default to False and are
                    // left as the file gives them.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-BrowserSettings-ConfiguredDelayByMethodEnabled", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-BrowserSettings-ConfiguredDelayByHandlerEnabled", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-BrowserSettings-DetailLogging", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-BrowserSettings-DetailLogging-ChromiumWebBrowser", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-BrowserSettings-DetailLogging-Browser", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-BrowserSettings-DetailLogging-Request", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-BrowserSettings-DetailLogging-Response", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Logging of all Chromium preferences and of user Chromium preferences are two
                    // separate switches, both off by default.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-BrowserSettings-LogAllChromiumPreferences", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-BrowserSettings-LogUserChromiumPreferences", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-KeepAlive-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    // The browser keep-alive defaults to on, with the same 2500 to 60000 pair and
                    // 5000 default as the launch window's interval.
                    CheckConfigOptionForIntegerValue("BrowserWindow-KeepAlive-Interval", false, 2500, 60000, "5000");
                    
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-MessageSync-Enabled", new List<String>() { "True", "False" }, defaultValue: "False");
                    // Message sync is off by default. Its frequency uses the pair 1 to 100 with
                    // default 30.
                    CheckConfigOptionForIntegerValue("BrowserWindow-MessageSync-Frequency", false, 1, 100, "30");
                    
                    // Cef Initialize
                    CheckConfigOptionForIntegerValue("SplashWindow-InitializeSession-SleepAfterProgressUpdate-Debug", false, 0, 10000, "250");
                    // These keys carry the SplashWindow prefix although they sit in the browser
                    // region. The sleeps rise with severity: Debug 250, Info 500, and Warning and
                    // Error 1000, each within 0 to 10000.
                    CheckConfigOptionForIntegerValue("SplashWindow-InitializeSession-SleepAfterProgressUpdate-Info", false, 0, 10000, "500");
                    CheckConfigOptionForIntegerValue("SplashWindow-InitializeSession-SleepAfterProgressUpdate-Warning", false, 0, 10000, @"1000");
                    CheckConfigOptionForIntegerValue("SplashWindow-InitializeSession-SleepAfterProgressUpdate-Error", false, 0, 10000, @"1000");
                    
                    // Close actions
                    CheckConfigOptionForIntegerValue("SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Debug", false, 0, 10000, "250");
                    // The finalize-session sleeps repeat the initialize-session values, 250, 500,
                    // 1000 and 1000 from Debug to Error.
                    CheckConfigOptionForIntegerValue("SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Info", false, 0, 10000, "500");
                    CheckConfigOptionForIntegerValue("SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Warning", false, 0, 10000, @"1000");
                    CheckConfigOptionForIntegerValue("SplashWindow-FinalizeSession-SleepAfterProgressUpdate-Error", false, 0, 10000, @"1000");

                    // CefSettings 

                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-AcceptLanguageList", true, "");
                    // The subprocess path defaults to a bare executable file name, with no
                    // directory, and is checked against no list.
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-BrowserSubprocessPath", true, @"TeltaNia.PasswordManager.WindowsClient.BrowserRenderer.exe");

                    // Disabled, must not deviate from specification in splash window
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-EnableWaitForBrowsersToClose", new List<String>() { "True", "False" }, defaultValue: @"True"); // MUST BE True
                    
                    // ChromeRuntime is checked and then forced to False, so the file cannot turn
                    // it on.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-ChromeRuntime", new List<String>() { "True", "False" }, defaultValue: @"False"); // MUST BE False
                    WindowsClientConfigOptions["BrowserWindow-CefSettings-ChromeRuntime"] = @"False";

                    // CommandLineArgs-Clear defaults to True. The add list below holds two switch
                    // names separated by a semicolon.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-CommandLineArgs-Clear", new List<String>() { "True", "False" }, defaultValue: @"True");
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-CommandLineArgs-AddList", true, @"disable-extensions;disable-pdf-extension");
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-CommandLineArgs-RemoveList", true, @"");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-CommandLineArgsDisabled", new List<String>() { "True", "False" }, defaultValue: @"True"); // MUST BE True Workaround: Issue in product introduces this
                    // CommandLineArgsDisabled is forced to True, so whatever the file says, the
                    // command-line keys above end up alongside a True disable switch.
                    WindowsClientConfigOptions["BrowserWindow-CefSettings-CommandLineArgsDisabled"] = @"True";

                    // Disabled
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-CookieableSchemesExcludeDefaults", new List<String>() { "True", "False" }, defaultValue: @"True");
                    // The cookieable schemes are checked with default http,https, and the next
                    // line then replaces the value with https. A file value of http,https, or any
                    // other value, ends up as https.
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-CookieableSchemesList", true, @"http,https");
                    WindowsClientConfigOptions["BrowserWindow-CefSettings-CookieableSchemesList"] = @"https"; // MUST BE https

                    // Disabled
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-EnablePrintPreview", new List<String>() { "True", "False" }, defaultValue: @"False");
                    // Print preview is forced to False after validation, like the persistence
                    // settings further down.
                    WindowsClientConfigOptions["BrowserWindow-CefSettings-EnablePrintPreview"] = @"False"; // MUST BE False

                    // Disabled
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-IgnoreCertificateErrors", new List<String>() { "True", "False" }, defaultValue: @"False");
                    
                    // The JavaScript binding API is on by default, and its global object name is
                    // passed a null fallback.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-JavascriptBindingApiEnabled", new List<String>() { "True", "False" }, defaultValue: @"True");
                    CheckConfigOptionForStringValue(@"BrowserWindow-CefSettings-JavascriptBindingApiGlobalObjectName", true, null);

                    // Disabled
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-AlwaysInterceptAsynchronously", new List<String>() { "True", "False" }, defaultValue: @"False");
                    
                    // Disabled, asynchronous variant introduced backwards
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-LegacyBindingEnabled", new List<String>() { "True", "False" }, defaultValue: @"True");
                                        
                    // The log directory and log file are only defaulted, to UserTemp and Default.
                    // No line overwrites them, so a value from the file is kept.
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-LogDirectory", true, "UserTemp"); // MUST BE @"UserTemp"
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-LogFile", true, "Default"); // MUST BE @"Default"

                    // Disabled
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-PackLoadingDisabled", new List<String>() { "True", "False" }, defaultValue: @"False"); // MUST BE False
                    // PackLoadingDisabled, PersistSessionCookies and PersistUserPreferences are
                    // each forced to False right after their check, so the file cannot change any
                    // of them.
                    WindowsClientConfigOptions["BrowserWindow-CefSettings-PackLoadingDisabled"] = @"False";
                    
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-PersistSessionCookies", new List<String>() { "True", "False" }, defaultValue: @"False"); // MUST BE False
                    WindowsClientConfigOptions["BrowserWindow-CefSettings-PersistSessionCookies"] = @"False";
                    
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CefSettings-PersistUserPreferences", new List<String>() { "True", "False" }, defaultValue: @"False"); // MUST BE False
                    WindowsClientConfigOptions["BrowserWindow-CefSettings-PersistUserPreferences"] = @"False";
                    
                    // Disabled
                    CheckConfigOptionForIntegerValue("BrowserWindow-CefSettings-RemoteDebuggingPort", false, 0, 65535, @"0");
                    // The pair 0 and 65535 spans the full TCP port range, but the next assignment
                    // forces 0 whatever the file held.
                    WindowsClientConfigOptions["BrowserWindow-CefSettings-RemoteDebuggingPort"] = @"0"; // MUST BE 0
                    
                    // The user agent keys are only defaulted and never overwritten. The bracketed
                    // tokens in the base strings are kept as literal text, since nothing in this
                    // method replaces them.
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-UserAgentPrimary", true, @"Dynamic"); // MUST BE @"Dynamic"
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-UserAgentPrimary-DynamicBaseString", true, @"Mozilla/5.0 ([WindowsSpec]) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/[ChromiumVersion] Safari/537.36"); // MUST BE @"Mozilla/5.0 ([WindowsSpec]) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/[ChromiumVersion] Safari/537.36"
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-UserAgentSecondary", true, @"Dynamic"); // MUST BE @"Dynamic"
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-UserAgentSecondary-DynamicBaseString", true, @"Mozilla/5.0 ([WindowsSpec]) AppleWebKit/537.36 (KHTML, like Gecko)"); // MUST BE @"Mozilla/5.0 ([WindowsSpec]) AppleWebKit/537.36 (KHTML, like Gecko)"
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-UserAgentTertiary", true, @"Dynamic"); // MUST BE @"Dynamic"
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-UserAgentTertiary-DynamicBaseString", true, @""); // MUST BE @""
                    // The product token defaults to a name/version pair separated by a slash, and
                    // the file can override it.
                    CheckConfigOptionForStringValue("BrowserWindow-CefSettings-UserAgentProduct", true, @"PMWindowsClient/4.5.0.0");

                    // LogToAuditSystem
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-LogToAuditSystem-Enabled", new List<String>() { "True", "False" }, defaultValue: @"False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-LogToAuditSystem-AutoStart", new List<String>() { "True", "False" }, defaultValue: @"False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-LogToAuditSystem-AuditSystemAlwaysAddExtraText", new List<String>() { "True", "False" }, defaultValue: @"False");

                    // Levels, statuses and sources are each split into an enabled and a disabled
                    // list, written as single strings separated by semicolons. Here Permission,
                    // Warn and Info are enabled by default, while Debug, Verbose, Flow and Insight
                    // are disabled.
                    CheckConfigOptionForStringValue("BrowserWindow-LogToAuditSystem-DefaultEnabledLevels", true, "Permission;Warn;Info"); // All events interesting for Known users
                    CheckConfigOptionForStringValue("BrowserWindow-LogToAuditSystem-DefaultDisabledLevels", true, "Debug;Verbose;Flow;Insight");  // All events interesting for diagnostic purposes

                    CheckConfigOptionForStringValue("BrowserWindow-LogToAuditSystem-DefaultEnabledStatuses", true, "-;Allow;Deny"); // All interesting statuses
                    CheckConfigOptionForStringValue("BrowserWindow-LogToAuditSystem-DefaultDisabledStatuses", true, ""); // no statuses currently disabled

                    CheckConfigOptionForStringValue("BrowserWindow-LogToAuditSystem-DefaultEnabledSources", true, ""); // no extra sources currently enabled
                    // The disabled sources default to two handler names separated by a semicolon.
                    // The enabled sources list above defaults to no names.
                    CheckConfigOptionForStringValue("BrowserWindow-LogToAuditSystem-DefaultDisabledSources", true, "CustomDisplayHandler;CustomFocusHandler"); // verbose events from custom handlers

                    // The four AddNewAsActive switches default to True.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-LogToAuditSystem-AddNewAsActiveLevels", new List<String>() { "True", "False" }, defaultValue: @"True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-LogToAuditSystem-AddNewAsActiveSources", new List<String>() { "True", "False" }, defaultValue: @"True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-LogToAuditSystem-AddNewAsActiveSubSources", new List<String>() { "True", "False" }, defaultValue: @"True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-LogToAuditSystem-AddNewAsActiveProxyModules", new List<String>() { "True", "False" }, defaultValue: @"True");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-LogToAuditSystem-AlwaysDisplayAuditSystemEvents", new List<String>() { "True", "False" }, defaultValue: @"True");

                    // QueuedBrowserNav
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-QueuedBrowserNavigation-Enabled", new List<String>() { "True", "False" }, defaultValue: @"True");
                    // Queued navigation is on by default, with interval 500 within 100 to 5000.
                    CheckConfigOptionForIntegerValue("BrowserWindow-QueuedBrowserNavigation-Interval", false, 100, 5000, "500");

                    // DelayedLoadOnStart
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-DelayedLoadOnStart-Enabled", new List<String>() { "True", "False" }, defaultValue: @"True");
                    // The delayed load on start defaults to on, with interval 2000 within the same
                    // 100 to 5000 pair.
                    CheckConfigOptionForIntegerValue("BrowserWindow-DelayedLoadOnStart-Interval", false, 100, 5000, "2000");

                    // ################################################################################################
                    // Add some cached configuration options which keep state between invocations of browser subprocess
                    CheckConfigOptionForIntegerValue("BrowserWindow-StartNavigation-CurrentRetryCount", false, 0, 0, "0");
                    CheckConfigOptionForIntegerValue("BrowserWindow-StartNavigation-MaximumRetryCount", false, 0, 10, "3");

                    // #########################################################################################
                    // Add some configuration options which define what actions will be executed in Close Actions

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-StartNavigation-FailureAction", new List<String>() { "CloseBrowser", "DisplayErrorAndCloseBrowser", "DisplayError" }, defaultValue: @"DisplayErrorAndCloseBrowser");

                    // Finalizing the session on close is on by default from kiosk mode and off
                    // from login mode.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-FinalizeSessionFromKioskMode-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-FinalizeSessionFromLoginMode-Enabled", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-StopAndDisposeTimers-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-StopAndDisposeWebBrowserObject-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-ExecuteWaitForBrowsersToClose-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-StopWebBrowserObject-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");

                    // This should be set to False, due to what seems like possibility for system crash when executed for IE
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-CloseChildProcesses-Enabled", new List<String>() { "True", "False" }, defaultValue: "True"); // NOTE: SHOULD BE FALSE
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-HideBrowserWindow-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    // The child-process close iteration count defaults to 0 within 0 to 5, while
                    // the switch on the line above it defaults to True.
                    CheckConfigOptionForIntegerValue("BrowserWindow-CloseActions-CloseChildProcesses-IterationCount", false, 0, 5, "0");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-ExecuteCefShutdown-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-ExecuteApplicationExit-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    // SetDialogResultOK defaults to False, the only close action in this group
                    // with that default apart from login-mode finalize.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CloseActions-SetDialogResultOK-Enabled", new List<String>() { "True", "False" }, defaultValue: "False"); // NOTE: SHOULD BE FALSE

                    // #########################################################################################
                    // Configuration option for what will be performed in "CustomRenderProcessHandler" on "OnContextCreated" event

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-RedefineJavascriptFunctions-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    // The function list is one string of names separated by semicolons, ending
                    // with a semicolon after the last name. The delete list below repeats the same
                    // names but is off by default.
                    CheckConfigOptionForStringValue("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-RedefineJavascriptFunctions-FunctionList", true, "window.print;window.alert;window.prompt;window.confirm;window.open;window.close;");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-DeleteJavascriptFunctions-Enabled", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValue("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-DeleteJavascriptFunctions-FunctionList", true, "window.print;window.alert;window.prompt;window.confirm;window.open;window.close;"); // Not necessary to override

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-ExecuteJavascriptFunctions-Enabled", new List<String>() { "True", "False" }, defaultValue: "False");
                    // Execution is off by default. This list holds calls with arguments rather
                    // than bare names and has no semicolon after its last entry.
                    CheckConfigOptionForStringValue("BrowserWindow-CustomRenderProcessHandler-OnContextCreated-ExecuteJavascriptFunctions-FunctionList", true, "window.print();window.alert('This is an alert!');window.prompt('Please enter your name', 'Name');window.confirm('Please confirm...');window.open('www.tv2.dk')"); // Just used for testing purposes

                    // #########################################################################################
                    // Configuration option for what will be performed in "CustomKeyboardHandler" on "OnPreKeyEvent" and "OnKeyEvent" event

                    WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-PreKeyEvent"] = "False";
                    // These six keyboard logging keys are set by the indexer with no helper call.
                    // Any value from the file is replaced: the two BrowserSettings keys become
                    // False and the four CustomKeyboardHandler keys become True.
                    WindowsClientConfigOptions["BrowserWindow-CustomKeyboardHandler-OnPreKeyEvent-DetailLogging-PreKeyEvent"] = "True";
                    WindowsClientConfigOptions["BrowserWindow-CustomKeyboardHandler-DetailLogging-PreKeyEvent"] = "True";

                    WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-KeyEvent"] = "False";

                    WindowsClientConfigOptions["BrowserWindow-CustomKeyboardHandler-OnKeyEvent-DetailLogging-KeyEvent"] = "True";
                    WindowsClientConfigOptions["BrowserWindow-CustomKeyboardHandler-DetailLogging-KeyEvent"] = "True";

                    // #####################################################################################

                    // Configuration options for what will be performed in callbacks in a number of CEF handler classes
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomAudioHandler-GetAudioParameters-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Every audio handler UseDefaultImplementation switch defaults to False and is
                    // left as the file gives it.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomAudioHandler-OnAudioStreamStarted-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomAudioHandler-OnAudioStreamPacket-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomAudioHandler-OnAudioStreamStopped-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomAudioHandler-OnAudioStreamError-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomAudioHandler-Dispose-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // The four context menu switches default to False and are restricted to True
                    // and False like the others.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomContextMenuHandler-OnBeforeContextMenu-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomContextMenuHandler-OnContextMenuCommand-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomContextMenuHandler-OnContextMenuDismissed-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomContextMenuHandler-RunContextMenu-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDialogHandler-OnFileDialog-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // The display handler switches default to False and none is forced afterwards,
                    // so each can be changed in the file.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDisplayHandler-OnAddressChanged-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDisplayHandler-OnAutoResize-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDisplayHandler-OnCursorChange-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDisplayHandler-OnTitleChanged-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDisplayHandler-OnFaviconUrlChange-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDisplayHandler-OnFullscreenModeChange-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDisplayHandler-OnLoadingProgressChange-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDisplayHandler-OnTooltipChanged-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDisplayHandler-OnStatusMessage-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDisplayHandler-OnConsoleMessage-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDownloadHandler-CallDefaultImplementationForMethodCanDownload-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDownloadHandler-CallDefaultImplementationForMethodOnBeforeDownload-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDownloadHandler-CallDefaultImplementationForMethodOnDownloadUpdated-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDragHandler-MethodOnDragEnter-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomDragHandler-MethodOnDraggableRegionsChanged-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomFindHandler-OnFindResult-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomFocusHandler-OnSetFocusDefaultValue-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    // The remaining focus handler switches also default to False.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomFocusHandler-OnGotFocusDefaultValue-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomFocusHandler-OnTakeFocusDefaultValue-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomFrameHandler-OnFrameAttached-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    // All four frame handler switches default to False.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomFrameHandler-OnFrameCreated-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomFrameHandler-OnFrameDetached-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomFrameHandler-OnMainFrameChanged-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomJsDialogHandler-ForMethodOnJSDialog-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    // The JS dialog handler switches cover four methods, each defaulting to False.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomJsDialogHandler-ForMethodOnBeforeUnloadDialog-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomJsDialogHandler-ForMethodOnResetDialogState-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomJsDialogHandler-ForMethodOnDialogClosed-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // The pre-key and key event default-implementation switches default to False,
                    // separate from the keyboard logging keys set directly above.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomKeyboardHandler-OnPreKeyEventDefaultValue-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomKeyboardHandler-OnKeyEventDefaultValue-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomLifeSpanHandler-DoClose-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    // OnAfterCreated and OnBeforeClose default to False, like the other life span
                    // handler switches.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomLifeSpanHandler-OnAfterCreated-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomLifeSpanHandler-OnBeforeClose-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    
                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomLifeSpanHandler-OnBeforePopup-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // All four load handler switches default to False.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomLoadHandler-OnLoadingStateChange-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomLoadHandler-OnFrameLoadStart-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomLoadHandler-OnFrameLoadEnd-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomLoadHandler-OnLoadError-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomPermissionHandler-OnRequestMediaAccessPermission-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    // The permission handler switches default to False for all three methods.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomPermissionHandler-OnShowPermissionPrompt-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomPermissionHandler-OnDismissPermissionPrompt-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRenderProcessMessageHandler-OnContextCreated-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    // The render process message handler switches default to False.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRenderProcessMessageHandler-OnContextReleased-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRenderProcessMessageHandler-OnFocusedNodeChanged-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRenderProcessMessageHandler-OnUncaughtException-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Never set to true
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRequestHandler-OnBeforeBrowse-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    // Each request handler switch defaults to False. None is forced, so the file
                    // decides each one.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRequestHandler-OnOpenUrlFromTab-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRequestHandler-GetResourceRequestHandler-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRequestHandler-GetAuthCredentials-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRequestHandler-OnCertificateError-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRequestHandler-OnSelectClientCertificate-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRequestHandler-OnRenderViewReady-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRequestHandler-OnRenderProcessTerminated-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomRequestHandler-OnDocumentAvailableInMainFrame-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // Registering and unregistering in the resource request handler factory are
                    // two switches, both defaulting to False.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomResourceRequestHandlerFactory-RegisterHandler-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-CustomResourceRequestHandlerFactory-UnregisterHandler-UseDefaultImplementation", new List<String>() { "True", "False" }, defaultValue: "False");

                    // ################################################################
                    // strating page

                    // Splash start page configuration options
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-StartPage-Enabled", new List<String>() { "True", "False" }, defaultValue: "True");
                    // The start page is on by default, images are accessed by URL, and customizing
                    // is allowed. The content defaults to a string with a Resource prefix.
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-StartPage-AccessImagesByUrl", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-Content", true, "Resource:StartPage");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindow-StartPage-AllowCustomize", new List<String>() { "True", "False" }, defaultValue: "True");

                    // start page colors
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-BackgroundColor", false, @"Default");
                    // The start page background uses Default as its colour name, with 255 on all
                    // four components.
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-BackgroundColorA", false, @"255");
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-BackgroundColorR", false, @"255");
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-BackgroundColorG", false, @"255");
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-BackgroundColorB", false, @"255");

                    // start page images
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-Image", false, @"Default"); // Options: FingerPrintBackground1, Person1
                    // Image and Logo default to Default. The trailing comments list other names,
                    // but this method checks against no list.
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-Logo", false, @"Default"); // Options: FingerPrintLogo1

                    // start page text
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-Text", false, @"Default");
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-TextColor", false, @"Default");
                    // The text colour components default to 0 on all four channels. Read as an
                    // ARGB colour, alpha 0 would be fully transparent.
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-TextColorA", false, @"0");
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-TextColorR", false, @"0");
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-TextColorG", false, @"0");
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-TextColorB", false, @"0");
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-SolutionTitle", false, @"Default");
                    // The solution and product titles default to Default and can be overridden
                    // freely.
                    CheckConfigOptionForStringValue("BrowserWindow-StartPage-ProductTitle", false, @"Default");

                    #endregion

                    #region Browser audit window

                    // Browser audit window
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-Icon", true, "DalneNorIcon");

                    // Set AutoScaleMode in window
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-AutoScaleMode", new List<String>() { "None", "Font", "Dpi", "Inherit" }, defaultValue: "None");

                    // Window margins
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-MarginLeft", false, 0, 10000, @"3");
                    // The audit viewer keeps margins of 3 but defaults its paddings to 50 on every
                    // side.
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-MarginRight", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-MarginTop", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-MarginBottom", false, 0, 10000, @"3");

                    // Window Padding
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-PaddingLeft", false, 0, 10000, @"50");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-PaddingRight", false, 0, 10000, @"50");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-PaddingTop", false, 0, 10000, @"50");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-PaddingBottom", false, 0, 10000, @"50");

                    // Window Anchor and Dock
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-Anchor", new List<String>() { "None", "Left", "Right", "Top", "Bottom" }, defaultValue: @"None");
                    // The anchor is checked and then set to Bottom on every machine, so its None
                    // default and the file value are both replaced.
                    WindowsClientConfigOptions["BrowserWindowAuditViewer-DisplayOptions-Window-Anchor"] = "Bottom";
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-Dock", new List<String>() { "None", "Left", "Right", "Top", "Bottom", "Fill" }, defaultValue: @"None");

                    // Window location
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-LocationX", false, -10000, 10000, @"0");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-LocationY", false, -10000, 10000, @"0");

                    // Window appearance
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-BorderStyle", new List<String>() { "None", "FixedSingle", "Fixed3D", "FixedDialog", "Sizable", "FixedToolWindow", "SizableToolWindow" }, defaultValue: "Sizable");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-StartPosition", new List<String>() { "CenterParent", "CenterScreen", "Manual", "WindowsDefaultBounds", "WindowsDefaultLocation" }, defaultValue: @"CenterScreen");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-DisplayCaptionBar", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-DisplayMinimizeButton", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-DisplayMaximizeButton", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-DisplayControlBox", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-ShowInTaskbar", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-Draggable", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-CancelOnEscapeKey", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-DisplayTopMost", new List<String>() { "True", "False" }, defaultValue: "True");

                    // Window sizing
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Combined");
                    // The audit viewer sizes by Combined for both dimensions. Width uses 100 with
                    // minimum 1000 and maximum 5000, and 5000 is also the top of the pair passed.
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodFixedValue", false, 100, 5000, "1000");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodDynamicValue", false, 1, 100, "100");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodCombinedValue", false, 1, 100, "100");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodCombinedMinimumValue", false, 10, 5000, "1000");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-SizingWidthMethodCombinedMaximumValue", false, 100, 5000, "5000");
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Combined");
                    // Height under Combined uses value 60 with minimum 800 and maximum 2000. The
                    // Fixed alternative is 600.
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodFixedValue", false, 100, 5000, "600");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodDynamicValue", false, 10, 100, "60");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodCombinedValue", false, 10, 100, "60");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodCombinedMinimumValue", false, 100, 5000, "800");
                    CheckConfigOptionForIntegerValue("BrowserWindowAuditViewer-DisplayOptions-Window-SizingHeightMethodCombinedMaximumValue", false, 100, 5000, "2000");
                    
                    // Background color
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-BackColor", false, "White");
                    // The audit viewer defaults to a white background and black foreground, with
                    // component values matching the browser window's.
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-BackColorR", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-BackColorG", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-BackColorB", false, "255");
                    // Foreground color
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-ForeColor", false, "Black");
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorR", false, "0");
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorG", false, "0");
                    CheckConfigOptionForStringValue("BrowserWindowAuditViewer-DisplayOptions-Window-ForeColorB", false, "0");

                    // Others

                    // DataGridView.DisableMouseWheelEvent
                    CheckConfigOptionForStringValueWithRestriction("BrowserWindowAuditViewer-DisplayOptions-DataGridView-DisableMouseWheelEvent", new List<String>() { "True", "False" }, defaultValue: @"False");

                    #endregion

                    #region Enrollment enforcement client

                    // Set AutoScaleMode in window
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-AutoScaleMode", new List<String>() { "None", "Font", "Dpi", "Inherit" }, defaultValue: "Dpi");

                    // Window margins
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-MarginLeft", false, 0, 10000, @"3");
                    // The enrollment enforcement window keeps margins of 3 and paddings of 0.
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-MarginRight", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-MarginTop", false, 0, 10000, @"3");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-MarginBottom", false, 0, 10000, @"3");

                    // Window Padding
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-PaddingLeft", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-PaddingRight", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-PaddingTop", false, 0, 10000, @"0");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-PaddingBottom", false, 0, 10000, @"0");

                    // Window Anchor and Dock
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-Anchor", new List<String>() { "None", "Left", "Right", "Top", "Bottom" }, defaultValue: @"Right|Bottom");
                    // The anchor defaults to Right|Bottom. The location defaults below are -3 and
                    // -3, within the negative half of the -10000 to 10000 pair.
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-Dock", new List<String>() { "None", "Left", "Right", "Top", "Bottom", "Fill" }, defaultValue: @"None");

                    // Window location
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-LocationX", false, -10000, 10000, @"-3");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-LocationY", false, -10000, 10000, @"-3");

                    // Window icon
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-Icon", true, "DalneNorIcon");
                    
                    // Window appearance
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-BorderStyle", new List<String>() { "None", "FixedSingle", "Fixed3D", "FixedDialog", "Sizable", "FixedToolWindow", "SizableToolWindow" }, defaultValue: "FixedSingle");
                    // As in the launch and splash windows, caption bar, buttons, control box and
                    // taskbar entry default to hidden, while the border style is FixedSingle.
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-DisplayCaptionBar", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-DisplayMinimizeButton", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-DisplayMaximizeButton", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-DisplayControlBox", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-ShowInTaskbar", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-Draggable", new List<String>() { "True", "False" }, defaultValue: "True");
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-CancelOnEscapeKey", new List<String>() { "True", "False" }, defaultValue: "False");
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-DisplayTopMost", new List<String>() { "True", "False" }, defaultValue: "True");

                    // Window sizing
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Fixed");
                    // The enrollment window defaults to Fixed sizing, 600 wide and 460 high.
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethodFixedValue", false, 100, 5000, "600");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethodDynamicValue", false, 1, 100, "30");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethodCombinedValue", false, 1, 100, "30");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethodCombinedMinimumValue", false, 10, 5000, "600");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-SizingWidthMethodCombinedMaximumValue", false, 100, 5000, "1000");
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethod", new List<String>() { "None", "Dynamic", "Fixed", "Combined" }, defaultValue: @"Fixed");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethodFixedValue", false, 100, 5000, "460");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethodDynamicValue", false, 10, 100, "10");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethodCombinedValue", false, 10, 100, "10");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethodCombinedMinimumValue", false, 100, 5000, "200");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DisplayOptions-Window-SizingHeightMethodCombinedMaximumValue", false, 100, 5000, "200");

                    // Background color
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-BackColor", false, "White");
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-BackColorA", false, "255");
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-BackColorR", false, "0");
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-BackColorG", false, "76");
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-BackColorB", false, "138");
                    // Foreground color
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-ForeColor", false, "Black");
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorA", false, "255");
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorR", false, "255");
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorG", false, "255");
                    CheckConfigOptionForStringValue("EnrollmentEnforcementClient-DisplayOptions-Window-ForeColorB", false, "255");

                    // Others
                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-Enabled", new List<String>() { "True", "False" }, defaultValue: @"True");

                    CheckConfigOptionForStringValueWithRestriction
                    (
                        "EnrollmentEnforcementClient-CheckAuhenticodeOfCredentialProvider",
                        new List<String>() { "True", "False" },
                        defaultValue: "True"
                    );
                    // This Authenticode check and the three after it in this region are each
                    // forced to True right after validation, so none of them can be turned off
                    // from the file.
                    WindowsClientConfigOptions["EnrollmentEnforcementClient-CheckAuhenticodeOfCredentialProvider"] = "True";

                    CheckConfigOptionForStringValueWithRestriction("EnrollmentEnforcementClient-CheckAuhenticodeOfBrowserMain",
                        new List<String>() { "True", "False" },
                        defaultValue: "True"
                    );
                    WindowsClientConfigOptions["EnrollmentEnforcementClient-CheckAuhenticodeOfBrowserMain"] = "True";

                    CheckConfigOptionForStringValueWithRestriction(
                        "EnrollmentEnforcementClient-CheckAuhenticodeOfEnrollmentEnforcementClient",
                        new List<String>() { "True", "False" },
                        defaultValue: "True"
                    );
                    WindowsClientConfigOptions["EnrollmentEnforcementClient-CheckAuhenticodeOfEnrollmentEnforcementClient"] = "True";

                    CheckConfigOptionForStringValueWithRestriction(
                        "EnrollmentEnforcementClient-CheckAuhenticodeOfAllDalneNorFiles",
                        new List<String>() { "True", "False" },
                        defaultValue: "True"
                    );
                    WindowsClientConfigOptions["EnrollmentEnforcementClient-CheckAuhenticodeOfAllDalneNorFiles"] = "True";
                
                    // NOTE: Adding option causes a diviation from specification

                    CheckConfigOptionForStringValueWithRestriction
                    (
                        "EnrollmentEnforcementClient-UrlModificationVariant",
                        new List<String>() 
                        { 
                            @"None", 
                            @"InitiateTrackWithEnrollUser",
                            @"InitiateTrackWithIdentifyOperationForEnrollment"
                        },
                        defaultValue: @"InitiateTrackWithIdentifyOperationForEnrollment"
                    );

                    // The default and failure check intervals both default to 90, and the
                    // postponed interval to 5. All three share the pair 1 and 525600.
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-DefaultCheckInterval", false, 1, 525600, "90");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-FailureCheckInterval", false, 1, 525600, "90");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-PostponedCheckInterval", false, 1, 525600, "5");
                    
                    // The startup delay defaults to 30 within 0 to 10000.
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-StartupDelay", false, 0, 10000, "30");
                    
                    // Each minimum and maximum variance pair defaults to 0 and 0, within 0 to
                    // 86400. With the defaults, the minimum and maximum of each pair are equal.
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-MinimumRandomTimingVariance", false, 0, 86400, "0");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-MaximumRandomTimingVariance", false, 0, 86400, "0");

                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-MinimumRandomTimingVarianceAfterPostpone", false, 0, 86400, "0");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-MaximumRandomTimingVarianceAfterPostpone", false, 0, 86400, "0");

                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-MinimumRandomTimingVarianceAfterFailure", false, 0, 86400, "0");
                    CheckConfigOptionForIntegerValue("EnrollmentEnforcementClient-MaximumRandomTimingVarianceAfterFailure", false, 0, 86400, "0");

                    #endregion

                    // Check if LogToAuditSystem are enabled
                    if (ConfigOptionExistAndIsNotNull("BrowserWindow-LogToAuditSystem-Enabled") && 
                        WindowsClientConfigOptions["BrowserWindow-LogToAuditSystem-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // LogToAuditSystemEnabled becomes true only when the key holds True,
                        // compared ignoring case. This method only ever assigns true to it, so
                        // after a forced re-read that finds it disabled, an earlier true value
                        // remains.
                        LogToAuditSystemEnabled = true;

                        // Check if LogToAuditSystem should be started automatically
                        if (ConfigOptionExistAndIsNotNull("BrowserWindow-LogToAuditSystem-AutoStart") &&
                        WindowsClientConfigOptions["BrowserWindow-LogToAuditSystem-AutoStart"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            // AutoStart is consulted only inside the enabled branch. With Enabled
                            // False and AutoStart True, LogToAuditSystemAutoStart is not set by
                            // this call.
                            LogToAuditSystemAutoStart = true;

                        }
                    }


                    // The ConfigurationLoaded marker is added only after every default and
                    // override above has run. The outer catch removes it with the matching -= when
                    // anything in the load throws.
                    FlowControl += FlowControls.ConfigurationLoaded;

                    // Log the duration of the method call
                    TimeSpan elapsedTime = DateTime.UtcNow - startTime;
                    // The elapsed time is the UtcNow difference from the start of the load, logged
                    // at debug level in TimeSpan form, for example 00:00:00.2500000 for a quarter
                    // of a second.
                    Logger.DebugFormat("Time to initialize configuration: {0}", elapsedTime.ToString());

                    // After configuration has been loaded, log the used options
                    try
                    {
                        // Three conditions gate the export: the BUILDHOST01 name, the key being
                        // non-null, and the value True ignoring case. On that machine the option
                        // was forced to True earlier in this method, so there the export runs on
                        // every completed load.
                        if (SystemInformation.ComputerName.Equals("BUILDHOST01", StringComparison.InvariantCultureIgnoreCase) &&
                            ConfigOptionExistAndIsNotNull("ExportConfigurationOptionsToFile") && 
                            WindowsClientConfigOptions["ExportConfigurationOptionsToFile"].Equals("True", StringComparison.OrdinalIgnoreCase)
                            )
                        {
                            // The file goes to the current user's temp folder under a fixed name,
                            // and StreamWriter overwrites it on each load.
                            using (TextWriter tw = new StreamWriter(Path.Combine(Path.GetTempPath(), "WindowsClientConfigOptions.xml")))
                            {
                                // Entries are written sorted by key using the default string
                                // comparer. A line's position in the export therefore does not
                                // follow the order of the XML file.
                                foreach (KeyValuePair<String, String> dOption in WindowsClientConfigOptions.OrderBy(x => x.Key))
                                {
                                    // Each entry becomes one line holding an Option element with
                                    // Name and Value attributes in single quotes. The lines are
                                    // written one after another, with no enclosing root element.
                                    tw.WriteLine(String.Format("<Option Name='{0}' Value='{1}' />", dOption.Key, dOption.Value));
                                }

                                tw.Close();
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        // An exception while exporting is logged and swallowed here, so the
                        // configuration and the ConfigurationLoaded marker stay as they were.
                        Logger.Error("An Exception occurred while exporting configuration options to file! (NOTE: Execution unaffected)", exc);
                    }
                }
                catch (Exception exc)
                {
                    // Log error
                    Logger.Error("An Exception occurred!", exc);

                    // Set configuration ready flag to false to make sure that it does not introduce errors
                    FlowControl -= FlowControls.ConfigurationLoaded;
                }
            }

            // This point is reached after success, after the early return's disposal, and after
            // either catch, since none of the catch blocks rethrows.
            return;
        }
    }

}
