/*
 * Defines the base exception that pairs an ErrorCode with an operation status, and turns that code
 * into internal and external code and message strings for callers. Every constructor assigns an
 * ErrorCode and sets OperationStatus to "Fail_Restart". The accessor methods read ErrorCode and
 * its ExternalCode each time they are called, and return empty strings or false when either is
 * null. ExternalMessage builds user-facing text from the external default text, and fills its
 * placeholders only when the administrator-contact flag is set.
 */
using System;
using System.Diagnostics;

using TeltaNia.Common.Util;
using TeltaNia.Common.ErrorCodes;

namespace TeltaNia.Common.Exceptions
{
    public class DalneNorException : Exception
    {
        /// <summary>
        /// Chains to the message-and-inner constructor, which first assigns ecRethrownException;
        /// the given code then overwrites it, so the caller's own code wins.
        /// </summary>
        public DalneNorException(string message, Exception innerException, ErrorCode _ErrorCode)
            : this(message, innerException)
        {
            ErrorCode = _ErrorCode;
            OperationStatus = "Fail_Restart";
        }

        /// <summary>
        /// With no message or code, ErrorCode falls back to the shared ecUnspecified default.
        /// </summary>
        public DalneNorException()
        {
            ErrorCode = DefaultErrorCode;
            OperationStatus = "Fail_Restart";
        }

        public DalneNorException(string message) : base(message)
        {
            ErrorCode = DefaultErrorCode;
            OperationStatus = "Fail_Restart";
        }

        public DalneNorException(ErrorCode _ErrorCode)
        {
            ErrorCode = _ErrorCode;
            OperationStatus = "Fail_Restart";
        }

        /// <summary>
        /// Chains to the message-only constructor, which assigns the default code before this body
        /// replaces it with the given one.
        /// </summary>
        public DalneNorException(string message, ErrorCode _ErrorCode) : this(message)
        {
            ErrorCode = _ErrorCode;
            OperationStatus = "Fail_Restart";
        }

        /// <summary>
        /// An inner exception without an explicit code marks the error as rethrown.
        /// </summary>
        public DalneNorException(string message, Exception innerException) : base(message, innerException)
        {
            ErrorCode = ErrorCode.ecRethrownException;
            OperationStatus = "Fail_Restart";
        }

        public virtual string InternalCode()
        {
            string internalCode = "";
            if (ErrorCode != null)
            {
                internalCode = ErrorCode.Code;
            }

            return internalCode;
        }

        public virtual string InternalMessage()
        {
            string internalMessage = "";
            if (ErrorCode != null)
            {
                internalMessage = ErrorCode.Description;
            }

            return internalMessage;
        }

        public virtual string ExernalCode()
        {
            string externalCode = "";
            if (ErrorCode != null && ErrorCode.ExternalCode != null)
            {
                externalCode = ErrorCode.ExternalCode.ExternalCode;
            }

            return externalCode;
        }

        public virtual string ExternalMessage()
        {
            string externalMessage = "";
            if (ErrorCode != null && ErrorCode.ExternalCode != null)
            {
                ExternalErrorCode externalErrorCode = ErrorCode.ExternalCode;
                try
                {
                    if (externalErrorCode.ContactAdministrator)
                    {
                        string externalDefaultText = externalErrorCode.ExternalDefaultText;
                        // "{1}" is checked before "{0}" so that text holding both placeholders
                        // gets both arguments: for the text "Failed{0}, code {1}" and external
                        // code E7 the result is "Failed, code E7", while "Failed{0}" becomes
                        // "Failed".
                        if (externalDefaultText.Contains("{1}"))
                        {
                            externalMessage = string.Format(externalErrorCode.ExternalDefaultText, "", externalErrorCode.ExternalCode);
                        }
                        else if (externalDefaultText.Contains("{0}"))
                        {
                            externalMessage = string.Format(externalErrorCode.ExternalDefaultText, "");
                        }
                        else
                        {
                            externalMessage = externalErrorCode.ExternalDefaultText;
                        }
                    }
                    else
                    {
                        externalMessage = externalErrorCode.ExternalDefaultText;
                    }
                }
                catch (Exception)
                {
                    // A malformed format string, or a null default text reaching Contains, lands
                    // here, so the message accessor does not throw; the raw text and the external
                    // code go to ToStringUtil, and its ToString result is returned instead.
                    ToStringUtil toStringUtil = new ToStringUtil();
                    toStringUtil.Add(externalErrorCode.ExternalDefaultText);
                    toStringUtil.Add("Code", externalErrorCode.ExternalCode);
                    externalMessage = toStringUtil.ToString();
                }
            }

            return externalMessage;
        }

        public bool ContactAdministrator()
        {
            bool contactAdministrator = false;
            if (ErrorCode != null && ErrorCode.ExternalCode != null)
            {
                contactAdministrator = ErrorCode.ExternalCode.ContactAdministrator;
            }

            return contactAdministrator;
        }

        public ErrorCode ErrorCode { get; set; }

        private static readonly ErrorCode DefaultErrorCode = ErrorCode.ecUnspecified;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string zOperationStatus;
        public string OperationStatus
        {
            [DebuggerStepThrough()]
            get
            {
                // Every constructor sets this, so "Undefined" appears only after a caller assigns
                // null; the getter then stores that value and returns it.
                return zOperationStatus ?? (zOperationStatus = "Undefined");
            }
            [DebuggerStepThrough()]
            set
            {
                zOperationStatus = value;
            }
        }
    }

}
