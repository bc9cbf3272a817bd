using System;
using Diagnostics = System.Diagnostics;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception for user not found exception
    /// </summary>
    [Serializable]
    public class DalneNorUserNotFoundException : FPUserRetryException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecRepository_UserNotFound;

        /// <summary>
        /// Specialized exception for user not found exception
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserNotFoundException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        /// <summary>
        /// Specialized exception for user not found exception
        /// </summary>
        public DalneNorUserNotFoundException() : base(DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception for user not found exception
        /// </summary>
        /// <param name="_Message"></param>
        public DalneNorUserNotFoundException(string _Message) : base(_Message, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception for user not found exception
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        public DalneNorUserNotFoundException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception for user not found exception
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserNotFoundException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// Specialized exception for user not found exception
        /// </summary>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserNotFoundException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // A missing user derives from FPUserRetryException, while a missing organization or
            // user context derives from DalneNorNotFoundException. Choose the catch base to match.
            if (_ExpectedTrue == false)
            {
                // A failed check is thrown with ecRepository_UserNotFound. The message is passed
                // on unchanged, and nothing here checks it for null or empty.
                throw new DalneNorUserNotFoundException(_ErrorMessage);
            }
        }
    }
}
