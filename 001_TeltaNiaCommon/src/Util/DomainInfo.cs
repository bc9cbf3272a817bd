/*
 * Reports how the local Windows machine is joined: to an on-premises Active Directory domain, to
 * Azure AD, or to neither. It does this through P/Invoke calls into Netapi32 and ntdsapi and
 * through WMI queries of Win32_ComputerSystem. The native calls return buffers that the methods
 * marshal into the sequential-layout types declared here, then release with NetApiBufferFree or
 * NetFreeAadJoinInformation. GetDomain picks a path by asking IsInMicrosoftAdDomain first and
 * IsInMicrosoftAzureAdDomain second, then calls the matching detail method.
 * GetNetbiosNameForDomain falls back to GetMachineNetBiosDomain when the DC lookup fails. The
 * detail methods return null rather than a half-filled object when required fields are empty, and
 * many failures end up as null, empty strings or console messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;

namespace TeltaNia.Common.Util
{
    /// <summary>
    /// All members are static and the class keeps no static fields, so nothing is cached and every
    /// call queries the operating system again.
    /// </summary>
    public class DomainInfo
    {

        /// <summary>
        /// Sequential layout with field sizes of 4, 2, 2 and 8 bytes totals 16 bytes, the size of a
        /// native GUID. Because it is a class, a null reference passed as a parameter marshals as a
        /// null pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public class GuidClass
        {
            public int a;
            public Int16 b;
            public Int16 c;
            /// <summary>
            /// SizeConst 8 makes the array marshal inline as exactly 8 bytes, so an instance sent
            /// to native code needs an 8-element array assigned first.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] d;
        }


        /// <summary>
        /// Win32 status values compared as ints against P/Invoke return codes; of these, only
        /// ERROR_SUCCESS is actually tested anywhere in this class.
        /// </summary>
        public enum ErrorCode
        {
            ERROR_SUCCESS = (int)0x0,
            ERROR_NO_MORE_ITEMS = (int)0x103,
            ERROR_FILEMARK_DETECTED = (int)0x44d,
            ERROR_NOT_ENOUGH_MEMORY = (int)0x8,
            ERROR_INVALID_FLAGS = (int)0x3ec,
            ERROR_INVALID_PARAMETER = (int)0x57
        }


        /// <summary>
        /// Field order and types mirror the native join record returned by
        /// NetGetAadJoinInformation. PtrToStructure reads it by position, so reordering or
        /// inserting a field shifts every later value. The string fields are copied into managed
        /// strings, while pJoinCertificate and pUserInfo remain raw pointers into the native buffer
        /// and are only meaningful while that buffer is alive.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DSREG_JOIN_INFO
        {
            public Int32 joinType;
            public IntPtr pJoinCertificate;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string DeviceId;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string IdpDomain;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string TenantId;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string JoinUserEmail;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string TenantDisplayName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string MdmEnrollmentUrl;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string MdmTermsOfUseUrl;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string MdmComplianceUrl;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string UserSettingSyncUrl;
            /// <summary>
            /// Points to a DSREG_USER_INFO record, or is zero when no user record is attached;
            /// GetMicrosoftAzureAdDomainInformation treats zero as a Local user source.
            /// </summary>
            public IntPtr pUserInfo;
        }

        /// <summary>
        /// Read through DSREG_JOIN_INFO.pUserInfo; the field order must match the native record
        /// because it is read positionally.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DSREG_USER_INFO
        {
            [MarshalAs(UnmanagedType.LPWStr)]
            public string UserEmail;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string UserKeyId;
            /// <summary>
            /// GetMicrosoftAzureAdDomainInformation cuts the user principal name out of this value,
            /// taking the text that follows a slash-delimited tenant id segment.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)]
            public string UserKeyName;
        }

        /// <summary>
        /// Used only by getAzureAdJoinInformationWithOutput to list its fields through reflection;
        /// that method builds the certificate itself separately, from the same pointer, with
        /// X509Certificate2.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct CERT_CONTEX
        {
            public UInt32 dwCertEncodingType;
            public byte pbCertEncoded;
            public UInt32 cbCertEncoded;
            public IntPtr pCertInfo;
            public IntPtr hCertStore;
        }

        /// <summary>
        /// With CharSet.Unicode, the LPTStr fields marshal as UTF-16 string pointers, matching the
        /// wide-character form of the domain controller record.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DOMAIN_CONTROLLER_INFO
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public string DomainControllerName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string DomainControllerAddress;
            public uint DomainControllerAddressType;
            public Guid DomainGuid;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string DomainName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string DnsForestName;
            public uint Flags;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string DcSiteName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string ClientSiteName;
        }


        /// <summary>
        /// Level 1 record for DsGetDomainControllerInfo. The level passed as iInfoLevel decides
        /// which of the three layouts the returned array holds, and DsFreeDomainControllerInfo must
        /// be given that same level and count.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct DS_DOMAIN_CONTROLLER_INFO_1
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public string NetbiosName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string DnsHostName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string SiteName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string ComputerObjectName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string ServerObjectName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string NtdsDsaObjectName;

            /// <summary>
            /// UnmanagedType.Bool marshals each flag as a 4-byte Win32 BOOL, keeping the record
            /// size and later offsets aligned with the native layout.
            /// </summary>
            [MarshalAs(UnmanagedType.Bool)]
            public bool fIsPdc;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fDsEnabled;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fIsGc;
        }


        /// <summary>
        /// Level 2 layout: it inserts SiteObjectName after SiteName and appends four object GUIDs
        /// after the level 1 flags.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct DS_DOMAIN_CONTROLLER_INFO_2
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public string NetbiosName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string DnsHostName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string SiteName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string SiteObjectName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string ComputerObjectName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string ServerObjectName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string NtdsDsaObjectName;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fIsPdc;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fDsEnabled;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fIsGc;
            public GuidClass SiteObjectGuid;
            public GuidClass ComputerObjectGuid;
            public GuidClass ServerObjectGuid;
            public GuidClass NtdsDsaObjectGuid;
        }


        /// <summary>
        /// Level 3 layout: level 2 plus fIsRodc, placed before the GUIDs, so the GUID offsets
        /// differ from level 2.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct DS_DOMAIN_CONTROLLER_INFO_3
        {
            [MarshalAs(UnmanagedType.LPTStr)]
            public string NetbiosName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string DnsHostName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string SiteName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string SiteObjectName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string ComputerObjectName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string ServerObjectName;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string NtdsDsaObjectName;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fIsPdc;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fDsEnabled;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fIsGc;
            [MarshalAs(UnmanagedType.Bool)]
            public bool fIsRodc;
            public GuidClass SiteObjectGuid;
            public GuidClass ComputerObjectGuid;
            public GuidClass ServerObjectGuid;
            public GuidClass NtdsDsaObjectGuid;
        }


        /// <summary>
        /// Frees buffers allocated by the Netapi32 calls used here (NetWkstaGetInfo,
        /// NetGetJoinInformation, DsGetDcName, and the host name from DsGetDcNext). A nonzero
        /// return means the free failed; GetDomainControllers turns that into an exception.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "NetApiBufferFree", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int NetApiBufferFree(IntPtr Buffer);



        /// <summary>
        /// A null server queries the local machine. The domain buffer holds either a domain or a
        /// workgroup name, and status says which one; the caller must free the buffer with
        /// NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "NetGetJoinInformation", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int NetGetJoinInformation(string server, out IntPtr domain, out NetJoinStatus status);


        /// <summary>
        /// Part of the DsBind, DsGetDomainControllerInfo, DsFreeDomainControllerInfo, DsUnBind
        /// sequence; hDs must be the handle that DsBind produced.
        /// </summary>
        [DllImport("ntdsapi.dll", EntryPoint = "DsGetDomainControllerInfo", CharSet = CharSet.Auto)]
        public static extern uint DsGetDomainControllerInfo(IntPtr hDs, string sDomainName, uint iInfoLevel, out uint iCount, out IntPtr pInf);


        [DllImport("ntdsapi.dll", EntryPoint = "DsFreeDomainControllerInfo", CharSet = CharSet.Auto)]
        public static extern void DsFreeDomainControllerInfo(uint InfoLevel, uint cInfo, IntPtr pInf);


        /// <summary>
        /// The handle written to phDS stays open until it is passed to DsUnBind by reference.
        /// </summary>
        [DllImport("ntdsapi.dll", EntryPoint = "DsBind", CharSet = CharSet.Auto)]
        public static extern uint DsBind(string sDomainControllerName, string sDnsDomainName, out IntPtr phDS);


        [DllImport("ntdsapi.dll", EntryPoint = "DsUnBind", CharSet = CharSet.Auto)]
        public static extern uint DsUnBind(ref IntPtr phDS);


        [DllImport("Netapi32.dll", EntryPoint = "DsGetDcSiteCoverage", CharSet = CharSet.Auto)]
        public static extern uint DsGetDcSiteCoverage([In] string sDomainControllerName, out uint iEntryCount, out IntPtr pSiteNames);


        /// <summary>
        /// Opens a DC enumeration context. Its handle is passed to DsGetDcNext repeatedly and must
        /// be closed with DsGetDcClose, as GetDomainControllers does in its outer finally.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "DsGetDcOpenW", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int DsGetDcOpen([In] string dnsName, [In] int optionFlags, [In] string siteName, [In] IntPtr domainGuid, [In] string dnsForestName, [In] int dcFlags, out IntPtr retGetDcContext);


        /// <summary>
        /// This overload takes plain pointers and returns uint. GetDomainControllers instead binds
        /// to the DsGetDcNextW overload below, which is selected by its ref and out arguments.
        /// CLSCompliant(false) marks the uint return as outside CLS rules.
        /// </summary>
        [System.CLSCompliant(false)]
        [DllImport("netapi32.dll", EntryPoint = "DsGetDcNext", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern uint DsGetDcNext(IntPtr GetDcContextHandle, IntPtr SockAddressCount, IntPtr SockAddresses, out IntPtr DnsHostName);


        [DllImport("netapi32.dll", EntryPoint = "DsGetDcNextW", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int DsGetDcNext([In] IntPtr getDcContextHandle, [In, Out] ref IntPtr sockAddressCount, out IntPtr sockAdresses, out IntPtr dnsHostName);


        [DllImport("Netapi32.dll", EntryPoint = "DsGetDcClose", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern void DsGetDcClose(IntPtr GetDcContextHandle);

        /// <summary>
        /// On success the site name buffer is allocated by the system and must be freed with
        /// NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "DsGetSiteName", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        public static extern int DsGetSiteName([MarshalAs(UnmanagedType.LPTStr)] string sComputerName, out IntPtr pSiteNameBuffer);


        /// <summary>
        /// Overload taking a GuidClass and int flags. GetNetbiosNameForDomain binds to the private
        /// DsGetDcNameW overload further down instead, because it passes IntPtr.Zero and a
        /// DSGETDCNAME_FLAGS value.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "DsGetDcName", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern int DsGetDcName([MarshalAs(UnmanagedType.LPTStr)] string sComputerName, [MarshalAs(UnmanagedType.LPTStr)] string sDomainName, [In] GuidClass DomainGuid, [MarshalAs(UnmanagedType.LPTStr)] string sSiteName, int iFlags, out IntPtr pDOMAIN_CONTROLLER_INFO);


        /// <summary>
        /// Level 100 fills a WKSTA_INFO_100 record in a buffer that the caller frees with
        /// NetApiBufferFree.
        /// </summary>
        [DllImport("netapi32.dll", EntryPoint = "NetWkstaGetInfo", CharSet = CharSet.Auto, SetLastError = true, CallingConvention = CallingConvention.StdCall)]
        static extern int NetWkstaGetInfo(
        string server,
        int level,
        out IntPtr info
        );


        /// <summary>
        /// Frees the buffer returned by NetGetAadJoinInformation.
        /// </summary>
        [DllImport("netapi32.dll", EntryPoint = "NetFreeAadJoinInformation", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern void NetFreeAadJoinInformation(IntPtr pJoinInfo);


        /// <summary>
        /// Every call in this class passes null for the tenant id; on success the out pointer
        /// refers to a DSREG_JOIN_INFO record.
        /// </summary>
        [DllImport("netapi32.dll", EntryPoint = "NetGetAadJoinInformation", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int NetGetAadJoinInformation(string pcszTenantId, out IntPtr ppJoinInfo);



        /// <summary>
        /// Layout of the level 100 workstation record; only wki100_langroup is read, in
        /// GetMachineNetBiosDomain.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        class WKSTA_INFO_100
        {
            public int wki100_platform_id;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string wki100_computername;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string wki100_langroup;
            public int wki100_ver_major;
            public int wki100_ver_minor;
        }

        /// <summary>
        /// Returns the workstation's LAN group name from NetWkstaGetInfo level 100. A failed call
        /// raises a Win32Exception, which the empty catch swallows, so callers then get an empty
        /// string instead of an error.
        /// </summary>
        public static string GetMachineNetBiosDomain()
        {
            string sNetBiosDomain = null;
            IntPtr wkstaBufferPtr = IntPtr.Zero;

            try
            {
                // A null server name means the local machine.
                int iResult = NetWkstaGetInfo(null, 100, out wkstaBufferPtr);

                if (iResult != 0)
                {
                    //  Throw the PInvoke error.
                    throw new Win32Exception(iResult);
                }

                //  Parse the wkstabuffer Pointer.
                WKSTA_INFO_100 stWorkstationInfo = (WKSTA_INFO_100)Marshal.PtrToStructure(wkstaBufferPtr, typeof(WKSTA_INFO_100));

                // PtrToStructure copies the string into managed memory, so it stays valid after
                // the finally frees the native buffer.
                sNetBiosDomain = stWorkstationInfo.wki100_langroup;
            }
            catch { }
            finally
            {
                //  Make sure to free the Workstation Detail structure.
                if (wkstaBufferPtr != IntPtr.Zero) NetApiBufferFree(wkstaBufferPtr);
            }

            // Null from any failed step becomes an empty string here.
            return sNetBiosDomain ?? "";
        }

        /// <summary>
        /// Chooses one identifier for the machine's join. An AD join gives the lower-cased AD
        /// domain DNS name. Otherwise a device join to Azure AD gives the upper-cased tenant id.
        /// Otherwise the name from NetGetJoinInformation is returned. AD wins when both joins
        /// exist, because it is tested first.
        /// </summary>
        public static string GetDomain()
        {
            string sJoinDomain = null;
            IntPtr splBufferPtr = IntPtr.Zero;
            bool bIsAzureJoin = false;

            try
            {
                // IsInMicrosoftAdDomain throws when NetGetJoinInformation fails. The catch below
                // then makes the whole method return an empty string, and the Azure check never
                // runs.
                bool bIsAdJoin = IsInMicrosoftAdDomain();
                bIsAzureJoin = IsInMicrosoftAzureAdDomain();

                MicrosoftAdDomainInfo objAdInfo = null;
                MicrosoftAzureAdDomainInfo objAzureAdInfo = null;

                if (bIsAdJoin)
                {
                    // Passing false skips the user lookups, including the global catalog name
                    // translation.
                    objAdInfo = GetMicrosoftAdDomainInformation(false);
                    // These early returns pass a null detail result through unchanged, so callers
                    // can receive null here as well as the empty string from the fallback path.
                    return objAdInfo?.ComputerDomainName;
                }
                else if (bIsAzureJoin)
                {
                    // The Azure detail method returns null unless its nine core fields are filled,
                    // and the ?. then yields null for the whole call.
                    objAzureAdInfo = GetMicrosoftAzureAdDomainInformation(false);
                    return objAzureAdInfo?.TenantId;
                }
                else
                {
                    // Reached only when neither join check passed. A name is reported only when
                    // status is NetSetupDomainName, so a workgroup name is ignored.
                    var iResult = DomainInfo.NetGetJoinInformation(null, out splBufferPtr, out NetJoinStatus stJoinStatus);

                    if (iResult == (int)ErrorCode.ERROR_SUCCESS && stJoinStatus == NetJoinStatus.NetSetupDomainName)
                    {
                        sJoinDomain = Marshal.PtrToStringAuto(splBufferPtr);
                    }
                }
            }
            catch { }
            finally
            {
                // Only the fallback path sets splBufferPtr, but the early returns also run this
                // finally and find it zero.
                if (splBufferPtr != IntPtr.Zero) NetApiBufferFree(splBufferPtr);
            }

            return sJoinDomain ?? "";
        }

        /// <summary>
        /// Calls GetDomain only as a join test; the value returned is the host's DNS domain suffix
        /// from IPGlobalProperties, not GetDomain's result. For an Azure-only join, GetDomain
        /// yields a tenant id, so the test passes and the host's DNS suffix is returned.
        /// </summary>
        public static string GetFullyQualifiedDomainName()
        {
            string sCompleteDomain = "";

            if (string.IsNullOrEmpty(DomainInfo.GetDomain())) { return sCompleteDomain; }


            System.Net.NetworkInformation.IPGlobalProperties ipgGlobalProperties = System.Net.NetworkInformation.IPGlobalProperties.GetIPGlobalProperties();


            return ipgGlobalProperties.DomainName;
        }


        /// <summary>
        /// Lists DC host names for the given domain in the order the DsGetDcOpen/DsGetDcNext
        /// enumeration yields them. The loop stops when DsGetDcNext leaves the host name pointer
        /// null, not on its return code. If freeing a name buffer fails, an exception escapes after
        /// the outer finally closes the context.
        /// </summary>
        public static unsafe List<string> GetDomainControllers(string _sDomain)
        {
            List<string> domains = new List<string>();

            IntPtr contextHandle = default(IntPtr);

            try
            {
                int result = DomainInfo.DsGetDcOpen(_sDomain, 0, null, IntPtr.Zero, null, 0, out contextHandle);

                bool bListAllFoundDcs = false;
                IntPtr dnsName = IntPtr.Zero;
                while (!bListAllFoundDcs)
                {
                    dnsName = IntPtr.Zero;
                    IntPtr socketAddressCountPtr = IntPtr.Zero;
                    IntPtr socketAddresses = IntPtr.Zero;
                    try
                    {
                        // get next DC. should return ERROR_NO_MORE_ITEMS (259) when finished
                        result = DomainInfo.DsGetDcNext(contextHandle, ref socketAddressCountPtr, out socketAddresses, out dnsName);

                        // convert unicode string pointer to .net string
                        string dnsHostName = Marshal.PtrToStringUni(dnsName);
                        // A null pointer converts to a null string, which marks the end of the
                        // list. The continue re-tests the loop flag only after the finally below
                        // has run.
                        if (dnsHostName == null)
                        {
                            // no more item, break out
                            bListAllFoundDcs = true;
                            continue;
                        }

                        // add to list
                        domains.Add(dnsHostName);

                    }
                    finally
                    {
                        // free native resources
                        int err = NetApiBufferFree(dnsName);

                        // A failed free aborts the whole enumeration with an exception, so names
                        // already collected are not returned, though the outer finally still
                        // closes the context.
                        if (err != 0)
                        {
                            throw new ArgumentOutOfRangeException(string.Format("Operation {0} failed with status {1}, paramter [{2}]", "NetApiBufferFree", err, dnsName));
                        }
                    }
                }
            }
            finally
            {
                // close resources attached with context handle
                DomainInfo.DsGetDcClose(contextHandle);
            }


            return domains;
        }


        /// <summary>
        /// Returns true only when NetGetJoinInformation succeeds and reports NetSetupDomainName;
        /// workgroup and unjoined machines give false. A nonzero result throws, wrapping a
        /// Win32Exception built from the thread's last Win32 error, which SetLastError on the
        /// import preserves.
        /// </summary>
        public static bool IsInMicrosoftAdDomain()
        {
            DomainInfo.NetJoinStatus status = DomainInfo.NetJoinStatus.NetSetupUnknownStatus;
            IntPtr pDomain = IntPtr.Zero;

            var result = DomainInfo.NetGetJoinInformation(null, out pDomain, out status);

            // The name buffer is freed before status is inspected, because only status decides the
            // answer.
            if (pDomain != IntPtr.Zero)
            {
                NetApiBufferFree(pDomain);
            }

            if (result == (int)DomainInfo.ErrorCode.ERROR_SUCCESS)
            {
                return status == DomainInfo.NetJoinStatus.NetSetupDomainName;
            }
            else
            {
                throw new Exception("Domain Info Get Failed", new Win32Exception());
            }
        }

        /// <summary>
        /// The implicit values 0 to 3 must keep this order to match the status codes that
        /// NetGetJoinInformation writes.
        /// </summary>
        public enum NetJoinStatus
        {
            NetSetupUnknownStatus = 0,
            NetSetupUnjoined,
            NetSetupWorkgroupName,
            NetSetupDomainName
        }

        /// <summary>
        /// Member names are stored as text in ComputerDomainRole, so renaming a member changes
        /// reported values. The switch statements match WMI's DomainRole digits 0 to 5 as strings
        /// onto these members in order, and Unknown covers every other value.
        /// </summary>
        public enum MicrosoftAdDomainRole
        {
            StandaloneWorkstation = 0,
            MemberWorkstation,
            StandaloneServer,
            MemberServer,
            BackupDomainController,
            PrimaryDomainController,
            Unknown = 99
        }

        /// <summary>
        /// Filled by GetStandaloneComputerInformation, which returns it only when all five fields
        /// are non-empty.
        /// </summary>
        public class MicrosoftStandaloneComputerInfo
        {
            public string ComputerWorkgroupName;
            public string ComputerDomainRole;
            public string ComputerName;
            public string ComputerOsVersion;
            public string UserName;
        }

        /// <summary>
        /// Filled by GetMicrosoftAdDomainInformation. The user fields stay null unless user
        /// information is requested, except UserPrincipalName, which then defaults to an empty
        /// string.
        /// </summary>
        public class MicrosoftAdDomainInfo
        {
            public string ComputerDomainName;
            public string ComputerDomainNetbiosName;
            public string ComputerDomainRole;
            public string ComputerName;
            public string ComputerOsVersion;

            public string UserDomainName;
            public string UserDomainNetbiosName;
            public string UserPrincipalName;
            public string UserName;
        }
        /// <summary>
        /// Reads domain, role and name from the single Win32_ComputerSystem row, then adds the
        /// NetBIOS domain name and OS version. When asked, it also adds the signed-in user's names
        /// and principal name. It returns null when WMI yields other than one row, or when domain,
        /// role or name ends up empty.
        /// </summary>
        public static MicrosoftAdDomainInfo GetMicrosoftAdDomainInformation(bool bIncludeUserInfo)
        {
            MicrosoftAdDomainInfo objDomainInfo = new MicrosoftAdDomainInfo();

            var oquery = new ObjectQuery("Select domain, domainrole, name from Win32_ComputerSystem");

            var searcher = new ManagementObjectSearcher(oquery);
            var oReturnCollection = searcher.Get();

            // Any count other than one, including zero, gives null before any field is read.
            if (oReturnCollection.Count != 1) { return null; }

            foreach (ManagementObject queryObj in oReturnCollection)
            {
                // The domain is stored lower case; the computer name below is stored upper case.
                objDomainInfo.ComputerDomainName = queryObj["domain"].ToString().ToLowerInvariant();

                // A missing or empty domainrole leaves ComputerDomainRole null, and the final
                // check then returns null.
                if (queryObj["domainrole"] != null && !string.IsNullOrEmpty(queryObj["domainrole"].ToString()))
                {
                    // The role arrives as a number and its text form is matched, so 3 becomes
                    // MemberServer and 7 becomes Unknown.
                    switch (queryObj["domainrole"].ToString())
                    {
                        case "0":
                            objDomainInfo.ComputerDomainRole = MicrosoftAdDomainRole.StandaloneWorkstation.ToString();
                            break;
                        case "1":
                            objDomainInfo.ComputerDomainRole = MicrosoftAdDomainRole.MemberWorkstation.ToString();
                            break;
                        case "2":
                            objDomainInfo.ComputerDomainRole = MicrosoftAdDomainRole.StandaloneServer.ToString();
                            break;
                        case "3":
                            objDomainInfo.ComputerDomainRole = MicrosoftAdDomainRole.MemberServer.ToString();
                            break;
                        case "4":
                            objDomainInfo.ComputerDomainRole = MicrosoftAdDomainRole.BackupDomainController.ToString();
                            break;
                        case "5":
                            objDomainInfo.ComputerDomainRole = MicrosoftAdDomainRole.PrimaryDomainController.ToString();
                            break;
                        default:
                            objDomainInfo.ComputerDomainRole = MicrosoftAdDomainRole.Unknown.ToString();
                            break;
                    }
                }

                objDomainInfo.ComputerName = queryObj["name"].ToString().ToUpperInvariant();

                // Only the first row is read; the count check has already limited the collection
                // to one.
                break;
            }

            // Resolves the flat domain name from the DNS name. If that lookup fails, it falls back
            // to the workstation LAN group name or an empty string.
            objDomainInfo.ComputerDomainNetbiosName = GetNetbiosNameForDomain(objDomainInfo.ComputerDomainName).ToUpperInvariant();
            objDomainInfo.ComputerOsVersion = Environment.OSVersion.ToString();


            if (bIncludeUserInfo)
            {
                // Each environment variable is used only when it is set and is not the literal
                // text null, and it is lower-cased; otherwise the field stays null.
                if (Environment.GetEnvironmentVariable("UserDnsDomain") != null && !Environment.GetEnvironmentVariable("UserDnsDomain").Equals("null")) { objDomainInfo.UserDomainName = Environment.GetEnvironmentVariable("UserDnsDomain")?.ToLowerInvariant(); }
                if (Environment.GetEnvironmentVariable("UserDomain") != null && !Environment.GetEnvironmentVariable("UserDomain").Equals("null")) { objDomainInfo.UserDomainNetbiosName = Environment.GetEnvironmentVariable("UserDomain")?.ToLowerInvariant(); }
                if (Environment.GetEnvironmentVariable("Username") != null && !Environment.GetEnvironmentVariable("Username").Equals("null")) { objDomainInfo.UserName = Environment.GetEnvironmentVariable("Username")?.ToLowerInvariant(); }
                // Empty by default, so a skipped or failed lookup yields an empty string rather
                // than null.
                objDomainInfo.UserPrincipalName = string.Empty;

                if (!string.IsNullOrEmpty(objDomainInfo.UserName))
                {
                    try
                    {
                        ActiveDs.NameTranslate translate = new ActiveDs.NameTranslate();
                        translate.Init((int)ActiveDs.ADS_NAME_INITTYPE_ENUM.ADS_NAME_INITTYPE_GC, "");
                        translate.Set((int)ActiveDs.ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_NT4, $"{objDomainInfo.UserDomainNetbiosName}\\{objDomainInfo.UserName}");

                        var result = translate.Get((int)ActiveDs.ADS_NAME_TYPE_ENUM.ADS_NAME_TYPE_USER_PRINCIPAL_NAME);

                        if (!string.IsNullOrEmpty(result) && result.Contains("@"))
                        {
                            var sFullAdUsername = result.Substring(0, result.IndexOf("@"));
                            var sFullAdDomainName = result.Substring(result.IndexOf("@") + 1);

                            if (!string.IsNullOrEmpty(sFullAdUsername) && !string.IsNullOrEmpty(sFullAdDomainName))
                            {
                                objDomainInfo.UserPrincipalName = $"{sFullAdUsername.ToUpperInvariant()}@{sFullAdDomainName.ToLowerInvariant()}";
                            }
                        }
                        else
                        {
                            objDomainInfo.UserPrincipalName = "";
                        }
                    }
                    catch
                    {
                        // Any COM or directory failure leaves an empty principal name instead of
                        // failing the whole method.
                        objDomainInfo.UserPrincipalName = "";
                    }
                }
            }


            // User fields are not part of this check, so missing user data never turns the result
            // into null.
            if (string.IsNullOrEmpty(objDomainInfo.ComputerDomainName) || string.IsNullOrEmpty(objDomainInfo.ComputerDomainRole) || string.IsNullOrEmpty(objDomainInfo.ComputerName)) { return null; }
            return objDomainInfo;
        }








        /// <summary>
        ///     Azure AD Enumeration Functions
        /// </summary>       
        public class MicrosoftAzureAdDomainInfo
        {
            /// <summary>
            /// GetMicrosoftAzureAdDomainInformation normalises the values: TenantId, DeviceId,
            /// UserKeyId, DeviceDisplayName and the thumbprint are upper case, while JoinUserEmail
            /// and UserEmail are lower case.
            /// </summary>
            public string TenantId;
            public string TenantDisplayName;
            public string JoinType;
            public string JoinUserEmail;
            /// <summary>
            /// Built from the LastSyncTime value read through ConfigInteger, treated as seconds
            /// since the Unix epoch; the resulting DateTime has Unspecified kind.
            /// </summary>
            public DateTime LastSyncTime;
            public string DeviceCertificateThumbprint;
            public DateTime DeviceCertificateValidFrom;
            public DateTime DeviceCertificateValidUntil;
            public string DeviceId;
            public string DeviceDisplayName;
            public string DeviceOsVersion;

            public string UserSource;
            public string UserDomainName;
            public string UserPrincipalName;
            public string UserName;
            public string UserEmail;
            public string UserKeyId;
        }

        /// <summary>
        /// Compared as ints against DSREG_JOIN_INFO.joinType; only DSREG_DEVICE_JOIN counts as an
        /// Azure AD join in IsInMicrosoftAzureAdDomain.
        /// </summary>
        public enum DSREG_JOIN_TYPE
        {
            DSREG_UNKNOWN_JOIN = 0,
            DSREG_DEVICE_JOIN = 1,
            DSREG_WORKPLACE_JOIN = 2,
        }

        /// <summary>
        /// Workplace joins, join records without a tenant id, and any failure to read the join
        /// record all give false.
        /// </summary>
        public static bool IsInMicrosoftAzureAdDomain()
        {
            DSREG_JOIN_INFO? objDsregJoinInfo = GetAzureAdJoinInformationAsDsregJoinInfo();
            if (objDsregJoinInfo != null && objDsregJoinInfo.Value.joinType == (int)DSREG_JOIN_TYPE.DSREG_DEVICE_JOIN && !string.IsNullOrEmpty(objDsregJoinInfo.Value.TenantId))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Fills the result in four guarded stages: join record fields, user record, device
        /// certificate, then registry details keyed by the certificate thumbprint. Each stage logs
        /// its exception to the console and later stages still run. The final check returns null
        /// unless nine core fields are filled, so a missing certificate gives null, because
        /// DeviceDisplayName is set only in the thumbprint stage.
        /// </summary>
        public static MicrosoftAzureAdDomainInfo GetMicrosoftAzureAdDomainInformation(bool bIncludeUserInfo)
        {
            MicrosoftAzureAdDomainInfo objAzureAdInfo = new MicrosoftAzureAdDomainInfo();
            X509Certificate2 objDeviceCertificate = null;

            DomainInfo.NetFreeAadJoinInformation(IntPtr.Zero);
            var result = DomainInfo.NetGetAadJoinInformation(null, out IntPtr pJoinInfo);

            if (result == (int)DomainInfo.ErrorCode.ERROR_SUCCESS)
            {
                DSREG_JOIN_INFO? AzureAdJoinInfoStructure = null;

                try
                {
                    // Copies the native record into a managed struct. If this throws, the nullable
                    // stays null and every later stage is skipped.
                    AzureAdJoinInfoStructure = (DSREG_JOIN_INFO)Marshal.PtrToStructure(pJoinInfo, typeof(DSREG_JOIN_INFO));

                    // Fields are matched by name, ignoring case, so joinUserEmail matches the
                    // JoinUserEmail field; fields with no branch are ignored.
                    foreach (FieldInfo field in (typeof(DSREG_JOIN_INFO)).GetFields(BindingFlags.Public | BindingFlags.Instance))
                    {
                        // Boxing the non-null nullable yields the boxed struct itself, so GetValue
                        // can read its fields.
                        object fieldValue = field.GetValue(AzureAdJoinInfoStructure);

                        // A null string field throws on ToString and ends this stage through the
                        // catch, leaving the fields not yet visited unset.
                        if (field.Name.Equals("TenantId", StringComparison.InvariantCultureIgnoreCase)) { objAzureAdInfo.TenantId = fieldValue.ToString().ToUpperInvariant(); }
                        else if (field.Name.Equals("TenantDisplayName", StringComparison.InvariantCultureIgnoreCase)) { objAzureAdInfo.TenantDisplayName = fieldValue.ToString(); }
                        else if (field.Name.Equals("joinType", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // joinType is an Int32, so its text is matched: 1 maps to DeviceJoin,
                            // 2 to WorkplaceJoin, anything else to Unknown.
                            switch (fieldValue.ToString())
                            {
                                case "0":
                                    objAzureAdInfo.JoinType = MicrosoftAzureAdJoinType.Unknown.ToString();
                                    break;
                                case "1":
                                    objAzureAdInfo.JoinType = MicrosoftAzureAdJoinType.DeviceJoin.ToString();
                                    break;
                                case "2":
                                    objAzureAdInfo.JoinType = MicrosoftAzureAdJoinType.WorkplaceJoin.ToString();
                                    break;
                                default:
                                    objAzureAdInfo.JoinType = MicrosoftAzureAdJoinType.Unknown.ToString();
                                    break;
                            }
                        }
                        else if (field.Name.Equals("DeviceId", StringComparison.InvariantCultureIgnoreCase)) { objAzureAdInfo.DeviceId = fieldValue.ToString().ToUpperInvariant(); }
                        else if (field.Name.Equals("joinUserEmail", StringComparison.InvariantCultureIgnoreCase)) { objAzureAdInfo.JoinUserEmail = fieldValue.ToString().ToLowerInvariant(); }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"An Exception occurred while running Azure AD enumeration! Details: {ex.Message}");
                }

                if (AzureAdJoinInfoStructure != null)
                {
                    try
                    {
                        IntPtr pUserInfo = AzureAdJoinInfoStructure.Value.pUserInfo;

                        // A zero pointer means no user record is attached, and the user is then
                        // reported as Local.
                        if (pUserInfo != IntPtr.Zero)
                        {
                            objAzureAdInfo.UserSource = "AzureAD";

                            var pUserInfoStructure = (DSREG_USER_INFO)Marshal.PtrToStructure(pUserInfo, typeof(DSREG_USER_INFO));
                            foreach (FieldInfo field in (typeof(DSREG_USER_INFO)).GetFields(BindingFlags.Public | BindingFlags.Instance))
                            {
                                var fieldValue = field.GetValue(pUserInfoStructure);

                                if (field.Name.Equals("UserEmail", StringComparison.InvariantCultureIgnoreCase)) { objAzureAdInfo.UserEmail = fieldValue.ToString().ToLowerInvariant(); }
                                else if (field.Name.Equals("UserKeyId", StringComparison.InvariantCultureIgnoreCase)) { objAzureAdInfo.UserKeyId = fieldValue.ToString().ToUpperInvariant(); }
                                else if (field.Name.Equals("UserKeyName", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    // The principal name is cut from UserKeyName: the text after
                                    // the /TenantId/ segment, matched case-insensitively, is split
                                    // at its first @. With TenantId T1 and key name x/t1/ab@cd,
                                    // the remainder ab@cd becomes AB@cd.
                                    if (fieldValue != null && !string.IsNullOrEmpty(fieldValue.ToString()))
                                    {
                                        string sStringTidTenantIdToFind = $"/{objAzureAdInfo.TenantId}/";
                                        if (!string.IsNullOrEmpty(fieldValue.ToString()) && fieldValue.ToString().ToLowerInvariant().Contains(sStringTidTenantIdToFind.ToLowerInvariant()) && fieldValue.ToString().Contains("@"))
                                        {
                                            var sUserNameString = fieldValue.ToString().Substring(fieldValue.ToString().IndexOf(sStringTidTenantIdToFind, StringComparison.InvariantCultureIgnoreCase) + sStringTidTenantIdToFind.Length);

                                            var sTempUsername = sUserNameString.Substring(0, sUserNameString.IndexOf("@"));
                                            var sTempDomainName = sUserNameString.Substring(sUserNameString.IndexOf("@") + 1);

                                            objAzureAdInfo.UserPrincipalName = $"{sTempUsername.ToUpperInvariant()}@{sTempDomainName.ToLowerInvariant()}";
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            objAzureAdInfo.UserSource = "Local";
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"An Exception occurred while running UserInfo enumeration! Details: {ex.Message}");
                    }
                }

                if (AzureAdJoinInfoStructure != null)
                {
                    try
                    {
                        // X509Certificate2 treats the pointer as a certificate context handle. The
                        // thumbprint is upper-cased because it also names the registry key used in
                        // the next stage.
                        if (AzureAdJoinInfoStructure.Value.pJoinCertificate != IntPtr.Zero)
                        {
                            objDeviceCertificate = new X509Certificate2(AzureAdJoinInfoStructure.Value.pJoinCertificate);
                            objAzureAdInfo.DeviceCertificateThumbprint = objDeviceCertificate.Thumbprint.ToUpperInvariant();
                            objAzureAdInfo.DeviceCertificateValidFrom = objDeviceCertificate.NotBefore;
                            objAzureAdInfo.DeviceCertificateValidUntil = objDeviceCertificate.NotAfter;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"An Exception occurred while running JoinCertificate enumeration! Details: {ex.Message}");
                    }
                }

                if (AzureAdJoinInfoStructure != null && objDeviceCertificate != null)
                {
                    try
                    {
                        // The registry subkey for this join is named after the certificate
                        // thumbprint, so this stage runs only after the certificate stage has
                        // produced one.
                        string sCloudDomainJoinRegistryPath = $"SYSTEM\\CurrentControlSet\\Control\\CloudDomainJoin\\JoinInfo\\{objAzureAdInfo.DeviceCertificateThumbprint}\\";

                        objAzureAdInfo.DeviceDisplayName = new Config.ConfigString("ComputerName", Environment.MachineName.ToLowerInvariant(), Config.ConfigBase.ConfigSource.RegistryOther, sCloudDomainJoinRegistryPath).Value().ToUpperInvariant();
                        objAzureAdInfo.DeviceOsVersion = new Config.ConfigString("OSVersion", Environment.OSVersion.ToString(), Config.ConfigBase.ConfigSource.RegistryOther, sCloudDomainJoinRegistryPath).Value();
                        // The stored value is interpreted as seconds since the Unix epoch when it
                        // is converted below.
                        int iTimestamp = (new Config.ConfigInteger("LastSyncTime", 0, Config.ConfigBase.ConfigSource.RegistryOther, sCloudDomainJoinRegistryPath)).Value();
                        objAzureAdInfo.LastSyncTime = DateTimeOffset.FromUnixTimeSeconds(iTimestamp).DateTime;


                        // User name and domain come from the process environment, not from the
                        // join record.
                        objAzureAdInfo.UserName = Environment.UserName;
                        objAzureAdInfo.UserDomainName = Environment.UserDomainName;
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"An Exception occurred while identifying various information! Details: {ex.Message}");
                    }
                }


                // UserPrincipalName, UserEmail, UserKeyId, UserName, UserDomainName, LastSyncTime
                // and the certificate dates are not checked, so a returned object may still have
                // them unset.
                if (string.IsNullOrEmpty(objAzureAdInfo.TenantId) || string.IsNullOrEmpty(objAzureAdInfo.TenantDisplayName) || string.IsNullOrEmpty(objAzureAdInfo.JoinType) || string.IsNullOrEmpty(objAzureAdInfo.JoinUserEmail) || string.IsNullOrEmpty(objAzureAdInfo.DeviceCertificateThumbprint) || string.IsNullOrEmpty(objAzureAdInfo.DeviceId) || string.IsNullOrEmpty(objAzureAdInfo.DeviceDisplayName) || string.IsNullOrEmpty(objAzureAdInfo.DeviceOsVersion) || string.IsNullOrEmpty(objAzureAdInfo.UserSource)) { return null; }
                return objAzureAdInfo;
            }
            else { return null;  }
        }














        /// <summary>
        ///     Standalone Computer Enumeration Fucntions
        /// </summary>      
        public static MicrosoftStandaloneComputerInfo GetStandaloneComputerInformation()
        {
            // Reads workgroup, role and name from the single Win32_ComputerSystem row, plus the OS
            // version and the Username environment variable. It returns null if any of those five
            // values is empty.
            MicrosoftStandaloneComputerInfo objComputerInfo = new MicrosoftStandaloneComputerInfo();

            var oquery = new ObjectQuery("Select * from Win32_ComputerSystem");

            var searcher = new ManagementObjectSearcher(oquery);
            var oReturnCollection = searcher.Get();

            // Zero or several rows give null.
            if (oReturnCollection.Count != 1) { return null; }

            foreach (ManagementObject queryObj in oReturnCollection)
            {
                objComputerInfo.ComputerWorkgroupName = queryObj["workgroup"].ToString();

                if (queryObj["domainrole"] != null && !string.IsNullOrEmpty(queryObj["domainrole"].ToString()))
                {
                    // Same digit-to-role mapping as the AD method; a null or empty role leaves the
                    // field null, and the final check then returns null.
                    switch (queryObj["domainrole"].ToString())
                    {
                        case "0":
                            objComputerInfo.ComputerDomainRole = MicrosoftAdDomainRole.StandaloneWorkstation.ToString();
                            break;
                        case "1":
                            objComputerInfo.ComputerDomainRole = MicrosoftAdDomainRole.MemberWorkstation.ToString();
                            break;
                        case "2":
                            objComputerInfo.ComputerDomainRole = MicrosoftAdDomainRole.StandaloneServer.ToString();
                            break;
                        case "3":
                            objComputerInfo.ComputerDomainRole = MicrosoftAdDomainRole.MemberServer.ToString();
                            break;
                        case "4":
                            objComputerInfo.ComputerDomainRole = MicrosoftAdDomainRole.BackupDomainController.ToString();
                            break;
                        case "5":
                            objComputerInfo.ComputerDomainRole = MicrosoftAdDomainRole.PrimaryDomainController.ToString();
                            break;
                        default:
                            objComputerInfo.ComputerDomainRole = MicrosoftAdDomainRole.Unknown.ToString();
                            break;
                    }
                }

                objComputerInfo.ComputerName = queryObj["name"].ToString().ToUpperInvariant();

                break;
            }

            objComputerInfo.ComputerOsVersion = Environment.OSVersion.ToString();
            // Upper-cased here, unlike the lower-cased user name in
            // GetMicrosoftAdDomainInformation.
            objComputerInfo.UserName = Environment.GetEnvironmentVariable("Username").ToUpperInvariant();



            if (string.IsNullOrEmpty(objComputerInfo.ComputerWorkgroupName) || string.IsNullOrEmpty(objComputerInfo.ComputerDomainRole) || string.IsNullOrEmpty(objComputerInfo.ComputerName) || string.IsNullOrEmpty(objComputerInfo.ComputerOsVersion) || string.IsNullOrEmpty(objComputerInfo.UserName)) { return null; }
            return objComputerInfo;
        }

        /// <summary>
        /// Returns a managed copy of the join record, or null when the call fails or marshalling
        /// throws. The copy's strings are managed, but its pointer fields still refer to native
        /// memory.
        /// </summary>
        public static DSREG_JOIN_INFO? GetAzureAdJoinInformationAsDsregJoinInfo()
        {
            try
            {
                IntPtr pJoinInfo = IntPtr.Zero;
                DomainInfo.NetFreeAadJoinInformation(IntPtr.Zero);
                var result = DomainInfo.NetGetAadJoinInformation(null, out pJoinInfo);

                if (result == (int)DomainInfo.ErrorCode.ERROR_SUCCESS)
                {
                    DSREG_JOIN_INFO AzureAdJoinInfoStructure = (DSREG_JOIN_INFO)Marshal.PtrToStructure(pJoinInfo, typeof(DSREG_JOIN_INFO));

                    return AzureAdJoinInfoStructure;
                }
            }
            catch { }

            return null;
        }

        public enum MicrosoftAzureAdJoinType
        {
            // Another name for Unknown (not joined). Declared first, so that the value's text
            // (ToString, kept in JoinType) stays "Unknown".
            NotSet = Unknown,
            Unknown = 0,
            DeviceJoin = 1,
            WorkplaceJoin = 2
        }
        /// <summary>
        /// Member names become the outer keys of the dictionary built by
        /// getAzureAdJoinInformationWithOutput; Undefined is not used as a key there.
        /// </summary>
        public enum MicrosoftAzureAdInfoKeys
        {
            Undefined = 0,
            AzureAdInfo = 1,
            AzureAdUserInfo = 2,
            AzureAdJoinCertificate = 3,
            AdJoinInfo = 4,
            JoinTypeInfo = 5
        }

        /// <summary>
        /// Prints the raw join record, the user record, the certificate context and two join checks
        /// to the console. It returns them as a dictionary of sections keyed by
        /// MicrosoftAzureAdInfoKeys names, each holding field-name-to-text pairs. Each section has
        /// its own try block, so a failing section is logged and still added, possibly empty. If
        /// the join query fails, the result is an empty dictionary.
        /// </summary>
        public static Dictionary<string, Dictionary<string, string>> getAzureAdJoinInformationWithOutput()
        {
            Dictionary<string, Dictionary<string, string>> dicInfo = new Dictionary<string, Dictionary<string, string>>();

            try
            {
                Dictionary<string, string> dicBuildingBlock = new Dictionary<string, string>();
                IntPtr pJoinInfo = IntPtr.Zero;
                IntPtr pUserInfo = IntPtr.Zero;
                IntPtr pCertificateInfo = IntPtr.Zero;
                // Starts as a default struct, so later sections can still read it if the first
                // section's marshalling throws; its pointer fields are then zero.
                DomainInfo.DSREG_JOIN_INFO AzureAdJoinInfoStructure = new DomainInfo.DSREG_JOIN_INFO();

                DomainInfo.NetFreeAadJoinInformation(IntPtr.Zero);
                var result = DomainInfo.NetGetAadJoinInformation(null, out pJoinInfo);

                if (result == (int)DomainInfo.ErrorCode.ERROR_SUCCESS)
                {
                    /// Parsing Section 1: Azure AD Information
                    Console.WriteLine("");
                    Console.WriteLine(">> Starting Azure AD enumeration...");
                    dicBuildingBlock = new Dictionary<string, string>();
                    try
                    {
                        AzureAdJoinInfoStructure = (DomainInfo.DSREG_JOIN_INFO)Marshal.PtrToStructure(pJoinInfo, typeof(DomainInfo.DSREG_JOIN_INFO));
                    
                        foreach (System.Reflection.FieldInfo field in (typeof(DomainInfo.DSREG_JOIN_INFO)).GetFields(BindingFlags.Public | BindingFlags.Instance))
                        {
                            object fieldValue = field.GetValue(AzureAdJoinInfoStructure);

                            Console.WriteLine($"   > {field.Name}: {fieldValue}");
                            // Null values are stored as the text <NULL>, and pointer fields appear
                            // as their numeric address in text form.
                            if (!dicBuildingBlock.ContainsKey(field.Name)) { dicBuildingBlock.Add(field.Name, (fieldValue != null ? fieldValue.ToString() : "<NULL>")); }
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"An Exception occurred while running Azure AD enumeration! Details: {ex.Message}");
                    }
                    dicInfo.Add(MicrosoftAzureAdInfoKeys.AzureAdInfo.ToString(), dicBuildingBlock);
                    Console.WriteLine("<< Ending Azure AD enumeration.");

                    /// Parsing Section 2: User Information
                    Console.WriteLine("");
                    Console.WriteLine(">> Starting UserInfo enumeration...");
                    dicBuildingBlock = new Dictionary<string, string>();
                    try
                    {
                        pUserInfo = AzureAdJoinInfoStructure.pUserInfo;

                        // If pUserInfo is zero this cast fails, the exception is logged, and the
                        // section is added empty.
                        var pUserInfoStructure = (DomainInfo.DSREG_USER_INFO)Marshal.PtrToStructure(pUserInfo, typeof(DomainInfo.DSREG_USER_INFO));
                        foreach (System.Reflection.FieldInfo field in (typeof(DomainInfo.DSREG_USER_INFO)).GetFields(BindingFlags.Public | BindingFlags.Instance))
                        {
                            object fieldValue = field.GetValue(pUserInfoStructure);

                            Console.WriteLine($"   > {field.Name}: {(fieldValue != null ? fieldValue.ToString() : "<NULL>")}");
                            if (!dicBuildingBlock.ContainsKey(field.Name)) { dicBuildingBlock.Add(field.Name, (fieldValue != null ? fieldValue.ToString() : "<NULL>")); }
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"An Exception occurred while running UserInfo enumeration! Details: {ex.Message}");
                    }
                    dicInfo.Add(MicrosoftAzureAdInfoKeys.AzureAdUserInfo.ToString(), dicBuildingBlock);
                    Console.WriteLine("<< Ending UserInfo enumeration.");

                    /// Parsing Section 3: Join Certificate Information
                    Console.WriteLine("");
                    Console.WriteLine(">> Starting JoinCertificate enumeration...");
                    dicBuildingBlock = new Dictionary<string, string>();
                    try
                    {
                        pCertificateInfo = AzureAdJoinInfoStructure.pJoinCertificate;
                        // The same pointer is read twice: once as a CERT_CONTEX whose fields are
                        // listed, and once as a certificate through X509Certificate2.
                        object AzureAdJoinCertificateInfoStructure = Marshal.PtrToStructure(pCertificateInfo, typeof(DomainInfo.CERT_CONTEX));

                        Console.WriteLine($"   > Examining JoinCertificate...");
                        // The inner try keeps a certificate failure from skipping the field
                        // listing that follows.
                        try
                        {
                            X509Certificate2 recovered = new X509Certificate2(pCertificateInfo);
                            if (recovered.Subject != null) { Console.WriteLine("       > Subject: " + recovered.Subject); }
                            if (recovered.FriendlyName != null) { Console.WriteLine("       > FriendlyName: " + recovered.FriendlyName); }
                            if (recovered.IssuerName != null) { Console.WriteLine("       > IssuerName: " + recovered.IssuerName.Name); }
                            if (recovered.PublicKey != null) { Console.WriteLine("       > PublicKey: " + recovered.PublicKey.Key.ToXmlString(false)); }
                            Console.WriteLine("       > HasPrivateKey: " + recovered.HasPrivateKey.ToString());
                            if (recovered.Thumbprint != null) { Console.WriteLine("       > Thumbprint: " + recovered.Thumbprint); }
                            Console.WriteLine("       > NotBefore: " + recovered.NotBefore.ToString());
                            Console.WriteLine("       > NotAfter: " + recovered.NotAfter.ToString());
                            Console.WriteLine("       > Archived: " + recovered.Archived.ToString());
                            Console.WriteLine("       > SerialNumber: " + recovered.SerialNumber);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine($"      An Exception occurred while examining JoinCertificate! Details: {ex.Message}");
                        }
                        Console.WriteLine($"   < Examining JoinCertificate...");


                        foreach (System.Reflection.FieldInfo field in (typeof(DomainInfo.CERT_CONTEX)).GetFields(BindingFlags.Public | BindingFlags.Instance))
                        {
                            object fieldValue = field.GetValue(AzureAdJoinCertificateInfoStructure);

                            Console.WriteLine($"   > {field.Name}: {fieldValue}");
                            if (!dicBuildingBlock.ContainsKey(field.Name)) { dicBuildingBlock.Add(field.Name, (fieldValue != null ? fieldValue.ToString() : "<NULL>")); }
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"An Exception occurred while running JoinCertificate enumeration! Details: {ex.Message}");
                    }
                    dicInfo.Add(MicrosoftAzureAdInfoKeys.AzureAdJoinCertificate.ToString(), dicBuildingBlock);
                    Console.WriteLine("<< Ending JoinCertificate enumeration.");


                    /// Identify if device is joined to an Active Directory on-premised Domain
                    Console.WriteLine("");
                    Console.WriteLine(">> Starting AD Domain Join Check...");
                    dicBuildingBlock = new Dictionary<string, string>();
                    try
                    {
                        // IsInMicrosoftAdDomain throws on a failed join query, which leaves this
                        // section without an IsJoined entry.
                        if (DomainInfo.IsInMicrosoftAdDomain())
                        {
                            Console.WriteLine($"   > Device is AD Domain joined.");
                            dicBuildingBlock.Add("IsJoined", "True");
                        }
                        else
                        {
                            Console.WriteLine($"   > Device is not AD Domain joined.");
                            dicBuildingBlock.Add("IsJoined", "False");
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"An Exception occurred while running AD Domain Join Check! Details: {ex.Message}");
                    }
                    dicInfo.Add(MicrosoftAzureAdInfoKeys.AdJoinInfo.ToString(), dicBuildingBlock);
                    Console.WriteLine("<< Ending AD Domain Join Check.");


                    /// Identify if device is Azure AD joined
                    Console.WriteLine("");
                    Console.WriteLine(">> Starting Domain Join Type Check...");
                    dicBuildingBlock = new Dictionary<string, string>();
                    try
                    {
                        // Only a device join counts as joined; workplace, unknown and unlisted
                        // join types report IsJoined as False, with DomainRole naming the case.
                        switch (AzureAdJoinInfoStructure.joinType)
                        {
                            case (int)DomainInfo.DSREG_JOIN_TYPE.DSREG_DEVICE_JOIN:
                                Console.WriteLine($"   > Device is Azure AD joined");
                                dicBuildingBlock.Add("IsJoined", "True");
                                dicBuildingBlock.Add("DomainRole", "DSREG_DEVICE_JOIN");
                                break;
                            case (int)DomainInfo.DSREG_JOIN_TYPE.DSREG_UNKNOWN_JOIN:
                                Console.WriteLine($"   > Device is not joined");
                                dicBuildingBlock.Add("IsJoined", "False");
                                dicBuildingBlock.Add("DomainRole", "DSREG_UNKNOWN_JOIN");
                                break;
                            case (int)DomainInfo.DSREG_JOIN_TYPE.DSREG_WORKPLACE_JOIN:
                                Console.WriteLine($"   > Device is Workplace joined");
                                dicBuildingBlock.Add("IsJoined", "False");
                                dicBuildingBlock.Add("DomainRole", "DSREG_WORKPLACE_JOIN");
                                break;
                            default:
                                Console.WriteLine($"   > Device is Workplace joined");
                                dicBuildingBlock.Add("IsJoined", "False");
                                dicBuildingBlock.Add("DomainRole", "OTHER");
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"An Exception occurred while running Domain Join Check! Details: {ex.Message}");
                    }
                    dicInfo.Add(MicrosoftAzureAdInfoKeys.JoinTypeInfo.ToString(), dicBuildingBlock);
                    Console.WriteLine("<< Ending Domain Join Type Check.");
                
                    // Clean up section
                    try
                    {
                        // Freed only after every section has read the record and the pointers
                        // taken from it.
                        if (pJoinInfo != IntPtr.Zero) { DomainInfo.NetFreeAadJoinInformation(pJoinInfo); }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine($"An Exception occurred while releasing pointers! Details: {ex.Message}");
                    }
                }
                else
                {
                    Console.WriteLine("No Azure AD information found on this device.");
                }           
            }
            catch(Exception ex)
            {
                Console.WriteLine($"An Exception occurred while looking up Azure AD information! Details: {ex.Message}");
            }

            return dicInfo;
        }









        /// <summary>
        ///     Domain Controller Functions
        /// </summary>      
        [Flags]
        public enum DSGETDCNAME_FLAGS : uint
        {
            /// <summary>
            /// Bit flags combined with |. The uint base lets the top bit, DS_RETURN_FLAT_NAME, fit
            /// without overflow.
            /// </summary>
            DS_FORCE_REDISCOVERY = 0x00000001,
            DS_DIRECTORY_SERVICE_REQUIRED = 0x00000010,
            DS_DIRECTORY_SERVICE_PREFERRED = 0x00000020,
            DS_GC_SERVER_REQUIRED = 0x00000040,
            DS_PDC_REQUIRED = 0x00000080,
            DS_BACKGROUND_ONLY = 0x00000100,
            DS_IP_REQUIRED = 0x00000200,
            DS_KDC_REQUIRED = 0x00000400,
            DS_TIMESERV_REQUIRED = 0x00000800,
            DS_WRITABLE_REQUIRED = 0x00001000,
            DS_GOOD_TIMESERV_PREFERRED = 0x00002000,
            DS_AVOID_SELF = 0x00004000,
            DS_ONLY_LDAP_NEEDED = 0x00008000,
            DS_IS_FLAT_NAME = 0x00010000,
            DS_IS_DNS_NAME = 0x00020000,
            DS_RETURN_DNS_NAME = 0x40000000,
            DS_RETURN_FLAT_NAME = 0x80000000
        }

        /// <summary>
        /// Bound explicitly to DsGetDcNameW, taking the flags enum and an IntPtr GUID; the caller
        /// must free the returned buffer with NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll", EntryPoint = "DsGetDcNameW", CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        private static extern int DsGetDcName([In] string computerName, [In] string domainName, [In] IntPtr domainGuid, [In] string siteName, [In] DSGETDCNAME_FLAGS flags, out IntPtr domainControllerInfo);

        /// <summary>
        /// A class rather than a struct, because GetNetbiosNameForDomain fills an existing instance
        /// with Marshal.PtrToStructure(IntPtr, object), which rejects value types. CharSet.Unicode
        /// marshals the string fields as wide-string pointers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class DomainControllerInfo
        {
            public string DomainControllerName;
            public string DomainControllerAddress;
            public int DomainControllerAddressType;
            public Guid DomainGuid;
            public string DomainName;
            public string DnsForestName;
            public int Flags;
            public string DcSiteName;
            public string ClientSiteName;
        };

        /// <summary>
        /// Asks DsGetDcName to locate a DC for the DNS domain and return names in flat form, so
        /// DomainName holds the NetBIOS name. On any failure it rethrows when throwEx is set;
        /// otherwise it falls back to the workstation LAN group name and then to an empty string.
        /// </summary>
        public static string GetNetbiosNameForDomain(string dns, bool throwEx = false)
        {
            IntPtr pDomainControllerInfo = IntPtr.Zero;
            try
            {
                // DS_IS_DNS_NAME marks the input as a DNS name, and DS_RETURN_FLAT_NAME requests
                // the NetBIOS form in the result.
                int x = DsGetDcName(null, dns, IntPtr.Zero, null, DSGETDCNAME_FLAGS.DS_IS_DNS_NAME | DSGETDCNAME_FLAGS.DS_RETURN_FLAT_NAME, out pDomainControllerInfo);
                if (x != 0)
                {
                    throw new Win32Exception(x);
                }
                DomainControllerInfo domainControllerInfo = new DomainControllerInfo();
                Marshal.PtrToStructure(pDomainControllerInfo, domainControllerInfo);
                return domainControllerInfo.DomainName;
            }
            catch
            {
                // The bare throw keeps the original stack trace, and the finally still frees the
                // buffer.
                if (throwEx) throw;

                try
                {
                    return DomainInfo.GetMachineNetBiosDomain();
                }
                catch { return ""; }
            }
            finally
            {
                // Runs for the success, fallback and rethrow paths alike. DomainName was already
                // copied into a managed string, so freeing here does not affect the returned
                // value.
                if (pDomainControllerInfo != IntPtr.Zero)
                {
                    NetApiBufferFree(pDomainControllerInfo);
                }
            }

        }
    }
}
