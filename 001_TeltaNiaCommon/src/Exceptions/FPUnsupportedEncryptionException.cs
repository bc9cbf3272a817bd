using System;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Specialized exception for an encryption (version) that is not supported
    /// </summary>
    [Serializable]
    public class FPUnsupportedEncryptionException : DalneNorSystemException
    {
        /// <summary>
        /// Default error code
        /// </summary>
        static private readonly ErrorCode DefaultErrorCode = ErrorCode.ecSystemException;

        public FPUnsupportedEncryptionException(string _Message, Exception _InnerException, ErrorCode _ErrorCode) : base(_Message, _InnerException, _ErrorCode) { }

        public FPUnsupportedEncryptionException() : base(DefaultErrorCode) { }

        public FPUnsupportedEncryptionException(string _Message) : base(_Message, DefaultErrorCode) { }

        public FPUnsupportedEncryptionException(string _Message, Exception _InnerException) : base(_Message, _InnerException, DefaultErrorCode) { }

        public FPUnsupportedEncryptionException(string _Message, ErrorCode _ErrorCode) : base(_Message, _ErrorCode) { }

        public FPUnsupportedEncryptionException(ErrorCode _ErrorCode) : base(_ErrorCode) { }

        /// <summary>
        /// Asserts that a condition is met - throws exception otherwise
        /// </summary>
        static public void Assert(bool _ExpectedTrue, string _ErrorMessage)
        {
            if (_ExpectedTrue == false)
            {
                throw new FPUnsupportedEncryptionException(_ErrorMessage);
            }
        }
    }
}
