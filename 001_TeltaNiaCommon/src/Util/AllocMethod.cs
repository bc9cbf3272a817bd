/*
 * Internal choice between HGlobal and CoTaskMem unmanaged memory allocation.
 */
namespace TeltaNia.Common.Util {
    internal enum AllocMethod {
        HGlobal,
        CoTaskMem
    }
}
