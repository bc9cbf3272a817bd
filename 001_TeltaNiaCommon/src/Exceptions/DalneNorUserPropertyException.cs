using System;
using Diagnostics = System.Diagnostics;

using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{

    /// <summary>
    /// Dalnenor specific property exception
    /// </summary>
    public class DalneNorUserPropertyException : FPUserRetryException
    {

        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecRepository_User;

        /// <summary>
        /// Specialized exception to report errors specific to the User Property module
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserPropertyException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        /// <summary>
        /// Specialized exception to report errors specific to the User Property module
        /// </summary>
        public DalneNorUserPropertyException() : base(DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception to report errors specific to the User Property module
        /// </summary>
        /// <param name="_Message"></param>
        public DalneNorUserPropertyException(string _Message) : base(_Message, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception to report errors specific to the User Property module
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        public DalneNorUserPropertyException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception to report errors specific to the User Property module
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserPropertyException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// Specialized exception to report errors specific to the User Property module
        /// </summary>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserPropertyException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // The condition is checked only after the caller has built the message string, because
            // C# evaluates arguments before the call. Any costly message formatting therefore runs
            // even when the condition holds.
            if (_ExpectedTrue == false)
            {
                // Only the message is passed, so a failed check always carries ecRepository_User.
                // To report another code, construct the exception directly. A catch for
                // FPUserRetryException also receives this type.
                throw new DalneNorUserPropertyException(_ErrorMessage);
            }
        }
    }
}
