/*
 * Base for server responses: it holds a message code, text, argument and detail lists, an
 * operation status, a retry flag, a next-method name and info strings, and copies them into the
 * ASP.NET session. Each derived response passes itself as T, so it gets serialization from
 * BaseSerializableData<T> and these shared fields. FillError turns an ExternalErrorCode into a
 * fatal failure reply. Both SaveInSession overloads save base state first and then these fields
 * under fixed keys. String and array properties create an empty value on first read, so readers
 * never see null.
 */
using System;
using System.Diagnostics;
using System.Web.SessionState;
using TeltaNia.Common.ErrorCodes;
using TeltaNia.Crypto.Contract.Interface;
using TeltaNia.Common.Logging;

namespace TeltaNia.BRAVELIA.Data.FromServer {

    public abstract class BasicDataOutFS<T> : BaseSerializableData<T>, IBasicDataOutFS where T : IBasicDataOutFS, IBaseSerializableData, new() {

        /// <summary>
        /// Because it is static in a generic class, each closed type T gets its own logger, named
        /// after that type.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof (BasicDataOutFS<T>));

        /// <summary>
        /// For code C with default text D, the reply gets MsgCode C, MsgText D, arguments [log
        /// reference, C] and one detail whose code, text and arguments are all empty. NextMethod,
        /// the info strings and the retry flag keep their earlier values.
        /// </summary>
        public void FillError(ExternalErrorCode _ExternalErrorCode) {
            MsgCode = _ExternalErrorCode.ExternalCode;
            MsgText = _ExternalErrorCode.ExternalDefaultText;
            // The first argument is whatever reference the logger returns at this moment, and it
            // comes before the code.
            MsgArgumentList = new string[] {
                Logger.GetLogReference(),
                _ExternalErrorCode.ExternalCode
            };
            MsgDetail msgDetail = new MsgDetail();
            msgDetail.MsgDetailCode = "";
            msgDetail.MsgDetailText = "";
            msgDetail.MsgDetailArgumentList = new string[] { };
            MsgDetailList = new MsgDetail[] {
                msgDetail
            };
            OperationStatus = OperationStatus.Fail_Fatal;
        }

        public override void SaveInSession(HttpSessionState _Session) {
            base.SaveInSession(_Session);
            this.SaveBasicDataOutInSession(_Session);
        }

        /// <summary>
        /// Base state is saved under _SessionKey, but the shared fields below still go under their
        /// fixed keys.
        /// </summary>
        public override void SaveInSession(HttpSessionState _Session, string _SessionKey) {
            base.SaveInSession(_Session, _SessionKey);
            this.SaveBasicDataOutInSession(_Session);
        }

        /// <summary>
        /// Strings fall back to an empty string. OperationStatus is stored as its int value, so
        /// readers must cast it back to the enum.
        /// </summary>
        public void SaveBasicDataOutInSession(HttpSessionState _Session) {
            _Session["CASessionID"] = CaSessionId ?? string.Empty;
            _Session["InfoDomainName"] = InfoDomainName ?? string.Empty;
            _Session["InfoOrganizationName"] = InfoOrganizationName ?? string.Empty;
            _Session["InfoUserName"] = InfoUserName ?? string.Empty;
            _Session["IsRetryResponse"] = IsRetryResponse;
            _Session["MsgArgumentList"] = MsgArgumentList;
            _Session["MsgCode"] = MsgCode ?? string.Empty;
            // Any detail list from an earlier response is replaced, so a stale one is not shown
            // with this message.
            _Session["MsgDetailList"] = MsgDetailList;
            _Session["MsgText"] = MsgText ?? string.Empty;
            _Session["NextMethod"] = NextMethod ?? string.Empty;
            _Session["OperationStatus"] = (int) OperationStatus;
        }

        /// <summary>
        /// Only derived types can construct this class, and the new() constraint on T requires each
        /// of them to have a public parameterless constructor.
        /// </summary>
        protected BasicDataOutFS() {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zCaSessionId;    

        /// <summary>
        /// When the backing field is null, reading stores an empty string and returns it. So
        /// setting null and then reading gives "". Every string property below works the same way.
        /// </summary>
        public string CaSessionId {
            [DebuggerStepThrough] get { return zCaSessionId ?? (zCaSessionId = string.Empty); }
            [DebuggerStepThrough] set { zCaSessionId = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zNextMethod;    

        public string NextMethod {
            [DebuggerStepThrough] get { return zNextMethod ?? (zNextMethod = string.Empty); }
            [DebuggerStepThrough] set { zNextMethod = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zInfoOrganizationName;    

        public string InfoOrganizationName {
            [DebuggerStepThrough] get { return zInfoOrganizationName ?? (zInfoOrganizationName = string.Empty); }
            [DebuggerStepThrough] set { zInfoOrganizationName = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zInfoDomainName;    

        public string InfoDomainName {
            [DebuggerStepThrough] get { return zInfoDomainName ?? (zInfoDomainName = string.Empty); }
            [DebuggerStepThrough] set { zInfoDomainName = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zInfoUserName;    

        public string InfoUserName {
            [DebuggerStepThrough] get { return zInfoUserName ?? (zInfoUserName = string.Empty); }
            [DebuggerStepThrough] set { zInfoUserName = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zInfoLicenseCode;    

        public string InfoLicenseCode {
            [DebuggerStepThrough] get { return zInfoLicenseCode ?? (zInfoLicenseCode = string.Empty); }
            [DebuggerStepThrough] set { zInfoLicenseCode = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zMsgCode;    

        public string MsgCode {
            [DebuggerStepThrough] get { return zMsgCode ?? (zMsgCode = string.Empty); }
            [DebuggerStepThrough] set { zMsgCode = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string zMsgText;    

        public string MsgText {
            [DebuggerStepThrough] get { return zMsgText ?? (zMsgText = string.Empty); }
            [DebuggerStepThrough] set { zMsgText = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private string[] zMsgArgumentList;    

        /// <summary>
        /// Arrays follow the same rule: a new zero-length array is cached on the first read of a
        /// null field.
        /// </summary>
        public string[] MsgArgumentList {
            [DebuggerStepThrough] get { return zMsgArgumentList ?? (zMsgArgumentList = new string[0]); }
            [DebuggerStepThrough] set { zMsgArgumentList = value; }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private MsgDetail[] zMsgDetailList;    

        public MsgDetail[] MsgDetailList {
            [DebuggerStepThrough] get { return zMsgDetailList ?? (zMsgDetailList = new MsgDetail[0]); }
            [DebuggerStepThrough] set { zMsgDetailList = value; }
        }    

        /// <summary>
        /// The field starts at the enum's zero value, which never passes through the setter's
        /// check.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private OperationStatus zOperationStatus;    

        public OperationStatus OperationStatus {
            [DebuggerStepThrough] get { return zOperationStatus; }
            [DebuggerStepThrough]
            set {
                // Any value that is not a named member, such as an int cast to OperationStatus
                // that matches none, throws ArgumentOutOfRangeException and leaves the old value
                // in place.
                if (!Enum.IsDefined(typeof (OperationStatus), value)) {
                    throw new ArgumentOutOfRangeException("value", value, "Not a legal OperationStatus");
                }
                zOperationStatus = value;
            }
        }    

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool zIsRetryResponse;    

        public bool IsRetryResponse {
            [DebuggerStepThrough] get { return zIsRetryResponse; }
            [DebuggerStepThrough] set { zIsRetryResponse = value; }
        }
    }
}
