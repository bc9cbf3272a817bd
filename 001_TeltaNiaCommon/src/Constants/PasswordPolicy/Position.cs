namespace TeltaNia.Common.Constants.PasswordPolicy
{
    /// <summary>
    /// This enum specifies the key configuration names for the position of the password policy.
    /// The keys has been categorized in to Basic, Dictionary, TimeLimit, Encryption, Complexity
    /// Refer documentation to know the description of each configuration settings.
    /// Also refer the PKID config IO.ini to verify if the specified settings is getting linked with the below keys correctly.
    /// </summary>
    public enum Position
    {
        /// <summary>
        /// Undefined takes value 0; each class and side is a min and max pair, in left-then-right
        /// order.
        /// </summary>
        Undefined,
        /// <summary>
        /// Members carry implicit values by position, so inserting a key renumbers every key after
        /// it.
        /// </summary>
        MinimumPositionOfFirstNumberFromLeft,
        MaximumPositionOfFirstNumberFromLeft,
        MinimumPositionOfFirstNumberFromRight,
        MaximumPositionOfFirstNumberFromRight,
        MinimumPositionOfFirstLetterFromLeft,
        MaximumPositionOfFirstLetterFromLeft,
        MinimumPositionOfFirstLetterFromRight,
        MaximumPositionOfFirstLetterFromRight,
        MinimumPositionOfFirstLowercaseFromLeft,
        MaximumPositionOfFirstLowercaseFromLeft,
        MinimumPositionOfFirstLowercaseFromRight,
        MaximumPositionOfFirstLowercaseFromRight,
        MinimumPositionOfFirstUppercaseFromLeft,
        MaximumPositionOfFirstUppercaseFromLeft,
        MinimumPositionOfFirstUppercaseFromRight,
        MaximumPositionOfFirstUppercaseFromRight,
        MinimumPositionOfFirstSpecialFromLeft,
        MaximumPositionOfFirstSpecialFromLeft,
        MinimumPositionOfFirstSpecialFromRight,
        MaximumPositionOfFirstSpecialFromRight
    }
}
