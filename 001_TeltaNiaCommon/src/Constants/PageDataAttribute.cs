/*
 * Declares one enum of 53 page-data attribute members. They cover operator names, account status
 * and time fields, organization and contact details, date and time formats, passed user fields,
 * and PIN and notification source lists. The members are numbered implicitly from 0 in the order
 * shown.
 */
namespace TeltaNia.Common.Constants
{
    /// <summary>
    /// There is no Undefined member. OperatorOrganizationName is 0 and is therefore also
    /// default(PageDataAttribute), so an unset value cannot be told apart from it. Values run to
    /// OperatorSmsPinSources at 52.
    /// </summary>
    public enum PageDataAttribute
    {
        OperatorOrganizationName,
        OperatorUserContextName,
        OperatorUserContextType,
        OperatorFullName,
        OperatorUsername,
        OperatorPMAccountStatus,
        OperatorPMAccountStatusTime,
        OperatorPMAccountFailedResetCount,
        OperatorPMAccountLastActivityTime,
        OperatorPMAccountDiscoveryDate,
        OperatorADAccountName,
        OperatorADAccountStatus,
        OperatorADAccountStatusTime,
        OperatorADAccountCreateTime,
        OperatorADAccountLockedTime,
        OperatorADAccountExpireTime,
        OperatorADAccountLastLogInTime,
        OperatorADAccountLastPasswordChangeTime,
        OperatorADAccountBadPasswordTime,
        OperatorADAccountBadPasswordCount,
        OperatorADAccountCanChangePassword,
        OperatorADAccountMustChangePassword,
        OperatorADAccountGroupList,
        OperatorOrganizationCompany,
        OperatorOrganizationDepartment,
        OperatorOrganizationOffice,
        OperatorOrganizationManager,
        OperatorOrganizationStreet,
        OperatorOrganizationCity,
        OperatorOrganizationState,
        OperatorOrganizationZip,
        OperatorOrganizationCountry,
        OperatorContactTitle,
        OperatorContactDiscoveredEmail,
        OperatorContactPrimaryEmail,
        OperatorContactAlternateEmail,
        OperatorContactWebSite,
        OperatorContactPhone,
        OperatorContactFax,
        OperatorContactDiscoveredMobile,
        OperatorContactPrimaryMobile,
        OperatorContactAlternateMobile,
        OperatorContactPager,
        OperatorContactHomePhone,
        OperatorOrganizationDateFormat,
        OperatorOrganizationTimeFormat,
        OperatorPassedUserFields,
        /// <summary>
        /// These values do not match PinSourceType's similarly named members:
        /// OperatorEmailPinSources is 47, while PinSourceType.EmailPinSources is 4. Converting
        /// between the two enums has to go member by member, not by an integer cast.
        /// </summary>
        OperatorEmailPinSources,
        OperatorHelpDeskPinEmailSources,
        OperatorHelpDeskPinSmsSources,
        OperatorNotificationEmailSources,
        OperatorNotificationSmsSources,
        OperatorSmsPinSources
    }
}
