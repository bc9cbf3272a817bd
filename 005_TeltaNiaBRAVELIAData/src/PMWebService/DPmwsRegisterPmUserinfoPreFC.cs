
namespace TeltaNia.BRAVELIA.Data.PMWebService {
    /// <summary>
    /// This class represents the Front-channel response data to the PMWS preauthentication service.
    /// </summary>
    public class DPmwsRegisterPmUserinfoPreFC : BaseSerializableData<DPmwsRegisterPmUserinfoPreFC> {
    }
}
