using System;

namespace TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection
{
    /// <summary>
    /// A DNS suffix wrapped as a URI so that host-name comparison comes from Uri.Compare; only the
    /// host part is meant to be compared.
    /// </summary>
    public sealed class FPDnsSuffix : Uri
    {

        public FPDnsSuffix(string uriString)
            : base("http://" + uriString)
        {
        }

        public static bool operator ==(FPDnsSuffix a, FPDnsSuffix b)
        {
            // Only the unescaped host is compared, ignoring case, so "Corp.Example" equals
            // "corp.example".
            return Uri.Compare(a, b, UriComponents.Host, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0;
        }


        public static bool operator !=(FPDnsSuffix a, FPDnsSuffix b)
        {
            return Uri.Compare(a, b, UriComponents.Host, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) != 0;
        }

        public bool Equals(FPDnsSuffix other)
        {
            // This goes through Uri equality rather than the host-only comparison used by the
            // operators.
            return base.Equals(other);
        }

        /// <summary>Determines whether the specified <see cref="System.Object" />, is equal to this instance.</summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if ((object)this == obj)
            {
                return true;
            }

            return this.Equals(obj as FPDnsSuffix);
        }

        /// <summary>Returns a hash code for this instance.</summary>
        /// <returns>A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
