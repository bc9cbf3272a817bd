/*
 * Defines the exception for a failed assertion: a DalneNorException whose constructors use
 * ecAssertException unless an error code is passed in. The static Assert throws it with only the
 * given message when the condition is false, and returns otherwise.
 */
using System;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception for a failed assertion
    /// </summary>
    [Serializable]
    public class DalneNorAssertException : DalneNorException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecAssertException;

        /// <summary>
        /// Only this constructor and the two that take an ErrorCode replace the default
        /// ecAssertException.
        /// </summary>
        public DalneNorAssertException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        public DalneNorAssertException() : base(DefaultErrorCode) { }

        public DalneNorAssertException(string _Message) : base(_Message, DefaultErrorCode) { }

        public DalneNorAssertException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        public DalneNorAssertException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        public DalneNorAssertException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // A true condition returns at once; the thrown exception has the message and the
            // default error code, but no inner exception.
            if (_ExpectedTrue == false)
            {
                throw new DalneNorAssertException(_ErrorMessage);
            }
        }
    }
}
