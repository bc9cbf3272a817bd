// Stand-in for the Windows logon UI (LogonUI.exe), which loads credential providers and can't run
// here. It plays the host's part for 010's CredentialProvider and no more: it creates the provider,
// hands it the user array, sets the logon scenario, advises its own event sink, asks for the
// field descriptors and the credentials with their fields as the logon UI does to draw the tiles,
// keeps the logon screen up until told to end it (Enter or end of input, or the number of seconds
// given as argument), then calls UnAdvise. It prints what the provider answers.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows.Forms;
using TeltaNia.PasswordManager.WindowsClient.CredentialProvider;
using TeltaNia.PasswordManager.WindowsClient.CredentialProvider.Interop2;

namespace LogonUI
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            var implementation = new CredentialProvider();
            var provider = (ICredentialProvider)implementation;
            Console.WriteLine($"Created CredentialProvider {typeof(CredentialProvider).GUID:B}");

            // The real logon UI hands the provider an array with every user it shows on the logon
            // screen; this stub passes only the user running it.
            var users = new UserArray(new User(CurrentUserSid()));
            Report("SetUserArray", ((ICredentialProviderSetUserArray)implementation).SetUserArray(users));

            Report("SetUsageScenario(CPUS_LOGON)", provider.SetUsageScenario(_CREDENTIAL_PROVIDER_USAGE_SCENARIO.CPUS_LOGON, 0));

            var events = new ProviderEvents(provider);
            Report("Advise", provider.Advise(events, events.AdviseContext));

            events.ShowTiles();

            if (args.Length > 0 && int.TryParse(args[0], out var seconds))
            {
                Thread.Sleep(seconds * 1000);
            }
            else
            {
                Console.WriteLine("Press Enter to end the logon screen.");
                Console.ReadLine();
            }

            Console.WriteLine($"Open windows before UnAdvise: {OpenWindows()}");
            Report("UnAdvise", provider.UnAdvise());
            Console.WriteLine($"Open windows after UnAdvise: {OpenWindows()}");

            return 0;
        }

        internal static void Report(string call, int hresult, string answer = null)
        {
            Console.WriteLine($"{call}: 0x{hresult:X8}{(answer == null ? string.Empty : " " + answer)}");
        }

        private static string OpenWindows()
        {
            return string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + (f.Visible ? " (visible)" : string.Empty)).DefaultIfEmpty("none"));
        }

        /// <summary>
        /// The SID of the user running this program: the Windows account's, or on Unix the
        /// "Unix user" SID S-1-22-1-uid.
        /// </summary>
        private static string CurrentUserSid()
        {
            if (File.Exists("/proc/self/status"))
            {
                var uid = File.ReadAllLines("/proc/self/status").First(l => l.StartsWith("Uid:")).Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1];
                return "S-1-22-1-" + uid;
            }

            return WindowsIdentity.GetCurrent().User.Value;
        }
    }

    /// <summary>
    /// The logon UI's sink for the provider: on CredentialsChanged it asks for the tiles again.
    /// </summary>
    internal class ProviderEvents : ICredentialProviderEvents
    {
        private readonly ICredentialProvider provider;

        public ProviderEvents(ICredentialProvider provider)
        {
            this.provider = provider;
        }

        public ulong AdviseContext { get; } = (ulong)Environment.TickCount;

        public int CredentialsChanged(ulong upAdviseContext)
        {
            Console.WriteLine($"CredentialsChanged({upAdviseContext})");
            if (upAdviseContext == this.AdviseContext)
            {
                ShowTiles();
            }

            return 0;
        }

        /// <summary>
        /// Reads the field descriptors and the credentials with their fields, as the logon UI does
        /// to draw the tiles.
        /// </summary>
        public void ShowTiles()
        {
            Program.Report("GetFieldDescriptorCount", this.provider.GetFieldDescriptorCount(out var fieldCount), fieldCount.ToString());

            var fields = new _CREDENTIAL_PROVIDER_FIELD_DESCRIPTOR[fieldCount];
            var address = Marshal.AllocCoTaskMem(IntPtr.Size);
            try
            {
                for (uint i = 0; i < fieldCount; i++)
                {
                    var hresult = this.provider.GetFieldDescriptorAt(i, address);
                    if (hresult == 0)
                    {
                        var pointer = Marshal.ReadIntPtr(address);
                        fields[i] = Marshal.PtrToStructure<_CREDENTIAL_PROVIDER_FIELD_DESCRIPTOR>(pointer);
                        Marshal.DestroyStructure<_CREDENTIAL_PROVIDER_FIELD_DESCRIPTOR>(pointer);
                        Marshal.FreeCoTaskMem(pointer);
                    }

                    Program.Report($"GetFieldDescriptorAt({i})", hresult, $"{fields[i].dwFieldID} {fields[i].cpft} \"{fields[i].pszLabel}\"");
                }
            }
            finally
            {
                Marshal.FreeCoTaskMem(address);
            }

            Program.Report("GetCredentialCount", this.provider.GetCredentialCount(out var credentialCount, out var defaultCredential, out var autoLogon), $"{credentialCount} (default: 0x{defaultCredential:X8}, auto logon: {autoLogon})");

            for (uint c = 0; c < credentialCount; c++)
            {
                Program.Report($"GetCredentialAt({c})", this.provider.GetCredentialAt(c, out var credential), credential == null ? "null" : credential.GetType().Name);
                if (credential == null)
                {
                    continue;
                }

                Program.Report("  Advise", credential.Advise(new CredentialEvents()));
                foreach (var field in fields)
                {
                    Program.Report($"  GetFieldState({field.dwFieldID})", credential.GetFieldState(field.dwFieldID, out var state, out var interactiveState), $"{state} {interactiveState}");
                    switch (field.cpft)
                    {
                        case _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_TILE_IMAGE:
                            var hresult = credential.GetBitmapValue(field.dwFieldID, out var bitmap);
                            Program.Report($"  GetBitmapValue({field.dwFieldID})", hresult, hresult == 0 ? BitmapSize(bitmap) : null);
                            break;
                        case _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_LARGE_TEXT:
                        case _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_SMALL_TEXT:
                        case _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_COMMAND_LINK:
                        case _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_EDIT_TEXT:
                        case _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_PASSWORD_TEXT:
                            Program.Report($"  GetStringValue({field.dwFieldID})", credential.GetStringValue(field.dwFieldID, out var text), $"\"{text}\"");
                            break;
                        case _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_CHECKBOX:
                            Program.Report($"  GetCheckboxValue({field.dwFieldID})", credential.GetCheckboxValue(field.dwFieldID, out var isChecked, out var label), $"{isChecked} \"{label}\"");
                            break;
                        case _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_SUBMIT_BUTTON:
                            Program.Report($"  GetSubmitButtonValue({field.dwFieldID})", credential.GetSubmitButtonValue(field.dwFieldID, out var adjacentTo), adjacentTo.ToString());
                            break;
                        case _CREDENTIAL_PROVIDER_FIELD_TYPE.CPFT_COMBOBOX:
                            Program.Report($"  GetComboBoxValueCount({field.dwFieldID})", credential.GetComboBoxValueCount(field.dwFieldID, out var items, out var selected), $"{items} (selected: {selected})");
                            break;
                    }
                }

                // The user picks the tile and leaves it again.
                Program.Report("  SetSelected", credential.SetSelected(out var autoLogonOnSelect), $"auto logon: {autoLogonOnSelect}");
                // The real logon UI calls GetSerialization only when the user submits the tile, or
                // right after SetSelected when that reports auto logon. Here it follows every
                // selection whatever the answer, the serialization starts no logon, and
                // ReportResult is never called afterwards, unlike the logon UI, which reports the
                // logon's outcome to the credential.
                Program.Report("  GetSerialization", credential.GetSerialization(out var response, out var serialization, out var statusText, out var statusIcon), $"{response} ({serialization.cbSerialization} bytes) \"{statusText}\" {statusIcon}");
                Program.Report("  SetDeselected", credential.SetDeselected());
                Program.Report("  UnAdvise", credential.UnAdvise());
            }
        }

        private static string BitmapSize(IntPtr bitmap)
        {
            try
            {
                using (var image = Image.FromHbitmap(bitmap))
                {
                    return $"{image.Width}x{image.Height}";
                }
            }
            catch (Exception e)
            {
                return $"0x{bitmap.ToInt64():X} ({e.GetType().Name})";
            }
        }
    }

    /// <summary>
    /// The logon UI's sink for a credential: it prints what the credential asks to change.
    /// </summary>
    internal class CredentialEvents : ICredentialProviderCredentialEvents
    {
        public int SetFieldState(ICredentialProviderCredential pcpc, uint dwFieldID, _CREDENTIAL_PROVIDER_FIELD_STATE cpfs) => Print($"SetFieldState({dwFieldID}, {cpfs})");

        public int SetFieldInteractiveState(ICredentialProviderCredential pcpc, uint dwFieldID, _CREDENTIAL_PROVIDER_FIELD_INTERACTIVE_STATE cpfis) => Print($"SetFieldInteractiveState({dwFieldID}, {cpfis})");

        public int SetFieldString(ICredentialProviderCredential pcpc, uint dwFieldID, string psz) => Print($"SetFieldString({dwFieldID}, \"{psz}\")");

        public int SetFieldCheckbox(ICredentialProviderCredential pcpc, uint dwFieldID, int bChecked, string pszLabel) => Print($"SetFieldCheckbox({dwFieldID}, {bChecked}, \"{pszLabel}\")");

        public int SetFieldBitmap(ICredentialProviderCredential pcpc, uint dwFieldID, IntPtr hbmp) => Print($"SetFieldBitmap({dwFieldID})");

        public int SetFieldComboBoxSelectedItem(ICredentialProviderCredential pcpc, uint dwFieldID, uint dwSelectedItem) => Print($"SetFieldComboBoxSelectedItem({dwFieldID}, {dwSelectedItem})");

        public int DeleteFieldComboBoxItem(ICredentialProviderCredential pcpc, uint dwFieldID, uint dwItem) => Print($"DeleteFieldComboBoxItem({dwFieldID}, {dwItem})");

        public int AppendFieldComboBoxItem(ICredentialProviderCredential pcpc, uint dwFieldID, string pszItem) => Print($"AppendFieldComboBoxItem({dwFieldID}, \"{pszItem}\")");

        public int SetFieldSubmitButton(ICredentialProviderCredential pcpc, uint dwFieldID, uint dwAdjacentTo) => Print($"SetFieldSubmitButton({dwFieldID}, {dwAdjacentTo})");

        /// <summary>
        /// There is no logon window to own the credential's windows.
        /// </summary>
        public int OnCreatingWindow(out IntPtr phwndOwner)
        {
            phwndOwner = IntPtr.Zero;
            return Print("OnCreatingWindow");
        }

        private static int Print(string call)
        {
            Console.WriteLine("  credential event: " + call);
            return 0;
        }
    }

    /// <summary>
    /// The users that the logon screen lists.
    /// </summary>
    internal class UserArray : ICredentialProviderUserArray
    {
        private readonly User[] users;

        public UserArray(params User[] users)
        {
            this.users = users;
        }

        /// <summary>
        /// Not called by the provider.
        /// </summary>
        public int SetProviderFilter(ref Guid guidProviderToFilterTo)
        {
            // The real user array narrows its list to the users of the given provider; this stub
            // ignores the GUID, keeps every user and returns a failure code.
            return unchecked((int)0x80004001);
        }

        public int GetAccountOptions(out _CREDENTIAL_PROVIDER_ACCOUNT_OPTIONS credentialProviderAccountOptions)
        {
            // The real user array reports, from policy and the logon context, whether an empty
            // local or connected-account tile should be offered; this stub always answers with no
            // options.
            credentialProviderAccountOptions = _CREDENTIAL_PROVIDER_ACCOUNT_OPTIONS.CPAO_NONE;
            return 0;
        }

        public int GetCount(out uint userCount)
        {
            userCount = (uint)this.users.Length;
            return 0;
        }

        public int GetAt(uint userIndex, out ICredentialProviderUser user)
        {
            user = userIndex < this.users.Length ? this.users[userIndex] : null;
            return user == null ? unchecked((int)0x80070057) : 0;
        }
    }

    /// <summary>
    /// A user of the logon screen: its SID, and no provider used before.
    /// </summary>
    internal class User : ICredentialProviderUser
    {
        private readonly string sid;

        public User(string sid)
        {
            this.sid = sid;
        }

        public int GetSid(out string sid)
        {
            sid = this.sid;
            return 0;
        }

        public int GetProviderID(out Guid providerID)
        {
            providerID = Guid.Empty;
            return 0;
        }

        // The provider reads no user properties.

        public int GetStringValue(ref _tagpropertykey key, out string stringValue)
        {
            // The real user object answers for property keys such as the user's name and logon
            // status; this stub gives no value for any key and returns a failure code.
            stringValue = null;
            return unchecked((int)0x80004001);
        }

        public int GetValue(ref _tagpropertykey key, IntPtr value)
        {
            return unchecked((int)0x80004001);
        }
    }
}
