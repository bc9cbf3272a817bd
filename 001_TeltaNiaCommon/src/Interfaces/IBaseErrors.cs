/*
 * An error exposed as a code string plus a separate log text.
 */
namespace TeltaNia.Common.Interfaces {
    public interface IBaseErrors {
        string Code { get; }
        string Log { get; }
    }
}
