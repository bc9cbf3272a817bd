using System;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception for an item that was not found
    /// </summary>
    [Serializable]
    public class DalneNorNotFoundException : DalneNorException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecUnspecified;

        public DalneNorNotFoundException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        public DalneNorNotFoundException() : base(DefaultErrorCode) { }

        public DalneNorNotFoundException(string _Message) : base(_Message, DefaultErrorCode) { }

        public DalneNorNotFoundException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        public DalneNorNotFoundException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        public DalneNorNotFoundException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            if (_ExpectedTrue == false)
            {
                throw new DalneNorNotFoundException(_ErrorMessage);
            }
        }
    }
}
