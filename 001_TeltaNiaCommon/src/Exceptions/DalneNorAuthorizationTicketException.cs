using System;
using Diagnostics = System.Diagnostics;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception meant to report authorization ticket errors
    /// </summary>
    public class DalneNorAuthorizationTicketException : DalneNorException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecRepository_AuthorizationTicket;

        /// <summary>
        /// Specialized exception meant to report authorization ticket errors
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorAuthorizationTicketException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report authorization ticket errors
        /// </summary>
        public DalneNorAuthorizationTicketException() : base(DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report authorization ticket errors
        /// </summary>
        /// <param name="_Message"></param>
        public DalneNorAuthorizationTicketException(string _Message) : base(_Message, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report authorization ticket errors
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        public DalneNorAuthorizationTicketException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report authorization ticket errors
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorAuthorizationTicketException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// Specialized exception meant to report authorization ticket errors
        /// </summary>
        /// <param name="_ErrorCode"></param>
        public DalneNorAuthorizationTicketException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // This type derives directly from DalneNorException. A handler for DalneNorException
            // receives a failed ticket check, or it needs a catch of its own.
            if (_ExpectedTrue == false)
            {
                // This helper always reports ecRepository_AuthorizationTicket. To report a
                // different code, use the message and ErrorCode constructor instead.
                throw new DalneNorAuthorizationTicketException(_ErrorMessage);
            }
        }
    }
}
