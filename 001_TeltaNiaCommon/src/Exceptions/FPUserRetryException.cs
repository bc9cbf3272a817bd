using System;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception for user errors after which the user may try again
    /// </summary>
    [Serializable]
    public class FPUserRetryException : DalneNorUserException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecRepository_User;

        public FPUserRetryException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        public FPUserRetryException() : base(DefaultErrorCode) { }

        public FPUserRetryException(string _Message) : base(_Message, DefaultErrorCode) { }

        public FPUserRetryException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        public FPUserRetryException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        public FPUserRetryException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            if (_ExpectedTrue == false)
            {
                throw new FPUserRetryException(_ErrorMessage);
            }
        }
    }
}
