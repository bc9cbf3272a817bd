/*
 * Wraps Win32 account APIs from advapi32, netapi32 and secur32 so that callers can resolve an
 * account name to a string SID, set a password, enable or disable an account, read a full name and
 * locate a domain controller. Every public method is static and keeps no state between calls.
 * Results come back as a bool plus a ref string, or as a plain string, and most failures become
 * false or a fallback value rather than an exception. getUserDisplayName builds on
 * AccountGetFullName for local accounts and on a located domain controller for domain accounts.
 * Native buffers handed back by the APIs are released in the same method that received them.
 */
using System;

using System.DirectoryServices.ActiveDirectory;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;


namespace TeltaNia.Common.Util
{
    public class UserInfo
    {
        public enum NetApiStatus
        {
            /// <summary>
            /// Callers compare this status against 0, so only Success is tested directly.
            /// </summary>
            Success = 0,
            DCNotFound = 2453,
        }
        #region WIN32 API

        /// <summary>
        /// This is the Win32 error that LookupAccountSid treats as a request to retry with larger
        /// buffers.
        /// </summary>
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        public enum ErrorCode
        {
            ERROR_SUCCESS = 0,
            ERROR_NO_MORE_ITEMS = 259,
            ERROR_FILEMARK_DETECTED = 1101,
            /// <summary>
            /// NERR_Success and ERROR_SUCCESS share the value 0, so the NetApi results and the
            /// advapi32 results can be tested against either member.
            /// </summary>
            NERR_Success = 0,
            ERROR_NOT_ENOUGH_MEMORY = 8,
            ERROR_INVALID_FLAGS = 1004,
            ERROR_INVALID_PARAMETER = 87
        }

