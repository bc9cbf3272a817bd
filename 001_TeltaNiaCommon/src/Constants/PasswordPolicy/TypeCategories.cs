/*
 * Splits policy types into pre-validation and password validation; Undefined is the zero default.
 */
namespace TeltaNia.Common.Constants.PasswordPolicy
{
    public enum TypeCategories
    {
        Undefined,
        PreValidation,
        PasswordValidation
    }
}
