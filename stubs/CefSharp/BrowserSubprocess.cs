// Stand-in for CefSharp (no registry serves it here): the render subprocess host that BrowserRenderer hands its
// render process handler to, and a V8 context stand-in. No Chromium renderer and no JavaScript engine exist here:
// Main creates one frame context holding the window's built-in global functions, hands it to the handler as the
// render process does for a new page (OnWebKitInitialized, OnContextCreated, OnContextReleased) and returns 0.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using CefSharp.Internals;
using CefSharp.RenderProcess;

namespace CefSharp.BrowserSubprocess
{
    public class WcfBrowserSubprocessExecutable
    {
        public int Main(string[] args, IRenderProcessHandler handler = null)
        {
            if (handler == null) return 0;
            handler.OnWebKitInitialized();
            var browser = new Browser(null, false);
            var frame = browser.MainFrame;
            using (var context = new V8Context())
            {
                handler.OnContextCreated(browser, frame, context);
                handler.OnContextReleased(browser, frame, context);
            }
            return 0;
        }
    }
}

namespace CefSharp.RenderProcess
{
    /// <summary>
    /// A frame's global scope without a script engine: it knows which global functions exist and runs only the
    /// statements a render process handler uses on them: "NAME=function(){};", "delete NAME;", "NAME;" or "NAME();",
    /// and "if (typeof NAME !== 'x') { } else { throw 'message'; }". Anything else fails with a V8Exception.
    /// </summary>
    public class V8Context : IV8Context
    {
        private const string Name = @"(?:window\.)?([A-Za-z_$][\w$]*(?:\.[A-Za-z_$][\w$]*)*)";

        public V8Context()
        {
            Globals = new HashSet<string>(new[]
            {
                "alert", "confirm", "prompt", "print", "open", "close", "focus", "blur", "fetch", "postMessage",
                "setTimeout", "setInterval", "clearTimeout", "clearInterval", "atob", "btoa", "find", "stop",
                "history.back", "history.forward", "history.go", "location.reload", "location.assign", "location.replace",
                "console.log", "document.write", "document.open", "document.close", "navigator.sendBeacon"
            });
        }

        /// <summary>The global functions defined in this context.</summary>
        public HashSet<string> Globals { get; private set; }

        public bool Execute(string code, string scriptUrl, int startLine, out V8Exception exception)
        {
            exception = null;
            var statement = (code ?? "").Trim();
            Match m;
            if ((m = Regex.Match(statement, @"^" + Name + @"\s*=\s*function\s*\(\s*\)\s*\{\s*\}\s*;?$")).Success)
            {
                Globals.Add(m.Groups[1].Value);
                return true;
            }
            if ((m = Regex.Match(statement, @"^delete\s+" + Name + @"\s*;?$")).Success)
            {
                Globals.Remove(m.Groups[1].Value);
                return true;
            }
            if ((m = Regex.Match(statement, @"^if\s*\(\s*typeof\s+" + Name + @"\s*!==\s*'([^']*)'\s*\)\s*\{\s*\}\s*else\s*\{\s*throw\s+'([^']*)'\s*;\s*\}$")).Success)
            {
                var type = Globals.Contains(m.Groups[1].Value) ? "function" : "undefined";
                if (type != m.Groups[2].Value) return true;
                exception = new V8Exception("Uncaught " + m.Groups[3].Value);
                return false;
            }
            if ((m = Regex.Match(statement, @"^" + Name + @"\s*(\(\s*\))?\s*;*$")).Success)
            {
                if (Globals.Contains(m.Groups[1].Value)) return true;
                exception = new V8Exception("Uncaught ReferenceError: " + m.Groups[1].Value + " is not defined");
                return false;
            }
            exception = new V8Exception("The stand-in has no JavaScript engine; the script was not run.");
            return false;
        }

        public void Dispose() { }
    }
}
