using System;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception meant to report users that have not the necessary rights to access resource
    /// </summary>
    public class DalneNorUserNotAuthorizedException : DalneNorUserException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecRepository_UserNotAuthorized;

        /// <summary>
        /// Specialized exception meant to report users that have not the necessary rights to access resource
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserNotAuthorizedException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }


        /// <summary>
        /// Specialized exception meant to report users that have not the necessary rights to access resource
        /// </summary>
        public DalneNorUserNotAuthorizedException() : base(DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report users that have not the necessary rights to access resource
        /// </summary>
        /// <param name="_Message"></param>
        public DalneNorUserNotAuthorizedException(string _Message) : base(_Message, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report users that have not the necessary rights to access resource
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        public DalneNorUserNotAuthorizedException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report users that have not the necessary rights to access resource
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserNotAuthorizedException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report users that have not the necessary rights to access resource
        /// </summary>
        /// <param name="_ErrorCode"></param>
        public DalneNorUserNotAuthorizedException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // This type derives from DalneNorUserException, the same direct base as
            // DalneNorUserLockedException. One handler for that base therefore covers both missing
            // rights and locked accounts.
            if (_ExpectedTrue == false)
            {
                // A failed check is always thrown with ecRepository_UserNotAuthorized. To report
                // another code under this type, use the message and ErrorCode constructor instead
                // of this helper.
                throw new DalneNorUserNotAuthorizedException(_ErrorMessage);
            }
        }
    }
}
