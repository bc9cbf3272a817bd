/*
 * Turns a name into a wrapped FieldReference, or an empty wrapper on failure.
 */
namespace TeltaNia.BRAVELIA.Data.PMWebService {
    using TeltaNia.Common.Util;

    public static class FieldReferenceUtil {
        public static EnumWrapper<FieldReference> Parse(string _FieldReferenceString) {
            try {
                return (EnumWrapper<FieldReference>)(FieldReference)System.Enum.Parse(typeof(FieldReference), _FieldReferenceString);
            } catch (System.ArgumentException) {
                // Unknown or blank names throw ArgumentException; null throws its subclass
                // ArgumentNullException, so it is caught here too.
                return new EnumWrapper<FieldReference>();
            }
        }
    }
}
