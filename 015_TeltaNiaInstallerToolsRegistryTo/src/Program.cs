/*
 * A command-line tool that reads and changes the Windows registry. Main takes a command name as
 * the first argument and name=value pairs after it. ExecuteCommand then checks that the arguments
 * the command needs are present and calls one instance helper per operation. Full key paths are
 * split at the last backslash into a parent path and a leaf name, and GetRootKey turns a path into
 * a writable RegistryKey by matching the hive name before the first backslash. Value reads and
 * writes go through the static Registry.GetValue and Registry.SetValue, which take the full path,
 * and key renames go to RegUtil; helpers print exceptions as ERROR lines, while bad arguments
 * print a WARNING and the usage text.
 */
using System;
using System.Linq;

using Microsoft.Win32;

namespace TeltaNia.InstallerTools.RegistryTool
{
    /// <summary>
    /// Commands are matched by uppercasing the first argument and checking it against these names,
    /// so command input is case-insensitive; ExecuteCommand then switches on the parsed member.
    /// </summary>
    public enum RegOption
    {
        CREATEKEY,
        DELETEKEY,
        MODIFYKEY,
        CREATEVALUE,
        DELETEVALUE,
        MODIFYVALUE,
        MODIFYVALUENAME,
        GETVALUE
    }
    class Program
    {
        /// <summary>
        /// Hive names that GetRootKey compares, ignoring case, against the text before the first
        /// backslash of a path.
        /// </summary>
        private const string HKLM = "HKEY_LOCAL_MACHINE";
        private const string HKCR = "HKEY_CLASSES_ROOT";
        private const string HKCU = "HKEY_CURRENT_USER";
        private const string HKU = "HKEY_USERS";
        private const string HKCC = "HKEY_CURRENT_CONFIG";
        
        /// <summary>
        /// Argument names are found by a case-sensitive substring search in each argument, so the
        /// order of the checks in Main matters.
        /// </summary>
        private const string KEYNAME = "keyname";
        private const string NEWKEYNAME = "newkeyname";
        private const string VALUENAME = "valuename";
        private const string VALUETYPE = "valuetype";
        private const string NEWVALUENAME = "newvaluename";
        private const string VALUE = "value";

        /// <summary>
        /// Checks in order for at least one argument, a known command, at least one name=value
        /// argument and a keyname containing a backslash; each failure prints its own warning plus
        /// the usage text and stops. ExecuteCommand runs only when all of them pass, with every
        /// argument not given left as an empty string.
        /// </summary>
        static void Main(string[] args)
        {
            //              ModifyValue keyname="HKEY_LOCAL_MACHINE\\SOFTWARE\\TeltaNia\\Password Interceptor" valuename="ConnectionString" value="sample_Connection_string"

            if (args != null && args.Length>0)
            {
                String command = args[0];
                // ToUpper makes "modifyvalue" and "ModifyValue" both match MODIFYVALUE, and the
                // same uppercased text is what ExecuteCommand later parses.
                if( !String.IsNullOrEmpty(command) && System.Enum.IsDefined(typeof(RegOption), command.ToUpper()) )
                {
                    String keyName = String.Empty;
                    String newKeyName = String.Empty;
                    String valueName = String.Empty;
                    String valueType = String.Empty;
                    String newValueName = String.Empty;
                    String value = String.Empty;

                    if( args.Length>1)
                    {
                        // Longer names are tested first: newkeyname contains keyname, newvaluename
                        // contains valuename, and valuename and valuetype both contain value, so
                        // testing keyname or value earlier would claim those arguments for the
                        // wrong variable. A later argument with the same name overwrites an
                        // earlier one.
                        for (int i = 1; i < args.Length; i++)
                        {
                            // The text after the first "=" is the value. For example,
                            // keyname="HKEY_USERS\\S" becomes HKEY_USERS\\S after Trim.
                            if (args[i].Contains(NEWKEYNAME))
                                newKeyName = args[i].Substring(args[i].IndexOf('=') + 1).Trim();
                            else if (args[i].Contains(KEYNAME))
                                keyName = args[i].Substring(args[i].IndexOf('=') + 1).Trim();
                            else if (args[i].Contains(NEWVALUENAME))
                                newValueName = args[i].Substring(args[i].IndexOf('=') + 1).Trim();
                            else if (args[i].Contains(VALUENAME))
                                valueName = args[i].Substring(args[i].IndexOf('=') + 1).Trim();
                            else if (args[i].Contains(VALUETYPE))
                                valueType = args[i].Substring(args[i].IndexOf('=') + 1).Trim();
                            else if (args[i].Contains(VALUE))
                                value = args[i].Substring(args[i].IndexOf('=') + 1).Trim();
                        }

                        // Requiring a backslash means the helpers' LastIndexOf and IndexOf splits
                        // find at least one separator; keyname=HKEY_CURRENT_USER on its own is
                        // rejected here.
                        if (!String.IsNullOrEmpty(keyName) && keyName.Contains("\\"))
                        {
                            ExecuteCommand(command.ToUpper(), keyName, newKeyName, valueName, valueType, newValueName, value);
                            return;
                        }
                        else
                        {
                            Console.WriteLine("WARNING: The keyname is not valid");
                            ShowCommonMessage();
                            return;
                        }
                    }
                    else
                    {
                        Console.WriteLine("WARNING: There is no arrument specified");
                        ShowCommonMessage();
                        return;
                    }

                }
                else
                {
                    Console.WriteLine("WARNING: There is no command specified");
                    ShowCommonMessage();
                    return;
                }
            }
            else
            {
                Console.WriteLine("WARNING: There is no command/argument specified");
                ShowCommonMessage();
            }
            
        }

