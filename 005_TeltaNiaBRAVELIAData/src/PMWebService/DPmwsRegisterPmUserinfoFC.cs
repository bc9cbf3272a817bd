/*
 * Carries one user-information string through the generic serializable base.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsRegisterPmUserinfoFC : BaseSerializableData<DPmwsRegisterPmUserinfoFC>, IBaseSerializableData
    {
        private string zUserInformation;
        /// <summary>
        /// A null value read here is replaced with an empty string, which is then kept.
        /// </summary>
        public string UserInformation { get { return zUserInformation ?? (zUserInformation = string.Empty); } set { zUserInformation = value; } }
    }
}
