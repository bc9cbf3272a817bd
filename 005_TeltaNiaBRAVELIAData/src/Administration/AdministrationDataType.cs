/*
 * Names the kinds of administration data, with Undefined as the default zero value.
 */
namespace TeltaNia.BRAVELIA.Data.Administration
{
    using System;

    [Serializable]
    public enum AdministrationDataType
    {
        Undefined,
        MasterLicense,
        DebitLicenseConfiguration,
        DebitLicenseVoucher,
        Authentication
    }
}
