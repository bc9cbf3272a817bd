/*
 * Checks and normalizes the string-keyed option table WindowsClientConfigOptions, which the rest
 * of the partial Config class shares. A schema validation callback records errors and warnings in
 * static flags and the log. The CheckConfigOption helpers add a missing option, or swap an empty,
 * unparsable, out-of-range or unlisted value for a default. The Exist predicates let callers test
 * whether an option is present, non-empty or parsable before reading it. The check helpers change
 * the table in place, so the predicates see the normalized values only after those checks have
 * run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Xml.Schema;
using System.Xml.Serialization;

using TeltaNia.PasswordManager.WindowsClient.Common;

using TeltaNia.Common;
using TeltaNia.Common.Logging;

using log4net;

using TeltaNia.Crypto.Application;
using TeltaNia.Crypto.Contract;



namespace TeltaNia.PasswordManager.WindowsClient.Common.Configuration
{
    internal partial class Config
    {
        #region methods declaration

        #region XML handling

        /// <summary>
        /// Handler for schema validation events. It never throws: an error or warning only sets a
        /// static flag and writes a log entry, so validation goes on and callers must read the
        /// flags afterwards to learn the outcome.
        /// </summary>
        private static void ValidationCallBack(object sender, ValidationEventArgs args)
        {
            // The tracer is disposed when the using block ends, including when the logging below
            // throws.
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    switch (args.Severity)
                    {
                        case XmlSeverityType.Error:

                            // The flag is only ever set here, never cleared, so one error in any
                            // validation pass keeps it true.
                            WindowsClientConfigHasErrors = true;

                            // Line and position are logged only when the event carries an
                            // exception.
                            if (args.Exception != null)
                            {
                                Logger.ErrorFormat("Error at validation of XML! Details: [Severity: {0}], [Message: {1}], [LineNumber: {2}], [LinePosition: {3}]", args.Severity, args.Message, args.Exception.LineNumber.ToString(), args.Exception.LinePosition.ToString());

                            }
                            else
                            {
                                Logger.ErrorFormat("Error at validation of XML! Details: [Severity: {0}], [Message: {1}]", args.Severity, args.Message);
                            }

                            break;

                        case XmlSeverityType.Warning:

                            // Warnings set a separate flag and are logged at warn level, so
                            // callers can tell a merely suspicious file from an invalid one.
                            WindowsClientConfigHasWarnings = true;

                            if (args.Exception != null)
                            {
                                Logger.WarnFormat("Warning at validation of XML! Details: [Severity: {0}], [Message: {1}], [LineNumber: {2}], [LinePosition: {3}]", args.Severity, args.Message, args.Exception.LineNumber.ToString(), args.Exception.LinePosition.ToString());

                            }
                            else
                            {
                                Logger.WarnFormat("Warning at validation of XML! Details: [Severity: {0}], [Message: {1}]", args.Severity, args.Message);
                            }

                            break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        } // ValidationCallBack()

        #endregion XML handling



        #region configuration handling

        /// <summary>
        /// Makes sure an integer option holds a usable value. It first settles which default to
        /// use, then writes that default into the table when the option is missing, empty (unless
        /// empty is allowed), not an integer or outside minimumValue..maximumValue, bounds
        /// inclusive. A value inside the range is left exactly as written.
        /// </summary>
        private static void CheckConfigOptionForIntegerValue(string option, bool allowNullOrEmpty, int minimumValue, int maximumValue, string defaultValue)
        {
            try
            {
                int configValue, defaultConfigValue;

                // With no default supplied and empty not allowed, the fallback is (maximumValue -
                // minimumValue) / 2 with integer division: 0 and 100 give 50, 0 and 5 give 2. When
                // empty is allowed, defaultValue stays null or empty as passed.
                if (string.IsNullOrEmpty(defaultValue))
                {
                    if (!allowNullOrEmpty)
                    {
                        defaultConfigValue = (maximumValue - minimumValue) / 2;
                        defaultValue = defaultConfigValue.ToString();
                    }
                }
                else
                {
                    // A default that does not parse becomes the fallback, or null when empty
                    // values are allowed, so a later replacement may then store null.
                    if (!int.TryParse(defaultValue, out defaultConfigValue))
                    {
                        if (!allowNullOrEmpty)
                        {
                            defaultConfigValue = (maximumValue - minimumValue) / 2;
                            defaultValue = defaultConfigValue.ToString();
                        }
                        else
                        {
                            defaultValue = null;
                        }
                    }
                    else
                    {
                        // A parsable default is range-checked too; with bounds 1..60, a default of
                        // "90" is treated the same as an unparsable one.
                        if (defaultConfigValue < minimumValue || defaultConfigValue > maximumValue)
                        {
                            if (!allowNullOrEmpty)
                            {
                                defaultConfigValue = (maximumValue - minimumValue) / 2;
                                defaultValue = defaultConfigValue.ToString();
                            }
                            else
                            {
                                defaultValue = null;
                            }
                        }
                    }
                }

                // An absent option, or one whose value is null, is added with the settled default.
                if (!ConfigOptionExistAndIsNotNull(option))
                {
                    WindowsClientConfigOptions.Add(option, defaultValue);
                    return;
                }
                else
                {
                    // An empty value stays empty when allowNullOrEmpty is true; otherwise it
                    // becomes the default.
                    if (string.IsNullOrEmpty(WindowsClientConfigOptions[option]))
                    {
                        if (!allowNullOrEmpty)
                        {
                            WindowsClientConfigOptions[option] = defaultValue;
                        }
                        return;
                    }
                    else
                    {
                        // Non-numeric text such as "abc" is replaced regardless of
                        // allowNullOrEmpty.
                        if (!int.TryParse(WindowsClientConfigOptions[option], out configValue))
                        {
                            WindowsClientConfigOptions[option] = defaultValue;
                            return;
                        }
                        else
                        {
                            // Bounds are inclusive: with 1..60, "60" is kept and "61" becomes the
                            // default.
                            if (configValue < minimumValue || configValue > maximumValue)
                            {
                                WindowsClientConfigOptions[option] = defaultValue;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while checking ConfigOption '" + (option ?? "N/A") + "'!", ex);
            }
        } // CheckConfigOptionForIntegerValue()

        /// <summary>
        /// Only checks for presence and emptiness, not content. Any non-empty value is kept, and an
        /// empty one is replaced only when allowNullOrEmpty is false.
        /// </summary>
        private static void CheckConfigOptionForStringValue(string option, bool allowNullOrEmpty, string defaultValue)
        {
            try
            {
                if (!ConfigOptionExistAndIsNotNull(option))
                {
                    WindowsClientConfigOptions.Add(option, defaultValue);
                    return;
                }
                else
                {
                    if (!allowNullOrEmpty)
                    {
                        if (string.IsNullOrEmpty(WindowsClientConfigOptions[option]))
                        {
                            WindowsClientConfigOptions[option] = defaultValue;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while checking ConfigOption '" + (option ?? "N/A") + "'!", ex);
            }
        } // CheckConfigOptionForStringValue()

        /// <summary>
        /// Restricts an option to the entries of listOfValues, compared case-insensitively with the
        /// invariant culture. A missing option is added with defaultValue, and a present one that
        /// fails the check is overwritten with it.
        /// </summary>
        private static void CheckConfigOptionForStringValueWithRestriction(string option, List<string> listOfValues, string defaultValue)
        {
            try
            {
                bool configurationValueIsSet = false;

                if (!ConfigOptionExistAndIsNotNull(option))
                {
                    WindowsClientConfigOptions.Add(option, defaultValue);
                    return;
                }
                else
                {
                    string configuredValue = WindowsClientConfigOptions[option].ToString();

                    // A value containing '|' is a set of choices: every part must be listed. With
                    // a list of "Http" and "Https", "https|HTTP" is kept but "https|ftp" becomes
                    // the default. An empty part, as in "Http||Https", must itself match a list
                    // entry.
                    if (configuredValue.Contains("|"))
                    {
                        bool checkValue = true;

                        string[] configuredValueItems = configuredValue.Split('|');

                        foreach (string configuredValueItem in configuredValueItems)
                        {
                            // Find returns null when no entry matches, and one unmatched part is
                            // enough to reject the whole value.
                            if (listOfValues.Find(x => x.Equals(configuredValueItem, StringComparison.InvariantCultureIgnoreCase)) == null)
                            {
                                checkValue = false;
                                break;
                            }
                        }

                        if (checkValue)
                        {
                            configurationValueIsSet = true;
                        }
                    }
                    else
                    {
                        // A single value must equal one list entry; "HTTPS" matches "Https".
                        foreach (string listValue in listOfValues)
                        {
                            if (configuredValue.Equals(listValue, StringComparison.InvariantCultureIgnoreCase))
                            {
                                configurationValueIsSet = true;
                                break;
                            }
                        }
                    }

                    // The stored value is never rewritten to the list's own casing; only a
                    // rejected value is replaced.
                    if (!configurationValueIsSet)
                    {
                        WindowsClientConfigOptions[option] = defaultValue;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while checking ConfigOption '" + (option ?? "N/A") + "'!", ex);
            }
        } // CheckConfigOptionForStringValueWithRestriction()

        /// <summary>
        /// Null or empty names give false without touching the table.
        /// </summary>
        internal static bool ConfigOptionExist(string option) // this method checks if a given ConfigOption EXIST
        {
            if (!string.IsNullOrEmpty(option))
            {
                if (WindowsClientConfigOptions.ContainsKey(option))
                {
                    return true;
                }
            }

            return false;
        } // ConfigOptionExist()

        /// <summary>
        /// An empty string value still counts as present here; only
        /// ConfigOptionExistAndIsNotNullOrEmpty rejects it.
        /// </summary>
        internal static bool ConfigOptionExistAndIsNotNull(string option) // this method checks if a given ConfigOption EXIST and if its VALUE is NOT NULL
        {
            if (!string.IsNullOrEmpty(option))
            {
                if (WindowsClientConfigOptions.ContainsKey(option))
                {
                    if (WindowsClientConfigOptions[option] != null)
                    {
                        return true;
                    }
                }
            }

            return false;
        } // ConfigOptionExistAndIsNotNull()

        internal static bool ConfigOptionExistAndIsNotNullOrEmpty(string option) // this method checks if a given ConfigOption EXIST and if its VALUE is NOT NULL or EMPTY
        {
            if (!string.IsNullOrEmpty(option))
            {
                if (WindowsClientConfigOptions.ContainsKey(option))
                {
                    if (!string.IsNullOrEmpty(WindowsClientConfigOptions[option]))
                    {
                        return true;
                    }
                }
            }

            return false;
        } // ConfigOptionExistAndIsNotNullOrEmpty()

        /// <summary>
        /// A missing option, an empty value, or a TypeCode not handled in the switch all give
        /// false. Parsing only tests the value and does not store the result.
        /// </summary>
        internal static bool ConfigOptionExistAndIsValidType(string option, TypeCode typeCode) // this method checks if a given ConfigOption EXIST and if its VALUE is of a valid TYPE
        {
            if (!string.IsNullOrEmpty(option))
            {
                if (WindowsClientConfigOptions.ContainsKey(option))
                {
                    if (!string.IsNullOrEmpty(WindowsClientConfigOptions[option]))
                    {
                        // Each integer case also checks the type's range: "300" passes Int16 but
                        // fails Byte and SByte. The TryParse overloads called here take no culture
                        // argument and use the current culture for numbers and dates, so "1,5" as
                        // a Double depends on machine settings.
                        switch (typeCode)
                        {
                            case TypeCode.Boolean:
                                bool parsableBool;
                                return bool.TryParse(WindowsClientConfigOptions[option], out parsableBool);

                            case TypeCode.Char:
                                char parsableChar;
                                return char.TryParse(WindowsClientConfigOptions[option], out parsableChar);

                            case TypeCode.SByte:
                                sbyte parsableSbyte;
                                return sbyte.TryParse(WindowsClientConfigOptions[option], out parsableSbyte);

                            case TypeCode.Byte:
                                byte parsableByte;
                                return byte.TryParse(WindowsClientConfigOptions[option], out parsableByte);

                            case TypeCode.Int16:
                                short parsableInt16;
                                return short.TryParse(WindowsClientConfigOptions[option], out parsableInt16);

                            case TypeCode.UInt16:
                                ushort parsableUint16;
                                return ushort.TryParse(WindowsClientConfigOptions[option], out parsableUint16);

                            case TypeCode.Int32:
                                int parsableInt32;
                                return int.TryParse(WindowsClientConfigOptions[option], out parsableInt32);

                            case TypeCode.UInt32:
                                uint parsableUint32;
                                return uint.TryParse(WindowsClientConfigOptions[option], out parsableUint32);

                            case TypeCode.Int64:
                                long parsableInt64;
                                return long.TryParse(WindowsClientConfigOptions[option], out parsableInt64);

                            case TypeCode.UInt64:
                                ulong parsableUint64;
                                return ulong.TryParse(WindowsClientConfigOptions[option], out parsableUint64);

                            case TypeCode.Single:
                                float parsableSingle;
                                return float.TryParse(WindowsClientConfigOptions[option], out parsableSingle);

                            case TypeCode.Double:
                                double parsableDouble;
                                return double.TryParse(WindowsClientConfigOptions[option], out parsableDouble);

                            case TypeCode.Decimal:
                                decimal parsableDecimal;
                                return decimal.TryParse(WindowsClientConfigOptions[option], out parsableDecimal);

                            case TypeCode.DateTime:
                                DateTime parsableDateTime;
                                return DateTime.TryParse(WindowsClientConfigOptions[option], out parsableDateTime);

                            // String accepts any non-empty value.
                            case TypeCode.String:
                                return true;

                            // Object, DBNull and Empty fall through to false.
                            default:
                                return false;
                        }
                    }
                }
            }

            return false;
        } // ConfigOptionExistAndIsValidType()

        #endregion configuration handling

        #endregion methods declaration
    } // class Config
} // namespace TeltaNia.PasswordManager.WindowsClient.Common.Configuration
