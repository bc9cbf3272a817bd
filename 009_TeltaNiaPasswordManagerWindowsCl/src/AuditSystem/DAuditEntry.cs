using System;

namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    /// <summary>
    /// One audit entry as the browser handlers report it: log severity, security relevancy
    /// status ("-", "Allow", "Deny", "Uncertain", "Breach"), source, sub source, module, text and
    /// an optional multi-line text. AuditSystem gives it its Id and Group when it reaches the
    /// audit table; the source shows in the viewer's Source column, the module in Proxy Module.
    /// </summary>
    internal class DAuditEntry
    {
        internal DAuditEntry(string level, string status, string originType, string methodName, string type, string text, string message1 = null)
        {
            Time = DateTime.Now;
            Level = level;
            Status = status;
            Source = originType;
            SubSource = methodName;
            ProxyModule = type;
            Text = text;
            Details = message1;
        }

        internal DateTime Time { get; private set; }
        internal string Level { get; private set; }
        internal string Status { get; private set; }
        internal string Source { get; private set; }
        internal string SubSource { get; private set; }
        internal string ProxyModule { get; private set; }
        internal string Text { get; private set; }
        internal string Details { get; private set; }

        /// <summary>
        /// The text followed by the multi-line text, as the viewer's details panel and text
        /// filter see it.
        /// </summary>
        internal string TextComplete
        {
            get { return string.IsNullOrEmpty(Details) ? Text : Text + "\n\n" + Details; }
        }
    }
}
