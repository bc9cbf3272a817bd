namespace TeltaNia.BRAVELIA.Data
{
    using System;
    using System.Globalization;
    using Common.Logging;

    /// <summary>
    /// An abstract for working with an enumerated type and valid bits.
    /// NOT ready for external use. Deprecated.
    /// </summary>
    /// <typeparam name="TEnum">Defined to accept a single enum type for all methods.</typeparam>
    [Obsolete("Use TeltaNia.Common.Util.EnumWrapper<T>", true)]
    public class XEnumWrapper<TEnum> where TEnum : struct, IConvertible
    {
        /// <summary>
        /// Log object for Logging subsystem
        /// </summary> 
        static readonly IALog Logger = ALogManager.GetLogger("TeltaNia.PasswordManager.WindowsClient.EnumWrapper<TEnum>");

        /// <summary>
        /// Used to hold format information.
        /// </summary>
        private static readonly IFormatProvider Provider = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;

        /// <summary>
        /// Used to hold the numeric value
        /// </summary>
#pragma warning disable CA1823 // Avoid unused private fields
        private uint zValue;
#pragma warning restore CA1823 // Avoid unused private fields

        /// <summary>
        /// Static constructor, validates that TEnum is an enumerated type with the FlagsAttribute.
        /// </summary>
        static XEnumWrapper()
        {
            // Runs once per closed generic type; throwing here makes every later use of that type
            // fail with TypeInitializationException.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("TEnum must be an enumerated type");
            }

            // Searches inherited attributes too; an enum without Flags is refused because the +
            // and - operators treat values as bit sets.
            if (typeof(TEnum).GetCustomAttributes(typeof(FlagsAttribute), true).GetLength(0) == 0)
            {
                throw new ArgumentException("TEnum must have the FlagsAttribute set");
            }
        }

        /// <summary>
        /// Used to build a new instance implicitly of the enumerated type from the enumerated type
        /// </summary>
        /// <param name="_Source">Source to build from</param>
        public static implicit operator XEnumWrapper<TEnum>(TEnum _Source)
        {
            // Conversion goes through uint, so an enum value that is negative or above
            // uint.MaxValue makes ToUInt32 throw OverflowException.
            return new XEnumWrapper<TEnum> { zValue = _Source.ToUInt32(Provider) };
        }

        /// <summary>
        /// Used to build a new instance implicitly of the enumerated type from a uint.
        /// </summary>
        /// <param name="_Source">Source to build from</param>
        public static implicit operator XEnumWrapper<TEnum>(uint _Source)
        {
            // Any uint is accepted, including bit patterns with no named enum member.
            return new XEnumWrapper<TEnum> { zValue = _Source };
        }

        /// <summary>
        /// Used to add a flag
        /// </summary>
        /// <param name="_Container">Container object</param>
        /// <param name="_Flag">Flag to add</param>
        /// <returns>New container object</returns>
        public static XEnumWrapper<TEnum> operator +(XEnumWrapper<TEnum> _Container, TEnum _Flag)
        {
            // Logging
            string oldContent = _Container.ToString();

            // Actual work
            XEnumWrapper<TEnum> newContent = (XEnumWrapper<TEnum>)(_Container.zValue | _Flag.ToUInt32(Provider));

            // Logging
            string newContentString = newContent.ToString();

            // The before and after text is compared rather than the numbers, so adding a flag that
            // is already set logs as unchanged.
            if (oldContent.Equals(newContentString))
            {
                Logger.Verbose(string.Format("Set flag [{0}], Unchanged: [{1}]", _Flag, oldContent));
            }
            else
            {
                // Returns a new instance; the container passed in is never changed. Example: 0x1
                // plus flag 0x4 gives 0x5.
                Logger.Verbose(string.Format("Set flag [{0}], Before: [{1}], after: [{2}]", _Flag, oldContent, newContent));
            }

            return newContent;
        }

        /// <summary>
        /// Used to remove a flag
        /// </summary>
        /// <param name="_Container">Container object</param>
        /// <param name="_Flag">Flag to remove</param>
        /// <returns>New container object</returns>
        public static XEnumWrapper<TEnum> operator -(XEnumWrapper<TEnum> _Container, TEnum _Flag)
        {
            // Logging
            string oldContent = _Container.ToString();

            // Actual work
            XEnumWrapper<TEnum> newContent = (XEnumWrapper<TEnum>)(_Container.zValue & (~_Flag.ToUInt32(Provider)));

            // Logging
            string newContentString = newContent.ToString();

            if (oldContent.Equals(newContentString))
            {
                Logger.Verbose(string.Format("Clear flag [{0}], Unchanged: [{1}]", _Flag, oldContent));
            }
            else
            {
                Logger.Verbose(string.Format("Clear flag [{0}], Before: [{1}], after: [{2}]", _Flag, oldContent, newContent));
            }

            return newContent;
        }

        /// <summary>
        /// Used to check if this flag combination has the given flag
        /// </summary>
        /// <param name="_Flag">Desired flag</param>
        /// <returns>True if instance object flagged with the valud of _Flag</returns>
        public bool HasFlag(TEnum _Flag)
        {
            uint bit = _Flag.ToUInt32(Provider);

            // True only when every bit of _Flag is set, so a flag value of zero always counts as
            // present.
            return ((this.zValue & bit) == bit);
        }

        #region IEquatable<XEnumWrapper<TEnum>> standard methods

        /// <summary>
        /// Test equality
        /// </summary>
        /// <param name="other">The other side</param>
        /// <returns>True if equal</returns>
        public bool Equals(XEnumWrapper<TEnum> other)
        {
            // This == uses reference equality because no == operator is defined on this class.
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares the two uint values after boxing them, so two wrappers holding the same
            // bits are equal.
            return Equals(other.zValue, this.zValue);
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

            if (obj.GetType() == typeof(XEnumWrapper<TEnum>))
            {
                return this.Equals((XEnumWrapper<TEnum>)obj);
            }

            // A bare TEnum is matched by turning it into a wrapper through the implicit conversion
            // and comparing bits.
            return (obj.GetType() == typeof(TEnum)) && this.Equals((TEnum)obj);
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
            // The number is written with invariant formatting and parsed back, so bits with no
            // named member still produce a string, such as a plain number.
            Enum parsedValue = (Enum)Enum.Parse(typeof(TEnum), zValue.ToString(Provider));

            return parsedValue.ToString(_Format);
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
        public TEnum Value { get { return (TEnum)Enum.Parse(typeof(TEnum), zValue.ToString(Provider)); } set { zValue = value.ToUInt32(Provider); } }
    }
}
