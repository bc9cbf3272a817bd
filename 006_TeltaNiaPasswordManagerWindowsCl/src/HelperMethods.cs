/*
 * Turns browser callback arguments into one-line log text, and supplies hooks that let
 * configuration delay a handler or make it throw. Every GenerateLogString overload writes "Option
 * <name>:" followed by NULL, DISPOSED or a run of " [Field: value]," pairs. That run grows when
 * detail logging is switched on, either by the caller or by Config keys built from the method
 * identifier and the object name. GenerateLogStringGeneric takes a (name, type, value) tuple and
 * picks the overload by the simple name of the type; when nothing matches it returns a bare
 * "NULL". ConfiguredDelay and ConfiguredThrowException look up Config.WindowsClientConfigOptions
 * by keys joined with hyphens from a method identifier and a detail identifier. No state is shared
 * beyond Config and the static Logger, and a failure while formatting is logged as a warning and
 * returned as "Option <name>: ERROR" instead of being thrown.
 */
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.Common.Util;
using CefSharp;
using System;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Threading;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.Handlers
{
    /// <summary>
    /// Has no instance fields, so every instance behaves the same and the methods can be called in
    /// any order. Each method reads only its arguments, the shared Config options and the static
    /// Logger.
    /// </summary>
    internal class HelperMethods
    {
        //Fields
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(HelperMethods));

        /// <summary>
        /// The outcome a handler logs in its finally block (its useCase value; 0 logs nothing):
        /// allowed, denied, denied with failed actions, denied with failed actions after the
        /// default implementation, and breach.
        /// </summary>
        internal enum CaseUsage
        {
            /// <summary>
            /// These numbers are what a handler stores as its useCase, so renumbering a member
            /// changes which outcome an existing number stands for.
            /// </summary>
            Allw = 1,
            Deny = 2,
            DenyWithFailedActions = 3,
            DenyWithFailedActionsAndDefaultImplementation = 4,
            Breach = 5
        }

        /// <summary>
        /// Lets configuration force a failure at a named point. The key is methodIdentifier and
        /// detailIdentifier joined with a hyphen, and nothing happens unless that key is present
        /// and set to True.
        /// </summary>
        internal void ConfiguredThrowException(String methodIdentifier, String detailIdentifier)
        {
            // For example, "Handler-Method" and "Before" give the key "Handler-Method-Before"; no
            // hyphens are added or removed beyond the one joining them.
            String detailLoggingIdentifier = methodIdentifier + "-" + detailIdentifier;
            // ConfigOptionExistAndIsNotNull is checked first so the indexer is read only for a key
            // that exists. The comparison ignores case, so "true" and "TRUE" both trigger, while
            // "1" or "yes" do not.
            if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                // A plain System.Exception is thrown, with the full key in its message, and
                // nothing in this method catches it. It therefore propagates to whatever called
                // this method.
                throw new Exception("Test Exception thrown! ID: " + detailLoggingIdentifier);
            }
        }

        /// <summary>
        /// Blocks the calling thread for a configured number of milliseconds, with two tiers. A
        /// per-method value under "&lt;methodIdentifier&gt;-&lt;detailIdentifier&gt;" wins when the
        /// ConfiguredDelayByMethodEnabled switch is True. Otherwise, when
        /// ConfiguredDelayByHandlerEnabled is True, a per-handler value under a shorter key is
        /// used, which drops the last segment of methodIdentifier. If neither tier yields a
        /// positive whole number, the method returns at once.
        /// </summary>
        internal void ConfiguredDelay(String methodIdentifier, String detailIdentifier)
        {
            // Same key shape as ConfiguredThrowException, so one identifier pair can drive both an
            // injected exception and a delay under different configured values.
            String detailLoggingIdentifier = methodIdentifier + "-" + detailIdentifier;
            // Every test in this chain must pass for the per-method sleep. The by-method switch
            // must be True, the key must exist and be non-empty, StringUtil.ContainsOnlyNumbers
            // must accept it, Int32.TryParse must succeed, and the result must be above zero. For
            // example, "250" sleeps 250 ms; "0" fails the last test; "2147483648" is all digits
            // but overflows Int32, so TryParse fails. In each failing case control moves on to the
            // by-handler tier, even when the by-method switch itself is True.
            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-ConfiguredDelayByMethodEnabled") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-ConfiguredDelayByMethodEnabled"].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && !String.IsNullOrEmpty(Config.WindowsClientConfigOptions[detailLoggingIdentifier])
             && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[detailLoggingIdentifier]) && Int32.TryParse(Config.WindowsClientConfigOptions[detailLoggingIdentifier], out int durationInMilliseconds) && durationInMilliseconds > 0)
            {
                // Thread.Sleep holds whichever thread called this method for the whole duration;
                // nothing here moves the wait elsewhere.
                Thread.Sleep(durationInMilliseconds);
            }
            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-ConfiguredDelayByHandlerEnabled") && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-ConfiguredDelayByHandlerEnabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
            {
                // Substring from the last hyphen keeps the hyphen itself. With key
                // "Handler-Method-Before" this yields "-Before", ready to be appended without
                // adding a separator.
                String methodIdentifierMethodName = detailLoggingIdentifier.Substring(detailLoggingIdentifier.LastIndexOf("-"));
                // Everything before that last hyphen, which is "Handler-Method" in the same
                // example. If detailIdentifier itself contains a hyphen, the split happens inside
                // it instead. "Handler-Method" with "X-Y" gives "Handler-Method-X" here and "-Y"
                // above.
                String methodIdentifierHandlerName = detailLoggingIdentifier.Substring(0, detailLoggingIdentifier.LastIndexOf("-"));
                // Drops the last segment of the handler part and reattaches the detail part, so
                // "Handler-Method" with "Before" becomes "Handler-Before". methodIdentifier must
                // contain at least one hyphen. Otherwise LastIndexOf returns -1, Substring throws
                // ArgumentOutOfRangeException, and nothing in this method catches it.
                detailLoggingIdentifier = methodIdentifierHandlerName.Substring(0, methodIdentifierHandlerName.LastIndexOf("-")) + methodIdentifierMethodName;
                // The same digits-only, parse and positive checks as the per-method tier, applied
                // to the shortened key. So "Handler-Before" = "100" sleeps 100 ms for every method
                // identifier that starts with "Handler-" and has no per-method value of its own.
                if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && !String.IsNullOrEmpty(Config.WindowsClientConfigOptions[detailLoggingIdentifier])
                 && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions[detailLoggingIdentifier]) && Int32.TryParse(Config.WindowsClientConfigOptions[detailLoggingIdentifier], out durationInMilliseconds) && durationInMilliseconds > 0)
                {
                    // Reached only when the per-method tier did not sleep, so one call never
                    // sleeps twice.
                    Thread.Sleep(durationInMilliseconds);
                }
            }
        }

        /// <summary>
        /// Lets a caller log an argument without knowing which overload applies. The tuple carries
        /// the display name, the declared type and the value. The switch compares the simple
        /// Type.Name with fixed strings, casts Item3 to the matching type and forwards to that
        /// overload with the resolved name and the caller's detail flag. A null tuple, a null type
        /// or a name with no case gives a bare "NULL". An InvalidCastException or
        /// NullReferenceException from a cast is caught here, and the method returns "Option
        /// &lt;name&gt;: ERROR".
        /// </summary>
        internal String GenerateLogStringGeneric(String methodIdentifier, Tuple<String, Type, Object> tupple, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            // An explicit loggingObject wins, then the tuple's own name, and otherwise null. With
            // null, the chosen overload falls back to its own default name, such as "Frame" or
            // "Request".
            String effectiveLoggingObject = !String.IsNullOrEmpty(loggingObject) ? loggingObject
                    : (tupple != null && !String.IsNullOrEmpty(tupple.Item1) ? tupple.Item1
                    : (String)null);
                String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
                try
                {
                    String logStringResult = null;
                    String typeName;
                    // Dispatch needs both a tuple and a declared type. Without them
                    // logStringResult stays null, and the method returns "NULL" without the
                    // "Option" prefix that the overloads produce.
                    if (tupple != null && tupple.Item2 != null && tupple.Item2 != default(Type))
                    {
                        // Type.Name is the bare name without namespace or generic arguments.
                        // typeof(IBrowser) gives "IBrowser" and List<Object> gives "List`1".
                        // Callers must pass the declared interface type itself: the runtime type
                        // of a concrete browser object has a different name, falls to default and
                        // logs "NULL".
                        typeName = tupple.Item2.Name.ToString();
                        switch (typeName)
                        {
                            // A null Item3 casts to a null string. The string overload then prints
                            // "Option <name>: NULL", with "Property" as the name when neither a
                            // loggingObject nor a tuple name was given.
                            case "String":
                            case "string":
                                logStringResult = GenerateLogString(methodIdentifier, (String)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            // Numbers are turned into text here and logged through the string
                            // overload. An Int32 42 with name "Count" reads "Option Count: 42",
                            // and a Double uses the current culture, so 1.5 may print as "1,5". A
                            // null Item3 throws on ToString, and the catch below returns "Option
                            // Count: ERROR".
                            case "Int":
                            case "Int16":
                            case "Int32":
                            case "Int64":
                            case "Double":
                            case "int":
                            case "int8":
                            case "int16":
                            case "int32":
                            case "int64":
                            case "short":
                            case "long":
                            case "double":
                                logStringResult = GenerateLogString(methodIdentifier, tupple.Item3.ToString(), effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            // Every generic List matches this name, but the cast succeeds only
                            // when Item3 really is a List<Object> or null. A List<String> throws
                            // InvalidCastException and ends in the catch, while a null value
                            // reaches the list overload and prints NULL.
                            case "List`1":
                                logStringResult = GenerateLogString(methodIdentifier, (List<Object>)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            // Every two-item Tuple type matches this name, but only a pair of
                            // String-to-Object dictionaries is forwarded, as its basic and detail
                            // parts. Any other tuple leaves logStringResult null, so the method
                            // returns a bare "NULL" rather than an error.
                            case "Tuple`2":
                                if (tupple.Item3 != null && tupple.Item3 is Tuple<Dictionary<String, Object>, Dictionary<String, Object>>)
                                logStringResult = GenerateLogString(methodIdentifier,
                                    ((Tuple<Dictionary<String, Object>, Dictionary<String, Object>>)tupple.Item3).Item1, ((Tuple<Dictionary<String, Object>, Dictionary<String, Object>>)tupple.Item3).Item2, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            // The CefSharp interface cases rely on Item2 being the interface type,
                            // as noted at typeName. A null Item3 casts to null, and each overload
                            // then prints its own NULL line.
                            case "IWebBrowser":
                                logStringResult = GenerateLogString(methodIdentifier, (IWebBrowser)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "IBrowser":
                                logStringResult = GenerateLogString(methodIdentifier, (IBrowser)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "IFrame":
                                logStringResult = GenerateLogString(methodIdentifier, (IFrame)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "IRequest":
                                logStringResult = GenerateLogString(methodIdentifier, (IRequest)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "IResponse":
                                logStringResult = GenerateLogString(methodIdentifier, (IResponse)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            // AudioParameters is a struct, so this is an unboxing cast. A null
                            // Item3 throws NullReferenceException and a different boxed type
                            // throws InvalidCastException, and both end in the catch below.
                            case "AudioParameters":
                                logStringResult = GenerateLogString(methodIdentifier, (CefSharp.Structs.AudioParameters)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "IContextMenuParams":
                                logStringResult = GenerateLogString(methodIdentifier, (IContextMenuParams)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "IMenuModel":
                                logStringResult = GenerateLogString(methodIdentifier, (IMenuModel)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            // The enum cases also unbox, so Item3 must hold a boxed value of that
                            // enum. A null value fails the unbox and is reported as ERROR rather
                            // than NULL.
                            case "CefMenuCommand":
                                logStringResult = GenerateLogString(methodIdentifier, (CefMenuCommand)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "CefEventFlags":
                                logStringResult = GenerateLogString(methodIdentifier, (CefEventFlags)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "CefFileDialogMode":
                                logStringResult = GenerateLogString(methodIdentifier, (CefFileDialogMode)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "AddressChangedEventArgs":
                                logStringResult = GenerateLogString(methodIdentifier, (AddressChangedEventArgs)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "TitleChangedEventArgs":
                                logStringResult = GenerateLogString(methodIdentifier, (TitleChangedEventArgs)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "StatusMessageEventArgs":
                                logStringResult = GenerateLogString(methodIdentifier, (StatusMessageEventArgs)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "ConsoleMessageEventArgs":
                                logStringResult = GenerateLogString(methodIdentifier, (ConsoleMessageEventArgs)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "DownloadItem":
                                logStringResult = GenerateLogString(methodIdentifier, (DownloadItem)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "IDragData":
                                logStringResult = GenerateLogString(methodIdentifier, (IDragData)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            // Any IList`1 type name lands here, but the cast only succeeds for an
                            // IList<DraggableRegion>. Other element types throw
                            // InvalidCastException and are reported as ERROR.
                            case "IList`1":
                                logStringResult = GenerateLogString(methodIdentifier, (IList<DraggableRegion>)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "CefFocusSource":
                                logStringResult = GenerateLogString(methodIdentifier, (CefFocusSource)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "IPopupFeatures":
                                logStringResult = GenerateLogString(methodIdentifier, (IPopupFeatures)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "IWindowInfo":
                                logStringResult = GenerateLogString(methodIdentifier, (IWindowInfo)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "LoadingStateChangedEventArgs":
                                logStringResult = GenerateLogString(methodIdentifier, (LoadingStateChangedEventArgs)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "FrameLoadStartEventArgs":
                                logStringResult = GenerateLogString(methodIdentifier, (FrameLoadStartEventArgs)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "FrameLoadEndEventArgs":
                                logStringResult = GenerateLogString(methodIdentifier, (FrameLoadEndEventArgs)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "LoadErrorEventArgs":
                                logStringResult = GenerateLogString(methodIdentifier, (LoadErrorEventArgs)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            case "JavascriptException":
                                logStringResult = GenerateLogString(methodIdentifier, (JavascriptException)tupple.Item3, effectiveLoggingObject, detailLoggingEnabled);
                                break;
                            // Type names with no case, including concrete class names and unlisted
                            // types, produce no text and fall through to the "NULL" result.
                            default:
                                break;
                        }
                    }
                    // The overloads never return null themselves, so "NULL" here always means that
                    // no overload ran: the tuple was incomplete, the name was unmatched, or the
                    // tuple's contents did not fit.
                    return logStringResult ?? "NULL";
                }
                catch (Exception exception)
                {
                    // Only failures in the casts or conversions above reach this catch, because
                    // each overload catches its own errors. When no name was resolved, null
                    // concatenates as empty and the result reads "Option : ERROR".
                    Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                    return "Option " + effectiveLoggingObject + ": ERROR";
                }
        }

        /// <summary>
        /// Logs free text as "Option &lt;name&gt;: &lt;text&gt;", with "Property" as the default
        /// name. The generic dispatcher also routes numbers here after calling ToString. The detail
        /// lookup runs as in the other overloads, but the text is written in full either way.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, String text, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            // Each overload has its own default name. That name is part of every Config key the
            // detail lookup builds, so renaming a default changes which switches apply to it.
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "Property" : loggingObject);
            // With methodIdentifier "Handler-Method" and name "Frame" this is
            // "Handler-Method-DetailLogging-Frame", the method-level switch checked first.
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                // Written before any check, so the NULL and DISPOSED results below share the
                // "Option <name>:" prefix with normal output.
                logString.Append("Option " + effectiveLoggingObject + ":");
                // A caller passing true skips every Config lookup. The flag is a by-value
                // parameter, so turning it on here never changes the caller's variable.
                if (!detailLoggingEnabled)
                {
                    // The first rule needs two switches set to True, ignoring case. One is the
                    // object-level "BrowserWindow-BrowserSettings-DetailLogging-<name>" and the
                    // other is the method-level key built above. With only the object-level switch
                    // on, the fallback below tries a handler-level key instead.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // Cuts methodIdentifier at its last hyphen, so "Handler-Method" with name
                        // "Frame" becomes "Handler-DetailLogging-Frame". This lets one switch
                        // enable detail for every method of a handler. A methodIdentifier without
                        // a hyphen makes Substring get -1 and throw ArgumentOutOfRangeException.
                        // The catch below turns that into "Option <name>: ERROR", but only when
                        // the object-level switch is on.
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // Null and the empty string are both written as NULL, so "" logs as "Option
                // Property: NULL" and is indistinguishable from a missing value.
                if (String.IsNullOrEmpty(text))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // The text is appended as given, without quotes or brackets, so a value containing
                // "]," reads like the end of a field to anyone scanning the line.
                logString.Append(" " + text);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                // The prefix is rebuilt from the name alone, so any partial output already in
                // logString is discarded.
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs an ordered list as 0-based index/value pairs under "[Parameters: ...]" with
        /// "ListItems" as the default name. Nested arrays are expanded in place, and a null list
        /// prints NULL. In detail mode a fixed "[DetailParameters: NULL]" follows, because a plain
        /// list has no second tier.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, List<Object> list, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "ListItems" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // A null list stops here. An empty list goes on and prints " [Parameters: ],".
                if (list == null)
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // Collects the pairs separately so the whole run can be placed inside a single
                // "[Parameters: ...]" field afterwards.
                StringBuilder listItems = new StringBuilder();
                int listItemCount = 0;
                foreach (Object item in list)
                {
                    String valueString = String.Empty;
                    // Only values whose runtime type is an array are expanded. A List or other
                    // collection stored as an item is written through its own ToString instead.
                    if (item != null && item.GetType().IsArray)
                    {
                        Array itemAsArray = (Array)item;
                        // An empty array skips the braces, leaving valueString empty, so the pair
                        // prints with a blank value such as { "2",  }.
                        if (itemAsArray != null && itemAsArray.Length > 0)
                        {
                            valueString = " { ";
                            Int32 itemArrayCount = 0;
                            foreach (Object itemArrayItem in itemAsArray)
                            {
                                String arrayItemString = itemArrayItem != null ? "\"" + itemArrayItem.ToString() + "\"" : "NULL";
                                if (itemArrayCount > 0)
                                {
                                    valueString += ", " + "\"" + arrayItemString + "\"";
                                }
                                else
                                {
                                    valueString += "\"" + arrayItemString + "\"";
                                }
                                itemArrayCount += 1;
                            }
                            valueString += " }";
                        }
                    }
                    else
                    {
                        // A null item prints unquoted NULL, while other scalars are wrapped in
                        // double quotes. That distinguishes a null from a string that reads
                        // "NULL".
                        valueString = item != null ? "\"" + item.ToString() + "\"" : "NULL";
                    }
                    // The comma goes before every pair except the first, so no leading or trailing
                    // separator appears inside the brackets.
                    if (listItemCount > 0)
                    {
                        listItems.Append(", { \"" + listItemCount.ToString() + "\", " + valueString + " }");
                    }
                    else
                    {
                        listItems.Append("{ \"" + listItemCount.ToString() + "\", " + valueString + " }");
                    }
                    listItemCount += 1;
                }
                // The list ["a", null] with the default name gives "Option ListItems: [Parameters:
                // { "0", "a" }, { "1", NULL }],". Each field ends with a comma, matching the other
                // overloads.
                logString.AppendFormat(" [Parameters: {0}],", listItems.ToString());
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // Keeps the shape of the dictionary overload's detail output, so readers find a
                // DetailParameters field on every detailed parameter line.
                logString.AppendFormat(" [DetailParameters: NULL],");
                return logString.ToString();
            }
            catch (Exception exception)
            {
                // The same fallback as the other overloads: any failure in enumeration or ToString
                // yields "Option <name>: ERROR" after a warning.
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a ChromiumWebBrowser-style control, with "ChromiumWebBrowser" as the default name.
        /// Basic output is its address, whether the browser is initialized and whether it is
        /// loading. Detail mode adds navigation ability and the zoom level. A null control prints
        /// NULL and a disposed one prints DISPOSED before any other property is read.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IWebBrowser chromiumWebBrowser, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "ChromiumWebBrowser" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // The null test comes before IsDisposed, because reading IsDisposed on null would
                // throw.
                if (chromiumWebBrowser == null)
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // Returning here keeps every later property read away from a control that has
                // already been disposed.
                if (chromiumWebBrowser.IsDisposed)
                {
                    logString.Append(" DISPOSED");
                    return logString.ToString();
                }
                // Each AppendFormat adds " [Field: value]," so fields stay in a fixed order; log
                // readers and any parsing of them depend on that order.
                logString.AppendFormat(" [Address: {0}],", chromiumWebBrowser.Address);
                logString.AppendFormat(" [IsBrowserInitialized: {0}],", chromiumWebBrowser.IsBrowserInitialized);
                logString.AppendFormat(" [IsLoading: {0}],", chromiumWebBrowser.IsLoading);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // Reached only with detail logging on, whether from the caller's flag or from the
                // Config lookup above.
                logString.AppendFormat(" [CanGoBack: {0}],", chromiumWebBrowser.CanGoBack);
                logString.AppendFormat(" [CanGoForward: {0}],", chromiumWebBrowser.CanGoForward);
                // .Result blocks this thread until the zoom-level task completes. If the task
                // faults, .Result throws AggregateException, and the catch below reports ERROR,
                // losing the fields already written.
                logString.AppendFormat(" [ZoomLevel: {0}],", chromiumWebBrowser.GetZoomLevelAsync().Result);
                IBrowser browser = chromiumWebBrowser.GetBrowser();
                IRequestContext requestContext = chromiumWebBrowser.GetRequestContext();
                if (requestContext != null)
                {
                    IDictionary<string, object> preferences = requestContext.GetAllPreferences(true);
                    if (preferences != null)
                    {
                        int count = preferences.Count;
                    }
                }
                if (chromiumWebBrowser.RequestContext != null)
                {
                    StringBuilder preferenceItems = new StringBuilder();
                    IDictionary<string, object> preferences = chromiumWebBrowser.RequestContext.GetAllPreferences(true);
                    if (preferences != null && preferences.Count > 0)
                    {
                        Int32 preferenceCount = 0;
                        foreach (String keyPreference in preferences.Keys)
                        {
                            String valueString = String.Empty;
                            if (preferences[keyPreference] != null && preferences[keyPreference].GetType().IsArray)
                            {
                                Array itemAsArray = (Array)preferences[keyPreference];
                                if (itemAsArray != null && itemAsArray.Length > 0)
                                {
                                    valueString = " { ";
                                    Int32 itemArrayCount = 0;
                                    foreach (Object itemArrayItem in itemAsArray)
                                    {
                                        String arrayItemString = itemArrayItem != null ? itemArrayItem.ToString() : "NULL";
                                        if (itemArrayCount > 0)
                                        {
                                            valueString += ", " + "\"" + arrayItemString + "\"";
                                        }
                                        else
                                        {
                                            valueString += "\"" + arrayItemString + "\"";
                                        }
                                        itemArrayCount += 1;
                                    }
                                    valueString += " }";
                                }
                            }
                            else
                            {
                                valueString = preferences[keyPreference] != null ? preferences[keyPreference].ToString() : "NULL";
                            }
                            if (preferenceCount > 0)
                            {
                                preferenceItems.Append(", { \"" + keyPreference + "\", " + valueString + " }");
                            }
                            else
                            {
                                preferenceItems.Append("{ \"" + keyPreference + "\", " + valueString + " }");
                            }
                            preferenceCount += 1;
                        }
                    }
                    String test = preferenceItems.ToString();
                }
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a CefSharp browser, with "Browser" as the default name. Basic output is its
        /// identifier, whether it has a document and whether it is loading. Detail mode adds the
        /// popup, validity and navigation flags, plus identical field groups for the main frame and
        /// the focused frame when each exists.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IBrowser browser, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "Browser" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // The default of an interface type is null, so this comparison is a plain null
                // check.
                if (browser == default(IBrowser))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // Checked before any other member, so a disposed browser yields "Option Browser:
                // DISPOSED" without touching its frames.
                if (browser.IsDisposed)
                {
                    logString.Append(" DISPOSED");
                    return logString.ToString();
                }
                // These three fields are all a non-detailed line carries, for example "Option
                // Browser: [Identifier: 1], [HasDocument: True], [IsLoading: False],".
                logString.AppendFormat(" [Identifier: {0}],", browser.Identifier);
                logString.AppendFormat(" [HasDocument: {0}],", browser.HasDocument);
                logString.AppendFormat(" [IsLoading: {0}],", browser.IsLoading);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // The detail fields start here, beginning with the browser's own flags before the
                // frame groups.
                logString.AppendFormat(" [IsPopup: {0}],", browser.IsPopup);
                logString.AppendFormat(" [IsValid: {0}],", browser.IsValid);
                logString.AppendFormat(" [CanGoBack: {0}],", browser.CanGoBack);
                logString.AppendFormat(" [CanGoForward: {0}],", browser.CanGoForward);
                // Each frame group is written only when that frame is non-null, so a missing main
                // frame drops its seven fields rather than printing NULL for each.
                if (browser.MainFrame != null)
                {
                    logString.AppendFormat(" [MainFrame.Identifier: {0}],", browser.MainFrame.Identifier);
                    logString.AppendFormat(" [MainFrame.Name: {0}],", browser.MainFrame.Name);
                    // Parent is written through its own ToString, and a top-level frame with no
                    // parent shows NULL.
                    logString.AppendFormat(" [MainFrame.Parent: {0}],", browser.MainFrame.Parent != null ? browser.MainFrame.Parent.ToString() : "NULL");
                    logString.AppendFormat(" [MainFrame.IsValid: {0}],", browser.MainFrame.IsValid);
                    logString.AppendFormat(" [MainFrame.IsMain: {0}],", browser.MainFrame.IsMain);
                    logString.AppendFormat(" [MainFrame.IsFocused: {0}],", browser.MainFrame.IsFocused);
                    logString.AppendFormat(" [MainFrame.Url: {0}],", browser.MainFrame.Url);
                }
                // The focused frame may be the main frame. In that case the same values appear
                // twice under the two prefixes.
                if (browser.FocusedFrame != null)
                {
                    logString.AppendFormat(" [FocusedFrame.Identifier: {0}],", browser.FocusedFrame.Identifier);
                    logString.AppendFormat(" [FocusedFrame.Name: {0}],", browser.FocusedFrame.Name);
                    logString.AppendFormat(" [FocusedFrame.Parent: {0}],", browser.FocusedFrame.Parent != null ? browser.FocusedFrame.Parent.ToString() : "NULL");
                    logString.AppendFormat(" [FocusedFrame.IsValid: {0}],", browser.FocusedFrame.IsValid);
                    logString.AppendFormat(" [FocusedFrame.IsMain: {0}],", browser.FocusedFrame.IsMain);
                    logString.AppendFormat(" [FocusedFrame.IsFocused: {0}],", browser.FocusedFrame.IsFocused);
                    logString.AppendFormat(" [FocusedFrame.Url: {0}],", browser.FocusedFrame.Url);
                }
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a single frame, with "Frame" as the default name. Basic output is its identifier
        /// and name, and detail mode adds whether it is the main frame, whether it has focus and
        /// its URL. A null frame prints NULL, and a disposed frame prints DISPOSED.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IFrame frame, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "Frame" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (frame == default(IFrame))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // Stops before reading Identifier or Name from a frame that is already disposed.
                if (frame.IsDisposed)
                {
                    logString.Append(" DISPOSED");
                    return logString.ToString();
                }
                // A non-detailed line reads like "Option Frame: [Identifier: 5], [Name: ],", where
                // a frame without a name shows an empty value.
                logString.AppendFormat(" [Identifier: {0}],", frame.Identifier);
                logString.AppendFormat(" [Name: {0}],", frame.Name);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // Detail mode only; the URL is written raw, as the other URL fields are.
                logString.AppendFormat(" [IsMain: {0}],", frame.IsMain);
                logString.AppendFormat(" [IsFocused: {0}],", frame.IsFocused);
                logString.AppendFormat(" [Url: {0}],", frame.Url);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a network request, with "Request" as the default name. Basic output is its
        /// identifier, HTTP method, resource type and URL. Detail mode adds transition type,
        /// referrer, flags and every header with all its values. A null request prints NULL and a
        /// disposed one prints DISPOSED.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IRequest request, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "Request" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (request == default(IRequest))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // Checked before the basic fields, so none of them is read from a disposed
                // request.
                if (request.IsDisposed)
                {
                    logString.Append(" DISPOSED");
                    return logString.ToString();
                }
                logString.AppendFormat(" [Identifier: {0}],", request.Identifier);
                logString.AppendFormat(" [Method: {0}],", request.Method);
                // ResourceType is an enum and prints its member name.
                logString.AppendFormat(" [ResourceType: {0}],", request.ResourceType.ToString());
                logString.AppendFormat(" [Url: {0}],", request.Url);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // TransitionType, ReferrerUrl and Flags are read only in detail mode.
                logString.AppendFormat(" [TransitionType: {0}],", request.TransitionType);
                logString.AppendFormat(" [ReferrerUrl: {0}],", request.ReferrerUrl);
                logString.AppendFormat(" [Flags: {0}],", request.Flags.ToString());
                // Stays empty when there are no headers, so the field still appears as " [Headers:
                // ],".
                StringBuilder preferenceItems = new StringBuilder();
                if (request.Headers != null && request.Headers.Count > 0)
                {
                    Int32 preferenceCount = 0;
                    // AllKeys lists each header name once even when it has several values, and
                    // GetValues then returns all of that name's values together.
                    foreach (String keyPreference in request.Headers.AllKeys)
                    {
                        String valueString = String.Empty;
                        // GetValues returns a string array, which array covariance lets the code
                        // hold as object[]. A key with no values gives null, and the value then
                        // stays empty.
                        object[] itemAsArray = request.Headers.GetValues(keyPreference);
                        if (itemAsArray != null && itemAsArray.Length > 0)
                        {
                            // Values are quoted once each and grouped in braces. A header Accept
                            // with values a and b becomes { "Accept",  { "a", "b" } }, with two
                            // spaces after the key because valueString starts with a space.
                            valueString = " { ";
                            Int32 itemArrayCount = 0;
                            foreach (Object itemArrayItem in itemAsArray)
                            {
                                String arrayItemString = itemArrayItem != null ? itemArrayItem.ToString() : "NULL";
                                if (itemArrayCount > 0)
                                {
                                    valueString += ", " + "\"" + arrayItemString + "\"";
                                }
                                else
                                {
                                    valueString += "\"" + arrayItemString + "\"";
                                }
                                itemArrayCount += 1;
                            }
                            valueString += " }";
                        }
                        // The comma goes before every header after the first, as in the list
                        // overload.
                        if (preferenceCount > 0)
                        {
                            preferenceItems.Append(", { \"" + keyPreference + "\", " + valueString + " }");
                        }
                        else
                        {
                            preferenceItems.Append("{ \"" + keyPreference + "\", " + valueString + " }");
                        }
                        preferenceCount += 1;
                    }
                }
                // Written only in detail mode, because the non-detailed path returned earlier.
                logString.AppendFormat(" [Headers: {0}],", preferenceItems.ToString());
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a network response, with "Response" as the default name. Basic output is its status
        /// code and text, error code and MIME type, and detail mode adds the charset and every
        /// header. The only early exit is NULL; this overload has no DISPOSED branch, unlike the
        /// request overload.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IResponse response, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "Response" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // Null is the only state handled before the fields are read. Any exception a
                // property throws is caught below and reported as ERROR.
                if (response == default(IResponse))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // A non-detailed line reads like "Option Response: [StatusCode: 200], [StatusText:
                // OK], [ErrorCode: ...], [MimeType: text/html],".
                logString.AppendFormat(" [StatusCode: {0}],", response.StatusCode);
                logString.AppendFormat(" [StatusText: {0}],", response.StatusText);
                logString.AppendFormat(" [ErrorCode: {0}],", response.ErrorCode);
                logString.AppendFormat(" [MimeType: {0}],", response.MimeType);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // The detail part starts with the charset, followed by the headers.
                logString.AppendFormat(" [Charset: {0}],", response.Charset);
                StringBuilder preferenceItems = new StringBuilder();
                // Headers use the same key-and-value-group layout as the request overload, so one
                // reader handles both.
                if (response.Headers != null && response.Headers.Count > 0)
                {
                    Int32 preferenceCount = 0;
                    foreach (String keyPreference in response.Headers.AllKeys)
                    {
                        String valueString = String.Empty;
                        object[] itemAsArray = response.Headers.GetValues(keyPreference);
                        if (itemAsArray != null && itemAsArray.Length > 0)
                        {
                            valueString = " { ";
                            Int32 itemArrayCount = 0;
                            foreach (Object itemArrayItem in itemAsArray)
                            {
                                String arrayItemString = itemArrayItem != null ? itemArrayItem.ToString() : "NULL";
                                if (itemArrayCount > 0)
                                {
                                    valueString += ", " + "\"" + arrayItemString + "\"";
                                }
                                else
                                {
                                    valueString += "\"" + arrayItemString + "\"";
                                }
                                itemArrayCount += 1;
                            }
                            valueString += " }";
                        }
                        if (preferenceCount > 0)
                        {
                            preferenceItems.Append(", { \"" + keyPreference + "\", " + valueString + " }");
                        }
                        else
                        {
                            preferenceItems.Append("{ \"" + keyPreference + "\", " + valueString + " }");
                        }
                        preferenceCount += 1;
                    }
                }
                logString.AppendFormat(" [Headers: {0}],", preferenceItems.ToString());
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs audio stream parameters, with "AudioParameters" as the default name: sample rate,
        /// frames per buffer and channel layout.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, CefSharp.Structs.AudioParameters parameters, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "AudioParameters" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // AudioParameters is a struct and cannot be null, so there is no NULL or DISPOSED
                // branch and all three fields are always written.
                logString.AppendFormat(" [SampleRate: {0}],", parameters.SampleRate);
                logString.AppendFormat(" [FramesPerBuffer: {0}],", parameters.FramesPerBuffer);
                // ChannelLayout is written through ToString, so an enum member prints by name and
                // an unnamed value prints as its number.
                logString.AppendFormat(" [ChannelLayout: {0}],", parameters.ChannelLayout.ToString());
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs the parameters of a context-menu request, with "ContextMenuParams" as the default
        /// name. Basic output is the click coordinates and the page and frame URLs. Detail mode
        /// adds source and link URLs, menu and edit flags, media and spell-check state, the charset
        /// and the selected text.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IContextMenuParams parameters, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "ContextMenuParams" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // The NULL result covers a missing parameters object; nothing else is checked
                // before the properties are read.
                if (parameters == default(IContextMenuParams))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // These four fields are all a non-detailed line holds, enough to place the click
                // and the page it happened on.
                logString.AppendFormat(" [XCoord: {0}],", parameters.XCoord);
                logString.AppendFormat(" [YCoord: {0}],", parameters.YCoord);
                logString.AppendFormat(" [PageUrl: {0}],", parameters.PageUrl);
                logString.AppendFormat(" [FrameUrl: {0}],", parameters.FrameUrl);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // From here on, fields are written only in detail mode. SelectionText at the end
                // may contain whatever the user selected on the page.
                logString.AppendFormat(" [SourceUrl: {0}],", parameters.SourceUrl);
                logString.AppendFormat(" [LinkUrl: {0}],", parameters.LinkUrl);
                logString.AppendFormat(" [UnfilteredLinkUrl: {0}],", parameters.UnfilteredLinkUrl);
                logString.AppendFormat(" [IsCustomMenu: {0}],", parameters.IsCustomMenu);
                logString.AppendFormat(" [IsEditable: {0}],", parameters.IsEditable);
                // The three flag fields are written through ToString, so a combination of values
                // shows as the names the enum reports for it.
                logString.AppendFormat(" [TypeFlags: {0}],", parameters.TypeFlags.ToString());
                logString.AppendFormat(" [EditStateFlags: {0}],", parameters.EditStateFlags.ToString());
                logString.AppendFormat(" [MediaStateFlags: {0}],", parameters.MediaStateFlags.ToString());
                logString.AppendFormat(" [HasImageContents: {0}],", parameters.HasImageContents);
                logString.AppendFormat(" [IsSpellCheckEnabled: {0}],", parameters.IsSpellCheckEnabled);
                logString.AppendFormat(" [FrameCharset: {0}],", parameters.FrameCharset);
                logString.AppendFormat(" [SelectionText: {0}],", parameters.SelectionText);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a context-menu model, with "MenuModel" as the default name: its item count and the
        /// runtime type of the model object. A null model prints NULL.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IMenuModel model, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "MenuModel" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (model == default(IMenuModel))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                logString.AppendFormat(" [Count: {0}],", model.Count);
                // GetType gives the concrete runtime class of the model, not the IMenuModel
                // interface, and prints its full type name.
                logString.AppendFormat(" [Type: {0}],", model.GetType());
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a single menu command, with "MenuCommand" as the default name. The enum's ToString
        /// gives a member name, or a number for a value with no named member.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, CefMenuCommand commandId, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "MenuCommand" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }
                // An enum argument is never null, so no NULL branch is needed before this field.
                logString.AppendFormat(" [CommandId: {0}],", commandId.ToString());
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs keyboard and mouse modifier flags, with "EventFlags" as the default name, through
        /// the enum's ToString under a single EventFlags field.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, CefEventFlags eventFlags, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "EventFlags" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }
                // Written after the detail lookup, which still runs and can still throw into the
                // catch for a methodIdentifier without a hyphen.
                logString.AppendFormat(" [EventFlags: {0}],", eventFlags.ToString());
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs the file-dialog mode, with "FileDialogMode" as the default name, as the enum's
        /// ToString under a Mode field.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, CefFileDialogMode mode, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "FileDialogMode" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }
                logString.AppendFormat(" [Mode: {0}],", mode.ToString());
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs an address change, with "AddressChangedEventArgs" as the default name. Basic output
        /// is the new address, and detail mode adds the browser's ToString.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, AddressChangedEventArgs addressChangedArgs, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "AddressChangedEventArgs" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // The default of this reference type is null, so this check handles a missing args
                // object only.
                if (addressChangedArgs == default(AddressChangedEventArgs))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                logString.AppendFormat(" [Address: {0}],", addressChangedArgs.Address);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // Browser is dereferenced without a null check. If it is null, the
                // NullReferenceException is caught below and the whole line becomes "Option
                // AddressChangedEventArgs: ERROR".
                logString.AppendFormat(" [Browser: {0}],", addressChangedArgs.Browser.ToString());
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a title change, with "TitleChangedEventArgs" as the default name, as a single Title
        /// field; a null args object prints NULL.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, TitleChangedEventArgs titleChangedArgs, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "TitleChangedEventArgs" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (titleChangedArgs == default(TitleChangedEventArgs))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // The title is written raw, so an empty title gives " [Title: ],".
                logString.AppendFormat(" [Title: {0}],", titleChangedArgs.Title);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a status-bar message, with "StatusMessageEventArgs" as the default name, as a
        /// single Value field; a null args object prints NULL.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, StatusMessageEventArgs statusMessageArgs, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "StatusMessageEventArgs" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (statusMessageArgs == default(StatusMessageEventArgs))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // An empty status message shows as an empty Value field.
                logString.AppendFormat(" [Value: {0}],", statusMessageArgs.Value);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a browser console message, with "ConsoleMessageEventArgs" as the default name.
        /// Basic output is the log level and message text, and detail mode adds the source and line
        /// number.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, ConsoleMessageEventArgs consoleMessageArgs, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "ConsoleMessageEventArgs" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (consoleMessageArgs == default(ConsoleMessageEventArgs))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // Level is written through ToString, so it prints as an enum member name rather
                // than a number.
                logString.AppendFormat(" [Level: {0}],", consoleMessageArgs.Level.ToString());
                logString.AppendFormat(" [Message: {0}],", consoleMessageArgs.Message);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // The source location appears only in detail mode, which is the usual place to go
                // when a console message needs tracing.
                logString.AppendFormat(" [Source: {0}],", consoleMessageArgs.Source);
                logString.AppendFormat(" [Line: {0}],", consoleMessageArgs.Line);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a download, with "DownloadItem" as the default name. Basic output is its id, URL,
        /// MIME type and suggested file name. Detail mode adds 13 more fields covering the
        /// disposition header, original URL, local path, state flags, byte counts, progress, speed
        /// and start and end times.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, DownloadItem downloadItem, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "DownloadItem" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // A null item prints NULL. This overload has no DISPOSED check, so every field is
                // read straight from the item.
                if (downloadItem == default(DownloadItem))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // A non-detailed line reads like "Option DownloadItem: [Id: 3], [Url: ...],
                // [MimeType: ...], [SuggestedFileName: ...],".
                logString.AppendFormat(" [Id: {0}],", downloadItem.Id);
                logString.AppendFormat(" [Url: {0}],", downloadItem.Url);
                logString.AppendFormat(" [MimeType: {0}],", downloadItem.MimeType);
                logString.AppendFormat(" [SuggestedFileName: {0}],", downloadItem.SuggestedFileName);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // FullPath in detail mode holds the local path the download is written to, so
                // detail logging exposes file-system locations.
                logString.AppendFormat(" [ContentDisposition: {0}],", downloadItem.ContentDisposition);
                logString.AppendFormat(" [OriginalUrl: {0}],", downloadItem.OriginalUrl);
                logString.AppendFormat(" [FullPath: {0}],", downloadItem.FullPath);
                logString.AppendFormat(" [IsComplete: {0}],", downloadItem.IsComplete);
                logString.AppendFormat(" [IsCancelled: {0}],", downloadItem.IsCancelled);
                logString.AppendFormat(" [IsInProgress: {0}],", downloadItem.IsInProgress);
                logString.AppendFormat(" [IsValid: {0}],", downloadItem.IsValid);
                logString.AppendFormat(" [TotalBytes: {0}],", downloadItem.TotalBytes);
                logString.AppendFormat(" [ReceivedBytes: {0}],", downloadItem.ReceivedBytes);
                logString.AppendFormat(" [PercentComplete: {0}],", downloadItem.PercentComplete);
                logString.AppendFormat(" [CurrentSpeed: {0}],", downloadItem.CurrentSpeed);
                logString.AppendFormat(" [StartTime: {0}],", downloadItem.StartTime);
                logString.AppendFormat(" [EndTime: {0}],", downloadItem.EndTime);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Each content group is logged only when its flag is true, so a line shows just the kinds
        /// of data the drag actually carries. All of this is independent of the detail flag, except
        /// fragment text and HTML, which are logged only in detail mode.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IDragData dragData, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            // "DragData" is the default name for both the output prefix and the detail-logging
            // Config keys.
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "DragData" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // A null drag object prints NULL before the disposed check, which would otherwise
                // dereference it.
                if (dragData == default(IDragData))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // Returning here keeps the file, link, fragment and image reads away from a
                // disposed drag object.
                if (dragData.IsDisposed)
                {
                    logString.Append(" DISPOSED");
                    return logString.ToString();
                }
                // The IsFile flag is always written, so a reader can tell "not a file" apart from
                // a line that was cut short.
                logString.AppendFormat(" [IsFile: {0}],", dragData.IsFile);
                if (dragData.IsFile)
                {
                    logString.AppendFormat(" [FileName: {0}],", dragData.FileName);
                    // All file names are joined with ", ". A null or empty list shows NULL, and
                    // two files a and b show " [FileNames: a, b],".
                    logString.AppendFormat(" [FileNames: {0}],", dragData.FileNames != null && dragData.FileNames.Count > 0 ? String.Join(", ", dragData.FileNames) : "NULL");
                }
                logString.AppendFormat(" [IsLink: {0}],", dragData.IsLink);
                if (dragData.IsLink)
                {
                    logString.AppendFormat(" [LinkTitle: {0}],", dragData.LinkTitle);
                    logString.AppendFormat(" [LinkUrl: {0}],", dragData.LinkUrl);
                    logString.AppendFormat(" [LinkMetaData: {0}],", dragData.LinkMetaData);
                }
                logString.AppendFormat(" [IsFragment: {0}],", dragData.IsFragment);
                if (dragData.IsFragment)
                {
                    // The base URL of a fragment is written in both modes. The fragment's text and
                    // HTML content appear only in detail mode.
                    logString.AppendFormat(" [FragmentBaseUrl: {0}],", dragData.FragmentBaseUrl);
                    if (detailLoggingEnabled)
                    {
                        logString.AppendFormat(" [FragmentText: {0}],", dragData.FragmentText);
                        logString.AppendFormat(" [FragmentHtml: {0}],", dragData.FragmentHtml);
                    }
                }
                logString.AppendFormat(" [HasImage: {0}],", dragData.HasImage);
                if (dragData.HasImage)
                {
                    // The hotspot is split into separate X and Y fields, and the image itself is
                    // formatted through its own ToString.
                    logString.AppendFormat(" [ImageHotspot.X: {0}],", dragData.ImageHotspot.X);
                    logString.AppendFormat(" [ImageHotspot.Y: {0}],", dragData.ImageHotspot.Y);
                    logString.AppendFormat(" [Image: {0}],", dragData.Image);
                }
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs the draggable regions of a window, with "DraggableRegion" as the default name.
        /// Basic output is only the count. Detail mode appends each region's draggable flag and
        /// bounds, numbered from 1. A null list prints NULL.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IList<DraggableRegion> regions, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "DraggableRegion" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (regions == null)
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // The count is written in both modes, so "Option DraggableRegion: [Count: 0]," is
                // the whole line for an empty list.
                logString.AppendFormat(" [Count: {0}],", regions.Count);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // An empty list writes no region entries even in detail mode.
                if (regions.Count > 0)
                {
                    // Region numbering starts at 1, unlike the 0-based indexes in the list
                    // overload.
                    Int32 rIndex = 1;
                    foreach (DraggableRegion region in regions)
                    {
                        // The separator goes before every region after the first, so the text has
                        // no trailing comma between regions.
                        if (rIndex > 1)
                        {
                            logString.AppendFormat(", ");
                        }
                        // Each region becomes a brace group of six quoted pairs. For example, a
                        // draggable 10 by 20 region at 0,0 gives { { "Id", "1" }, { "Draggable",
                        // "True" }, { "X", "0" }, { "Y", "0" }, { "Width", "10" }, { "Height",
                        // "20" } }.
                        logString.Append(" { { \"Id\", \"" + rIndex.ToString() + "\" }, { \"Draggable\", \"" + region.Draggable.ToString() + "\" }, { \"X\", \"" + region.X.ToString() + "\" }, { \"Y\", \"" + region.Y.ToString() + "\" }, { \"Width\", \"" + region.Width.ToString() + "\" }, { \"Height\", \"" + region.Height.ToString() + "\" } }");
                        rIndex += 1;
                    }
                }
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs what moved the focus, with "FocusSource" as the default name, as the enum's
        /// ToString under a SourceType field.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, CefFocusSource source, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "FocusSource" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }
                logString.AppendFormat(" [SourceType: {0}],", source.ToString());
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs the features a page asked for when opening a popup, with "PopupFeatures" as the
        /// default name: whether it is a popup and the requested position and size. A null object
        /// prints NULL.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IPopupFeatures popupFeatures, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "PopupFeatures" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (popupFeatures == default(IPopupFeatures))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // These five fields are written in fixed order, position before size, matching the
                // WindowInfo overload.
                logString.AppendFormat(" [IsPopup: {0}],", popupFeatures.IsPopup);
                logString.AppendFormat(" [X: {0}],", popupFeatures.X);
                logString.AppendFormat(" [Y: {0}],", popupFeatures.Y);
                logString.AppendFormat(" [Width: {0}],", popupFeatures.Width);
                logString.AppendFormat(" [Height: {0}],", popupFeatures.Height);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs the settings for creating a window, with "WindowInfo" as the default name: window
        /// name, the two style values, whether windowless rendering is on, and position and size. A
        /// null object prints NULL.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, IWindowInfo windowInfo, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "WindowInfo" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (windowInfo == default(IWindowInfo))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                logString.AppendFormat(" [WindowName: {0}],", windowInfo.WindowName);
                // Style and ExStyle go through ToString, so they show whatever text their type
                // gives rather than a named style list.
                logString.AppendFormat(" [Style: {0}],", windowInfo.Style.ToString());
                logString.AppendFormat(" [ExStyle: {0}],", windowInfo.ExStyle.ToString());
                logString.AppendFormat(" [WindowlessRenderingEnabled: {0}],", windowInfo.WindowlessRenderingEnabled);
                logString.AppendFormat(" [X: {0}],", windowInfo.X);
                logString.AppendFormat(" [Y: {0}],", windowInfo.Y);
                logString.AppendFormat(" [Width: {0}],", windowInfo.Width);
                logString.AppendFormat(" [Height: {0}],", windowInfo.Height);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a loading-state change, with "LoadingStateChangedEventArgs" as the default name, as
        /// four True/False fields: loading, can reload, can go back and can go forward.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, LoadingStateChangedEventArgs loadingStateChangedArgs, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "LoadingStateChangedEventArgs" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // A null args object prints NULL; otherwise all four flags are read.
                if (loadingStateChangedArgs == default(LoadingStateChangedEventArgs))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                logString.AppendFormat(" [IsLoading: {0}],", loadingStateChangedArgs.IsLoading);
                logString.AppendFormat(" [CanReload: {0}],", loadingStateChangedArgs.CanReload);
                logString.AppendFormat(" [CanGoBack: {0}],", loadingStateChangedArgs.CanGoBack);
                logString.AppendFormat(" [CanGoForward: {0}],", loadingStateChangedArgs.CanGoForward);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs the start of a frame load, with "FrameLoadStartEventArgs" as the default name: the
        /// transition type and the URL being loaded.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, FrameLoadStartEventArgs frameLoadStartArgs, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "FrameLoadStartEventArgs" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // A null args object prints NULL; otherwise both fields are read directly from it.
                if (frameLoadStartArgs == default(FrameLoadStartEventArgs))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                logString.AppendFormat(" [TransitionType: {0}],", frameLoadStartArgs.TransitionType);
                logString.AppendFormat(" [Url: {0}],", frameLoadStartArgs.Url);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs the end of a frame load, with "FrameLoadEndEventArgs" as the default name: the HTTP
        /// status code and the URL.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, FrameLoadEndEventArgs frameLoadEndArg, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "FrameLoadEndEventArgs" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (frameLoadEndArg == default(FrameLoadEndEventArgs))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // The status code goes through ToString, so a numeric code such as 404 prints as
                // its digits.
                logString.AppendFormat(" [HttpStatusCode: {0}],", frameLoadEndArg.HttpStatusCode.ToString());
                logString.AppendFormat(" [Url: {0}],", frameLoadEndArg.Url);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a failed load, with "LoadErrorEventArgs" as the default name: the error code, the
        /// error text and the URL that failed.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, LoadErrorEventArgs loadErrorArgs, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "LoadErrorEventArgs" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (loadErrorArgs == default(LoadErrorEventArgs))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // ErrorCode is written through ToString, so a named member prints by name and an
                // unnamed value prints as its number.
                logString.AppendFormat(" [ErrorCode: {0}],", loadErrorArgs.ErrorCode.ToString());
                logString.AppendFormat(" [ErrorText: {0}],", loadErrorArgs.ErrorText);
                logString.AppendFormat(" [FailedUrl: {0}],", loadErrorArgs.FailedUrl);
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs a JavaScript exception, with "JavascriptException" as the default name. Basic
        /// output is its message, and detail mode adds the stack trace. A null exception prints
        /// NULL.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, JavascriptException exception, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "JavascriptException" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                if (exception == default(JavascriptException))
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // Message alone keeps non-detailed lines short; the stack trace can span many
                // frames.
                logString.AppendFormat(" [Message: {0}],", exception.Message);
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                logString.AppendFormat(" [StackTrace: {0}],", exception.StackTrace);
                return logString.ToString();
            }
            catch (Exception exceptionLog)
            {
                // The catch variable is named exceptionLog because the parameter already uses the
                // name exception. C# does not allow a local in the same method to reuse a
                // parameter's name.
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exceptionLog);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// Logs two tiers of named values, with "Parameters" as the default name. The basic
        /// dictionary is always written as "[Parameters: ...]", and the detail dictionary is added
        /// as "[DetailParameters: ...]" only in detail mode. Each entry becomes a quoted key/value
        /// pair, and array values are expanded in braces. An absent or empty tier prints its field
        /// as NULL, and NULL alone is printed only when both dictionaries are null.
        /// </summary>
        internal String GenerateLogString(String methodIdentifier, Dictionary<String, Object> basicParameters, Dictionary<String, Object> detailParameters, String loggingObject = null, Boolean detailLoggingEnabled = false)
        {
            String effectiveLoggingObject = (String.IsNullOrEmpty(loggingObject) ? "Parameters" : loggingObject);
            String detailLoggingIdentifier = methodIdentifier + "-DetailLogging-" + effectiveLoggingObject;
            try
            {
                StringBuilder logString = new StringBuilder();
                logString.Append("Option " + effectiveLoggingObject + ":");
                if (!detailLoggingEnabled)
                {
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase) && Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingEnabled = true;
                    }
                    else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject) && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging-" + effectiveLoggingObject].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        detailLoggingIdentifier = methodIdentifier.Substring(0, methodIdentifier.LastIndexOf("-")) + "-DetailLogging-" + effectiveLoggingObject;
                        if (Config.ConfigOptionExistAndIsNotNull(detailLoggingIdentifier) && Config.WindowsClientConfigOptions[detailLoggingIdentifier].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            detailLoggingEnabled = true;
                        }
                    }
                }

                // Both tiers must be null for the bare NULL. An empty basic dictionary with a null
                // detail one still gives " [Parameters: NULL],".
                if (basicParameters == null && detailParameters == null)
                {
                    logString.Append(" NULL");
                    return logString.ToString();
                }
                // Null and empty basic dictionaries take the same else branch, so the log cannot
                // tell them apart.
                if (basicParameters != null && basicParameters.Count > 0)
                {
                    StringBuilder preferenceItems = new StringBuilder();
                    if (basicParameters != null && basicParameters.Count > 0)
                    {
                        Int32 preferenceCount = 0;
                        // Pairs appear in the dictionary's own enumeration order, which Dictionary
                        // does not promise to be insertion order.
                        foreach (String keyPreference in basicParameters.Keys)
                        {
                            String valueString = String.Empty;
                            if (basicParameters[keyPreference] != null && basicParameters[keyPreference].GetType().IsArray)
                            {
                                Array itemAsArray = (Array)basicParameters[keyPreference];
                                if (itemAsArray != null && itemAsArray.Length > 0)
                                {
                                    valueString = " { ";
                                    Int32 itemArrayCount = 0;
                                    foreach (Object itemArrayItem in itemAsArray)
                                    {
                                        String arrayItemString = itemArrayItem != null ? "\"" + itemArrayItem.ToString() + "\"" : "NULL";
                                        if (itemArrayCount > 0)
                                        {
                                            valueString += ", " + "\"" + arrayItemString + "\"";
                                        }
                                        else
                                        {
                                            valueString += "\"" + arrayItemString + "\"";
                                        }
                                        itemArrayCount += 1;
                                    }
                                    valueString += " }";
                                }
                            }
                            else
                            {
                                // A null value prints unquoted NULL and any other scalar is
                                // quoted, so a value that is the string "NULL" still looks
                                // different.
                                valueString = basicParameters[keyPreference] != null ? "\"" + basicParameters[keyPreference].ToString() + "\"" : "NULL";
                            }
                            if (preferenceCount > 0)
                            {
                                preferenceItems.Append(", { \"" + keyPreference + "\", " + valueString + " }");
                            }
                            else
                            {
                                preferenceItems.Append("{ \"" + keyPreference + "\", " + valueString + " }");
                            }
                            preferenceCount += 1;
                        }
                    }
                    // For basic {"Url": "x", "Count": 3} this writes " [Parameters: { "Url", "x"
                    // }, { "Count", "3" }],". The number 3 is written with ToString and then
                    // quoted like any other scalar.
                    logString.AppendFormat(" [Parameters: {0}],", preferenceItems.ToString());
                }
                else
                {
                    // Written for a null or empty basic tier, so the Parameters field is present
                    // on every non-NULL line.
                    logString.AppendFormat(" [Parameters: NULL],");
                }
                // Without detail logging, detailParameters is never read, so an expensive or large
                // detail dictionary costs only what the caller spent building it.
                if (!detailLoggingEnabled)
                {
                    return logString.ToString();
                }
                // Same pair format as the basic tier. An absent or empty detail dictionary prints
                // " [DetailParameters: NULL],".
                if (detailParameters != null && detailParameters.Count > 0)
                {
                    StringBuilder preferenceItems = new StringBuilder();
                    if (detailParameters != null && detailParameters.Count > 0)
                    {
                        Int32 preferenceCount = 0;
                        foreach (String keyPreference in detailParameters.Keys)
                        {
                            String valueString = String.Empty;
                            if (detailParameters[keyPreference] != null && detailParameters[keyPreference].GetType().IsArray)
                            {
                                Array itemAsArray = (Array)detailParameters[keyPreference];
                                if (itemAsArray != null && itemAsArray.Length > 0)
                                {
                                    valueString = " { ";
                                    Int32 itemArrayCount = 0;
                                    foreach (Object itemArrayItem in itemAsArray)
                                    {
                                        String arrayItemString = itemArrayItem != null ? "\"" + itemArrayItem.ToString() + "\"" : "NULL";
                                        if (itemArrayCount > 0)
                                        {
                                            valueString += ", " + "\"" + arrayItemString + "\"";
                                        }
                                        else
                                        {
                                            valueString += "\"" + arrayItemString + "\"";
                                        }
                                        itemArrayCount += 1;
                                    }
                                    valueString += " }";
                                }
                            }
                            else
                            {
                                valueString = detailParameters[keyPreference] != null ? "\"" + detailParameters[keyPreference].ToString() + "\"" : "NULL";
                            }
                            if (preferenceCount > 0)
                            {
                                preferenceItems.Append(", { \"" + keyPreference + "\", " + valueString + " }");
                            }
                            else
                            {
                                preferenceItems.Append("{ \"" + keyPreference + "\", " + valueString + " }");
                            }
                            preferenceCount += 1;
                        }
                    }
                    // With basic {"Url": "x"}, no detail dictionary and detail on, the full line
                    // is "Option Parameters: [Parameters: { "Url", "x" }], [DetailParameters:
                    // NULL],".
                    logString.AppendFormat(" [DetailParameters: {0}],", preferenceItems.ToString());
                }
                else
                {
                    logString.AppendFormat(" [DetailParameters: NULL],");
                }
                return logString.ToString();
            }
            catch (Exception exception)
            {
                Logger.Warn("An Exception occurred while processing logging object '" + effectiveLoggingObject + "'!", exception);
                return "Option " + effectiveLoggingObject + ": ERROR";
            }
        }

        /// <summary>
        /// A direct cast with no conversion. A null input returns null for a reference type and
        /// throws NullReferenceException for a non-nullable value type. A boxed value must be
        /// exactly of type T, so CastObject&lt;long&gt; on a boxed int 5 throws
        /// InvalidCastException.
        /// </summary>
        public T CastObject<T>(Object input)
        {
            return (T)input;
        }
        /// <summary>
        /// Converts through Convert.ChangeType, so the input must support IConvertible for a real
        /// conversion. Strings are parsed with the current culture: "42" becomes 42 for int, and
        /// "abc" throws FormatException. A boxed int 5 becomes 5L for long. A null input returns
        /// null for a reference type and throws InvalidCastException for a value type, and a
        /// Nullable target such as int? also throws InvalidCastException.
        /// </summary>
        public T ConvertObject<T>(Object input)
        {
            return (T)Convert.ChangeType(input, typeof(T));
        }
    }

}
