namespace TeltaNia.Common.Constants.PasswordPolicy
{
    /// <summary>
    /// This enum specifies the key configuration names for the basic reference of the password policy.
    /// The keys has been categorized in to Basic, Dictionary, TimeLimit, Encryption, Complexity
    /// Refer documentation to know the description of each configuration settings.
    /// Also refer the PKID config IO.ini to verify if the specified settings is getting linked with the below keys correctly.
    /// </summary>
    public enum ReferenceBasic
    {
        /// <summary>
        /// Undefined takes value 0; the required and disallowed lists each have a target and a
        /// target-type key.
        /// </summary>
        Undefined,
        RequiredTargetList,
        RequiredTargetTypeList,
        DisallowedTargetList,
        DisallowedTargetTypeList
    }
}
