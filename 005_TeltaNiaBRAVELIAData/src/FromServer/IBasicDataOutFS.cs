/*
 * Declares the fields a server response carries alongside its own data. These are a session ID,
 * domain, license, organization and user info, a retry marker, a message code with text, arguments
 * and details, the next method, and an OperationStatus.
 */
namespace TeltaNia.BRAVELIA.Data.FromServer
{
    using System.Diagnostics;

    public interface IBasicDataOutFS
    {
        string CaSessionId { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

        string InfoDomainName { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

        string InfoLicenseCode { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

        string InfoOrganizationName { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

        string InfoUserName { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

        bool IsRetryResponse { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

        string MsgCode { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

        /// <summary>
        /// Unlike the other properties, the two array properties carry no DebuggerStepThrough on
        /// their accessors.
        /// </summary>
        string[] MsgArgumentList { get; set; }

        MsgDetail[] MsgDetailList { get; set; }

        string MsgText { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

        string NextMethod { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

        OperationStatus OperationStatus { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }
    }
}
