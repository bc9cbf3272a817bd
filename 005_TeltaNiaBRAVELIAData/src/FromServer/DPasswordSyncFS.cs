/*
 * Holds a server-supplied list of sync targets, the operation for the primary target and a
 * multiselect flag, and builds its text form through ToStringSupport.
 */
using System.Collections.Generic;

using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Interface;

namespace TeltaNia.BRAVELIA.Data.FromServer
{
    public class DPasswordSyncFS
    {
        /// <summary>
        /// As a const, this string is compiled into each calling assembly, so changing it requires
        /// those callers to be rebuilt.
        /// </summary>
        public const string SessionKey = "PasswordSyncFS";

        /// <summary>
        /// No initializer, so the list is null until it is assigned.
        /// </summary>
        public List<DSyncTargetFS> SyncTargetList { get; set; }
        public PrimaryTargetOperation PrimaryTargetOperation { get; set; }
        public bool UseMultiselect { get; set; }

        public override string ToString()
        {
            return new ToStringSupport().ToString(this);
        }
    }
}
