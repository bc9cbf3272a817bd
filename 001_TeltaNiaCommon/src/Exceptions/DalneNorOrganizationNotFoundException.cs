using System;
using Diagnostics = System.Diagnostics;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception for organization not found exception
    /// </summary>
    [Serializable]
    public class DalneNorOrganizationNotFoundException : DalneNorNotFoundException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecRepository_OrganizationNotFound;

        /// <summary>
        /// Specialized exception for organization not found exception
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorOrganizationNotFoundException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        /// <summary>
        /// Specialized exception for organization not found exception
        /// </summary>
        public DalneNorOrganizationNotFoundException() : base(DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception for organization not found exception
        /// </summary>
        /// <param name="_Message"></param>
        public DalneNorOrganizationNotFoundException(string _Message) : base(_Message, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception for organization not found exception
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        public DalneNorOrganizationNotFoundException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception for organization not found exception
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorOrganizationNotFoundException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// Specialized exception for organization not found exception
        /// </summary>
        /// <param name="_ErrorCode"></param>
        public DalneNorOrganizationNotFoundException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // A failed check reports ecRepository_OrganizationNotFound, because only the message
            // is passed. Use the message and ErrorCode constructor to keep this type with another
            // code.
            if (_ExpectedTrue == false)
            {
                // This type derives from DalneNorNotFoundException. A handler for that base
                // catches it together with DalneNorUserContextNotFoundException, which shares the
                // same base.
                throw new DalneNorOrganizationNotFoundException(_ErrorMessage);
            }
        }
    }
}