        /// <summary>
        /// Each case checks only the arguments its operation needs, and otherwise prints a warning
        /// and the usage text. Enum.Parse cannot fail here because Main already confirmed the same
        /// uppercase string with Enum.IsDefined. A new Program instance is created only to reach
        /// the instance helpers and holds no state.
        /// </summary>
        private static void ExecuteCommand(String command,String keyname,String newkeyname, String valuename,String valuetype,String newvaluename,String value)
        {
            Program program = new Program();
            RegOption regOption = (RegOption)Enum.Parse(typeof(RegOption), command);
            switch (regOption)
            {
                case RegOption.CREATEKEY:
                    // Main has already rejected an empty keyname before calling here.
                    if (!String.IsNullOrEmpty(keyname))
                    {
                        program.CreateKey(keyname);
                    }
                    else
                    {
                        Console.WriteLine("WARNING: Key name isn't specified");
                        ShowCommonMessage();

                    }
                    break;
                case RegOption.DELETEKEY:
                    if (!String.IsNullOrEmpty(keyname))
                    {
                        // The operation waits for an answer on the console, and anything other
                        // than y or Y, including an empty line, cancels it.
                        Console.WriteLine("Do you really want to delete the key? [y/N]");
                        if (Console.ReadLine().Equals("y", StringComparison.OrdinalIgnoreCase))
                        {
                            program.DeleteKey(keyname);
                        }
                        else
                        {
                            Console.WriteLine("Delete key operation canceled");
                        }
                    }
                    else
                    {
                        Console.WriteLine("WARNING: Key name isn't specified");
                        ShowCommonMessage();

                    }
                    break;
                case RegOption.MODIFYKEY:
                    // newkeyname is a bare name, not a path; ModifyKey creates it beside the old
                    // key under the same parent.
                    if (!String.IsNullOrEmpty(keyname) && !String.IsNullOrEmpty(newkeyname))
                    {
                        program.ModifyKey(keyname, newkeyname);
                    }
                    else
                    {
                        Console.WriteLine("WARNING: Current keyname or new keyname isn't specified");
                        ShowCommonMessage();
                    }
                    break;
                case RegOption.CREATEVALUE:
                    if (!String.IsNullOrEmpty(keyname) && !String.IsNullOrEmpty(valuename))
                    {
                        // With a valuetype, the value is checked and converted first; without one,
                        // the raw text is written as REG_SZ.
                        if (!String.IsNullOrEmpty(valuetype))
                        {
                            Object validateValue;
                            // IsValueTypeValid is a loose substring check, while IsValueValid
                            // compares the exact names REG_SZ, REG_EXPAND_SZ and DWORD. A type
                            // such as "SZ" passes the first call, fails the second and ends in
                            // this warning.
                            if (IsValueTypeValid(valuetype) && IsValueValid(valuetype, value, out validateValue))
                            {
                                RegistryValueKind registryValueKind = ConvertRegistryKindFromUIInput(valuetype);
                                program.SetRegistryValue(keyname, valuename, validateValue, registryValueKind);
                            }
                            else
                            {
                                Console.WriteLine("WARNING: specified valuetype is not valid or supported");
                                ShowCommonMessage();
                            }
                        }
                        else
                        {
                            program.SetRegistryValue(keyname, valuename, value,RegistryValueKind.String);
                        }
                    }
                    else
                    {
                        Console.WriteLine("WARNING: Keyname or valuename or value isn't specified");
                        ShowCommonMessage();

                    }
                    break;
                case RegOption.DELETEVALUE:
                    if (!String.IsNullOrEmpty(keyname) && !String.IsNullOrEmpty(valuename) )
                    {
                        program.DeleteRegistryValue(keyname, valuename);
                    }
                    else
                    {
                        Console.WriteLine("WARNING: Keyname or valuename isn't specified");
                        ShowCommonMessage();

                    }
                    break;
                case RegOption.MODIFYVALUE:
                    if (!String.IsNullOrEmpty(keyname) && !String.IsNullOrEmpty(valuename))
                    {
                        // Here GetRootKey receives the full key path, so it opens the key that
                        // holds the value rather than its parent. It returns null when the hive
                        // name is not recognised, the key is absent or opening it threw.
                        RegistryKey rootKey = program.GetRootKey(keyname);
                        if (rootKey != null)
                        {
                            // The existing kind is reused so the rewrite keeps the value's
                            // registry type. For a DWORD an empty value is replaced by "0", so the
                            // write gets number text rather than an empty string.
                            RegistryValueKind registryValueKind = rootKey.GetValueKind(valuename);
                            if (registryValueKind.Equals(RegistryValueKind.DWord) && String.IsNullOrEmpty(value))
                            {
                                value = "0";
                            }

                            program.SetRegistryValue(keyname, valuename, value, registryValueKind);
                        }
                        else
                        {
                            Console.WriteLine("WARNING: Specified keyname does not exist.");
                            ShowCommonMessage();

                        }
                    }
                    else
                    {
                        Console.WriteLine("WARNING: Keyname, valuename or value isn't specified");
                        ShowCommonMessage();

                    }
                    break;
                case RegOption.GETVALUE:
                    if (!String.IsNullOrEmpty(keyname) && !String.IsNullOrEmpty(valuename))
                    {
                        // Registry.GetValue returns null when the key is missing and the given
                        // default, null, when the value is missing. Convert.ToString turns null
                        // into an empty string, so either case prints a blank line.
                        Object resultData =  program.GetRegistryValue(keyname, valuename);
                        Console.WriteLine(Convert.ToString(resultData));
                    }
                    else
                    {
                        Console.WriteLine("WARNING: Keyname or valuename isn't specified");
                        ShowCommonMessage();

                    }
                    break;
                case RegOption.MODIFYVALUENAME:
                    // keyname is the key holding the value, and the value is renamed in place
                    // inside that key.
                    if (!String.IsNullOrEmpty(keyname) && !String.IsNullOrEmpty(valuename) && !String.IsNullOrEmpty(newvaluename))
                    {
                        program.ModifyValueName(keyname, valuename, newvaluename);
                    }
                    else
                    {
                        Console.WriteLine("WARNING: Keyname or valuename or newvaluename isn't specified");
                        ShowCommonMessage();
                    }
                    break;
            }
        }

