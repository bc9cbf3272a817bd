/*
 * Declares no members; everything comes from BaseSerializableData and IBaseSerializableData.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService
{
    public class DChallengeResponsePreFc : BaseSerializableData<DChallengeResponsePreFc>, IBaseSerializableData
    {
    }
}
