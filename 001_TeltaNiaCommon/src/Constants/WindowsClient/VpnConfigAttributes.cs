/*
 * Keys for VPN configuration settings, grouped as local impersonation, remote update, credential
 * mode, profile and account, open and close scripts, and remote impersonation. Only the first
 * member has an explicit number, so every value depends on its position; RemoteVpnProfile, for
 * example, is 8.
 */
namespace TeltaNia.Common.Constants.WindowsClient {
    public enum VpnConfigAttributes {
        LocalUpdateEnabled = 0,
        LocalImpersonationWaitBefore,
        LocalImpersonationWaitOn,
        LocalImpersonationWaitAfter,
        LocalImpersonationRetryCount,
        LocalImpersonationWaitBetweenRetries,

        RemoteUpdateEnabled,

        RemoteVpnCredentialMode,

        RemoteVpnProfile,
        RemoteVpnUsername,
        RemoteVpnPassword,

        RemoteVpnOpenScript,
        RemoteVpnOpenWaitBefore,
        RemoteVpnOpenWaitAfter,
        RemoteVpnOpenWaitOn,

        RemoteVpnCloseScript,
        RemoteVpnCloseWaitBefore,
        RemoteVpnCloseWaitAfter,
        RemoteVpnCloseWaitOn,

        /// <summary>
        /// These five remote keys repeat, in the same order, the five local impersonation keys near
        /// the top.
        /// </summary>
        RemoteImpersonationWaitBefore,
        RemoteImpersonationWaitOn,
        RemoteImpersonationWaitAfter,
        RemoteImpersonationRetryCount,
        RemoteImpersonationWaitBetweenRetries
    }
}