        /// <summary>
        /// Tests whether valuetype is a substring of one list string, so whole names pass and so do
        /// fragments such as "DWO" or ", ". The caller rules out an empty valuetype before this is
        /// reached.
        /// </summary>
        private static bool IsValueTypeValid(String valuetype)
        {
            bool valid = false;
            if ("REG_SZ, REG_EXPAND_SZ, DWORD".Contains(valuetype))
            {
                valid = true;
            }
            return valid;
        }

        /// <summary>
        /// Returns false for any type other than the exact three names and leaves validateValue
        /// null. For DWORD the text must parse as a long, so "42" gives 42L, and an empty value
        /// stands for 0. The string types accept any text, including empty text.
        /// </summary>
        private static bool IsValueValid(String valuetype, String value,out Object validateValue)
        {
            validateValue = null;
            bool valid = false;
            if (valuetype.Equals("DWORD"))
            {
                if (!String.IsNullOrEmpty(value))
                {
                    long val;
                    if (long.TryParse(value, out val))
                    {
                        validateValue = val;
                        valid = true;
                    }
                }
                else
                {
                    validateValue = 0;
                    valid = true;
                }
            }
            else if (valuetype.Equals("REG_EXPAND_SZ"))
            {
                valid = true;
                validateValue = value;
            }
            else if (valuetype.Equals("REG_SZ"))
            {
                valid = true;
                validateValue = value;
            }
            return valid;
        }

