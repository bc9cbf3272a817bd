using System;
using Diagnostics = System.Diagnostics;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// This exceptionis used when exceptions are caught in ModuleIntegrationGateway and something unknown occurrs (for example serializer exceptions) and we have to rethrow
    /// that in an exception defined in interface.
    /// </summary>
    [Serializable]
    public class DalneNorRethrownException : DalneNorException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecRethrownException;

        /// <summary>
        /// This exceptionis used when exceptions are caught in ModuleIntegrationGateway and something unknown occurrs (for example serializer exceptions) and we have to rethrow
        /// that in an exception defined in interface.
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_InnerException"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorRethrownException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        /// <summary>
        /// This exceptionis used when exceptions are caught in ModuleIntegrationGateway and something unknown occurrs (for example serializer exceptions) and we have to rethrow
        /// that in an exception defined in interface.
        /// </summary>
        protected internal DalneNorRethrownException() : base(DefaultErrorCode) { }

        /// <summary>
        /// This exceptionis used when exceptions are caught in ModuleIntegrationGateway and something unknown occurrs (for example serializer exceptions) and we have to rethrow
        /// that in an exception defined in interface.
        /// </summary>
        /// <param name="message"></param>
        public DalneNorRethrownException(string message) : base(message, DefaultErrorCode) { }

        /// <summary>
        /// This exceptionis used when exceptions are caught in ModuleIntegrationGateway and something unknown occurrs (for example serializer exceptions) and we have to rethrow
        /// that in an exception defined in interface.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public DalneNorRethrownException(string message, Exception innerException) : base(message, innerException, DefaultErrorCode) { }

        /// <summary>
        /// This exceptionis used when exceptions are caught in ModuleIntegrationGateway and something unknown occurrs (for example serializer exceptions) and we have to rethrow
        /// that in an exception defined in interface.
        /// </summary>
        /// <param name="_Message"></param>
        /// <param name="_ErrorCode"></param>
        public DalneNorRethrownException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        /// <summary>
        /// This exceptionis used when exceptions are caught in ModuleIntegrationGateway and something unknown occurrs (for example serializer exceptions) and we have to rethrow
        /// that in an exception defined in interface.
        /// </summary>
        /// <param name="_ErrorCode"></param>
        public DalneNorRethrownException(ErrorCode _ErrorCode) : base(_ErrorCode) { }
    }
}
