/*
 * Holds a hardware signature, an issuer signature, a validity end time, a challenge timestamp and
 * a list of DSerializedDataContainer items, and derives from BaseSerializableData over its own
 * type.
 */
using TeltaNia.Common;
using TeltaNia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace TeltaNia.BRAVELIA.Data.Administration
{
    public class ExchangeData : BaseSerializableData<ExchangeData>, IBaseSerializableData
    {
        public String HardwareSignature { get; set; }

        public String IssuerSignature { get; set; }

        public DateTime ValidUntil { get; set; }

        public DateTime ChallengeTimestamp { get; set; }

        /// <summary>
        /// This auto-property has no initializer, so the list is null until assigned. Likewise, the
        /// two DateTime values start at DateTime.MinValue and both signatures start as null.
        /// </summary>
        public List<DSerializedDataContainer> DataContainerList { get; set; }


    }
}
