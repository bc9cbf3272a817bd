/*
 * Gives data classes equality and hash codes that accept null and compare byte arrays by content,
 * so arrays with equal bytes are equal and hash the same. The object overloads take the byte-array
 * path only when the value is a byte array (both values, for Equals). Otherwise they defer to
 * object.Equals or to the value's own GetHashCode.
 */
using System.Linq;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// Null-safe equality and hash codes for members of data classes; byte arrays compare by
    /// content.
    /// </summary>
    public static class CompareUtil
    {
        public static bool Equals(byte[] _Left, byte[] _Right)
        {
            if (ReferenceEquals(_Left, _Right))
            {
                return true;
            }

            if (_Left == null || _Right == null)
            {
                return false;
            }

            return _Left.SequenceEqual(_Right);
        }

        /// <summary>
        /// The new modifier hides object.Equals(object, object), so a call made through CompareUtil
        /// reaches this overload.
        /// </summary>
        public static new bool Equals(object _Left, object _Right)
        {
            if (_Left is byte[] && _Right is byte[])
            {
                return Equals((byte[])_Left, (byte[])_Right);
            }

            return object.Equals(_Left, _Right);
        }

        public static int GetHashCode(byte[] _Value)
        {
            if (_Value == null)
            {
                return 0;
            }

            unchecked
            {
                // Example: {1, 2} hashes as (17*31+1)*31+2 = 16370, and an empty array hashes as
                // 17. Because the loop is unchecked, long arrays wrap around instead of throwing.
                int hash = 17;
                foreach (byte b in _Value)
                {
                    hash = hash * 31 + b;
                }
                return hash;
            }
        }

        public static int GetHashCode(object _Value)
        {
            if (_Value is byte[])
            {
                return GetHashCode((byte[])_Value);
            }

            return _Value == null ? 0 : _Value.GetHashCode();
        }
    }
}
