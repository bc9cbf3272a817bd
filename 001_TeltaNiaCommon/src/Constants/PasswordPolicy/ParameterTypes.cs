/*
 * Kinds of data a policy parameter can hold, mostly as single and list pairs; Undefined is zero.
 */
namespace TeltaNia.Common.Constants.PasswordPolicy
{
    public enum ParameterTypes
    {
        Undefined,
        Integer,
        IntegerList,
        String,
        StringList,
        UserContextId,
        UserContextIdList,
        UserContextType,
        UserContextTypeList,
        FileName,
        Boolean
    }
}
