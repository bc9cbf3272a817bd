using System.Collections.Generic;

namespace TeltaNia.PasswordManager.WindowsClient.Common.AuditSystem
{
    /// <summary>
    /// Collects the audit entries of one handler call; Flush hands them to the audit system in
    /// the order they were logged and empties the cache.
    /// </summary>
    internal class AuditEntryCache
    {
        private readonly List<DAuditEntry> zEntries = new List<DAuditEntry>();

        internal void LogAuditEntry(DAuditEntry auditEntry)
        {
            if (auditEntry == null) return;
            lock (zEntries) zEntries.Add(auditEntry);
        }

        internal void Flush()
        {
            DAuditEntry[] entries;
            lock (zEntries)
            {
                entries = zEntries.ToArray();
                zEntries.Clear();
            }
            AuditSystem.Add(entries);
        }
    }
}
