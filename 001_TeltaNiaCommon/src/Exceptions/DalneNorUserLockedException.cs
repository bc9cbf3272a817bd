using System;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception meant to report login attempts on locked users
    /// </summary>
    public class DalneNorUserLockedException : DalneNorUserException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecPassword_Authenticate_GetsLocked;

        /// <summary>
        /// Specialized exception meant to report login attempts on locked users
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserLockedException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }


        /// <summary>
        /// Specialized exception meant to report login attempts on locked users
        /// </summary>
        public DalneNorUserLockedException() : base(DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report login attempts on locked users
        /// </summary>
        /// <param name="_Message"></param>
        public DalneNorUserLockedException(string _Message) : base(_Message, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report login attempts on locked users
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserLockedException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report login attempts on locked users
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        public DalneNorUserLockedException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // The default code, ecPassword_Authenticate_GetsLocked, comes from the password group
            // rather than the repository group used by the other user types here.
            if (_ExpectedTrue == false)
            {
                // There is no ErrorCode-only constructor, so a different code needs a message as
                // well. This helper always uses the default.
                throw new DalneNorUserLockedException(_ErrorMessage);
            }
        }
    }
}
