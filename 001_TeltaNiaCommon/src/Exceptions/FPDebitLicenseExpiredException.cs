/*
 * Exception for a license action that is not allowed. Both constructors hand the base class the
 * same fixed error code, and the static Assert helper throws one with the caller's message
 * whenever its condition is false.
 */
using System;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    public class FPDebitLicenseExpiredException : DalneNorUserException
    {
        #region standard exception constructors

        public FPDebitLicenseExpiredException()
            : base(DefaultErrorCode)
        {
        }

        public FPDebitLicenseExpiredException(
            string _Message)
            : base(_Message, DefaultErrorCode)
        {
        }

        #endregion

        #region static helpers

        public static void Assert(
            Boolean _ExpectedTrue,
            String _ErrorMessage)
        {
            if (!_ExpectedTrue)
            {
                throw new FPDebitLicenseExpiredException(_ErrorMessage);
            }
        }

        #endregion

        #region internal definitions

        /// <summary>
        /// Static, so it is already set when either constructor passes it to the base class.
        /// </summary>
        private static readonly ErrorCode DefaultErrorCode =
            ErrorCode.ecLicenseActionNotAllowed;

        #endregion
    }
}