        /// <summary>
        /// Sequential layout with Unicode pointers must match the native level-10 record, because
        /// AccountGetFullName and getUserDisplayName copy the buffer returned by NetUserGetInfo
        /// straight into this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct USER_INFO_10
        {
            [MarshalAs(UnmanagedType.LPWStr)] public string usri10_name;
            [MarshalAs(UnmanagedType.LPWStr)] public string usri10_comment;
            [MarshalAs(UnmanagedType.LPWStr)] public string usri10_usr_comment;
            [MarshalAs(UnmanagedType.LPWStr)] public string usri10_full_name;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct USER_INFO_1003
        {
            /// <summary>
            /// CharSet.Unicode on the struct marshals this string as a wide-character pointer for
            /// the level-1003 call made in SetPassword.
            /// </summary>
            public string sPassword;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        [CLSCompliant(false)]
        public struct USER_INFO_1008
        {
            /// <summary>
            /// CLSCompliant(false) is needed on the struct because this public field is an unsigned
            /// type.
            /// </summary>
            public UInt32 usri1008_flags;
        }

        [DllImport("advapi32.dll", EntryPoint = "LookupAccountName", SetLastError = true)]
        private static extern bool LookupAccountName(string lpSystemName, string lpAccountName, [MarshalAs(UnmanagedType.LPArray)] byte[] Sid, ref uint cbSid, StringBuilder ReferencedDomainName, ref uint cchReferencedDomainName, out SID_NAME_USE peUse);

        [DllImport("advapi32", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool ConvertSidToStringSid([MarshalAs(UnmanagedType.LPArray)] byte[] pSID, out IntPtr ptrSid);

        [DllImport("kernel32.dll")]
        private static extern IntPtr LocalFree(IntPtr hMem);

        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int NetApiBufferFree(IntPtr Buffer);

        /// <summary>
        /// The three overloads differ only in the type of buf: a raw pointer, a level-1003 struct
        /// or a level-1008 struct, and the compiler picks one from the argument passed.
        /// </summary>
        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetUserSetInfo(
                                                    string servername,
                                                    string username,
                                                    int level,
                                                    IntPtr buf,
                                                    out uint parm_err
                                                );

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetUserSetInfo(
                                                    [MarshalAs(UnmanagedType.LPWStr)]string servername,
                                                    string username,
                                                    int level,
                                                    ref USER_INFO_1003 buf,
                                                    out uint parm_err
                                                );

        [DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
        private static extern int NetUserSetInfo(
                                                    [MarshalAs(UnmanagedType.LPWStr)]string servername,
                                                    string username,
                                                    int level,
                                                    ref USER_INFO_1008 buf,
                                                    out uint parm_err
                                                );

        /// <summary>
        /// A null server and a null domain, as passed by GetDCName, ask for the domain controller
        /// of the local computer's domain; the returned buffer belongs to NetApi and must be
        /// released with NetApiBufferFree.
        /// </summary>
        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode)]
        static extern NetApiStatus NetGetDCName(
                                                    string serverName,
                                                    string domainName,
                                                    out IntPtr buffer
                                            );

        [DllImport("Netapi32.dll", CharSet = CharSet.Unicode, ExactSpelling = true)]
        private static extern int NetUserGetInfo(
                                                    [MarshalAs(UnmanagedType.LPWStr)]string ServerName,
                                                    [MarshalAs(UnmanagedType.LPWStr)]string UserName,
                                                    int level, out IntPtr BufPtr
                                                );

        /// <summary>
        /// Numbering starts at 1 and each following member counts up by one, so SidTypeComputer is
        /// 9.
        /// </summary>
        private enum SID_NAME_USE
        {
            SidTypeUser = 1,
            SidTypeGroup,
            SidTypeDomain,
            SidTypeAlias,
            SidTypeWellKnownGroup,
            SidTypeDeletedAccount,
            SidTypeInvalid,
            SidTypeUnknown,
            SidTypeComputer
        }

        [DllImport("secur32.dll", CharSet = CharSet.Auto)]
        static extern int GetUserNameEx(int nameFormat, StringBuilder userName, ref uint userNameSize);

        #endregion

        /// <summary>
        /// Looks up the string SID of an account
        /// </summary>
        /// <param name="MachineName">Computer to query</param>
        /// <param name="AccountName">Account to look up</param>
        /// <param name="AccountSid">The SID as a string</param>
        /// <returns>True if a SID was found</returns>
        public static bool LookupAccountSid(string MachineName, string AccountName, ref string AccountSid)
        {
            // The SID string is cleared first, so any failure path leaves it empty, and the final
            // emptiness check turns that into false.
            AccountSid = "";

            Byte[] Sid = null;
            uint cbSid = 0;
            StringBuilder ReferencedDomainName = new StringBuilder();
            // The empty builder's default capacity is passed as the starting domain-name size; the
            // first call then reports the sizes it actually needs.
            uint cchReferencedDomainName = (uint)ReferencedDomainName.Capacity;
            SID_NAME_USE peUse;
            int err = (int)ErrorCode.ERROR_SUCCESS;

            // Sid is still null and cbSid is 0 on this first call, so it normally fails and writes
            // the required byte and character counts back into cbSid and cchReferencedDomainName.
            if (LookupAccountName(MachineName, AccountName, Sid, ref cbSid, ReferencedDomainName, ref cchReferencedDomainName, out peUse) == false)
            {
                err = Marshal.GetLastWin32Error();
                // Either error code is taken as meaning the sizes have been reported; any other
                // error skips the retry and leaves err non-zero, so no conversion is attempted.
                if ((err == ERROR_INSUFFICIENT_BUFFER) || (err == (int)ErrorCode.ERROR_INVALID_FLAGS))
                {
                    // The buffers are grown to the sizes from the first call, and err is reset so
                    // that a successful second call lets the conversion run.
                    Sid = new Byte[cbSid];
                    ReferencedDomainName.EnsureCapacity((int)cchReferencedDomainName);
                    err = (int)ErrorCode.ERROR_SUCCESS;
                    if (LookupAccountName(MachineName, AccountName, Sid, ref cbSid, ReferencedDomainName, ref cchReferencedDomainName, out peUse) == false)
                        err = Marshal.GetLastWin32Error();
                }
            }
            IntPtr ptrSid;
            // ConvertSidToStringSid is reached only when err is still success, because the &&
            // short-circuits on failure.
            if ((err == (int)ErrorCode.ERROR_SUCCESS) && ConvertSidToStringSid(Sid, out ptrSid))
            {
                // we got a SID from LookupAccountName
                // the SID is a pointer, turn it into a string
                AccountSid = Marshal.PtrToStringAuto(ptrSid);
                // The converted string is allocated by the system with LocalAlloc, so it is
                // released with LocalFree once it has been copied into a managed string.
                LocalFree(ptrSid);
            }
            // Check to see if we got something
            if (String.IsNullOrEmpty(AccountSid))
                return false;
            return true;
        }


        /// <summary>
        ///  Set a users password
        /// </summary>
        /// <param name="MachineName">name of the machine to change password                      </param>
        ///  <param name="AccountName">The user account to modify                                  </param>
        /// <param name="Password">What to change the password to                                  </param>
        /// <returns>A bool that indicates whether change was successful or not                  </returns>
        public static bool SetPassword(string MachineName, string AccountName, string Password)
        {
            // Only empty strings are rejected here, and these ArgumentExceptions are thrown before
            // the try, so they reach the caller instead of turning into false.
            if (MachineName.Length == 0)
            {
                throw new ArgumentException("Machine Name is required");
            }

            if (AccountName.Length == 0)
            {
                throw new ArgumentException("Account Name is required");
            }

            if (Password.Length == 0)
            {
                throw new ArgumentException("Password Name is required");
            }

            try
            {
                USER_INFO_1003 ui1003 = new USER_INFO_1003();
                uint err = 0;

                ui1003.sPassword = Password;

                // Level 1003 selects the overload that passes USER_INFO_1003, so only the password
                // is written; parm_err is received but not examined.
                int res = NetUserSetInfo(MachineName, AccountName, 1003, ref ui1003, out err);

                if (res == (int)ErrorCode.NERR_Success)
                    return true;
                return false;
            }
            catch (Exception)
            {
                // Any exception raised during marshalling or the call is reported as false, the
                // same as a non-zero API result.
                return false;
            }
        }

        /// <summary>
        ///  Enable a user account
        /// </summary>
        ///  <param name="MachineName">The machine holding the account                             </param>
        /// <param name="AccountName">The name of the user account                                </param>
        /// <returns>A bool that indicates whether change was successful or not</returns>      
        public static bool EnableAccount(string MachineName, string AccountName)
        {
            if (MachineName.Length == 0)
            {
                throw new ArgumentException("Machine Name is required");
            }

            if (AccountName.Length == 0)
            {
                throw new ArgumentException("Account Name is required");
            }

            try
            {
                USER_INFO_1008 ui1008 = new USER_INFO_1008();
                uint err = 0;

                // EnableAccount writes 0x10041 and DisableAccount writes 0x10043; this flags value
                // is the only difference between the two methods.
                ui1008.usri1008_flags = 0x10041;

                // Level 1008 replaces the whole flags word with this value rather than merging it
                // into the account's existing flags.
                int res = NetUserSetInfo(MachineName, AccountName, 1008, ref ui1008, out err);

                if (res == (int)ErrorCode.NERR_Success)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        ///  Disables a user account
        /// </summary>
        ///  <param name="MachineName">The machine holding the account                             </param>
        /// <param name="AccountName">The name of the user account</param>
        /// <returns>A bool that indicates whether change was successful or not</returns>       
        public static bool DisableAccount(string MachineName, string AccountName)
        {
            if (MachineName.Length == 0)
            {
                throw new ArgumentException("Machine Name is required");
            }

            if (AccountName.Length == 0)
            {
                throw new ArgumentException("Account Name is required");
            }

            try
            {
                USER_INFO_1008 ui1008 = new USER_INFO_1008();
                uint err = 0;

                ui1008.usri1008_flags = 0x10043;

                int res = NetUserSetInfo(MachineName, AccountName, 1008, ref ui1008, out err);

                if (res == (int)ErrorCode.NERR_Success)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }


        /// <summary>
        /// Reads the full name of an account
        /// </summary>
        /// <param name="MachineName">Computer to query</param>
        /// <param name="AccountName">Account to query</param>
        /// <param name="FullName">The full name</param>
        /// <returns>True if the account information was read</returns>
        public static bool AccountGetFullName(string MachineName, string AccountName, ref string FullName)
        {
            // MachineName is not checked, unlike in the setter methods; getUserDisplayName passes
            // the local computer name here.
            if (AccountName.Length == 0)
            {
                throw new ArgumentException("Account Name is required");
            }

            try
            {
                USER_INFO_10 User;
                User = new USER_INFO_10();

                IntPtr BufPtr;
                int ret = NetUserGetInfo(MachineName, AccountName, 10, out BufPtr);
                if (ret == (int)ErrorCode.NERR_Success)
                {
                    // The level-10 buffer is copied into a managed struct, so its strings stay
                    // valid after the native buffer is freed below.
                    User = (USER_INFO_10)Marshal.PtrToStructure(BufPtr, typeof(USER_INFO_10));
                    FullName = User.usri10_full_name;
                }
                // The buffer is released on both the success path and the failure path, before the
                // result is tested again.
                NetApiBufferFree(BufPtr);
                BufPtr = IntPtr.Zero;

                if (ret == (int)ErrorCode.NERR_Success)
                    return true;
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static string getUserDisplayName(string sUsername)
        {
            try
            {
                var pointer = IntPtr.Zero;

                string sLoginUser = WindowsIdentity.GetCurrent().Name.ToUpper();

                // The current login counts as local when the part before its backslash equals this
                // computer's name; the comparison is upper-cased on both sides.
                if (sLoginUser.Contains("\\") && sLoginUser.ToUpper().Split('\\')[0].Equals(Environment.MachineName.ToUpper()))
                {
                    if (sUsername.Contains("\\") && sUsername.ToUpper().Split('\\')[0].Equals(Environment.MachineName.ToUpper()))
                    {

                        string FullName = string.Empty;
                        // For a local account the account part is read from the local machine; for
                        // example, PC1\bob looks up bob on PC1 and falls back to "bob" when no
                        // full name is set.
                        UserInfo.AccountGetFullName(sUsername.ToUpper().Split('\\')[0], sUsername.ToUpper().Split('\\')[1], ref FullName);
                        if (!string.IsNullOrEmpty(FullName))
                            return FullName;
                        else
                            return sUsername.ToLower().Split('\\')[1];
                    }
                    else if (sUsername.Contains("\\"))
                    {
                        return sUsername.ToLower().Split('\\')[1];
                    }
                    else
                    {
                        // A name without a backslash cannot be split and is returned as given.
                        return sUsername;
                    }
                }
                else
                {
                    // The greedy pattern keeps everything before the last backslash as the domain;
                    // input with no backslash does not match, so the whole string is used as the
                    // domain.
                    var domain = Regex.Replace(sUsername, @"(.+)\\.+", "$1");
                    // DomainController.FindOne throws when no controller is found, and the outer
                    // catch then returns sUsername.
                    var serverName = DomainController.FindOne(new DirectoryContext(DirectoryContextType.Domain, domain));
                    var result = NetUserGetInfo(serverName.IPAddress, Regex.Replace(sUsername, @".+\\(.+)", "$1"), 10, out pointer);
                    if (result == (uint)ErrorCode.ERROR_SUCCESS)
                    {
                        try
                        {
                            // A full name stored as "Doe, Jane" is turned into "Jane Doe"; names
                            // without the comma-and-space pattern pass through unchanged.
                            return Regex.Replace(((USER_INFO_10)Marshal.PtrToStructure(pointer, typeof(USER_INFO_10))).usri10_full_name, @"(\S+), (\S+)", "$2 $1");
                        }
                        finally
                        {
                            // The finally block frees the NetApi buffer after the string has been
                            // built, even when the conversion throws.
                            NetApiBufferFree(pointer);
                        }
                    }
                    else
                        return sUsername;
                }
            }
            catch (Exception)
            {
                return sUsername;
            }
        }

        public static string GetDCName()
        {
            IntPtr buf = IntPtr.Zero;

            string resulttstring = string.Empty;
            try
            {

                // The status is cast to int and compared with 0, so any other status, such as
                // DCNotFound, leaves the result as an empty string.
                if ((int)NetGetDCName(null, null, out buf) == 0)
                {
                    resulttstring = Marshal.PtrToStringAuto(buf);
                }
            }
            finally
            {
                // The finally block calls NetApiBufferFree whether or not the lookup succeeded, so
                // the buffer is released on every path.
                NetApiBufferFree (buf);
            }
            return resulttstring;
        }
    }
}
