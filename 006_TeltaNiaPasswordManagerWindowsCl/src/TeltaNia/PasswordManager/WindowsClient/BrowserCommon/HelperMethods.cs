/*
 * Builds one-line diagnostic strings from CefSharp browser objects, event arguments and plain
 * values, and injects configurable exceptions and delays into browser handler code, all steered by
 * string options in Config.WindowsClientConfigOptions. Every GenerateLogString overload takes the
 * same path: pick a default logging-object name, write a heading, work out detail mode from the
 * caller's flag plus two layers of config switches, then append ' [Name: value],' fields,
 * returning early where a null, invalid or disposed input is checked. Config keys are built by
 * joining dash-separated parts, and the handler-level fallbacks cut the last dash segment off the
 * method identifier. Each overload catches its own exceptions, logs a warning and returns 'Option
 * <object>: ERROR'. The class holds no state besides the static logger.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using CefSharp;
using CefSharp.Structs;

using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon
{
    /// <summary>
    /// Handler for all Methods used in all Browsers.
    /// </summary>
    internal class HelperMethods
    {
        /// <summary>
        /// One logger shared by all instances. It is written to only from the catch blocks of the
        /// GenerateLogString overloads, where a formatting failure is recorded as a warning
        /// together with the exception.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(HelperMethods));

        #region main settings

        /// <summary>
        /// Throws when the option '&lt;methodIdentifier&gt;-&lt;detailIdentifier&gt;' exists and
        /// equals 'True' in any letter case. For example, method 'Win-Handler-OnLoad' with detail
        /// 'Throw' checks the key 'Win-Handler-OnLoad-Throw'. A missing key, a null value or any
        /// other text, such as 'False' or '1', makes the call a no-op.
        /// </summary>
        internal void ConfiguredThrowException(string methodIdentifier, string detailIdentifier)
        {
            // The key is a plain concatenation with a dash, so a detailIdentifier that itself
            // contains dashes simply lengthens the key.
            string configIdentifier = methodIdentifier + "-" + detailIdentifier;
            // && short-circuits, so the dictionary indexer and Equals run only after the existence
            // check has passed.
            if (Config.ConfigOptionExistAndIsNotNull(configIdentifier) && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                // The message carries the full key, so the log shows which option caused the
                // throw. The exception is a plain System.Exception and is not caught here.
                throw new Exception("Test Exception thrown! ID: " + configIdentifier);
            }
        }

        /// <summary>
        /// Puts the calling thread to sleep for a configured number of milliseconds, with at most
        /// one sleep per call. A method-specific value is tried first, when the
        /// ConfiguredDelayByMethodEnabled switch is 'True'. Otherwise a handler-level value is
        /// tried, when ConfiguredDelayByHandlerEnabled is 'True'; its key drops the method's last
        /// dash segment. When neither source yields a positive integer, the method returns at once.
        /// </summary>
        internal void ConfiguredDelay(string methodIdentifier, string detailIdentifier)
        {
            // Example: method 'Win-Handler-OnLoad' and detail 'Delay' give
            // 'Win-Handler-OnLoad-Delay'.
            string configIdentifier = methodIdentifier + "-" + detailIdentifier;
            // Filled by whichever TryParse succeeds, and read only after a successful parse.
            int milliseconds;

            // *** first, check configured Method-Specific DelayTime settings
            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-ConfiguredDelayByMethodEnabled")
                && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-ConfiguredDelayByMethodEnabled"].Equals("True", StringComparison.OrdinalIgnoreCase)
                && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                && !String.IsNullOrEmpty(Config.WindowsClientConfigOptions[configIdentifier])
                && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[configIdentifier])
                && Int32.TryParse(Config.WindowsClientConfigOptions[configIdentifier], out milliseconds)
                && milliseconds > 0)
            {
                // Blocks the calling thread for the whole time; a value of '250' pauses it 250 ms.
                // The branch needs every condition in the chain to hold. So if the method switch
                // is on but the key is missing, empty, not all digits, too large for Int32 or '0',
                // control falls through to the handler-level branch below.
                Thread.Sleep(milliseconds);
            }
            // *** second, check configured Handler-Specific DelayTime settings
            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-ConfiguredDelayByHandlerEnabled")
                && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-ConfiguredDelayByHandlerEnabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                // handlerPart is the text from the last dash onward, dash included:
                // 'Win-Handler-OnLoad-Delay' gives '-Delay'. configIdentifier always contains the
                // dash added above, so this cut cannot fail.
                string handlerPart = configIdentifier.Substring(configIdentifier.LastIndexOf("-"));
                // methodPart is everything before that dash, here 'Win-Handler-OnLoad'. It equals
                // methodIdentifier whenever detailIdentifier has no dash of its own.
                string methodPart = configIdentifier.Substring(0, configIdentifier.LastIndexOf("-"));
                // Removing methodPart's last segment and adding handlerPart back gives
                // 'Win-Handler-Delay', one key shared by every method of that handler. A
                // methodIdentifier with no dash makes LastIndexOf return -1, and Substring then
                // throws ArgumentOutOfRangeException to the caller, since this method has no
                // catch.
                string alteredConfigIdentifier = methodPart.Substring(0, methodPart.LastIndexOf("-")) + handlerPart;

                // The handler-level value goes through the same tests as the method-level one:
                // present, non-empty, digits only, parsable as Int32 and greater than zero. Any
                // failure skips the delay without a message.
                if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                    && !String.IsNullOrEmpty(Config.WindowsClientConfigOptions[alteredConfigIdentifier])
                    && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[alteredConfigIdentifier])
                    && Int32.TryParse(Config.WindowsClientConfigOptions[alteredConfigIdentifier], out milliseconds)
                    && milliseconds > 0)
                {
                    // Reached only when the method-level branch did not sleep and the handler
                    // switch is 'True'.
                    Thread.Sleep(milliseconds);
                }
            }
        }

        #endregion


        #region methods which generate log-strings from various objects

        /// <summary>
        /// Formats a single text value as '&lt;heading&gt; &lt;text&gt;', with the heading
        /// defaulting to 'Option Property:'. Example: text 'abc' with no other arguments returns
        /// 'Option Property: abc'. A null or empty text returns 'Option Property: NULL'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier,
            string text,
            string loggingObject = null,
            string loggingObjectHeading = null,
            bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "Property" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            // Everything after the default name and the first key is inside this try. Any failure,
            // including Substring(0, -1) on a dash-less methodIdentifier in the handler-level
            // lookup, becomes the ERROR result instead of an exception for the caller.
            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                // A caller-supplied heading replaces the default entirely, so it must include any
                // colon it wants. An empty string counts as no heading.
                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    // Default heading. With loggingObject left null it reads 'Option Property:'.
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // Detail mode starts from the caller's detailLoggingEnabled, and config can only
                // switch it on, never off. The global switch
                // 'BrowserWindow-BrowserSettings-DetailLogging-<object>' must be 'True', plus
                // either the method key '<method>-DetailLogging-<object>' or, failing that, the
                // handler key with the method's last dash segment removed. If the global switch is
                // absent or not 'True', only the caller's flag counts.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    // The method-level key matched, e.g.
                    // 'Win-Handler-OnLoad-DetailLogging-Property'.
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    // Handler-level key: 'Win-Handler-OnLoad' loses '-OnLoad' and becomes
                    // 'Win-Handler-DetailLogging-Property'. It is computed only while the global
                    // switch is on, so a dash-less method identifier reaches the catch only in
                    // that setup.
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    // An absent handler key, or one with any value other than 'True', leaves the
                    // flag as the caller passed it.
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // parameter handling
                if (String.IsNullOrEmpty(text))
                {
                    // String.IsNullOrEmpty treats null and "" the same, so both are logged as the
                    // marker NULL.
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // The text is appended as it is, without quotes or escaping. For example, a text
                // containing ']' appears unchanged after the heading.
                logBuilder.Append(" " + text);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                // The exception is recorded here as a warning naming the object, and the caller
                // still receives a string.
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                // The fallback uses the resolved object name and ignores any custom heading, e.g.
                // 'Option Property: ERROR'.
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Formats two dictionaries of named values: basicParameters always, detailParameters only
        /// in detail mode. Each entry becomes '{ "key", value }', with ', ' between entries.
        /// Example: basic {url: "a"}, detail null and detail mode off give 'Option Parameters:
        /// [Parameters: { "url", "a" }],'. In detail mode the same call also appends '
        /// [DetailParameters: NULL],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, Dictionary<string, object> basicParameters, Dictionary<string, object> detailParameters, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "Parameters" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            // Covers rendering of every entry, so a ToString() that throws on some value turns the
            // whole result into 'Option Parameters: ERROR'.
            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                // A custom heading such as 'Args:' gives 'Args: [Parameters: ...],', with no
                // 'Option' prefix.
                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // For this overload the global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-Parameters'. The method key is
                // '<method>-DetailLogging-Parameters'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    // Example: 'Win-Handler-OnLoad' becomes
                    // 'Win-Handler-DetailLogging-Parameters'.
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (basicParameters == null && detailParameters == null)
                {
                    // Reached only when both dictionaries are null. A null basic dictionary with a
                    // non-null detail dictionary goes on and prints ' [Parameters: NULL],'
                    // instead.
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // A null basic dictionary and an empty one both print ' [Parameters: NULL],'.
                if (basicParameters != null && basicParameters.Count > 0)
                {
                    StringBuilder parametersBuilder = new StringBuilder();
                    if (basicParameters != null && basicParameters.Count > 0)
                    {
                        int index = 0;
                        // Keys are visited in the dictionary's enumeration order, and each value
                        // is looked up again by key inside the loop.
                        foreach (string key in basicParameters.Keys)
                        {
                            string parameter = String.Empty;

                            // Array values are expanded one element at a time inside ' { ... }'.
                            // An empty array leaves the value as an empty string, which prints as
                            // '{ "key",  }'.
                            if (basicParameters[key] != null && basicParameters[key].GetType().IsArray)
                            {
                                if (((Array)basicParameters[key]) != null && ((Array)basicParameters[key]).Length > 0)
                                {
                                    parameter = " { ";

                                    int index2 = 0;
                                    foreach (object value in ((Array)basicParameters[key]))
                                    {
                                        string arrayParameter = value != null ? "\"" + value.ToString() + "\"" : "NULL";
                                        if (index2 > 0)
                                        {
                                            parameter = parameter + ", " + "\"" + arrayParameter + "\"";
                                        }
                                        else
                                        {
                                            parameter = parameter + "\"" + arrayParameter + "\"";
                                        }
                                        index2++;
                                    }

                                    parameter = parameter + " }";
                                }
                            }
                            else
                            {
                                // A non-array value is quoted from its ToString(), e.g. { "id",
                                // "5" }. A null value prints NULL without quotes: { "id", NULL }.
                                parameter = basicParameters[key] != null ? "\"" + basicParameters[key].ToString() + "\"" : "NULL";
                            }

                            // index only decides whether ', ' goes before the entry, so the first
                            // entry gets no separator.
                            if (index > 0)
                            {
                                parametersBuilder.Append(", " + "{ " + "\"" + key + "\", " + parameter + " }");
                            }
                            else
                            {
                                parametersBuilder.Append("{ " + "\"" + key + "\", " + parameter + " }");
                            }
                            index++;
                        }
                    }
                    // The rendered list is passed as a format argument, not inside the format
                    // string, so braces within keys or values do not disturb AppendFormat.
                    logBuilder.AppendFormat(" [Parameters: {0}]," + "", parametersBuilder.ToString());
                }
                else
                {
                    // With no format arguments, AppendFormat emits the text literally.
                    logBuilder.AppendFormat(" [Parameters: NULL]," + "");
                }

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // detail parameters handling
                if (detailParameters != null && detailParameters.Count > 0)
                {
                    // Detail entries use the same quoting, array and NULL rules as the basic ones,
                    // under the label DetailParameters.
                    StringBuilder parametersBuilder = new StringBuilder();
                    if (detailParameters != null && detailParameters.Count > 0)
                    {
                        int index = 0;
                        foreach (string key in detailParameters.Keys)
                        {
                            string parameter = String.Empty;

                            if (detailParameters[key] != null && detailParameters[key].GetType().IsArray)
                            {
                                if (((Array)detailParameters[key]) != null && ((Array)detailParameters[key]).Length > 0)
                                {
                                    parameter = " { ";

                                    int index2 = 0;
                                    foreach (object value in ((Array)detailParameters[key]))
                                    {
                                        string arrayParameter = value != null ? "\"" + value.ToString() + "\"" : "NULL";
                                        if (index2 > 0)
                                        {
                                            parameter = parameter + ", " + "\"" + arrayParameter + "\"";
                                        }
                                        else
                                        {
                                            parameter = parameter + "\"" + arrayParameter + "\"";
                                        }
                                        index2++;
                                    }

                                    parameter = parameter + " }";
                                }
                            }
                            else
                            {
                                parameter = detailParameters[key] != null ? "\"" + detailParameters[key].ToString() + "\"" : "NULL";
                            }

                            if (index > 0)
                            {
                                parametersBuilder.Append(", " + "{ " + "\"" + key + "\", " + parameter + " }");
                            }
                            else
                            {
                                parametersBuilder.Append("{ " + "\"" + key + "\", " + parameter + " }");
                            }
                            index++;
                        }
                    }
                    // Example with detail {user: "x"}: ' [DetailParameters: { "user", "x" }],'
                    // follows the basic section.
                    logBuilder.AppendFormat(" [DetailParameters: {0}]," + "", parametersBuilder.ToString());
                }
                else
                {
                    // In detail mode, a null or empty detail dictionary is still shown as NULL, so
                    // the log line always has both sections.
                    logBuilder.AppendFormat(" [DetailParameters: NULL]," + "");
                }

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                // The warning names the object, e.g. 'Parameters', and the exception goes to the
                // logger with it.
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Formats a list by position. Each item becomes '{ "&lt;index&gt;", value }', with a
        /// zero-based index in place of a key. Example: items "a" and null give 'Option ListItems:
        /// [Parameters: { "0", "a" }, { "1", NULL }],'. A null list returns 'Option ListItems:
        /// NULL'. An empty list gives 'Option ListItems: [Parameters: ],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, List<object> list, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "ListItems" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The default global switch here is
                // 'BrowserWindow-BrowserSettings-DetailLogging-ListItems'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    // Example: 'Win-Handler-OnLoad' becomes 'Win-Handler-DetailLogging-ListItems'.
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (list == null)
                {
                    // Only a null list stops here. An empty list goes on and yields an empty
                    // Parameters section.
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                StringBuilder parametersBuilder = new StringBuilder();
                int index = 0;

                // The loop counter doubles as the printed position, so the numbers follow list
                // order starting at "0".
                foreach (object item in list)
                {
                    string parameter = String.Empty;

                    // Array items are expanded like array values in the dictionary overload, and
                    // an empty array prints an empty value.
                    if (item != null && item.GetType().IsArray)
                    {
                        if (((Array)item) != null && ((Array)item).Length > 0)
                        {
                            parameter = " { ";

                            int index2 = 0;
                            foreach (object value in ((Array)item))
                            {
                                string arrayParameter = value != null ? "\"" + value.ToString() + "\"" : "NULL";
                                if (index2 > 0)
                                {
                                    parameter = parameter + ", " + "\"" + arrayParameter + "\"";
                                }
                                else
                                {
                                    parameter = parameter + "\"" + arrayParameter + "\"";
                                }
                                index2++;
                            }

                            parameter = parameter + " }";
                        }
                    }
                    else
                    {
                        // A non-array item is quoted from its ToString(), while a null item prints
                        // NULL.
                        parameter = item != null ? "\"" + item.ToString() + "\"" : "NULL";
                    }

                    if (index > 0)
                    {
                        parametersBuilder.Append(", " + "{ " + "\"" + index.ToString() + "\", " + parameter + " }");
                    }
                    else
                    {
                        parametersBuilder.Append("{ " + "\"" + index.ToString() + "\", " + parameter + " }");
                    }

                    index++;
                }
                // The items form a single Parameters section, with no separate basic and detail
                // parts.
                logBuilder.AppendFormat(" [Parameters: {0}]," + "", parametersBuilder.ToString());

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // Lists have no detail fields, so detail mode only adds this fixed marker after
                // the items.
                logBuilder.AppendFormat(" [DetailParameters: NULL]," + "");

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Summarises a browser control. Address, IsBrowserInitialized and IsLoading are always
        /// printed; CanGoBack, CanGoForward and the zoom level only in detail mode. A null control
        /// returns '&lt;heading&gt; NULL' and a disposed one '&lt;heading&gt; DISPOSED', before any
        /// other property is read. The default object name is 'ChromiumWebBrowser'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IWebBrowser chromiumWebBrowser, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "ChromiumWebBrowser" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-ChromiumWebBrowser'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (chromiumWebBrowser == null)
                {
                    // Example: 'Option ChromiumWebBrowser: NULL'.
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // Checked before Address and the other properties, so a disposed control is not
                // queried any further.
                if (chromiumWebBrowser.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                // Without detail, the result looks like 'Option ChromiumWebBrowser: [Address:
                // <url>], [IsBrowserInitialized: True], [IsLoading: False],'.
                logBuilder.AppendFormat(" [Address: {0}]," + "", chromiumWebBrowser.Address);
                logBuilder.AppendFormat(" [IsBrowserInitialized: {0}]," + "", chromiumWebBrowser.IsBrowserInitialized);
                logBuilder.AppendFormat(" [IsLoading: {0}]," + "", chromiumWebBrowser.IsLoading);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // From here on, the fields appear only when detail mode was turned on above.
                logBuilder.AppendFormat(" [CanGoBack: {0}]," + "", chromiumWebBrowser.CanGoBack);
                logBuilder.AppendFormat(" [CanGoForward: {0}]," + "", chromiumWebBrowser.CanGoForward);
                // GetZoomLevelAsync().Result waits on the calling thread until the task completes.
                // A faulted task throws an AggregateException, which the catch below turns into
                // 'Option ChromiumWebBrowser: ERROR'.
                logBuilder.AppendFormat(" [ZoomLevel: {0}]," + "", chromiumWebBrowser.GetZoomLevelAsync().Result);

                chromiumWebBrowser.GetBrowser();

                IRequestContext requestContextA = chromiumWebBrowser.GetRequestContext();
                if (requestContextA != null)
                {
                    IDictionary<string, object> preferencesA = requestContextA.GetAllPreferences(true);
                    if (preferencesA != null)
                    {
                    }
                }

                if (chromiumWebBrowser.RequestContext != null)
                {
                    StringBuilder parametersBuilder = new StringBuilder();
                    IDictionary<string, object> preferences = chromiumWebBrowser.RequestContext.GetAllPreferences(true);
                    if (preferences != null && preferences.Count > 0)
                    {
                        int index = 0;
                        foreach (string key in preferences.Keys)
                        {
                            string parameter = String.Empty;

                            if (preferences[key] != null && preferences[key].GetType().IsArray)
                            {
                                if (((Array)preferences[key]) != null && ((Array)preferences[key]).Length > 0)
                                {
                                    parameter = " { ";

                                    int index2 = 0;
                                    foreach (object value in ((Array)preferences[key]))
                                    {
                                        string arrayParameter = value != null ? value.ToString() : "NULL";
                                        if (index2 > 0)
                                        {
                                            parameter = parameter + ", " + "\"" + arrayParameter + "\"";
                                        }
                                        else
                                        {
                                            parameter = parameter + "\"" + arrayParameter + "\"";
                                        }
                                        index2++;
                                    }

                                    parameter = parameter + " }";
                                }
                            }
                            else
                            {
                                parameter = preferences[key] != null ? preferences[key].ToString() : "NULL";
                            }

                            if (index > 0)
                            {
                                parametersBuilder.Append(", " + "{ " + "\"" + key + "\", " + parameter + " }");
                            }
                            else
                            {
                                parametersBuilder.Append("{ " + "\"" + key + "\", " + parameter + " }");
                            }
                            index++;
                        }
                    }
                    string generatedParameters = parametersBuilder.ToString();
                }

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                // Any failure while reading the control, including the zoom wait, ends here.
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Summarises a CEF browser. Identifier, HasDocument and IsLoading are always printed.
        /// Detail mode adds IsPopup, IsValid, the navigation flags and, when present, seven fields
        /// each for the main frame and the focused frame. A null, invalid or disposed browser
        /// instead ends the string with the one-word marker NULL, INVALID or DISPOSED.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IBrowser browser, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "Browser" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-Browser'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    // Example: 'Win-LifeSpan-OnAfterCreated' becomes
                    // 'Win-LifeSpan-DetailLogging-Browser'.
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (browser == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // IsValid is tested before IsDisposed, so a browser that is both invalid and
                // disposed reports INVALID.
                if (!browser.IsValid)
                {
                    logBuilder.Append(" " + "INVALID");
                    return logBuilder.ToString();
                }

                if (browser.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                // Without detail: 'Option Browser: [Identifier: 1], [HasDocument: True],
                // [IsLoading: False],' for a browser whose Identifier is 1.
                logBuilder.AppendFormat(" [Identifier: {0}]," + "", browser.Identifier);
                logBuilder.AppendFormat(" [HasDocument: {0}]," + "", browser.HasDocument);
                logBuilder.AppendFormat(" [IsLoading: {0}]," + "", browser.IsLoading);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [IsPopup: {0}]," + "", browser.IsPopup);
                // Reached only after the IsValid check above has passed.
                logBuilder.AppendFormat(" [IsValid: {0}]," + "", browser.IsValid);
                logBuilder.AppendFormat(" [CanGoBack: {0}]," + "", browser.CanGoBack);
                logBuilder.AppendFormat(" [CanGoForward: {0}]," + "", browser.CanGoForward);

                // Each frame group is skipped when its property returns null, so a browser without
                // a main frame just leaves out these fields.
                if (browser.MainFrame != null)
                {
                    logBuilder.AppendFormat(" [MainFrame.Identifier: {0}]," + "", browser.MainFrame.Identifier);
                    logBuilder.AppendFormat(" [MainFrame.Name: {0}]," + "", browser.MainFrame.Name);
                    // Parent is printed through its ToString(), or NULL when the main frame has no
                    // parent.
                    logBuilder.AppendFormat(" [MainFrame.Parent: {0}]," + "", browser.MainFrame.Parent != null ? browser.MainFrame.Parent.ToString() : "NULL");
                    logBuilder.AppendFormat(" [MainFrame.IsValid: {0}]," + "", browser.MainFrame.IsValid);
                    logBuilder.AppendFormat(" [MainFrame.IsMain: {0}]," + "", browser.MainFrame.IsMain);
                    logBuilder.AppendFormat(" [MainFrame.IsFocused: {0}]," + "", browser.MainFrame.IsFocused);
                    logBuilder.AppendFormat(" [MainFrame.Url: {0}]," + "", browser.MainFrame.Url);
                }

                if (browser.FocusedFrame != null)
                {
                    // Same seven fields as the main-frame group, labelled FocusedFrame and read
                    // from the focused frame.
                    logBuilder.AppendFormat(" [FocusedFrame.Identifier: {0}]," + "", browser.FocusedFrame.Identifier);
                    logBuilder.AppendFormat(" [FocusedFrame.Name: {0}]," + "", browser.FocusedFrame.Name);
                    logBuilder.AppendFormat(" [FocusedFrame.Parent: {0}]," + "", browser.FocusedFrame.Parent != null ? browser.FocusedFrame.Parent.ToString() : "NULL");
                    logBuilder.AppendFormat(" [FocusedFrame.IsValid: {0}]," + "", browser.FocusedFrame.IsValid);
                    logBuilder.AppendFormat(" [FocusedFrame.IsMain: {0}]," + "", browser.FocusedFrame.IsMain);
                    logBuilder.AppendFormat(" [FocusedFrame.IsFocused: {0}]," + "", browser.FocusedFrame.IsFocused);
                    logBuilder.AppendFormat(" [FocusedFrame.Url: {0}]," + "", browser.FocusedFrame.Url);
                }

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                // Reading the frames can fail as well as reading the browser, and either case
                // produces 'Option Browser: ERROR'.
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Summarises a network request. Identifier, Method, ResourceType and Url are always
        /// printed; TransitionType, ReferrerUrl, Flags and every header only in detail mode.
        /// Example without detail: 'Option Request: [Identifier: 7], [Method: GET], [ResourceType:
        /// &lt;name&gt;], [Url: &lt;url&gt;],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IRequest request, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "Request" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-Request'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    // Example: 'Win-Request-OnBeforeBrowse' becomes
                    // 'Win-Request-DetailLogging-Request'.
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (request == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // A disposed request returns before any of its properties is read.
                if (request.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Identifier: {0}]," + "", request.Identifier);
                logBuilder.AppendFormat(" [Method: {0}]," + "", request.Method);
                // ResourceType is an enum printed through ToString(), so a named member appears by
                // name.
                logBuilder.AppendFormat(" [ResourceType: {0}]," + "", request.ResourceType.ToString());
                logBuilder.AppendFormat(" [Url: {0}]," + "", request.Url);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // The fields below appear only in detail mode.
                logBuilder.AppendFormat(" [TransitionType: {0}]," + "", request.TransitionType);
                logBuilder.AppendFormat(" [ReferrerUrl: {0}]," + "", request.ReferrerUrl);
                // Flags goes through ToString(). For an enum declared as flags, a combination
                // prints as member names joined by ', '.
                logBuilder.AppendFormat(" [Flags: {0}]," + "", request.Flags.ToString());

                // The header text is collected separately and appended once. An absent or empty
                // header collection still prints ' [Headers: ],'.
                StringBuilder headersBuilder = new StringBuilder();
                if (request.Headers != null && request.Headers.Count > 0)
                {
                    int index = 0;
                    // AllKeys gives each header name once, and GetValues then returns every value
                    // stored under that name.
                    foreach (string key in request.Headers.AllKeys)
                    {
                        string header = String.Empty;
                        // GetValues returns strings, held here as object[]. A null result leaves
                        // the header value empty.
                        object[] itemValues = request.Headers.GetValues(key);

                        // A single value prints quoted, e.g. { "Accept", "text/html" }. Several
                        // values print as a braced list, such as { "Accept",  { "a", "b" } }.
                        if (itemValues != null && itemValues.Length == 1)
                        {
                            header = "\"" + (itemValues[0] != null ? itemValues[0].ToString() : "NULL") + "\"";
                        }
                        else if (itemValues != null && itemValues.Length > 0)
                        {
                            header = " { ";

                            int index2 = 0;
                            foreach (object value in itemValues)
                            {
                                string arrayParameter = value != null ? value.ToString() : "NULL";
                                if (index2 > 0)
                                {
                                    header = header + ", " + "\"" + arrayParameter + "\"";
                                }
                                else
                                {
                                    header = header + "\"" + arrayParameter + "\"";
                                }
                                index2++;
                            }

                            header = header + " }";
                        }

                        if (index > 0)
                        {
                            // Entries after the first are preceded by ', ', matching the
                            // dictionary overload.
                            headersBuilder.Append(", " + "{ " + "\"" + key + "\", " + header + " }");
                        }
                        else
                        {
                            headersBuilder.Append("{ " + "\"" + key + "\", " + header + " }");
                        }
                        index++;
                    }
                }
                logBuilder.AppendFormat(" [Headers: {0}]," + "", headersBuilder.ToString());
            
                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                // The warning names the object 'Request' or the caller's override.
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Summarises a response. StatusCode, StatusText, ErrorCode and MimeType are always
        /// printed; Charset and headers only in detail mode. Unlike the request overload there is
        /// no disposed check, so only a null response returns early, as 'Option Response: NULL'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IResponse response, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "Response" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-Response'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) 
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    // Example: 'Win-Resource-OnResourceResponse' becomes
                    // 'Win-Resource-DetailLogging-Response'.
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (response == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // Example without detail: 'Option Response: [StatusCode: 200], [StatusText: OK],
                // [ErrorCode: <code>], [MimeType: text/html],'.
                logBuilder.AppendFormat(" [StatusCode: {0}]," + "", response.StatusCode);
                logBuilder.AppendFormat(" [StatusText: {0}]," + "", response.StatusText);
                logBuilder.AppendFormat(" [ErrorCode: {0}]," + "", response.ErrorCode);
                logBuilder.AppendFormat(" [MimeType: {0}]," + "", response.MimeType);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // Charset and headers are the only detail fields for a response.
                logBuilder.AppendFormat(" [Charset: {0}]," + "", response.Charset);
                StringBuilder headersBuilder = new StringBuilder();
                // Header values follow the request overload's rules: one value quoted, several in
                // a braced list, none as an empty value.
                if (response.Headers != null && response.Headers.Count > 0)
                {
                    int index = 0;
                    foreach (string key in response.Headers.AllKeys)
                    {
                        string header = String.Empty;
                        // Every value under the key is fetched, so a repeated header such as one
                        // set twice appears as a list.
                        object[] itemValues = response.Headers.GetValues(key);

                        if (itemValues != null && itemValues.Length == 1)
                        {
                            header = "\"" + (itemValues[0] != null ? itemValues[0].ToString() : "NULL") + "\"";
                        }
                        else if (itemValues != null && itemValues.Length > 0)
                        {
                            header = " { ";

                            int index2 = 0;
                            foreach (object value in itemValues)
                            {
                                string arrayParameter = value != null ? value.ToString() : "NULL";
                                if (index2 > 0)
                                {
                                    header = header + ", " + "\"" + arrayParameter + "\"";
                                }
                                else
                                {
                                    header = header + "\"" + arrayParameter + "\"";
                                }
                                index2++;
                            }

                            header = header + " }";
                        }

                        if (index > 0)
                        {
                            headersBuilder.Append(", " + "{ " + "\"" + key + "\", " + header + " }");
                        }
                        else
                        {
                            headersBuilder.Append("{ " + "\"" + key + "\", " + header + " }");
                        }
                        index++;
                    }
                }
                // Appended even when no header was found, giving ' [Headers: ],'.
                logBuilder.AppendFormat(" [Headers: {0}]," + "", headersBuilder.ToString());

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Summarises a frame. Identifier and Name are always printed; IsMain, IsFocused and Url
        /// only in detail mode. A null frame is reported as NULL, an invalid one as INVALID and a
        /// disposed one as DISPOSED, checked in that order.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IFrame frame, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "Frame" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-Frame'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (frame == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // Validity is checked before disposal, as in the browser overload.
                if (!frame.IsValid)
                {
                    logBuilder.Append(" " + "INVALID");
                    return logBuilder.ToString();
                }

                if (frame.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                // Example: 'Option Frame: [Identifier: 12], [Name: ],' for an unnamed frame, since
                // an empty name prints as nothing.
                logBuilder.AppendFormat(" [Identifier: {0}]," + "", frame.Identifier);
                logBuilder.AppendFormat(" [Name: {0}]," + "", frame.Name);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // Detail adds whether this is the main frame, whether it has focus, and its
                // current Url.
                logBuilder.AppendFormat(" [IsMain: {0}]," + "", frame.IsMain);
                logBuilder.AppendFormat(" [IsFocused: {0}]," + "", frame.IsFocused);
                logBuilder.AppendFormat(" [Url: {0}]," + "", frame.Url);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints SampleRate, FramesPerBuffer and ChannelLayout, and the output does not depend on
        /// detail mode. There is no null test, so any exception while reading a field ends in
        /// 'Option AudioParameters: ERROR'. Example: 'Option AudioParameters: [SampleRate: 48000],
        /// [FramesPerBuffer: 1024], [ChannelLayout: &lt;name&gt;],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, AudioParameters parameters, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "AudioParameters" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-AudioParameters'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                logBuilder.AppendFormat(" [SampleRate: {0}]," + "", parameters.SampleRate);
                logBuilder.AppendFormat(" [FramesPerBuffer: {0}]," + "", parameters.FramesPerBuffer);
                // ChannelLayout goes through ToString(), which prints the enum member's name.
                logBuilder.AppendFormat(" [ChannelLayout: {0}]," + "", parameters.ChannelLayout.ToString());

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Summarises context-menu parameters. Click coordinates and the page and frame URLs are
        /// always printed. Detail mode adds source and link URLs, menu and edit state, the three
        /// flag sets, image and spell-check state, the frame charset and the selected text.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IContextMenuParams parameters, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "ContextMenuParams" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-ContextMenuParams'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (parameters == null)
                {
                    // Example: 'Option ContextMenuParams: NULL'.
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // Coordinates print as the integers the properties return, e.g. ' [XCoord: 10],
                // [YCoord: 20],'.
                logBuilder.AppendFormat(" [XCoord: {0}]," + "", parameters.XCoord);
                logBuilder.AppendFormat(" [YCoord: {0}]," + "", parameters.YCoord);
                logBuilder.AppendFormat(" [PageUrl: {0}]," + "", parameters.PageUrl);
                logBuilder.AppendFormat(" [FrameUrl: {0}]," + "", parameters.FrameUrl);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // Everything from here on is added only in detail mode.
                logBuilder.AppendFormat(" [SourceUrl: {0}]," + "", parameters.SourceUrl);
                logBuilder.AppendFormat(" [LinkUrl: {0}]," + "", parameters.LinkUrl);
                logBuilder.AppendFormat(" [UnfilteredLinkUrl: {0}]," + "", parameters.UnfilteredLinkUrl);
                logBuilder.AppendFormat(" [IsCustomMenu: {0}]," + "", parameters.IsCustomMenu);
                logBuilder.AppendFormat(" [IsEditable: {0}]," + "", parameters.IsEditable);
                // The three flag properties go through ToString(). For an enum declared as flags,
                // several set bits print as names joined by ', '.
                logBuilder.AppendFormat(" [TypeFlags: {0}]," + "", parameters.TypeFlags.ToString());
                logBuilder.AppendFormat(" [EditStateFlags: {0}]," + "", parameters.EditStateFlags.ToString());
                logBuilder.AppendFormat(" [MediaStateFlags: {0}]," + "", parameters.MediaStateFlags.ToString());
                logBuilder.AppendFormat(" [HasImageContents: {0}]," + "", parameters.HasImageContents);
                logBuilder.AppendFormat(" [IsSpellCheckEnabled: {0}]," + "", parameters.IsSpellCheckEnabled);
                logBuilder.AppendFormat(" [FrameCharset: {0}]," + "", parameters.FrameCharset);
                // SelectionText holds whatever text is selected in the page and is written
                // unchanged, only in detail mode.
                logBuilder.AppendFormat(" [SelectionText: {0}]," + "", parameters.SelectionText);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints only the item count and the runtime type of the model, e.g. 'Option MenuModel:
        /// [Count: 3], [Type: &lt;type name&gt;],'. The individual menu items are not listed, and
        /// the output is the same in both modes.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IMenuModel model, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "MenuModel" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-MenuModel'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (model == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Count: {0}]," + "", model.Count);
                // GetType() is the concrete class behind the IMenuModel interface, printed with
                // its namespace-qualified name.
                logBuilder.AppendFormat(" [Type: {0}]," + "", model.GetType());

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Reports only whether the callback exists and is still alive. The possible results are
        /// NULL, DISPOSED, or 'Option RunContextMenuCallback: [Status: Defined], [IsDisposed:
        /// False],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IRunContextMenuCallback callback, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "RunContextMenuCallback" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-RunContextMenuCallback'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (callback == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // The disposed test comes after the null test, because reading IsDisposed through
                // a null reference would throw.
                if (callback.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                // 'Defined' is a fixed text meaning a live callback was passed in; nothing on the
                // callback is read to produce it.
                logBuilder.AppendFormat(" [Status: {0}]," + "", "Defined");
                // Reached only after IsDisposed returned false above.
                logBuilder.AppendFormat(" [IsDisposed: {0}]," + "", callback.IsDisposed);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the command id through Enum.ToString(). A defined member shows its name; an id
        /// with no matching member shows its numeric value. As a value type it has no null case,
        /// and the output is the same in both modes.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, CefMenuCommand commandId, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "MenuCommand" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-MenuCommand'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                logBuilder.AppendFormat(" [CommandId: {0}]," + "", commandId.ToString());

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the event flags as one field, e.g. 'Option EventFlags: [EventFlags:
        /// &lt;names&gt;],'. A combination of flags appears as member names joined by ', ' when the
        /// enum is declared as flags.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, CefEventFlags eventFlags, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "EventFlags" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-EventFlags'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                logBuilder.AppendFormat(" [EventFlags: {0}]," + "", eventFlags.ToString());

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the file dialog mode by enum name as one field, with the same result in both
        /// modes. As a value type it can never take the NULL path.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, CefFileDialogMode mode, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "FileDialogMode" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-FileDialogMode'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                logBuilder.AppendFormat(" [Mode: {0}]," + "", mode.ToString());

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Liveness report for a file-dialog callback. A live callback gives 'Option
        /// FileDialogCallback: [Status: Defined], [IsDisposed: False],'. Null and disposed
        /// callbacks give the NULL and DISPOSED markers.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IFileDialogCallback callback, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "FileDialogCallback" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-FileDialogCallback'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (callback == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // Disposal is tested only after null has been ruled out.
                if (callback.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Status: {0}]," + "", "Defined");
                logBuilder.AppendFormat(" [IsDisposed: {0}]," + "", callback.IsDisposed);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the new Address always and, in detail mode, the browser through its ToString().
        /// In detail mode a null Browser throws NullReferenceException, and the catch turns that
        /// into 'Option AddressChangedEventArgs: ERROR'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, AddressChangedEventArgs addressChangedArgs, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "AddressChangedEventArgs" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-AddressChangedEventArgs'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (addressChangedArgs == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // Example without detail: 'Option AddressChangedEventArgs: [Address: <url>],'.
                logBuilder.AppendFormat(" [Address: {0}]," + "", addressChangedArgs.Address);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // The browser is shown by its ToString() text, not by its individual properties.
                // The IBrowser overload gives those.
                logBuilder.AppendFormat(" [Browser: {0}]," + "", addressChangedArgs.Browser.ToString());

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints only the new Title, e.g. 'Option TitleChangedEventArgs: [Title: Home],', with the
        /// same result in both modes.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, TitleChangedEventArgs titleChangedArgs, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "TitleChangedEventArgs" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-TitleChangedEventArgs'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (titleChangedArgs == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Title: {0}]," + "", titleChangedArgs.Title);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the status text carried in Value. A null Value prints as nothing, because
        /// AppendFormat renders a null argument as an empty string: ' [Value: ],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, StatusMessageEventArgs statusMessageArgs, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "StatusMessageEventArgs" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-StatusMessageEventArgs'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (statusMessageArgs == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Value: {0}]," + "", statusMessageArgs.Value);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints Level and Message always, and Source and Line in detail mode. Example with
        /// detail: 'Option ConsoleMessageEventArgs: [Level: &lt;name&gt;], [Message: hi], [Source:
        /// &lt;url&gt;], [Line: 3],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, ConsoleMessageEventArgs consoleMessageArgs, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "ConsoleMessageEventArgs" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-ConsoleMessageEventArgs'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (consoleMessageArgs == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Level: {0}]," + "", consoleMessageArgs.Level.ToString());
                // The console text is copied in as is. A message containing commas or brackets can
                // therefore look like extra fields in the log line.
                logBuilder.AppendFormat(" [Message: {0}]," + "", consoleMessageArgs.Message);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // Source and Line locate where the message came from and are added only in detail
                // mode.
                logBuilder.AppendFormat(" [Source: {0}]," + "", consoleMessageArgs.Source);
                logBuilder.AppendFormat(" [Line: {0}]," + "", consoleMessageArgs.Line);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Identifies a download by Id, Url, MimeType and SuggestedFileName. Detail mode adds
        /// content disposition, original URL, full path, the four state flags, byte counts,
        /// percent, speed, and start and end times.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, DownloadItem downloadItem, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "DownloadItem" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-DownloadItem'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (downloadItem == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // Example without detail: 'Option DownloadItem: [Id: 4], [Url: <url>], [MimeType:
                // application/pdf], [SuggestedFileName: a.pdf],'.
                logBuilder.AppendFormat(" [Id: {0}]," + "", downloadItem.Id);
                logBuilder.AppendFormat(" [Url: {0}]," + "", downloadItem.Url);
                logBuilder.AppendFormat(" [MimeType: {0}]," + "", downloadItem.MimeType);
                logBuilder.AppendFormat(" [SuggestedFileName: {0}]," + "", downloadItem.SuggestedFileName);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [ContentDisposition: {0}]," + "", downloadItem.ContentDisposition);
                logBuilder.AppendFormat(" [OriginalUrl: {0}]," + "", downloadItem.OriginalUrl);
                // FullPath is the local path reported for the download, and it is printed only in
                // detail mode.
                logBuilder.AppendFormat(" [FullPath: {0}]," + "", downloadItem.FullPath);
                logBuilder.AppendFormat(" [IsComplete: {0}]," + "", downloadItem.IsComplete);
                logBuilder.AppendFormat(" [IsCancelled: {0}]," + "", downloadItem.IsCancelled);
                logBuilder.AppendFormat(" [IsInProgress: {0}]," + "", downloadItem.IsInProgress);
                logBuilder.AppendFormat(" [IsValid: {0}]," + "", downloadItem.IsValid);
                // TotalBytes, ReceivedBytes and PercentComplete are printed as stored; none is
                // computed from the others here.
                logBuilder.AppendFormat(" [TotalBytes: {0}]," + "", downloadItem.TotalBytes);
                logBuilder.AppendFormat(" [ReceivedBytes: {0}]," + "", downloadItem.ReceivedBytes);
                logBuilder.AppendFormat(" [PercentComplete: {0}]," + "", downloadItem.PercentComplete);
                logBuilder.AppendFormat(" [CurrentSpeed: {0}]," + "", downloadItem.CurrentSpeed);
                // Times are formatted by AppendFormat with the current culture's default pattern,
                // and a null value prints as empty.
                logBuilder.AppendFormat(" [StartTime: {0}]," + "", downloadItem.StartTime);
                logBuilder.AppendFormat(" [EndTime: {0}]," + "", downloadItem.EndTime);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Liveness report for a before-download callback. NULL, DISPOSED, or 'Option
        /// BeforeDownloadCallback: [Status: Defined], [IsDisposed: False],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IBeforeDownloadCallback callback, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "BeforeDownloadCallback" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-BeforeDownloadCallback'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (callback == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // A disposed callback is reported without reading anything else from it.
                if (callback.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Status: {0}]," + "", "Defined");
                logBuilder.AppendFormat(" [IsDisposed: {0}]," + "", callback.IsDisposed);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Liveness report for a download-item callback, with the default name
        /// 'DownloadItemCallback' and the same three possible results as the other callback
        /// overloads.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IDownloadItemCallback callback, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "DownloadItemCallback" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-DownloadItemCallback'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (callback == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                if (callback.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                // Reached only for a non-null callback that was not disposed when checked.
                logBuilder.AppendFormat(" [Status: {0}]," + "", "Defined");
                logBuilder.AppendFormat(" [IsDisposed: {0}]," + "", callback.IsDisposed);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Logs drag data. All groups print whatever the detail setting is, except fragment text
        /// and HTML, which print only in detail mode. Each group's properties
        /// are read only when its flag is true, so an absent kind of content is never queried.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IDragData dragData, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "DragData" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-DragData'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (dragData == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // Disposed drag data returns before any content flag is read.
                if (dragData.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                // Example for a dragged link: ' [IsFile: False], [IsLink: True], [LinkTitle: ...],
                // [LinkUrl: ...], [LinkMetaData: ...], [IsFragment: False], [HasImage: False],'.
                logBuilder.AppendFormat(" [IsFile: {0}]," + "", dragData.IsFile);
                if (dragData.IsFile)
                {
                    logBuilder.AppendFormat(" [FileName: {0}]," + "", dragData.FileName);
                    // FileNames are joined with ', '. A null or empty list prints NULL instead.
                    logBuilder.AppendFormat(" [FileNames: {0}]," + "", dragData.FileNames != null && dragData.FileNames.Count > 0 ? String.Join(", ", dragData.FileNames) : "NULL");
                }

                logBuilder.AppendFormat(" [IsLink: {0}]," + "", dragData.IsLink);
                if (dragData.IsLink)
                {
                    // The three link fields appear only when IsLink is true.
                    logBuilder.AppendFormat(" [LinkTitle: {0}]," + "", dragData.LinkTitle);
                    logBuilder.AppendFormat(" [LinkUrl: {0}]," + "", dragData.LinkUrl);
                    logBuilder.AppendFormat(" [LinkMetaData: {0}]," + "", dragData.LinkMetaData);
                }

                logBuilder.AppendFormat(" [IsFragment: {0}]," + "", dragData.IsFragment);
                if (dragData.IsFragment)
                {
                    // FragmentBaseUrl is printed in both modes whenever the data is a fragment.
                    logBuilder.AppendFormat(" [FragmentBaseUrl: {0}]," + "", dragData.FragmentBaseUrl);
                    if (alteredDetailLoggingEnabled)
                    {
                        // FragmentText and FragmentHtml hold the dragged page content and are
                        // copied into the log verbatim, in detail mode only.
                        logBuilder.AppendFormat(" [FragmentText: {0}]," + "", dragData.FragmentText);
                        logBuilder.AppendFormat(" [FragmentHtml: {0}]," + "", dragData.FragmentHtml);
                    }
                }

                logBuilder.AppendFormat(" [HasImage: {0}]," + "", dragData.HasImage);
                if (dragData.HasImage)
                {
                    // The hotspot is split into two fields. Image is printed through its
                    // ToString(), not as pixel data.
                    logBuilder.AppendFormat(" [ImageHotspot.X: {0}]," + "", dragData.ImageHotspot.X);
                    logBuilder.AppendFormat(" [ImageHotspot.Y: {0}]," + "", dragData.ImageHotspot.Y);
                    logBuilder.AppendFormat(" [Image: {0}]," + "", dragData.Image);
                }

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                // Errors while reading any group end with 'Option DragData: ERROR'.
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the number of regions always and, in detail mode, one entry per region with its
        /// 1-based position as the Id. Example: two regions in detail mode give ' [Count: 2], { {
        /// "Id", "1" }, ... }, { { "Id", "2" }, ... }'. A null list returns 'Option
        /// DraggableRegion: NULL'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IList<DraggableRegion> regions, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "DraggableRegion" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-DraggableRegion'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (regions == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // An empty list prints ' [Count: 0],' and, even in detail mode, nothing more.
                logBuilder.AppendFormat(" [Count: {0}]," + "", regions.Count);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                int index = 0;
                if (regions.Count > 0)
                {
                    foreach (DraggableRegion region in regions)
                    {
                        // index is incremented before it is used, so numbering starts at 1 and the
                        // test 'index > 1' leaves the separator off the first region.
                        index++;
                        if (index > 1)
                        {
                            logBuilder.AppendFormat(", " + "");
                        }

                        // Draggable, X, Y, Width and Height are quoted ToString() values. The Id
                        // is the region's position in the list, not a value stored in the region.
                        logBuilder.Append(" { { \"" + "Id" + "\", \"" + index.ToString() + "\" }, { \"" + "Draggable" + "\", \"" + region.Draggable.ToString() + "\" }, { \"" + "X" + "\", \"" + region.X.ToString() + "\" }, { \"" + "Y" + "\", \"" + region.Y.ToString() + "\" }, { \"" + "Width" + "\", \"" + region.Width.ToString() + "\" }, { \"" + "Height" + "\", \"" + region.Height.ToString() + "\" } }" + "");
                    }
                }

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// A one-field report of the focus source, printed by enum name, e.g. 'Option FocusSource:
        /// [SourceType: &lt;name&gt;],', with the same result in both modes.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, CefFocusSource source, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "FocusSource" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-FocusSource'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                logBuilder.AppendFormat(" [SourceType: {0}]," + "", source.ToString());

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Liveness report for a JavaScript dialog callback: NULL, DISPOSED, or ' [Status:
        /// Defined], [IsDisposed: False],' after the 'Option JsDialogCallback:' heading.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IJsDialogCallback callback, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "JsDialogCallback" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-JsDialogCallback'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (callback == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                if (callback.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Status: {0}]," + "", "Defined");
                logBuilder.AppendFormat(" [IsDisposed: {0}]," + "", callback.IsDisposed);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints IsPopup and the requested X, Y, Width and Height, with the same fields in both
        /// modes. A property that returns null prints as empty, e.g. ' [X: ],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IPopupFeatures popupFeatures, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "PopupFeatures" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-PopupFeatures'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (popupFeatures == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // Example: 'Option PopupFeatures: [IsPopup: True], [X: 0], [Y: 0], [Width: 640],
                // [Height: 480],'.
                logBuilder.AppendFormat(" [IsPopup: {0}]," + "", popupFeatures.IsPopup);
                logBuilder.AppendFormat(" [X: {0}]," + "", popupFeatures.X);
                logBuilder.AppendFormat(" [Y: {0}]," + "", popupFeatures.Y);
                logBuilder.AppendFormat(" [Width: {0}]," + "", popupFeatures.Width);
                logBuilder.AppendFormat(" [Height: {0}]," + "", popupFeatures.Height);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints window name, style values, the windowless-rendering flag and bounds, regardless
        /// of detail mode. A null window info returns 'Option WindowInfo: NULL'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IWindowInfo windowInfo, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "WindowInfo" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-WindowInfo'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (windowInfo == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [WindowName: {0}]," + "", windowInfo.WindowName);
                // Style and ExStyle go through ToString() as the raw numeric style values.
                logBuilder.AppendFormat(" [Style: {0}]," + "", windowInfo.Style.ToString());
                logBuilder.AppendFormat(" [ExStyle: {0}]," + "", windowInfo.ExStyle.ToString());
                logBuilder.AppendFormat(" [WindowlessRenderingEnabled: {0}]," + "", windowInfo.WindowlessRenderingEnabled);
                logBuilder.AppendFormat(" [X: {0}]," + "", windowInfo.X);
                logBuilder.AppendFormat(" [Y: {0}]," + "", windowInfo.Y);
                logBuilder.AppendFormat(" [Width: {0}]," + "", windowInfo.Width);
                logBuilder.AppendFormat(" [Height: {0}]," + "", windowInfo.Height);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the four loading-state flags, e.g. 'Option LoadingStateChangedEventArgs:
        /// [IsLoading: False], [CanReload: True], [CanGoBack: True], [CanGoForward: False],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, LoadingStateChangedEventArgs loadingStateChangedArgs, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "LoadingStateChangedEventArgs" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-LoadingStateChangedEventArgs'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (loadingStateChangedArgs == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [IsLoading: {0}]," + "", loadingStateChangedArgs.IsLoading);
                logBuilder.AppendFormat(" [CanReload: {0}]," + "", loadingStateChangedArgs.CanReload);
                logBuilder.AppendFormat(" [CanGoBack: {0}]," + "", loadingStateChangedArgs.CanGoBack);
                logBuilder.AppendFormat(" [CanGoForward: {0}]," + "", loadingStateChangedArgs.CanGoForward);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the transition type and Url of a starting frame load. The frame itself can be
        /// logged separately with the IFrame overload.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, FrameLoadStartEventArgs frameLoadStartArgs, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "FrameLoadStartEventArgs" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-FrameLoadStartEventArgs'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (frameLoadStartArgs == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [TransitionType: {0}]," + "", frameLoadStartArgs.TransitionType);
                logBuilder.AppendFormat(" [Url: {0}]," + "", frameLoadStartArgs.Url);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the HTTP status and Url of a finished frame load, e.g. 'Option
        /// FrameLoadEndEventArgs: [HttpStatusCode: 200], [Url: &lt;url&gt;],'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, FrameLoadEndEventArgs frameLoadEndArg, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "FrameLoadEndEventArgs" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-FrameLoadEndEventArgs'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (frameLoadEndArg == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [HttpStatusCode: {0}]," + "", frameLoadEndArg.HttpStatusCode.ToString());
                logBuilder.AppendFormat(" [Url: {0}]," + "", frameLoadEndArg.Url);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the error code by enum name, the error text and the failed URL, with the same
        /// three fields in both modes.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, LoadErrorEventArgs loadErrorArgs, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "LoadErrorEventArgs" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-LoadErrorEventArgs'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (loadErrorArgs == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [ErrorCode: {0}]," + "", loadErrorArgs.ErrorCode.ToString());
                logBuilder.AppendFormat(" [ErrorText: {0}]," + "", loadErrorArgs.ErrorText);
                logBuilder.AppendFormat(" [FailedUrl: {0}]," + "", loadErrorArgs.FailedUrl);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Reports presence only: a non-null callback prints ' [Status: Defined],'. There is no
        /// disposed check and no IsDisposed field for this callback type.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IMediaAccessCallback callback, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "MediaAccessCallback" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-MediaAccessCallback'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (callback == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Status: {0}]," + "", "Defined");

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Presence-only report for a permission prompt callback: 'Option PermissionPromptCallback:
        /// [Status: Defined],' or NULL.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IPermissionPromptCallback callback, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "PermissionPromptCallback" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-PermissionPromptCallback'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (callback == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Status: {0}]," + "", "Defined");

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints the JavaScript exception's Message always and its StackTrace only in detail mode.
        /// A null exception returns 'Option JavascriptException: NULL'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, JavascriptException exception, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "JavascriptException" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-JavascriptException'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (exception == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Message: {0}]," + "", exception.Message);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // The stack trace is appended as one string, which may span several lines inside
                // the log entry.
                logBuilder.AppendFormat(" [StackTrace: {0}]," + "", exception.StackTrace);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Liveness report for an authentication callback: NULL, DISPOSED, or ' [Status: Defined],
        /// [IsDisposed: False],'. Nothing else about the callback is logged.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IAuthCallback callback, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "AuthCallback" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-AuthCallback'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (callback == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                if (callback.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Status: {0}]," + "", "Defined");
                logBuilder.AppendFormat(" [IsDisposed: {0}]," + "", callback.IsDisposed);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Liveness report for a request callback, with the default name 'RequestCallback' and the
        /// same null, disposed and defined outcomes.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, IRequestCallback callback, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "RequestCallback" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-RequestCallback'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (callback == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                if (callback.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Status: {0}]," + "", "Defined");
                logBuilder.AppendFormat(" [IsDisposed: {0}]," + "", callback.IsDisposed);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Liveness report for a client-certificate selection callback. The certificates offered
        /// are not part of the output.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, ISelectClientCertificateCallback callback, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "SelectClientCertificateCallback" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-SelectClientCertificateCallback'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (callback == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                if (callback.IsDisposed)
                {
                    logBuilder.Append(" " + "DISPOSED");
                    return logBuilder.ToString();
                }

                logBuilder.AppendFormat(" [Status: {0}]," + "", "Defined");
                logBuilder.AppendFormat(" [IsDisposed: {0}]," + "", callback.IsDisposed);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        /// <summary>
        /// Prints a browse restriction. Status, Info, Type, Behavior, Phase, Scope and the source
        /// and target frames are always shown. Detail mode adds, for the source URL and each
        /// request and response criterion, its match value, match method and ignore-case option. A
        /// null restriction returns 'Option BrowseRestriction: NULL'.
        /// </summary>
        internal string GenerateLogString(string methodIdentifier, DBrowseRestriction browseRestriction, string loggingObject = null, string loggingObjectHeading = null, bool detailLoggingEnabled = false)
        {
            // fallback loggingObject pars
            loggingObject = String.IsNullOrEmpty(loggingObject) ? "BrowseRestriction" : loggingObject;

            // basic pars
            string configIdentifier = methodIdentifier + "-" + "DetailLogging" + "-" + loggingObject;

            try
            {
                // initialize generated logging string
                StringBuilder logBuilder = new StringBuilder();

                if (!String.IsNullOrEmpty(loggingObjectHeading))
                {
                    logBuilder.Append(loggingObjectHeading);
                }
                else
                {
                    logBuilder.Append("Option " + loggingObject + ":");
                }

                // check if logging "detail" mode should be enabled
                bool alteredDetailLoggingEnabled = detailLoggingEnabled;
                // The global switch defaults to
                // 'BrowserWindow-BrowserSettings-DetailLogging-BrowseRestriction'.
                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase)
                    && Config.ConfigOptionExistAndIsNotNull(configIdentifier)
                    && Config.WindowsClientConfigOptions[configIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    alteredDetailLoggingEnabled = true;
                }
                else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject)
                    && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging" + "-" + loggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                {
                    string alteredConfigIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-" + "DetailLogging" + "-" + loggingObject;
                    if (Config.ConfigOptionExistAndIsNotNull(alteredConfigIdentifier)
                        && Config.WindowsClientConfigOptions[alteredConfigIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        alteredDetailLoggingEnabled = true;
                    }
                }

                // basic parameters handling
                if (browseRestriction == null)
                {
                    logBuilder.Append(" " + "NULL");
                    return logBuilder.ToString();
                }

                // Each property is rendered through AppendFormat, so enums print by name and a
                // null value prints as empty.
                logBuilder.AppendFormat(" [Status: {0}]," + "", browseRestriction.Status);
                logBuilder.AppendFormat(" [Info: {0}]," + "", browseRestriction.Info);
                logBuilder.AppendFormat(" [Type: {0}]," + "", browseRestriction.Type);
                logBuilder.AppendFormat(" [Behavior: {0}]," + "", browseRestriction.Behavior);
                logBuilder.AppendFormat(" [Phase: {0}]," + "", browseRestriction.Phase);
                logBuilder.AppendFormat(" [Scope: {0}]," + "", browseRestriction.Scope);
                logBuilder.AppendFormat(" [SourceFrame: {0}]," + "", browseRestriction.SourceFrame);
                logBuilder.AppendFormat(" [TargetFrame: {0}]," + "", browseRestriction.TargetFrame);

                // check if logging "detail" mode should be enabled
                if (!alteredDetailLoggingEnabled)
                {
                    // *** leave according to invalid options
                    return logBuilder.ToString();
                }

                // The labels drop the 'MatchValue' suffix: SourceUrlMatchValue prints as
                // 'SourceUrl', followed by its MatchMethod and MatchOptionIgnoreCase.
                logBuilder.AppendFormat(" [SourceUrl: {0}]," + "", browseRestriction.SourceUrlMatchValue);
                logBuilder.AppendFormat(" [SourceUrlMatchMethod: {0}]," + "", browseRestriction.SourceUrlMatchMethod);
                logBuilder.AppendFormat(" [SourceUrlMatchOptionIgnoreCase: {0}]," + "", browseRestriction.SourceUrlMatchOptionIgnoreCase);
                logBuilder.AppendFormat(" [RequestMethod: {0}]," + "", browseRestriction.RequestMethodMatchValue);
                logBuilder.AppendFormat(" [RequestMethodMatchMethod: {0}]," + "", browseRestriction.RequestMethodMatchMethod);
                logBuilder.AppendFormat(" [RequestMethodMatchOptionIgnoreCase: {0}]," + "", browseRestriction.RequestMethodMatchOptionIgnoreCase);
                logBuilder.AppendFormat(" [RequestReferrerUrl: {0}]," + "", browseRestriction.RequestReferrerUrlMatchValue);
                logBuilder.AppendFormat(" [RequestReferrerUrlMatchMethod: {0}]," + "", browseRestriction.RequestReferrerUrlMatchMethod);
                logBuilder.AppendFormat(" [RequestReferrerUrlMatchOptionIgnoreCase: {0}]," + "", browseRestriction.RequestReferrerUrlMatchOptionIgnoreCase);
                logBuilder.AppendFormat(" [RequestResourceType: {0}]," + "", browseRestriction.RequestResourceTypeMatchValue);
                logBuilder.AppendFormat(" [RequestResourceTypeMatchMethod: {0}]," + "", browseRestriction.RequestResourceTypeMatchMethod);
                logBuilder.AppendFormat(" [RequestResourceTypeMatchOptionIgnoreCase: {0}]," + "", browseRestriction.RequestResourceTypeMatchOptionIgnoreCase);
                logBuilder.AppendFormat(" [RequestTransitionType: {0}]," + "", browseRestriction.RequestTransitionTypeMatchValue);
                logBuilder.AppendFormat(" [RequestTransitionTypeMatchMethod: {0}]," + "", browseRestriction.RequestTransitionTypeMatchMethod);
                logBuilder.AppendFormat(" [RequestTransitionTypeMatchOptionIgnoreCase: {0}]," + "", browseRestriction.RequestTransitionTypeMatchOptionIgnoreCase);
                logBuilder.AppendFormat(" [RequestUrl: {0}]," + "", browseRestriction.RequestUrlMatchValue);
                logBuilder.AppendFormat(" [RequestUrlMatchMethod: {0}]," + "", browseRestriction.RequestUrlMatchMethod);
                logBuilder.AppendFormat(" [RequestUrlMatchOptionIgnoreCase: {0}]," + "", browseRestriction.RequestUrlMatchOptionIgnoreCase);
                logBuilder.AppendFormat(" [RequestMimeType: {0}]," + "", browseRestriction.RequestMimeTypeMatchValue);
                logBuilder.AppendFormat(" [RequestMimeTypeMatchMethod: {0}]," + "", browseRestriction.RequestMimeTypeMatchMethod);
                logBuilder.AppendFormat(" [RequestMimeTypeMatchOptionIgnoreCase: {0}]," + "", browseRestriction.RequestMimeTypeMatchOptionIgnoreCase);
                // Header criteria print the attribute name and the value in separate fields,
                // followed by their method and case option.
                logBuilder.AppendFormat(" [RequestHeaderAttribute: {0}]," + "", browseRestriction.RequestHeaderMatchAttribute);
                logBuilder.AppendFormat(" [RequestHeaderValue: {0}]," + "", browseRestriction.RequestHeaderMatchValue);
                logBuilder.AppendFormat(" [RequestHeaderMatchMethod: {0}]," + "", browseRestriction.RequestHeaderMatchMethod);
                logBuilder.AppendFormat(" [RequestHeaderMatchOptionIgnoreCase: {0}]," + "", browseRestriction.RequestHeaderMatchOptionIgnoreCase);
                // Response criteria come last, MIME type before header, in the same value, method
                // and case-option order.
                logBuilder.AppendFormat(" [ResponseMimeType: {0}]," + "", browseRestriction.ResponseMimeTypeMatchValue);
                logBuilder.AppendFormat(" [ResponseMimeTypeMatchMethod: {0}]," + "", browseRestriction.ResponseMimeTypeMatchMethod);
                logBuilder.AppendFormat(" [ResponseMimeTypeMatchOptionIgnoreCase: {0}]," + "", browseRestriction.ResponseMimeTypeMatchOptionIgnoreCase);
                logBuilder.AppendFormat(" [ResponseHeaderAttribute: {0}]," + "", browseRestriction.ResponseHeaderMatchAttribute);
                logBuilder.AppendFormat(" [ResponseHeaderValue: {0}]," + "", browseRestriction.ResponseHeaderMatchValue);
                logBuilder.AppendFormat(" [ResponseHeaderMatchMethod: {0}]," + "", browseRestriction.ResponseHeaderMatchMethod);
                logBuilder.AppendFormat(" [ResponseHeaderMatchOptionIgnoreCase: {0}]," + "", browseRestriction.ResponseHeaderMatchOptionIgnoreCase);

                return logBuilder.ToString();
            }
            catch (Exception ex)
            {
                // A failure on any of the many fields discards all output so far and returns
                // 'Option BrowseRestriction: ERROR'.
                Logger.Warn("An Exception occurred while processing logging object '" + loggingObject + "'!", ex);
                return "Option " + loggingObject + ": " + "ERROR";
            }
        }

        #endregion
    }
}
