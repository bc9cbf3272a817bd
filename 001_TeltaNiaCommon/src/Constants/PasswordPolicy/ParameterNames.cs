/*
 * Says whether a policy parameter is one Value or a ValueList; Undefined is zero.
 */
namespace TeltaNia.Common.Constants.PasswordPolicy
{
    public enum ParameterNames
    {
        Undefined,
        Value,
        ValueList
    }
}
