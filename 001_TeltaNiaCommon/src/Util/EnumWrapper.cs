namespace TeltaNia.Common.Util
{
    using System;
    using System.Globalization;

    /// <summary>
    /// A wrapper for working with a flags enumerated type and its valid bits. It can be written by
    /// XmlSerializer through its Value property.
    /// </summary>
    /// <typeparam name="TEnum">Defined to accept a single enum type for all methods.</typeparam>
    [Serializable]
    public class EnumWrapper<TEnum> where TEnum : struct, IConvertible
    {
        /// <summary>
        /// Used to hold format information.
        /// </summary>
        private static readonly IFormatProvider Provider = CultureInfo.InvariantCulture.NumberFormat;

        /// <summary>
        /// Used to hold the numeric value (64 bits, so long based enumerations fit)
        /// </summary>
        private ulong zValue;

        /// <summary>
        /// Static constructor, validates that TEnum is an enumerated type with the FlagsAttribute.
        /// </summary>
        static EnumWrapper()
        {
            // Runs once per closed generic type; throwing here makes every later use of that type
            // fail with TypeInitializationException.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("TEnum must be an enumerated type");
            }

            // An enum without Flags is refused because the + and - operators treat values as bit sets.
            if (typeof(TEnum).GetCustomAttributes(typeof(FlagsAttribute), true).GetLength(0) == 0)
            {
                throw new ArgumentException("TEnum must have the FlagsAttribute set");
            }
        }

        private static ulong ToBits(TEnum _Source)
        {
            // Signed values keep their bit pattern (e.g. a long enum member with the top bit set).
            switch (Type.GetTypeCode(Enum.GetUnderlyingType(typeof(TEnum))))
            {
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    return unchecked((ulong)_Source.ToInt64(Provider));
                default:
                    return _Source.ToUInt64(Provider);
            }
        }

        /// <summary>
        /// Used to build a new instance implicitly of the enumerated type from the enumerated type
        /// </summary>
        /// <param name="_Source">Source to build from</param>
        public static implicit operator EnumWrapper<TEnum>(TEnum _Source)
        {
            return new EnumWrapper<TEnum> { zValue = ToBits(_Source) };
        }

        /// <summary>
        /// Used to build a new instance implicitly of the enumerated type from a uint.
        /// </summary>
        /// <param name="_Source">Source to build from</param>
        public static implicit operator EnumWrapper<TEnum>(uint _Source)
        {
            // Any uint is accepted, including bit patterns with no named enum member.
            return new EnumWrapper<TEnum> { zValue = _Source };
        }

        /// <summary>
        /// Used to add a flag
        /// </summary>
        /// <param name="_Container">Container object</param>
        /// <param name="_Flag">Flag to add</param>
        /// <returns>New container object</returns>
        public static EnumWrapper<TEnum> operator +(EnumWrapper<TEnum> _Container, TEnum _Flag)
        {
            // Returns a new instance; the container passed in is never changed. Example: 0x1
            // plus flag 0x4 gives 0x5.
            return new EnumWrapper<TEnum> { zValue = Bits(_Container) | ToBits(_Flag) };
        }

        /// <summary>
        /// Used to add a flag given by its numeric value
        /// </summary>
        public static EnumWrapper<TEnum> operator +(EnumWrapper<TEnum> _Container, long _Flag)
        {
            return new EnumWrapper<TEnum> { zValue = Bits(_Container) | unchecked((ulong)_Flag) };
        }

        /// <summary>
        /// Used to remove a flag
        /// </summary>
        /// <param name="_Container">Container object</param>
        /// <param name="_Flag">Flag to remove</param>
        /// <returns>New container object</returns>
        public static EnumWrapper<TEnum> operator -(EnumWrapper<TEnum> _Container, TEnum _Flag)
        {
            return new EnumWrapper<TEnum> { zValue = Bits(_Container) & ~ToBits(_Flag) };
        }

        /// <summary>
        /// Used to keep only the given flags (a mask)
        /// </summary>
        public static EnumWrapper<TEnum> operator &(EnumWrapper<TEnum> _Container, TEnum _Mask)
        {
            return new EnumWrapper<TEnum> { zValue = Bits(_Container) & ToBits(_Mask) };
        }

        private static ulong Bits(EnumWrapper<TEnum> _Container)
        {
            // A null container counts as no flags set.
            return _Container == null ? 0UL : _Container.zValue;
        }

        /// <summary>
        /// Used to check if this flag combination has the given flag
        /// </summary>
        /// <param name="_Flag">Desired flag</param>
        /// <returns>True if instance object flagged with the value of _Flag</returns>
        public bool HasFlag(TEnum _Flag)
        {
            ulong bit = ToBits(_Flag);

            // True only when every bit of _Flag is set, so a flag value of zero always counts as
            // present.
            return ((this.zValue & bit) == bit);
        }

        /// <summary>
        /// Number of bits set
        /// </summary>
        public int CountFlags()
        {
            int count = 0;
            for (ulong bits = this.zValue; bits != 0; bits &= bits - 1)
            {
                count++;
            }
            return count;
        }

        #region IEquatable<EnumWrapper<TEnum>> standard methods

        /// <summary>
        /// Test equality
        /// </summary>
        /// <param name="other">The other side</param>
        /// <returns>True if equal</returns>
        public bool Equals(EnumWrapper<TEnum> other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Two wrappers holding the same bits are equal.
            return other.zValue == this.zValue;
        }

        /// <summary>
        /// Test if two objects are the same.
        /// </summary>
        /// <param name="obj">Object to test</param>
        /// <returns>True if they are the same</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() == typeof(EnumWrapper<TEnum>))
            {
                return this.Equals((EnumWrapper<TEnum>)obj);
            }

            // A bare TEnum is matched by turning it into a wrapper through the implicit conversion
            // and comparing bits.
            return (obj.GetType() == typeof(TEnum)) && this.Equals((EnumWrapper<TEnum>)(TEnum)obj);
        }

        /// <summary>
        /// Hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Hashes only the bits, in line with Equals, so equal values give equal hash codes.
            return this.zValue.GetHashCode();
        }
        #endregion

        /// <summary>
        /// Return the string representation of this object
        /// </summary>
        /// <param name="_Format">Format string</param>
        /// <returns>String representation</returns>
        public string ToString(string _Format)
        {
            // Bits with no named member still produce a string, such as a plain number.
            return ((Enum)(object)Value).ToString(_Format);
        }

        /// <summary>
        /// Return the string representation of this object
        /// </summary>
        /// <returns>String representation</returns>
        public override string ToString()
        {
            // "G" lists set flag names separated by commas, for example "A, C" when the bits for A
            // and C are set.
            return this.ToString("G");
        }

        /// <summary>
        /// Raw value
        /// </summary>
        public TEnum Value
        {
            get { return (TEnum)Enum.ToObject(typeof(TEnum), unchecked((long)zValue)); }
            set { zValue = ToBits(value); }
        }
    }
}
