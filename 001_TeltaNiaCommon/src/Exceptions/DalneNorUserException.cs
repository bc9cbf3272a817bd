using System;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception for errors caused by the user or the user's data
    /// </summary>
    [Serializable]
    public class DalneNorUserException : DalneNorException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecRepository_User;

        public DalneNorUserException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        public DalneNorUserException() : base(DefaultErrorCode) { }

        public DalneNorUserException(string _Message) : base(_Message, DefaultErrorCode) { }

        public DalneNorUserException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        public DalneNorUserException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        public DalneNorUserException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            if (_ExpectedTrue == false)
            {
                throw new DalneNorUserException(_ErrorMessage);
            }
        }
    }
}
