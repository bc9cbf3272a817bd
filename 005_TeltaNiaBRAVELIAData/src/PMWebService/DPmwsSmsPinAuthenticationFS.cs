namespace TeltaNia.BRAVELIA.Data.PMWebService {
    using TeltaNia.Common.Serializer;
    using TeltaNia.Common.Serializer.Type;
    using TeltaNia.Common.SessionManager;

    /// <summary>
    /// This class represents the Front-channel response data to the PMWS preauthentication service.
    /// </summary>
    public class DPmwsSmsPinAuthenticationFS : BaseSerializableData<DPmwsSmsPinAuthenticationFS> {

    }
}
