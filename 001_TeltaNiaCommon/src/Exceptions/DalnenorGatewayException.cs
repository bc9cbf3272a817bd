using System;
using Diagnostics = System.Diagnostics;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Dalnenor specific gateway exception
    /// </summary>
    public class DalneNorGatewayException : DalneNorGenericBackendException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecSystemException;

        /// <summary>
        /// Specialized exception to report errors specific to the Gateway
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorGatewayException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        /// <summary>
        /// Specialized exception to report errors specific to the Gateway
        /// </summary>
        public DalneNorGatewayException() : base(DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception to report errors specific to the Gateway
        /// </summary>
        /// <param name="_Message"></param>
        public DalneNorGatewayException(string _Message) : base(_Message, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception to report errors specific to the Gateway
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        public DalneNorGatewayException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        /// <summary>
        /// Specialized exception to report errors specific to the Gateway
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorGatewayException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// Specialized exception to report errors specific to the Gateway 
        /// </summary>
        /// <param name="_ErrorCode"></param>
        public DalneNorGatewayException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        /// <param name="_ExpectedTrue"></param>
        /// <param name="_ErrorMessage"></param>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            // Unlike the Assert on DalneNorGenericBackendException, this one takes no error code.
            // A failed gateway check here always reports the default ecSystemException.
            if (_ExpectedTrue == false)
            {
                // DalneNorGatewayException derives from DalneNorGenericBackendException, so a
                // catch for the base receives it too. A catch for this type must come before the
                // base catch in the same try, or the compiler rejects it.
                throw new DalneNorGatewayException(_ErrorMessage);
            }
        }
    }
}
