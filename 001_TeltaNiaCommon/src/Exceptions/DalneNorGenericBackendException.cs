using System;
using Diagnostics = System.Diagnostics;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Dalnenor specific generic backend exception
    /// </summary>
    public class DalneNorGenericBackendException : DalneNorException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecSystemException;

        /// <summary>
        /// Constructor for DalneNorGenericBackendException
        /// </summary>
        protected internal DalneNorGenericBackendException() : base(DefaultErrorCode)
        {
        }

        /// <summary>
        /// Constructor for DalneNorGenericBackendException
        /// </summary>
        /// <param name="message"></param>
        public DalneNorGenericBackendException(string message) : base(message, DefaultErrorCode)
        {
        }

        /// <summary>
        /// Constructor for DalneNorGenericBackendException
        /// </summary>
        /// <param name="_ErrorCode"></param>
        public DalneNorGenericBackendException(ErrorCode _ErrorCode)
            : base(_ErrorCode)
        {
        }

        /// <summary>
        /// Constructor for DalneNorGenericBackendException
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorGenericBackendException(string _Message, ErrorCode _ErrorCode)
            : base(_Message, _ErrorCode)
        {
        }

        /// <summary>
        /// Constructor for DalneNorGenericBackendException
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorGenericBackendException(string _Message, Exception _InnerException, ErrorCode _ErrorCode)
            : base(_Message, _InnerException, _ErrorCode)
        {
        }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        /// <param name="_ErrorCode"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage, ErrorCode _ErrorCode)
        {
            // Unlike the sibling Assert helpers, this one requires the code. Passing
            // ecSystemException gives the same code that the message-only constructor sets.
            if (_ExpectedTrue == false)
            {
                // This throws the base type itself, not DalneNorGatewayException, so a catch for
                // the gateway type does not receive failures raised here.
                throw new DalneNorGenericBackendException(_ErrorMessage, _ErrorCode);
            }
        }
    }
}
