/*
 * Decides whether a browser request or response may proceed by checking it against an ordered list
 * of configured browse restrictions. Execute walks that list, skips disabled entries, rejects
 * unknown types and asks Matches whether each entry applies. Matches checks phase, scope and
 * frames through Applies and FrameApplies, then every criterion in use through MatchValue's
 * regular expressions. The context comes from the engine's Phase, Scope, SourceFrame, TargetFrame,
 * Request, Response and ChromiumWebBrowser properties. The outcome is returned through out
 * parameters, and each decision or failure is written through Log to both the logger and the audit
 * entry cache.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CefSharp;
using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserCommon.BrowseRestriction
{
    internal partial class BrowseRestrictionEngine
    {
        /// <summary>
        /// One static logger is shared by every engine instance; it is used for tracing, verbose
        /// mismatch messages, errors and Log's info output.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(BrowseRestrictionEngine));

        /// <summary>
        /// Decides the request (or response) against the configured browse restrictions
        /// (Config.WindowsClientConfig.BrowseRestrictions), in their order; the first enabled
        /// restriction whose phase, scope, frames and every used criterion match decides ("allow"
        /// or "deny"). With no restriction configured nothing is restricted; with restrictions
        /// configured and none matching, the action is denied.
        /// Returns false when the evaluation could not complete (no configuration, a restriction
        /// with an unknown type or match method, an invalid pattern); callers then deny.
        /// status: number of the deciding restriction (1-based), 0 when none matched, 100 and up
        /// when the evaluation failed; statusText describes it. reportingType: 1 when the deciding
        /// restriction's behavior is "visible", otherwise 0; reportingText is then the text to show.
        /// </summary>
        internal bool Execute(out bool allowed, out int status, out string statusText, out int reportingType, out string reportingText)
        {
            // tracer.Success is called only just before the two returns of true, so failure exits
            // and exceptions leave the trace unmarked.
            using (Tracer tracer = Tracer.GetTracer(Logger))
            {
                // The out values start as a failed evaluation (deny, status 100), so the
                // missing-configuration exit needs to set only statusText.
                allowed = false;
                status = 100;
                statusText = null;
                reportingType = 0;
                reportingText = null;
                try
                {
                    if (Config.WindowsClientConfig == null)
                    {
                        statusText = "BrowseRestriction: the Windows Client configuration is not available.";
                        Log("Warn", "-", statusText);
                        return false;
                    }

                    // A null list is treated as empty, which leads to the "nothing is restricted"
                    // result with allowed set to true.
                    var restrictions = Config.WindowsClientConfig.BrowseRestrictions ?? new List<DBrowseRestriction>();
                    // Detail logging is on only when the option exists and equals "True" in any
                    // case. It enables the verbose mismatch messages and sets the detail flag
                    // passed to GenerateLogString for a matching restriction.
                    bool detailLogging = Config.ConfigOptionExistAndIsNotNull("BrowserWindow-BrowserSettings-DetailLogging")
                        && Config.WindowsClientConfigOptions["BrowserWindow-BrowserSettings-DetailLogging"].Equals("True", StringComparison.OrdinalIgnoreCase);

                    for (int index = 0; index < restrictions.Count; index++)
                    {
                        var restriction = restrictions[index];
                        // Skipped entries still advance index, so reported numbers keep their
                        // place in the configured list: if the first entry is disabled, the third
                        // still reports as #3.
                        if (restriction == null || !"Enabled".Equals(restriction.Status, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }

                        // The type is checked before Matches, so an unknown type ends the whole
                        // evaluation with status 101 even if that restriction would not have
                        // applied. Restrictions after it are never evaluated.
                        bool isAllow = "allow".Equals(restriction.Type, StringComparison.OrdinalIgnoreCase);
                        if (!isAllow && !"deny".Equals(restriction.Type, StringComparison.OrdinalIgnoreCase))
                        {
                            status = 101;
                            statusText = $"BrowseRestriction #{index + 1} has the unknown type '{restriction.Type}'.";
                            Log("Warn", "-", statusText, HelperMethods.GenerateLogString(CallingMethodIdentifier, restriction, "BrowseRestriction", $"BrowseRestriction #{index + 1}:", true));
                            return false;
                        }

                        string mismatch;
                        // mismatch names the first check that failed and is used only for the
                        // verbose message.
                        if (!Matches(restriction, out mismatch))
                        {
                            if (detailLogging && Logger.IsVerboseEnabled)
                            {
                                Logger.Verbose($"BrowseRestriction #{index + 1} does not apply ({mismatch}).");
                            }
                            continue;
                        }

                        // The first matching restriction decides and the loop ends, so list order
                        // sets priority among restrictions that overlap.
                        allowed = isAllow;
                        status = index + 1;
                        // Example: a second entry of type "deny" with Info "ads" gives
                        // "BrowseRestriction #2 (deny) matched: ads."; with empty Info the colon
                        // part is left out.
                        statusText = $"BrowseRestriction #{index + 1} ({restriction.Type}) matched{(string.IsNullOrEmpty(restriction.Info) ? "" : ": " + restriction.Info)}.";
                        if ("visible".Equals(restriction.Behavior, StringComparison.OrdinalIgnoreCase))
                        {
                            reportingType = 1;
                            // A Scope of "Navigate" is reported as "Navigation" and any other
                            // scope as "Loading". The URL part is empty when there is no Request.
                            reportingText = string.Format("{0} of url '{1}' {2} by BrowseRestriction configuration!", Scope == "Navigate" ? "Navigation" : "Loading", Request != null ? Request.Url : null, isAllow ? "allowed" : "rejected");
                        }
                        // The audit level is "Permission" with status "Allow" or "Deny". Full
                        // restriction details are included only when detail logging is on.
                        Log("Permission", isAllow ? "Allow" : "Deny", statusText, HelperMethods.GenerateLogString(CallingMethodIdentifier, restriction, "BrowseRestriction", $"BrowseRestriction #{index + 1}:", detailLogging));
                        tracer.Success();
                        return true;
                    }

                    // Only a truly empty list allows. A list whose entries are all disabled has
                    // Count above 0 and is therefore denied: for example, two disabled entries
                    // give allowed false and status 0.
                    allowed = restrictions.Count == 0;
                    status = 0;
                    statusText = restrictions.Count == 0
                        ? "No BrowseRestriction is configured; nothing is restricted."
                        : "No BrowseRestriction matched; the action is denied.";
                    Log("Permission", allowed ? "Allow" : "Deny", statusText);
                    tracer.Success();
                    return true;
                }
                catch (Exception ex)
                {
                    allowed = false;
                    // This branch catches what MatchValue throws for an unknown match method or an
                    // invalid pattern, and anything else thrown during evaluation. All of these
                    // report status 102, while an unknown type is reported as 101.
                    status = 102;
                    statusText = "BrowseRestriction evaluation failed: " + ex.Message;
                    Logger.Error("An Exception occurred!", ex);
                    Log("Warn", "-", statusText);
                    return false;
                }
            }
        }

        /// <summary>
        /// True when the restriction applies to this engine's phase, scope, frames and every
        /// criterion whose match method is set. A response criterion never matches in the request
        /// phase.
        /// </summary>
        private bool Matches(DBrowseRestriction restriction, out string mismatch)
        {
            mismatch = null;
            // The checks run in a fixed order and stop at the first failure, so mismatch always
            // names one check: phase, then scope, then the two frames, then the criteria.
            if (!Applies(restriction.Phase, Phase)) { mismatch = "Phase"; return false; }
            if (!Applies(restriction.Scope, Scope)) { mismatch = "Scope"; return false; }
            if (!FrameApplies(restriction.SourceFrame, SourceFrame)) { mismatch = "SourceFrame"; return false; }
            if (!FrameApplies(restriction.TargetFrame, TargetFrame)) { mismatch = "TargetFrame"; return false; }

            // Without a valid source frame, the browser's current address stands in as the source
            // URL and may itself be null.
            string sourceUrl = SourceFrame != null && SourceFrame.IsValid ? SourceFrame.Url : ChromiumWebBrowser?.Address;
            // All criteria whose match method is set must match, and they are tested in list
            // order. An item with a true last field can only match once a response exists.
            var criteria = new List<Tuple<string, string, string, string, bool, string, bool>>()
            {
                // name, value, pattern, match method, ignore case, regexp variant, needs a response
                Tuple.Create("SourceUrl", sourceUrl, restriction.SourceUrlMatchValue, restriction.SourceUrlMatchMethod, restriction.SourceUrlMatchOptionIgnoreCase, restriction.SourceUrlMatchOptionRegExpVariant, false),
                Tuple.Create("RequestMethod", Request?.Method, restriction.RequestMethodMatchValue, restriction.RequestMethodMatchMethod, restriction.RequestMethodMatchOptionIgnoreCase, restriction.RequestMethodMatchOptionRegExpVariant, false),
                Tuple.Create("RequestReferrerUrl", Request?.ReferrerUrl, restriction.RequestReferrerUrlMatchValue, restriction.RequestReferrerUrlMatchMethod, restriction.RequestReferrerUrlMatchOptionIgnoreCase, restriction.RequestReferrerUrlMatchOptionRegExpVariant, false),
                Tuple.Create("RequestResourceType", Request?.ResourceType.ToString(), restriction.RequestResourceTypeMatchValue, restriction.RequestResourceTypeMatchMethod, restriction.RequestResourceTypeMatchOptionIgnoreCase, restriction.RequestResourceTypeMatchOptionRegExpVariant, false),
                Tuple.Create("RequestTransitionType", Request?.TransitionType.ToString(), restriction.RequestTransitionTypeMatchValue, restriction.RequestTransitionTypeMatchMethod, restriction.RequestTransitionTypeMatchOptionIgnoreCase, restriction.RequestTransitionTypeMatchOptionRegExpVariant, false),
                Tuple.Create("RequestUrl", Request?.Url, restriction.RequestUrlMatchValue, restriction.RequestUrlMatchMethod, restriction.RequestUrlMatchOptionIgnoreCase, restriction.RequestUrlMatchOptionRegExpVariant, false),
                Tuple.Create("RequestMimeType", Request?.Headers?["Content-Type"], restriction.RequestMimeTypeMatchValue, restriction.RequestMimeTypeMatchMethod, restriction.RequestMimeTypeMatchOptionIgnoreCase, restriction.RequestMimeTypeMatchOptionRegExpVariant, false),
                Tuple.Create("RequestHeader", HeaderValue(Request?.Headers, restriction.RequestHeaderMatchAttribute), restriction.RequestHeaderMatchValue, restriction.RequestHeaderMatchMethod, restriction.RequestHeaderMatchOptionIgnoreCase, restriction.RequestHeaderMatchOptionRegExpVariant, false),
                Tuple.Create("ResponseMimeType", Response?.MimeType, restriction.ResponseMimeTypeMatchValue, restriction.ResponseMimeTypeMatchMethod, restriction.ResponseMimeTypeMatchOptionIgnoreCase, restriction.ResponseMimeTypeMatchOptionRegExpVariant, true),
                Tuple.Create("ResponseHeader", HeaderValue(Response?.Headers, restriction.ResponseHeaderMatchAttribute), restriction.ResponseHeaderMatchValue, restriction.ResponseHeaderMatchMethod, restriction.ResponseHeaderMatchOptionIgnoreCase, restriction.ResponseHeaderMatchOptionRegExpVariant, true),
            };
            foreach (var criterion in criteria)
            {
                // A criterion without a match method is ignored, whatever pattern it has
                // configured.
                if (string.IsNullOrEmpty(criterion.Item4))
                {
                    continue;
                }
                // In the request phase Response is null, so a restriction that uses any response
                // criterion never applies there.
                if (criterion.Item7 && Response == null)
                {
                    mismatch = criterion.Item1 + " (no response yet)";
                    return false;
                }
                // The tuple order differs from MatchValue's parameter order, so value, method and
                // pattern are passed explicitly by position.
                if (!MatchValue(criterion.Item2, criterion.Item4, criterion.Item3, criterion.Item5, criterion.Item6))
                {
                    mismatch = criterion.Item1;
                    return false;
                }
            }
            return true;
        }

        /// <summary>An empty or "*" restriction value applies to everything, otherwise it must name the value.</summary>
        private static bool Applies(string restrictionValue, string value)
        {
            // A null engine value only satisfies an empty or "*" restriction value, since Equals
            // with null returns false.
            return string.IsNullOrEmpty(restrictionValue) || restrictionValue == "*" || restrictionValue.Equals(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Frame restriction: empty or "*" for any frame, "main" or "sub" by the frame's place, otherwise the frame's name.</summary>
        private static bool FrameApplies(string restrictionValue, IFrame frame)
        {
            if (string.IsNullOrEmpty(restrictionValue) || restrictionValue == "*")
            {
                return true;
            }
            // A missing or invalid frame satisfies only the wildcard, never "main", "sub" or a
            // name.
            if (frame == null || !frame.IsValid)
            {
                return false;
            }
            if (restrictionValue.Equals("main", StringComparison.OrdinalIgnoreCase))
            {
                return frame.IsMain;
            }
            if (restrictionValue.Equals("sub", StringComparison.OrdinalIgnoreCase))
            {
                return !frame.IsMain;
            }
            return restrictionValue.Equals(frame.Name, StringComparison.OrdinalIgnoreCase);
        }

        private static string HeaderValue(System.Collections.Specialized.NameValueCollection headers, string name)
        {
            // No header name in the restriction means no value, which MatchValue then treats as
            // "". The NameValueCollection indexer returns null for an absent header and
            // comma-joins repeated values.
            return headers == null || string.IsNullOrEmpty(name) ? null : headers[name];
        }

        /// <summary>
        /// "regexp": the value matches the pattern; "nregexp": it does not. A missing value counts
        /// as "". The variant "ECMAScript" selects ECMAScript pattern rules. Any other method throws,
        /// which ends the evaluation as failed.
        /// </summary>
        private static bool MatchValue(string value, string method, string pattern, bool ignoreCase, string variant)
        {
            // Options combine: "ECMAScript" together with ignore-case sets both flags, and any
            // other variant keeps .NET pattern rules.
            var options = RegexOptions.None;
            if ("ECMAScript".Equals(variant, StringComparison.OrdinalIgnoreCase))
            {
                options |= RegexOptions.ECMAScript;
            }
            if (ignoreCase)
            {
                options |= RegexOptions.IgnoreCase;
            }
            // method is non-null here because Matches skips criteria with an empty method. The
            // method name itself is matched in any case: "NRegExp" works like "nregexp".
            switch (method.ToLowerInvariant())
            {
                case "regexp":
                    // With a null pattern the empty pattern matches every value, so "regexp" is
                    // then always true and "nregexp" always false. An invalid pattern makes
                    // Regex.IsMatch throw, and Execute reports that as status 102.
                    return Regex.IsMatch(value ?? "", pattern ?? "", options);
                case "nregexp":
                    return !Regex.IsMatch(value ?? "", pattern ?? "", options);
                default:
                    throw new ArgumentException($"Unknown match method '{method}'.");
            }
        }

        /// <summary>
        /// Info output needs the logger's info level. The audit entry needs both audit flags and a
        /// cache. When details are empty, the audit entry carries DetailLoggingText instead.
        /// </summary>
        private void Log(string level, string auditStatus, string text, string details = null)
        {
            if (Logger.IsInfoEnabled)
            {
                Logger.Info(text + (string.IsNullOrEmpty(details) ? "" : "\n" + details));
            }
            if (Config.LogToAuditSystemEnabled && Config.LogToAuditSystemActivated && AuditEntryCache != null)
            {
                AuditEntryCache.LogAuditEntry(new DAuditEntry(level, auditStatus, CallingHandlerName, CallingMethodName, "BrowseRestrictionEngine", text, string.IsNullOrEmpty(details) ? DetailLoggingText : details));
            }
        }
    }
}
