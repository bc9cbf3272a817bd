/*
 * Defines the exception for system errors: a DalneNorException whose constructors use
 * ecSystemException unless an error code is passed in. FPUnsupportedEncryptionException derives
 * from it. The static Assert throws it with the given message when the condition is false.
 */
using System;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception for system errors
    /// </summary>
    [Serializable]
    public class DalneNorSystemException : DalneNorException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecSystemException;

        /// <summary>
        /// Only this constructor and the two that take an ErrorCode replace the default
        /// ecSystemException.
        /// </summary>
        public DalneNorSystemException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        public DalneNorSystemException() : base(DefaultErrorCode) { }

        public DalneNorSystemException(string _Message) : base(_Message, DefaultErrorCode) { }

        public DalneNorSystemException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        public DalneNorSystemException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        public DalneNorSystemException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // A true condition returns at once; the thrown exception has the message and the
            // default error code, but no inner exception.
            if (_ExpectedTrue == false)
            {
                throw new DalneNorSystemException(_ErrorMessage);
            }
        }
    }
}
