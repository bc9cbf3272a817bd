/*
 * Policy rule groups whose member names match six key enums in this namespace; Undefined is zero.
 */
namespace TeltaNia.Common.Constants.PasswordPolicy
{
    public enum Types
    {
        Undefined,
        Basic,
        Complex,
        BreachedPasswords,
        HistoryBasic,
        HistoryComplex1,
        HistoryComplex2
    }
}
