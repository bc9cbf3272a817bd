using System;
using Diagnostics = System.Diagnostics;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception for user context not found exception
    /// </summary>
    [Serializable]
    public class DalneNorUserContextNotFoundException : DalneNorNotFoundException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecRepository_UserContextNotFound;

        /// <summary>
        /// Specialized exception for user context not found exception
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserContextNotFoundException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        /// <summary>
        /// Specialized exception for user context not found exception
        /// </summary>
        public DalneNorUserContextNotFoundException() : base(DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception for user context not found exception
        /// </summary>
        /// <param name="_Message"></param>
        public DalneNorUserContextNotFoundException(string _Message) : base(_Message, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception for user context not found exception
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserContextNotFoundException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// Specialized exception for user context not found exception
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        public DalneNorUserContextNotFoundException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // This class has no constructor that takes only an ErrorCode. A non-default code can
            // only be set together with a message, with or without an inner exception.
            if (_ExpectedTrue == false)
            {
                // A failed check is thrown with ecRepository_UserContextNotFound. A catch for
                // DalneNorNotFoundException receives it along with missing organizations.
                throw new DalneNorUserContextNotFoundException(_ErrorMessage);
            }
        }
    }
}
