/*
 * Renames a registry key by copying it, with all of its values and nested subkeys, to a new
 * sibling under the same parent and then deleting the original tree. Program.ModifyKey supplies an
 * open writable parent key and the two leaf names.
 */
using System;
using System.Linq;

using Microsoft.Win32;

namespace TeltaNia.InstallerTools.RegistryTool
{
    public class RegUtil
    {
        public bool RenameKey(RegistryKey rgParentKey, String sKeyName, String sNewKeyName)
        {
            if (rgParentKey != null && !String.IsNullOrEmpty(sKeyName) && !String.IsNullOrEmpty(sNewKeyName))
            {
                if (!CopyRegistryKey(rgParentKey, sKeyName, sNewKeyName))
                {
                    return false;
                }
                // The original tree is deleted only after the copy reports success, so a failed
                // copy leaves the source in place.
                rgParentKey.DeleteSubKeyTree(sKeyName);
                return true;
            }
            return false;
        }

        protected bool CopyRegistryKey(RegistryKey rgParentKey, String sSourceKey, String sNewKey)
        {
            // CreateSubKey opens the target if it already exists, so its other values stay and
            // values with the same names are overwritten by the copy.
            RegistryKey rgNewKey = rgParentKey.CreateSubKey(sNewKey);
            RegistryKey rgSourceKey = rgParentKey.OpenSubKey(sSourceKey);
            if (rgNewKey != null && rgSourceKey != null)
            {
                CopyRegistryValue(rgSourceKey, rgNewKey);
            }
            else
            {
                return false;
            }
            return true;
        }

        protected void CopyRegistryValue(RegistryKey rgSourceKey, RegistryKey rgNewKey)
        {
            // Values are copied first with their original kinds and unexpanded text. Each subkey
            // is then created under the target and filled by calling this method again, to any
            // depth.
            foreach (String sValue in rgSourceKey.GetValueNames())
            {
                Object objVal = rgSourceKey.GetValue(sValue, null, RegistryValueOptions.DoNotExpandEnvironmentNames);
                RegistryValueKind regValKind = rgSourceKey.GetValueKind(sValue);
                // Write the original value....
                rgNewKey.SetValue(sValue, objVal, regValKind);
            }
            // Run thru each SubKey and do the magic.... 
            foreach (String subKey in rgSourceKey.GetSubKeyNames())
            {
                // Open current SubKey
                RegistryKey rgOldSubKey = rgSourceKey.OpenSubKey(subKey);
                // Create same subkey at target
                RegistryKey rgNewSubKey = rgNewKey.CreateSubKey(subKey);
                // Map the stuff from the original to the copy..
                this.CopyRegistryValue(rgOldSubKey, rgNewSubKey);
            }
       }   
    }
}
