/*
 * Declares no members of its own; behavior comes from its generic base.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DPmwsRegisterPmUserinfoFS : BaseSerializableData<DPmwsRegisterPmUserinfoFS>, IBaseSerializableData
    {
    }
}
