/*
 * Works out which file-system rights a Windows identity holds on a file or directory. The
 * constructor reads the ACL at once, through GetAccessRights. Allow and deny rules that match the
 * identity's own SID, and then each of its group SIDs, are folded by AssignAccessRight into two
 * bit masks. HasRight and ToString then test requested rights against both masks.
 */
using System;
using System.Security.Principal;
using System.Security.AccessControl;
using System.IO;
using System.Text;
using System.Diagnostics;

namespace TeltaNia.Common.Util
{


    public class UserFileAccess
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public string Path { get; protected set; }   // Path being checked: file or directory
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public WindowsIdentity Principal { get; protected set; } // computed from this principal (Windows user + group membership)
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FileSystemRights AccessCode { get; protected set; } // Code bits for the granted access
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public FileSystemRights DenyCode { get; protected set; } // Code bits for the denied access


        /// <summary>
        /// Uses the identity of the calling process or thread.
        /// </summary>
        public UserFileAccess(string _Path) : this(_Path, WindowsIdentity.GetCurrent()) { }

        /// <summary>
        /// Rights are computed here, so an unreadable or missing path throws from the constructor.
        /// </summary>
        public UserFileAccess(string _Path, WindowsIdentity _Principal)
        {
            Path = _Path;
            Principal = _Principal;
            GetAccessRights(Path, Principal);
        }

        /// <summary>
        /// Binary text padded to at least 22 digits. For example, 5 becomes nineteen zeros followed
        /// by "101". Longer values, such as negative ones, are not cut.
        /// </summary>
        public static string IntToBinaryString(int _value)
        {
            return Convert.ToString(_value, 2).PadLeft(22, '0');
        }


        /// <summary>
        /// A right counts only if every bit of it is set in AccessCode and also still set in
        /// DenyCode. A composite right like FullControl therefore needs all of its bits.
        /// </summary>
        public bool HasRight(FileSystemRights right)
        {
            return (AccessCode & DenyCode & right) == right;
        }


        /// <summary>
        /// Lists the names of every FileSystemRights value that HasRight accepts, separated by
        /// commas, or "None" if there are none.
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder();
            String[] rightNames = Enum.GetNames(typeof(FileSystemRights));
            for (int i = 0; i < rightNames.Length; ++i)
            {
                FileSystemRights right = (FileSystemRights)Enum.Parse(typeof(FileSystemRights), rightNames[i]);
                if (HasRight(right))
                {
                    s.AppendFormat("{0}{1}", s.Length == 0 ? string.Empty : ", ", rightNames[i]);
                }
            }
            return s.Length == 0 ? "None" : s.ToString();
        }


        /// <summary>
        /// Deny rules clear bits from DenyCode and allow rules add bits to AccessCode. Both
        /// operations are order-independent, so the order of user and group rules does not change
        /// the result.
        /// </summary>
        private void AssignAccessRight(FileSystemAccessRule _Rule)
        {
            if (AccessControlType.Deny.Equals(_Rule.AccessControlType))
            {
                DenyCode &= ~_Rule.FileSystemRights;
            }
            else if (AccessControlType.Allow.Equals(_Rule.AccessControlType))
            {
                AccessCode |= _Rule.FileSystemRights;
            }
        }


        private void GetAccessRights(string _Path, WindowsIdentity _Principal)
        {
            AccessCode =  0;
            // DenyCode starts with every FullControl bit set, and only Deny rules remove bits from
            // it.
            DenyCode = FileSystemRights.FullControl;  // assume the worst

            try
            {
                String path = _Path;

                AuthorizationRuleCollection acl = null;
                if ((File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    DirectoryInfo di = new DirectoryInfo(path);
                    // Explicit and inherited rules are both read, with identities as SIDs so they
                    // can be compared with the identity's User and Groups.
                    acl = di.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
                }
                else
                {
                    FileInfo fi = new FileInfo(path);
                    acl = fi.GetAccessControl().GetAccessRules(true, true, typeof(SecurityIdentifier));
                }

                foreach (FileSystemAccessRule rule in acl)
                {
                    if (_Principal.User.Equals(rule.IdentityReference))
                    {
                        AssignAccessRight(rule);
                    }
                }

                // Go thru the group memberships looking for a match
                IdentityReferenceCollection refColl = Principal.Groups;
                // Matching group rules are merged into the same masks as the user's own rules.
                for (int i = 0; i < refColl.Count; ++i)
                {
                    // Debug.Print is compiled only into DEBUG builds.
                    Debug.Print("reference {0} is {1}", i, refColl[i].Value);
                    foreach (FileSystemAccessRule rule in acl)
                    {
                        if (refColl[i].Equals(rule.IdentityReference))
                        {
                            AssignAccessRight(rule);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
