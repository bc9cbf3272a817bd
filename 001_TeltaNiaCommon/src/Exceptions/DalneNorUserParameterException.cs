namespace TeltaNia.Common.Exceptions
{
    using TeltaNia.Common.ErrorCodes;

    using System;

    /// <summary>
    /// An exception that relates to an error PASSED BY THE USER.
    /// </summary>
    public class DalneNorUserParameterException : FPUserRetryException
    {
        /// <summary>
        /// Constructors that take no error code pass this one to the base, so a bare, message-only
        /// or message-and-inner exception always reports ecBadParameter.
        /// </summary>
        private static readonly ErrorCode DefaultErrorCode = ErrorCode.ecBadParameter;

        #region Constructors
        /// <summary>
        /// Overloads taking an ErrorCode pass the caller's code through unchanged instead of the
        /// default, so a user-parameter failure can carry a more specific code.
        /// </summary>
        public DalneNorUserParameterException(string _Message, Exception _InnerException, ErrorCode _ErrorCode)
            : base(_Message, _InnerException, _ErrorCode)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DalneNorUserParameterException"/> class.
        /// </summary>
        public DalneNorUserParameterException()
            : base(DefaultErrorCode)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DalneNorUserParameterException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public DalneNorUserParameterException(string message)
            : base(message, DefaultErrorCode)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DalneNorUserParameterException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public DalneNorUserParameterException(string message, Exception innerException)
            : base(message, innerException, DefaultErrorCode)
        {
        }

        /// <summary>
        /// Same override, without an inner exception.
        /// </summary>
        public DalneNorUserParameterException(string _Message, ErrorCode _ErrorCode)
            : base(_Message, _ErrorCode)
        {
        }

        /// <summary>
        /// Same override, without a message.
        /// </summary>
        public DalneNorUserParameterException(ErrorCode _ErrorCode)
            : base(_ErrorCode)
        {
        }
        #endregion Constructors
    }
}