        /// <summary>
        /// Maps the same exact, case-sensitive names to RegistryValueKind, and any other text falls
        /// back to String. The caller reaches this only after IsValueValid has accepted one of the
        /// three names.
        /// </summary>
        private static RegistryValueKind ConvertRegistryKindFromUIInput(String valuetype)
        {
            if (valuetype.Equals("REG_SZ"))
            {
                return RegistryValueKind.String;
            }
            else if (valuetype.Equals("REG_EXPAND_SZ"))
            {
                return RegistryValueKind.ExpandString;
            }
            else if (valuetype.Equals("DWORD"))
            {
                return RegistryValueKind.DWord;
            }
            return RegistryValueKind.String;
        }

        /// <summary>
        /// Usage text printed after every warning; it lists the commands and the name=value
        /// arguments that Main recognises.
        /// </summary>
        private static void ShowCommonMessage()
        {
            Console.WriteLine("");
            Console.WriteLine("Use following:");
            Console.WriteLine("     DRAVOLIXRegistryTool <command> [<argument>...]");
            Console.WriteLine("");
            Console.WriteLine("     command => CreateKey|DeleteKey|ModifyKey|");
            Console.WriteLine("                GetValue|CreateValue|DeleteValue|ModifyValue|ModifyValueName");
            Console.WriteLine("");
            Console.WriteLine("     argument => keyname=[KEYNAME]");
            Console.WriteLine("                 valuename=[VALUENAME]");
            Console.WriteLine("                 value=[VALUE]");
            Console.WriteLine("                 valuetype=[VALUETYPE]");
            Console.WriteLine("                 newkeyname=[NEWKEYNAME]  Note:used for ModifyKey. This shouldn't contain only the key name not the full path.");
            Console.WriteLine("                 newvaluename=[NEWVALUENAME]  Note:used for ModifyValueName.");
            Console.WriteLine("");
            Console.WriteLine("Example:");
            Console.WriteLine("     DRAVOLIXRegistryTool ModifyValue keyname=\"HKEY_LOCAL_MACHINE\\SOFTWARE\\TeltaNia\\Password Interceptor\" valuename=\"ConnectionString\" value=\"sample_Connection_string\"");
        }

        /// <summary>
        /// This method creates a new registry value or updates the existing one.
        /// eg. SetRegistryValue(@"HKEY_LOCAL_MACHINE\\SOFTWARE\\TeltaNia\\Password Synch","ConnectionString","sample_Connection_string");
        /// </summary>
        private void SetRegistryValue(String keyName, String valueName, Object value)
        {
            try
            {
                // Without a kind, Registry.SetValue picks the registry type from the object's .NET
                // type, so a string becomes REG_SZ.
                Registry.SetValue(keyName, valueName, value);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: Error in setting registry. The error is: " + ex.Message);
            }
        }

        /// <summary>
        /// Registry.SetValue takes the full path including the hive name and creates any missing
        /// keys along it, so CreateValue does not need the key to exist beforehand. Failures are
        /// printed here rather than passed to the caller.
        /// </summary>
        private void SetRegistryValue(String keyName, String valueName, Object value,RegistryValueKind eRegistryValueType)
        {
            try
            {
                Registry.SetValue(keyName, valueName, value, eRegistryValueType);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: Error in setting registry. The error is: " + ex.Message);
            }
        }

