using System;
using Diagnostics = System.Diagnostics;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{

    /// <summary>
    /// Specialized exception for bad licenses
    /// </summary>
    [Serializable]
    public class DalneNorLicenseException : DalneNorException
    {
        /// <summary>
        /// Specialized exception for bad licenses
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorLicenseException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        /// <summary>
        /// Specialized exception for bad licenses
        /// </summary>
        public DalneNorLicenseException()
        {
            // The implicit base() runs before this body, so any code the base constructor sets is
            // overwritten here. ecLicense appears as a literal in three constructors rather than
            // in a shared field. Change them together to keep the default consistent.
            this.ErrorCode = ErrorCode.ecLicense;
        }

        /// <summary>
        /// Specialized exception for bad licenses
        /// </summary>
        /// <param name="_Message"></param>
        public DalneNorLicenseException(string _Message) : base(_Message, ErrorCode.ecLicense) { }

        /// <summary>
        /// Specialized exception for bad licenses
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        public DalneNorLicenseException(string _Message, Exception _InnerException) : base(_Message, _InnerException, ErrorCode.ecLicense) { }

        /// <summary>
        /// Specialized exception for bad licenses
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorLicenseException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// Specialized exception for bad licenses
        /// </summary>
        /// <param name="_ErrorCode"></param>
        public DalneNorLicenseException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        /// <param name="_ErrorCode"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage, ErrorCode _ErrorCode)
        {
            // Keeps the licence exception type but reports a more specific code chosen by the
            // caller. A message is still required.
            if (_ExpectedTrue == false)
            {
                throw new DalneNorLicenseException(_ErrorMessage, _ErrorCode);
            }
        }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // Goes through the message-only constructor, so a failed check reports ecLicense.
            if (_ExpectedTrue == false)
            {
                throw new DalneNorLicenseException(_ErrorMessage);
            }
        }
    }
}
