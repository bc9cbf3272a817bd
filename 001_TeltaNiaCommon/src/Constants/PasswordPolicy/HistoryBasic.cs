namespace TeltaNia.Common.Constants.PasswordPolicy
{
    /// <summary>
    /// This enum specifies the key configuration names for the basic history of the password policy.
    /// The keys has been categorized in to Basic, Dictionary, TimeLimit, Encryption, Complexity
    /// Refer documentation to know the description of each configuration settings.
    /// Also refer the PKID config IO.ini to verify if the specified settings is getting linked with the below keys correctly.
    /// </summary>
    public enum HistoryBasic
    {
        /// <summary>
        /// Undefined takes value 0; the keys below keep implicit values by position, so append new
        /// ones at the end.
        /// </summary>
        Undefined,
        MinimumPasswordAge,
        MaximumPasswordAge,
        /// <summary>
        /// Change limits are separate keys per period, each with its own implicit value.
        /// </summary>
        MaximumChangesPerHour,
        MaximumChangesPerDay,
        MaximumChangesPerWeek,
        MaximumChangesPerMonth,
        MaximumChangesPerYear,
        MaximumChangesTotal
    }
}