        /// <summary>
        /// This method deletes the Registry Value within the Registry Key. eg. DeleteRegistryValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\TeltaNia\DalneNorDrivers\DriverTest","TestHookInstalled");
        /// It determines the parent key and subkey names from the supplied keyName and calls the GetRootKey() method to retrieve the appropriate RegistryKey.
        /// It then obtains a writable subkey and calls the method to delete the value.
        /// </summary>
        private void DeleteRegistryValue(String keyNameIn, String valueName)
        {
            // Splits at the last backslash, so "HKEY_CURRENT_USER\Software\A" gives the parent
            // "HKEY_CURRENT_USER\Software" and the subkey "A". GetRootKey opens the parent, and
            // the subkey is then opened writable so that DeleteValue is permitted.
            String targetKeyName = keyNameIn.Substring(0, keyNameIn.LastIndexOf('\\'));
            String subKeyName = keyNameIn.Substring(targetKeyName.Length + 1);
            try
            {
                // If the parent cannot be opened, rg is null and the OpenSubKey call below throws
                // into the catch. A value name that does not exist also makes DeleteValue throw
                // into the same catch.
                RegistryKey rg = GetRootKey(targetKeyName);
                using (RegistryKey targetKeyToDelValue = rg.OpenSubKey(subKeyName, true))
                {
                    if (targetKeyToDelValue == null)
                    {
                        Console.WriteLine("WARNING: The value name " + valueName + " can't be found");
                    }
                    else
                    {
                        targetKeyToDelValue.DeleteValue(valueName);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: The key " + keyNameIn + " deletion failed. The error is " + ex.Message);
            }
        }

        /// <summary>
        /// This method returns the setting of a specific value of the supplied key.eg. GetRegistryValue(@"HKEY_LOCAL_MACHINE\\SOFTWARE\\TeltaNia\\StateProvider","StateId");
        /// It returns the value of the specified valueName of the Registry key.
        /// </summary>
        private Object GetRegistryValue(String keyName, String valueName)
        {
            // returnValue stays null if GetValue throws, so the caller prints a blank line after
            // the error message.
            Object returnValue = null;
            try
            {
                returnValue = Registry.GetValue(keyName, valueName,null);
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: Error in getting registry. The error is: " + ex.Message);
            }
            return returnValue;
        }

        /// <summary>
        /// This method creates a new subkey within the supplied registry key. It determines the parent key from the supplied key name and then calls the method to retrieve the 
        /// appropriate RegistryKey. It then attempts to create a child subkey with the supplied name.
        /// -- CreateKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\TeltaNia\DalneNorDrivers\DriverTest\NestedKey\Level6\Level7\MyNewKey");
        /// </summary>
        private void CreateKey(String keyNameIn)
        {
            // The leaf after the last backslash is created under the parent that GetRootKey opens,
            // so the parent must already exist. A null parent skips creation with no message of
            // its own here. CreateSubKey opens a key that already exists, so creating an existing
            // key is not reported.
            String targetKeyName = keyNameIn.Substring(0, keyNameIn.LastIndexOf('\\'));
            String newKeyName = keyNameIn.Substring(targetKeyName.Length + 1);
            try
            {
                RegistryKey targetKey = GetRootKey(targetKeyName);
                if (targetKey != null)
                {
                    if (targetKey.CreateSubKey(newKeyName) == null)
                    {
                        Console.WriteLine("WARNING: The key " + keyNameIn + " creation failed.");
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: The key " + keyNameIn + " creation failed. The error is " + ex.Message);
            }
        }

        /// <summary>
        /// This method deletes the subkey from the supplied registry key.
        /// -- DeleteKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\TeltaNia\DalneNorDrivers\DriverTest\NestedKey\Level6\Level7\MyNewKey");
        /// It determines the parent key from the supplied key name and then calls the method to retrieve the appropriate RegistryKey. It then attempts to delete the child subkey.
        /// </summary>
        private void DeleteKey(String keyNameIn)
        {
            // DeleteSubKey removes only the leaf and throws if the leaf has subkeys of its own or
            // does not exist; both cases reach the catch below.
            String targetKeyName = keyNameIn.Substring(0, keyNameIn.LastIndexOf('\\'));
            String deleteKeyName = keyNameIn.Substring(targetKeyName.Length + 1);
            try
            {
                RegistryKey targetKey = GetRootKey(targetKeyName);
                if (targetKey != null)
                {
                    targetKey.DeleteSubKey(deleteKeyName);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: The key " + keyNameIn + " deletion failed. The error is " + ex.Message);
            }
        }

        /// <summary>
        /// This method modifies a subkey name in the supplied registry key. eg. ModifyKey(@"HKEY_LOCAL_MACHINE\SOFTWARE\TeltaNia\DalneNorDrivers\DriverTest\NestedKey\Level6","MyNewKey");
        /// </summary>
        private void ModifyKey(String CurrKeyName, String newKeyName)
        {
            // The old leaf name and newKeyName are resolved under the same parent, so
            // "...\Level6\Old" with newkeyname "New" yields "...\Level6\New". RegUtil.RenameKey
            // reports failure only through its return value, which is not read here.
            String targetKeyName = CurrKeyName.Substring(0, CurrKeyName.LastIndexOf('\\'));
            String modifyKeyName = CurrKeyName.Substring(targetKeyName.Length + 1);
            try
            {
                RegistryKey targetKey = GetRootKey(targetKeyName);
                if (targetKey != null)
                {
                    RegUtil reg = new RegUtil();
                    reg.RenameKey(targetKey, modifyKeyName, newKeyName);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: The key " + CurrKeyName + " modification failed. The error is " + ex.Message);
            }
        }

        /// <summary>
        /// This method modifies a value name under the key name.
        /// </summary>
        private void ModifyValueName(String keyName, String CurrValName, String newValName)
        {
            try
            {
                // Unlike the key operations, the full keyName is opened here as the key holding
                // the value, with write access from GetRootKey.
                RegistryKey targetKey = GetRootKey(keyName);
                if(targetKey!=null)
                {
                    RenameRegistryValue(targetKey, CurrValName, newValName);
                }               
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: The value name " + CurrValName + " under key " + keyName + " modification failed. The error is " + ex.Message);
            }
        }

        /// <summary>
        /// Matches names ignoring case and copies the data and kind with environment references
        /// unexpanded, so a REG_EXPAND_SZ keeps its %VAR% text. The old value is deleted before the
        /// new one is written, because when the names differ only in case, writing first and then
        /// deleting would remove the new value. An existing value with the new name is overwritten,
        /// and if no name matches nothing changes.
        /// </summary>
        private void RenameRegistryValue(RegistryKey rgSourceKey, String sValueName, String sValueNewName)
        {
            foreach (String sValue in rgSourceKey.GetValueNames())
            {
                if (sValue.Equals(sValueName, StringComparison.OrdinalIgnoreCase))
                {
                    Object objVal = rgSourceKey.GetValue(sValueName, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                    RegistryValueKind regValKind = rgSourceKey.GetValueKind(sValueName);
                    rgSourceKey.DeleteValue(sValueName);
                    rgSourceKey.SetValue(sValueNewName, objVal, regValKind);
                }
            }
        }

        /// <summary>
        /// This method returns the registrykey based on the key prefix such as HKEY_LOCAL_MACHINE,HKEY_CLASSES_ROOT,HKEY_CURRENT_USER,HKEY_CURRENT_CONFIG or HKEY_USERS
        /// </summary>
        private RegistryKey GetRootKey(String keyRootIn)
        {
            RegistryKey returnValue = null;
            try
            {
                // The hive name is the text before the first backslash, and the rest is opened as
                // one subkey path, so "HKEY_USERS\S\Software" gives "HKEY_USERS" and "S\Software".
                // A path with no backslash makes Substring throw, and the catch turns that into a
                // printed error and a null result.
                String rootKey = keyRootIn.Substring(0, keyRootIn.IndexOf('\\'));
                String restKey = keyRootIn.Substring(rootKey.Length + 1);
                // Keys are opened writable because callers create, delete or rename entries inside
                // them. An unrecognised hive name leaves the result null without a message.
                if (rootKey.Equals(HKLM, StringComparison.OrdinalIgnoreCase))
                {
                    returnValue = Registry.LocalMachine.OpenSubKey(restKey, true);
                }
                else if (rootKey.Equals(HKCR, StringComparison.OrdinalIgnoreCase))
                {
                    returnValue = Registry.ClassesRoot.OpenSubKey(restKey, true);
                }
                else if (rootKey.Equals(HKCU, StringComparison.OrdinalIgnoreCase))
                {
                    returnValue = Registry.CurrentUser.OpenSubKey(restKey, true);
                }
                else if (rootKey.Equals(HKU, StringComparison.OrdinalIgnoreCase))
                {
                    returnValue = Registry.Users.OpenSubKey(restKey, true);
                }
                else if (rootKey.Equals(HKCC, StringComparison.OrdinalIgnoreCase))
                {
                    returnValue = Registry.CurrentConfig.OpenSubKey(restKey, true);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: The key " + keyRootIn + " can't be found. The error is " + ex.Message);
            }
            return returnValue;
        }
    }
}
