using System;
using Diagnostics = System.Diagnostics;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception meant to report login attempts with incorrect password
    /// </summary>
    [Serializable]
    public class DalneNorNotAuthenticatedException : FPUserRetryException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecRepository_UserNotAuthenticated;

        /// <summary>
        /// Specialized exception meant to report login attempts with incorrect password
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorNotAuthenticatedException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report login attempts with incorrect password
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        public DalneNorNotAuthenticatedException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report login attempts with incorrect password
        /// </summary>
        /// <param name="_Message"></param>
        public DalneNorNotAuthenticatedException(string _Message) : base(_Message, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report login attempts with incorrect password
        /// </summary>
        public DalneNorNotAuthenticatedException() : base(DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report login attempts with incorrect password
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorNotAuthenticatedException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report login attempts with incorrect password
        /// </summary>
        /// <param name="_ErrorCode"></param>
        public DalneNorNotAuthenticatedException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // A wrong password shares FPUserRetryException as its direct base with missing users
            // and property errors. One handler for that base receives all three.
            if (_ExpectedTrue == false)
            {
                // A failed check is thrown with ecRepository_UserNotAuthenticated. A catch for
                // this type must precede any catch for FPUserRetryException in the same try, or
                // the compiler rejects it.
                throw new DalneNorNotAuthenticatedException(_ErrorMessage);
            }
        }
    }
}
