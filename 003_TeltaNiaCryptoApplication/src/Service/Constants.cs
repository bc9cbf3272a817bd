/*
 * Shared constants: three sizes of one byte each, plus single-byte arrays holding the values one,
 * zero and an entropy value.
 */
using System.Diagnostics;

namespace TeltaNia.Crypto.Application.Service
{
    static class Constants
    {
        internal static readonly int SIZE_TYPE = 1;
        internal static readonly int SIZE_ID = 1;
        internal static readonly int SIZE_VERSION = 1;

        /// <summary>
        /// DebuggerBrowsable Never hides these arrays from debugger variable windows, but code can
        /// still read them.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly byte[] TRUE = { 1 };
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly byte[] FALSE = { 0 };

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly byte[] ENTROPY = { 1 };
    }
}
