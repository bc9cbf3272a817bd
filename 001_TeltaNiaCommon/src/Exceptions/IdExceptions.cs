/*
 * Keeps a closed set of named identifiers, one per exception type, and lets callers look one up by
 * its key string. Each instance registers itself in a shared static dictionary under its
 * lower-cased key while it is being constructed, so the public static fields fill the lookup table
 * when the class is first initialized. Parse then resolves a key without regard to case, and
 * equality and hashing use the key itself.
 */
namespace TeltaNia.Common.Exceptions
{
    using System;
    using System.Collections.Generic;

    public class IdExceptions
    {

        /// <summary>
        /// Must be declared before the instance fields, because static initializers run in text
        /// order; if the instances came first, their constructors would add to a dictionary that is
        /// still null. A repeated lower-cased key makes Add throw during type initialization.
        /// </summary>
        private static readonly Dictionary<string, IdExceptions> forParsing = new Dictionary<string, IdExceptions>();

        #region Definitions

        /// <summary>
        /// Keys from Type.ToString() include the namespace, for example
        /// "TeltaNia.Common.Exceptions.DalneNorException". DalneNorLicenseException uses the Type
        /// constructor and gets only the bare class name.
        /// </summary>
        public static readonly IdExceptions
            DalneNorAssertException = new IdExceptions(typeof(DalneNorAssertException).ToString()),
            DalneNorAuthorizationTicketException = new IdExceptions(typeof(DalneNorAuthorizationTicketException).ToString()),
            DalneNorException = new IdExceptions(typeof(DalneNorException).ToString()),
            DalneNorGenericBackendException = new IdExceptions(typeof(DalneNorGenericBackendException).ToString()),
            DalneNorLicenseException = new IdExceptions(typeof(DalneNorLicenseException)),
            DalneNorNotAuthenticatedException = new IdExceptions(typeof(DalneNorNotAuthenticatedException).ToString()),
            DalneNorOrganizationNotFound = new IdExceptions(typeof(DalneNorOrganizationNotFoundException).ToString()),
            DalneNorRethrownException = new IdExceptions(typeof(DalneNorRethrownException).ToString()),
            DalneNorSystemException = new IdExceptions(typeof(DalneNorSystemException).ToString()),
            DalneNorUserContextNotFoundException = new IdExceptions(typeof(DalneNorUserContextNotFoundException).ToString()),
            DalneNorUserException = new IdExceptions(typeof(DalneNorUserException).ToString()),
            DalneNorUserLockedException = new IdExceptions(typeof(DalneNorUserLockedException).ToString()),
            DalneNorUserNotAuthorizedException = new IdExceptions(typeof(DalneNorUserNotAuthorizedException).ToString()),
            DalneNorUserNotFoundException = new IdExceptions(typeof(DalneNorUserNotFoundException).ToString()),
             DalneNorUserParameterException = new IdExceptions(typeof(DalneNorUserParameterException).ToString()),
             DalneNorUserPropertyException = new IdExceptions(typeof(DalneNorUserPropertyException).ToString()),
             FPPasswordPolicyException = new IdExceptions(typeof(FPPasswordPolicyException).ToString())
            ;
        #endregion Definitions

        #region Constructors

        private IdExceptions()
        {
            // Dont allow a public, no arg c'tor.
        }

        /// <summary>
        /// Stores only Type.Name, so the DalneNorLicenseException entry is found by its bare class
        /// name and not by the namespace-qualified form that the other entries use.
        /// </summary>
        protected IdExceptions(Type _type)
        {
            Key = _type.Name;
            forParsing.Add(Key.ToLower(), this);
        }

        protected IdExceptions(string _key)
        {
            Key = _key;
            forParsing.Add(Key.ToLower(), this);
        }

        #endregion Constructors

        #region Properties

        public string Key { get; protected set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Lower-cases the input to match how keys were registered, so
        /// "TELTANIA.COMMON.EXCEPTIONS.DALNENOREXCEPTION" returns the DalneNorException instance.
        /// Null or empty input throws ArgumentNullException, and an unregistered key throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static IdExceptions Parse(string _key)
        {
            if (string.IsNullOrEmpty(_key))
            {
                throw new ArgumentNullException();
            }

            if (forParsing.ContainsKey(_key.ToLower()))
            {
                return (forParsing[_key.ToLower()]);
            }

            throw new ArgumentOutOfRangeException();
        }

        #endregion Methods

        #region Overrides

        /// <summary>
        /// Compares Key with ordinal, case-sensitive string equality, whereas Parse ignores case;
        /// GetHashCode uses the same Key, so equal instances hash alike.
        /// </summary>
        public override bool Equals(object obj)
        {
            return (obj is IdExceptions && Key.Equals(((IdExceptions)obj).Key));
        }

        public override int GetHashCode()
        {
            return (Key.GetHashCode());
        }

        #endregion Overrides
    }
}
