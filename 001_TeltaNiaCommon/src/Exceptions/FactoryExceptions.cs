/*
 * Turns an IdExceptions key and an ErrorCode into an instance of the matching DalneNorException
 * subclass. The two-argument GetException uses the error code's Description as the message and
 * passes it to the three-argument overload. That overload looks the id up in a static table and
 * falls back to a plain DalneNorException when the id is null or not listed. The table is built
 * once, when the class is first used, and is only read afterwards.
 */
using System;
using System.Collections.Generic;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    /// <summary>
    /// Creates the exception kind that an IdExceptions key names, carrying the given error code.
    /// Without a message the error code's description is the message.
    /// </summary>
    public static class FactoryExceptions
    {
        /// <summary>
        /// Each entry calls its subclass's (message, error code) constructor. Because the
        /// collection initializer calls Add, a duplicate key would throw when the type is
        /// initialized.
        /// </summary>
        private static readonly Dictionary<IdExceptions, Func<string, ErrorCode, DalneNorException>> factories =
            new Dictionary<IdExceptions, Func<string, ErrorCode, DalneNorException>>
            {
                { IdExceptions.DalneNorAssertException, (m, e) => new DalneNorAssertException(m, e) },
                { IdExceptions.DalneNorAuthorizationTicketException, (m, e) => new DalneNorAuthorizationTicketException(m, e) },
                { IdExceptions.DalneNorException, (m, e) => new DalneNorException(m, e) },
                { IdExceptions.DalneNorGenericBackendException, (m, e) => new DalneNorGenericBackendException(m, e) },
                { IdExceptions.DalneNorLicenseException, (m, e) => new DalneNorLicenseException(m, e) },
                { IdExceptions.DalneNorNotAuthenticatedException, (m, e) => new DalneNorNotAuthenticatedException(m, e) },
                { IdExceptions.DalneNorOrganizationNotFound, (m, e) => new DalneNorOrganizationNotFoundException(m, e) },
                { IdExceptions.DalneNorRethrownException, (m, e) => new DalneNorRethrownException(m, e) },
                { IdExceptions.DalneNorSystemException, (m, e) => new DalneNorSystemException(m, e) },
                { IdExceptions.DalneNorUserContextNotFoundException, (m, e) => new DalneNorUserContextNotFoundException(m, e) },
                { IdExceptions.DalneNorUserException, (m, e) => new DalneNorUserException(m, e) },
                { IdExceptions.DalneNorUserLockedException, (m, e) => new DalneNorUserLockedException(m, e) },
                { IdExceptions.DalneNorUserNotAuthorizedException, (m, e) => new DalneNorUserNotAuthorizedException(m, e) },
                { IdExceptions.DalneNorUserNotFoundException, (m, e) => new DalneNorUserNotFoundException(m, e) },
                { IdExceptions.DalneNorUserParameterException, (m, e) => new DalneNorUserParameterException(m, e) },
                { IdExceptions.DalneNorUserPropertyException, (m, e) => new DalneNorUserPropertyException(m, e) },
                { IdExceptions.FPPasswordPolicyException, (m, e) => new FPPasswordPolicyException(m, e) },
            };

        public static DalneNorException GetException(IdExceptions _IdException, ErrorCode _ErrorCode)
        {
            // With a null error code, the null-conditional gives a null message instead of
            // throwing.
            return GetException(_IdException, _ErrorCode, _ErrorCode?.Description);
        }

        public static DalneNorException GetException(IdExceptions _IdException, ErrorCode _ErrorCode, string _ErrorMessage)
        {
            Func<string, ErrorCode, DalneNorException> factory;
            // The null test comes first, so a null id never reaches TryGetValue. An id added to
            // IdExceptions but not to the table also gets the plain fallback.
            if (_IdException == null || !factories.TryGetValue(_IdException, out factory))
            {
                factory = (m, e) => new DalneNorException(m, e);
            }
            return factory(_ErrorMessage, _ErrorCode);
        }
    }
}
