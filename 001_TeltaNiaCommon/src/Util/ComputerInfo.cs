/*
 * Reads WMI data about the local machine and either prints it to the console or returns it as
 * dictionaries from property name to text. Each reader runs a WQL query, goes on only when exactly
 * one instance comes back, and walks that instance's properties. It turns each null, scalar or
 * array value into a string after checking the property's CIM type name. The nested enums supply
 * query pieces: a member name of the class enum becomes the FROM target, and the computer-system
 * enum filters which properties are kept. GetAvailableCimClasses lists class names from meta_class
 * so callers can find classes before asking for their values. No state is shared between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Security;

namespace TeltaNia.Common.Util
{
    // FYI - Console.WriteLine is used since this is not a form.

    public class ComputerInfo
    {
        /// <summary>
        /// Writes all the properties in Win32_ComputerSystem to the console
        /// </summary>
        public static void WriteAllPropertiesFromWin32ComputerSystem()
        {
            // The searcher is built from a single-argument constructor, so the query runs against
            // the library's default namespace path rather than the explicitly connected
            // \\machine\ROOT\CIMV2 scope used by the later methods.
            ManagementObjectSearcher query = new ManagementObjectSearcher("Select * from Win32_ComputerSystem");
            // Get() runs the query and returns the matching instances; any WMI failure here
            // propagates to the caller, since this method has no try/catch around the query
            // itself.
            ManagementObjectCollection queryCollection = query.Get();

            // Win32_ComputerSystem normally yields one instance; if the count is zero or more than
            // one, the method prints nothing at all and returns, so callers get no console output
            // rather than a partial or mixed listing.
            if (queryCollection.Count != 1)
                return;

            // With the count already fixed at one, this loop runs exactly once and exists only to
            // pull that single instance out of the collection.
            foreach (ManagementObject m in queryCollection)
            {
                Console.WriteLine();
                // Joining a one-element array just renders the count itself, so a machine
                // reporting 64 properties prints "Property Count: 64" with no separator in the
                // output.
                Console.WriteLine("Property Count: {0}", string.Join(", ", new object[] { m.Properties.Count }));
                Console.WriteLine();

                // First pass over the properties finds the longest property name, which sets the
                // column width for the aligned listing in the second pass; both passes must walk
                // the same collection for the alignment to hold.
                int iMaxLength = 0;

                foreach (var property in m.Properties)
                {
                    if (iMaxLength < property.Name.Length)
                        iMaxLength = property.Name.Length;
                }

                // Builds a composite format with a positive alignment, which right-aligns the name
                // in a padded field. Example: if the longest name is 25 characters the format
                // becomes "{0,29}: {1}", so a 4-character name gets 25 leading spaces and every
                // colon lines up four columns past the longest name.
                var strFormatter = "{0," + (iMaxLength + 4).ToString() + "}: {1}";

                foreach (var property in m.Properties)
                {
                    // Null values are printed as the literal text NULL so the row still appears;
                    // every branch after this one may safely call Value.ToString().
                    if (property.Value == null)
                    {
                        Console.WriteLine(strFormatter, property.Name, "NULL");
                    }
                    else if (property.IsArray)
                    {
                        // For an array value, ToString() on the array object gives its .NET type
                        // name (for example "System.String[]"), not the elements; the elements are
                        // only joined in the dictionary methods below.
                        try { Console.WriteLine(strFormatter, property.Name, property.Value.ToString()); }
                        catch { Console.WriteLine(strFormatter, property.Name, "ERROR"); }
                    }
                    else if (
                        property.Type.ToString().Equals("String", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("Boolean", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("UINT8", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("UINT16", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("UINT32", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("UINT64", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("SINT8", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("SINT16", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("SINT32", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("SINT64", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("Boolean", StringComparison.CurrentCultureIgnoreCase)
                        )
                    {
                        // CimType.ToString() yields names such as "UInt32" or "SInt64", and the
                        // ignore-case comparison lets these upper-case spellings match them.
                        // Scalars of these types print the same way as the else branch below, so
                        // this check changes no output here.
                        try { Console.WriteLine(strFormatter, property.Name, property.Value.ToString()); }
                        catch { Console.WriteLine(strFormatter, property.Name, "ERROR"); }
                    }
                    else
                    {
                        try
                        {
                            // Every other CIM type, such as Real32, Real64, DateTime, Char16,
                            // Reference or Object, is printed through its ToString(); a DateTime
                            // therefore appears in its raw DMTF string form as returned by WMI.
                            Console.WriteLine(strFormatter, property.Name, property.Value.ToString());
                        }
                        catch { Console.WriteLine(strFormatter, property.Name, "ERROR"); }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a dictionary of all the detectable properties in Win32_ComputerSystem.
        /// </summary>
        public static Dictionary<string, string> GetWin32ComputerSystemValues(bool bIncludingUnlisted, List<Win32ComputerSystemQueryAttribute> lAttributes = null)
        {
            // Result map from field name to text value; a null value is stored for properties
            // whose value is null or whose conversion threw. It is returned empty when the query
            // finds anything other than one instance.
            Dictionary<string, string> dictionaryOfAttributes = new Dictionary<string, string>();

            // A null or empty attribute list means "no filter": every property passes the list
            // checks, and only bIncludingUnlisted then decides whether names outside the enum are
            // kept.
            bool bGetAll = lAttributes == null || lAttributes.Count == 0;

            // The FROM target comes from the class enum's member name, so
            // Win32ManagementObjectSearcherClass.Win32_ComputerSystem.ToString() yields
            // "Win32_ComputerSystem" and the query reads "Select * from Win32_ComputerSystem".
            ManagementObjectSearcher query = new ManagementObjectSearcher("Select * from " + Win32ManagementObjectSearcherClass.Win32_ComputerSystem.ToString());
            ManagementObjectCollection queryCollection = query.Get();

            // Zero or several instances give back the empty dictionary rather than an exception,
            // so callers cannot tell a missing class apart from an unexpected instance count.
            if (queryCollection.Count != 1)
                return dictionaryOfAttributes;

            foreach (ManagementObject m in queryCollection)
            {
                foreach (var property in m.Properties)
                {
                    // Zero is not a member of Win32ComputerSystemQueryAttribute, so it serves as
                    // the "no enum match yet" marker that the checks below and the key choice at
                    // the field-name line rely on. TryParse also resets it to zero when parsing
                    // fails.
                    Win32ComputerSystemQueryAttribute eValue = 0;

                    // When filtering, the property name must parse case-insensitively into the
                    // enum; a name that is not an enum member cannot be in the requested list, so
                    // it is skipped before the list lookup.
                    if (!bGetAll && !Enum.TryParse(property.Name, true, out eValue))
                    { continue; }

                    // Keeps only properties whose parsed enum value the caller asked for. Example:
                    // with lAttributes = [Model, Name], the property "Status" parses to Status
                    // (52), is not in the list, and is skipped.
                    if (!bGetAll && ! lAttributes.Contains(eValue))
                        continue;

                    // Reached with eValue still zero only when no filter is active. The property
                    // is then parsed here, and a name outside the enum is dropped unless
                    // bIncludingUnlisted is true. Example: with no list and bIncludingUnlisted
                    // false, "Model" parses to 29 and is kept, while a name missing from the enum
                    // is skipped. With bIncludingUnlisted true it is kept under its raw WMI name.
                    if (eValue == 0 && !Enum.TryParse(property.Name, true, out eValue) && !bIncludingUnlisted)
                    {
                        continue;
                    }

                    // Matched properties are keyed by the enum's own spelling, and unmatched ones
                    // by the name WMI reported. Because the enum names are spelled like the WMI
                    // property names, the two usually agree, but a caller should look up keys with
                    // the enum's spelling.
                    string strFieldName = (eValue == 0) ? property.Name : eValue.ToString();

                    // A null WMI value becomes a present key with a null value, so callers must
                    // distinguish "absent key" (filtered out) from "null value" (reported but
                    // empty).
                    if (property.Value == null)
                    {
                        dictionaryOfAttributes.Add(strFieldName, null);
                    }
                    else if (property.IsArray)
                    {
                        // Array handling is wrapped on its own so that a bad cast or element
                        // conversion stores null for this property instead of aborting the whole
                        // scan.
                        try 
                        {
                            // Only arrays whose element CIM type is one of these string, boolean
                            // or integer types are joined into text. Arrays of other types, such
                            // as DateTime, Real32 or Object, fail this test and produce no
                            // dictionary entry at all, not even a null one.
                            if (
                                property.Type.ToString().Equals("String", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("Boolean", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("UINT8", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("UINT16", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("UINT32", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("UINT64", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("SINT8", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("SINT16", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("SINT32", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("SINT64", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("Boolean", StringComparison.CurrentCultureIgnoreCase)
                            )
                            {
                                // Accumulates elements as "value, " pairs; the trailing separator
                                // is removed after the loop.
                                string strArrayValue = "";
                                int iCounter = 0;

                                // Value is boxed as object, so it is cast to Array to enumerate
                                // it; that cast is what the surrounding catch handles if WMI ever
                                // hands back something other than an array here.
                                foreach (var arrayElement in (Array)property.Value)
                                {
                                    // The null-conditional turns a null element into an empty
                                    // string, so an array like ["a", null, "b"] becomes "a, , b"
                                    // rather than throwing.
                                    strArrayValue += arrayElement?.ToString() + ", ";
                                    // The test reads iCounter before incrementing, so it first
                                    // fires on the 11th element. Example with 15 elements e0..e14:
                                    // e0 through e10 are appended, then e10 is appended once more
                                    // followed by ", ..." and the loop stops, giving "e0, ...,
                                    // e10, e10, ...". Arrays of 11 elements or fewer are written
                                    // in full.
                                    if (iCounter++ >= 10) // prevent super-long entries
                                    {
                                        strArrayValue += arrayElement?.ToString() + ", ...";
                                        break;
                                    }
                                }

                                // TrimEnd() drops the final space and TrimEnd(',') the final
                                // comma: [1, 2, 3] becomes "1, 2, 3, " and then "1, 2, 3". An
                                // empty array stays "", and a truncated value ending in "..." is
                                // left unchanged.
                                dictionaryOfAttributes.Add(strFieldName, strArrayValue.TrimEnd().TrimEnd(','));
                            }
                        }
                        catch { dictionaryOfAttributes.Add(strFieldName, null); }
                    }
                    else if (
                        property.Type.ToString().Equals("String", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("Boolean", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("UINT8", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("UINT16", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("UINT32", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("UINT64", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("SINT8", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("SINT16", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("SINT32", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("SINT64", StringComparison.CurrentCultureIgnoreCase) ||
                        property.Type.ToString().Equals("Boolean", StringComparison.CurrentCultureIgnoreCase)
                        )
                    {
                        // Scalars of the listed types are stored via ToString(); booleans become
                        // "True" or "False" and integers use the current culture's default
                        // formatting.
                        try { dictionaryOfAttributes.Add(strFieldName, property.Value.ToString()); }
                        catch { dictionaryOfAttributes.Add(strFieldName, null); }
                    }
                    else
                    {
                        // Other scalar types are stored the same way as the listed ones, so a
                        // DateTime property is kept as WMI's raw DMTF text rather than a parsed
                        // date.
                        try
                        { dictionaryOfAttributes.Add(strFieldName, property.Value.ToString()); }
                        catch { dictionaryOfAttributes.Add(strFieldName, null); }
                    }
                }
            }

            // Entries appear in WMI's property order as they were added; Dictionary gives no
            // ordering guarantee, so callers needing a stable order should sort the keys.
            return dictionaryOfAttributes;
        }


        /// <summary>
        /// Returns the class names found in ROOT\CIMV2 on this machine, sorted, with Win32_Perf
        /// classes excluded. With no pattern it lists classes whose names start with Win32_; with a
        /// pattern it lists any class whose name contains the pattern text. Any failure yields
        /// whatever was collected so far.
        /// </summary>
        public static List<string> GetAvailableCimClasses(string sPattern = null)
        {
            List<string> lsNames = new List<string>();

            // The whole lookup is wrapped so that connection or query errors never reach the
            // caller; they only shorten or empty the returned list.
            try
            {
                ManagementObjectCollection queryCollection = null;

                // Impersonation lets WMI act with the caller's identity, and EnablePrivileges
                // turns on the privileges held by the caller's token for this connection; both
                // must be set before Connect() for them to apply.
                ConnectionOptions connection = new ConnectionOptions();
                connection.Impersonation = ImpersonationLevel.Impersonate;
                connection.EnablePrivileges = true;
                // The scope path is built as \\<MachineName>\ROOT\CIMV2 using the local machine's
                // NetBIOS name, so this always targets the machine the code runs on.
                ManagementScope scope = new ManagementScope(String.Format("\\\\{0}\\ROOT\\CIMV2", System.Environment.MachineName), connection);
                // Connect() opens the connection up front, so an unreachable or refused namespace
                // throws here and falls into the catch, which returns an empty list.
                scope.Connect();

                // Backslashes are doubled before quotes are escaped. If the order were reversed,
                // the backslash added in front of a quote would itself be doubled and break the
                // literal. Example: "Disk" produces LIKE '%Disk%', and "a'b" produces LIKE
                // '%a\'b%'. Characters such as _ or [ are not escaped, so they keep their LIKE
                // wildcard meaning.
                queryCollection = (!string.IsNullOrEmpty(sPattern)) ?
                    new ManagementObjectSearcher(scope, new System.Management.SelectQuery("SELECT * FROM meta_class WHERE __CLASS LIKE '%" + sPattern.Replace("\\", "\\\\").Replace("'", "\\'") + "%' AND NOT __CLASS LIKE 'Win32_Perf%'")).Get() :
                    new ManagementObjectSearcher(scope, new System.Management.SelectQuery("SELECT * FROM meta_class WHERE __CLASS LIKE 'Win32_%' AND NOT __CLASS LIKE 'Win32_Perf%'")).Get();

                // An empty result returns the empty list directly, skipping the sort.
                if (queryCollection.Count < 1)
                    return lsNames;

                // meta_class rows are class definitions rather than instances, so each object here
                // describes one class and its __CLASS system property carries the class name.
                foreach (ManagementObject oMng in queryCollection)
                {
                    // Skips rows whose __CLASS is missing or empty so the result holds only usable
                    // names; the indexer is read once for the check and again for the value.
                    if (oMng["__CLASS"] != null && !string.IsNullOrEmpty(oMng["__CLASS"].ToString()))
                    {
                        lsNames.Add(oMng["__CLASS"].ToString());
                    }
                }

                // order them since these prior Win32 commands are not in alphabetical order
                return lsNames.OrderBy(q => q).ToList();
            }
            catch
            {
                // On any exception the names gathered before the failure are still returned,
                // sorted the same way as on success, so a partial list is possible and
                // indistinguishable from a complete one.
                return lsNames.OrderBy(q => q).ToList();
            }
        }


        /// <summary>
        /// Reads every property of the one instance of the given WMI class into a name-to-text
        /// dictionary, using either an explicitly connected searcher or, when bUseAlternateMethod
        /// is true, the class's GetInstances(). It returns an empty dictionary when the class has
        /// zero or several instances, or when the lookup throws. With the default eCimClass of 0,
        /// which has no named member, the class name requested is "0".
        /// </summary>
        public static Dictionary<string, string> GetWin32ValuesForCimClass(Win32ManagementObjectSearcherClass eCimClass = 0, bool bUseAlternateMethod = false)
        {
            Dictionary<string, string> dictionaryOfAttributes = new Dictionary<string, string>();

            // Catches failures from connecting, querying or enumerating; they all end in an empty
            // or partial dictionary rather than an exception.
            try
            {
                ManagementObjectCollection queryCollection = null;

                // The two paths differ only in how instances are fetched; the property conversion
                // below is shared and runs the same for both.
                if (bUseAlternateMethod)
                {
                    // A class path with no server or namespace resolves against the library's
                    // default namespace path, and no impersonation or privilege options are set on
                    // this path, unlike the searcher branch.
                    ManagementClass monitorClass = new ManagementClass(eCimClass.ToString());
                    queryCollection = monitorClass.GetInstances();
                }
                else
                {
                    // Same connection setup as GetAvailableCimClasses: impersonate the caller,
                    // enable privileges, and connect to the local ROOT\CIMV2 before querying, so
                    // connection errors surface at Connect() and go to the outer catch.
                    ConnectionOptions connection = new ConnectionOptions();
                    connection.Impersonation = ImpersonationLevel.Impersonate;
                    connection.EnablePrivileges = true;
                    ManagementScope scope = new ManagementScope(String.Format("\\\\{0}\\ROOT\\CIMV2", System.Environment.MachineName), connection);
                    scope.Connect();

                    // The enum member name becomes the FROM target. Example:
                    // Win32ManagementObjectSearcherClass.Win32_BIOS produces "Select * from
                    // Win32_BIOS".
                    queryCollection = new ManagementObjectSearcher(scope, new System.Management.SelectQuery("Select * from " + eCimClass.ToString())).Get();
                }

                // Only single-instance classes are converted. A class that returns several rows on
                // this machine, such as one entry per process or per service, yields the empty
                // dictionary.
                if (queryCollection.Count != 1)
                    return dictionaryOfAttributes;

                foreach (ManagementObject m in queryCollection)
                {
                    // Each property is converted on its own under a try, so one failing property
                    // is reported to the console and skipped while the rest are still collected.
                    foreach (var property in m.Properties)
                    {
                        try
                        {
                            // Keys are the raw WMI property names, with no enum mapping or
                            // filtering, unlike GetWin32ComputerSystemValues.
                            string strFieldName = property.Name;

                            // Null values become present keys with null values, matching the other
                            // dictionary method.
                            if (property.Value == null)
                            {
                                dictionaryOfAttributes.Add(strFieldName, null);
                            }
                            else if (property.IsArray)
                            {
                                // Array conversion has its own catch so that a failed cast or
                                // element conversion records null for this property and moves on.
                                try
                                {
                                    // As in the computer-system reader, arrays whose element type
                                    // is outside this list add no entry at all for the property.
                                    if (
                                        property.Type.ToString().Equals("String", StringComparison.CurrentCultureIgnoreCase) ||
                                        property.Type.ToString().Equals("Boolean", StringComparison.CurrentCultureIgnoreCase) ||
                                        property.Type.ToString().Equals("UINT8", StringComparison.CurrentCultureIgnoreCase) ||
                                        property.Type.ToString().Equals("UINT16", StringComparison.CurrentCultureIgnoreCase) ||
                                        property.Type.ToString().Equals("UINT32", StringComparison.CurrentCultureIgnoreCase) ||
                                        property.Type.ToString().Equals("UINT64", StringComparison.CurrentCultureIgnoreCase) ||
                                        property.Type.ToString().Equals("SINT8", StringComparison.CurrentCultureIgnoreCase) ||
                                        property.Type.ToString().Equals("SINT16", StringComparison.CurrentCultureIgnoreCase) ||
                                        property.Type.ToString().Equals("SINT32", StringComparison.CurrentCultureIgnoreCase) ||
                                        property.Type.ToString().Equals("SINT64", StringComparison.CurrentCultureIgnoreCase) ||
                                        property.Type.ToString().Equals("Boolean", StringComparison.CurrentCultureIgnoreCase)
                                        )
                                    {
                                        string strArrayValue = "";
                                        int iCounter = 0;

                                        // Enumerates the boxed array after casting it to Array; a
                                        // value that is not an array throws here and is recorded
                                        // as null by the catch below.
                                        foreach (var arrayElement in (Array)property.Value)
                                        {
                                            // Each element has double quotes replaced with single
                                            // quotes. Here ToString() is called without a null
                                            // check, so a null element throws, and the catch
                                            // records null for the whole property instead of a
                                            // partial string.
                                            strArrayValue += arrayElement.ToString().Replace("\"", "'") + ", ";
                                            // Same cut-off as in the computer-system reader: the
                                            // 11th element trips the check, is appended a second
                                            // time with ", ..." after it, and the remaining
                                            // elements are dropped.
                                            if (iCounter++ >= 10) // prevent super-long entries
                                            {
                                                strArrayValue += arrayElement?.ToString() + ", ...";
                                                break;
                                            }
                                        }

                                        // Trailing ", " is trimmed as before, so [2, 4] is stored
                                        // as "2, 4" and an empty array as "".
                                        dictionaryOfAttributes.Add(strFieldName, strArrayValue.TrimEnd().TrimEnd(','));
                                    }
                                }
                                catch { dictionaryOfAttributes.Add(strFieldName, null); }
                            }
                            else if (
                                property.Type.ToString().Equals("String", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("Boolean", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("UINT8", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("UINT16", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("UINT32", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("UINT64", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("SINT8", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("SINT16", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("SINT32", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("SINT64", StringComparison.CurrentCultureIgnoreCase) ||
                                property.Type.ToString().Equals("Boolean", StringComparison.CurrentCultureIgnoreCase)
                                )
                            {
                                // Scalars of the listed types are stored via ToString() with
                                // double quotes replaced by single quotes; for example the text He
                                // said "hi" is stored as He said 'hi'.
                                try { dictionaryOfAttributes.Add(strFieldName, property.Value.ToString().Replace("\"", "'")); }
                                catch { dictionaryOfAttributes.Add(strFieldName, null); }
                            }
                            else
                            {
                                // Every other scalar type gets the same conversion and quote
                                // replacement, so this branch and the one above produce identical
                                // results.
                                try
                                { dictionaryOfAttributes.Add(strFieldName, property.Value.ToString().Replace("\"", "'")); }
                                catch { dictionaryOfAttributes.Add(strFieldName, null); }
                            }
                        }
                        catch
                        {
                            // Anything thrown for this property outside the inner handlers ends
                            // here: ERROR is written to the console, no entry is added for it, and
                            // the loop continues with the next property.
                            Console.WriteLine("ERROR"); ; // squelch
                        }
                    }
                }
                // The dictionary holds one entry per successfully handled property, in the order
                // WMI listed them.
                return dictionaryOfAttributes;
            }
            catch
            {
                // An outer failure returns whatever was added before it, so a caller may receive a
                // partial dictionary without any signal that an error occurred.
                return dictionaryOfAttributes;
            }
        }






        /// <summary>
        /// Pairs Win32-style error names with their numeric codes. Members are declared out of
        /// numeric order; Enum.GetValues returns them sorted by value, not in declaration order.
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// Zero is ERROR_SUCCESS, so default(ErrorCode) and an uninitialized field of this type
            /// read as success.
            /// </summary>
            ERROR_SUCCESS = 0,
            ERROR_NO_MORE_ITEMS = 259,
            ERROR_FILEMARK_DETECTED = 1101,
            ERROR_NOT_ENOUGH_MEMORY = 8,
            ERROR_INVALID_FLAGS = 1004,
            ERROR_INVALID_PARAMETER = 87,
        }

        /// <summary>
        /// Member names and numbers match Win32ComputerSystemQueryAttribute one for one, so casting
        /// a value between the two enums by number keeps the same name, for example 29 is Model in
        /// both.
        /// </summary>
        public enum Win32VideoSettingsQueryAttribute
        {
            /// <summary>
            /// Numbering starts at 1, leaving 0 outside the named members, as in the
            /// computer-system enum.
            /// </summary>
            AdminPasswordStatus = 1,
            AutomaticManagedPagefile = 2,
            AutomaticResetBootOption = 3,
            AutomaticResetCapability = 4,
            BootOptionOnLimit = 5,
            BootOptionOnWatchDog = 6,
            BootROMSupported = 7,
            BootStatus = 8,
            BootupState = 9,
            Caption = 10,
            ChassisBootupState = 11,
            ChassisSKUNumber = 12,
            CreationClassName = 13,
            CurrentTimeZone = 14,
            DaylightInEffect = 15,
            Description = 16,
            DNSHostName = 17,
            Domain = 18,
            DomainRole = 19,
            EnableDaylightSavingsTime = 20,
            FrontPanelResetStatus = 21,
            HypervisorPresent = 22,
            InfraredSupported = 23,
            InitialLoadInfo = 24,
            InstallDate = 25,
            KeyboardPasswordStatus = 26,
            LastLoadInfo = 27,
            Manufacturer = 28,
            Model = 29,
            Name = 30,
            NameFormat = 31,
            NetworkServerModeEnabled = 32,
            NumberOfLogicalProcessors = 33,
            NumberOfProcessors = 34,
            OEMLogoBitmap = 35,
            OEMStringArray = 36,
            PartOfDomain = 37,
            PauseAfterReset = 38,
            PCSystemType = 39,
            PCSystemTypeEx = 40,
            PowerManagementCapabilities = 41,
            PowerManagementSupported = 42,
            PowerOnPasswordStatus = 43,
            PowerState = 44,
            PowerSupplyState = 45,
            PrimaryOwnerContact = 46,
            PrimaryOwnerName = 47,
            ResetCapability = 48,
            ResetCount = 49,
            ResetLimit = 50,
            Roles = 51,
            Status = 52,
            SupportContactDescription = 53,
            SystemFamily = 54,
            SystemSKUNumber = 55,
            SystemStartupDelay = 56,
            SystemStartupOptions = 57,
            SystemStartupSetting = 58,
            SystemType = 59,
            ThermalState = 60,
            TotalPhysicalMemory = 61,
            UserName = 62,
            WakeUpType = 63,
            Workgroup = 64
        }

        /// <summary>
        /// Lists Win32_ComputerSystem property names used by GetWin32ComputerSystemValues to filter
        /// and name results. Names are matched case-insensitively against WMI property names via
        /// Enum.TryParse, so each member must keep the exact WMI spelling for a property to be
        /// recognized.
        /// </summary>
        public enum Win32ComputerSystemQueryAttribute
        {
            /// <summary>
            /// Values start at 1 because GetWin32ComputerSystemValues treats 0 as "no member
            /// matched"; giving any member the value 0 would make it indistinguishable from an
            /// unmatched name there.
            /// </summary>
            AdminPasswordStatus = 1,
            AutomaticManagedPagefile = 2,
            AutomaticResetBootOption = 3,
            AutomaticResetCapability = 4,
            BootOptionOnLimit = 5,
            BootOptionOnWatchDog = 6,
            BootROMSupported = 7,
            BootStatus = 8,
            BootupState = 9,
            Caption = 10,
            ChassisBootupState = 11,
            ChassisSKUNumber = 12,
            CreationClassName = 13,
            CurrentTimeZone = 14,
            DaylightInEffect = 15,
            Description = 16,
            DNSHostName = 17,
            Domain = 18,
            DomainRole = 19,
            EnableDaylightSavingsTime = 20,
            FrontPanelResetStatus = 21,
            HypervisorPresent = 22,
            InfraredSupported = 23,
            InitialLoadInfo = 24,
            InstallDate = 25,
            KeyboardPasswordStatus = 26,
            LastLoadInfo = 27,
            Manufacturer = 28,
            Model = 29,
            /// <summary>
            /// A parsed property is stored under the member's ToString() spelling, so this entry
            /// appears in the results under the key "Name".
            /// </summary>
            Name = 30,
            NameFormat = 31,
            NetworkServerModeEnabled = 32,
            NumberOfLogicalProcessors = 33,
            NumberOfProcessors = 34,
            OEMLogoBitmap = 35,
            OEMStringArray = 36,
            PartOfDomain = 37,
            PauseAfterReset = 38,
            PCSystemType = 39,
            PCSystemTypeEx = 40,
            PowerManagementCapabilities = 41,
            PowerManagementSupported = 42,
            PowerOnPasswordStatus = 43,
            PowerState = 44,
            PowerSupplyState = 45,
            PrimaryOwnerContact = 46,
            PrimaryOwnerName = 47,
            ResetCapability = 48,
            ResetCount = 49,
            ResetLimit = 50,
            Roles = 51,
            Status = 52,
            SupportContactDescription = 53,
            SystemFamily = 54,
            SystemSKUNumber = 55,
            SystemStartupDelay = 56,
            SystemStartupOptions = 57,
            SystemStartupSetting = 58,
            SystemType = 59,
            ThermalState = 60,
            TotalPhysicalMemory = 61,
            UserName = 62,
            WakeUpType = 63,
            /// <summary>
            /// Adding a member here makes that WMI property selectable in the attribute list and
            /// keeps it when bIncludingUnlisted is false; removing one drops it from filtered
            /// results.
            /// </summary>
            Workgroup = 64
        }

        /// <summary>
        /// Names WMI classes for GetWin32ValuesForCimClass and GetWin32ComputerSystemValues; a
        /// member's ToString() is used verbatim as the class in the query or ManagementClass path.
        /// Values are consecutive from 1 and carry no meaning beyond identity, and 0 is left
        /// unnamed as the default argument.
        /// </summary>
        public enum Win32ManagementObjectSearcherClass
        {
            /// <summary>
            /// Member names must match real WMI class names, since a misspelled member produces a
            /// query for a class that does not exist and the caller gets an empty dictionary
            /// through the catch.
            /// </summary>
            Win32_1394Controller = 1,
            Win32_1394ControllerDevice = 2,
            Win32_ACE = 3,
            Win32_Account = 4,
            Win32_AccountSID = 5,
            Win32_ActionCheck = 6,
            Win32_ActiveRoute = 7,
            Win32_AllocatedResource = 8,
            Win32_ApplicationCommandLine = 9,
            Win32_ApplicationService = 10,
            Win32_AssociatedProcessorMemory = 11,
            Win32_AutochkSetting = 12,
            Win32_BIOS = 13,
            Win32_BaseBoard = 14,
            Win32_BaseService = 15,
            Win32_Battery = 16,
            Win32_Binary = 17,
            Win32_BindImageAction = 18,
            Win32_BootConfiguration = 19,
            Win32_Bus = 20,
            Win32_CDROMDrive = 21,
            Win32_CIMLogicalDeviceCIMDataFile = 22,
            Win32_COMApplication = 23,
            Win32_COMApplicationClasses = 24,
            Win32_COMApplicationSettings = 25,
            Win32_COMClass = 26,
            Win32_COMSetting = 27,
            Win32_CacheMemory = 28,
            Win32_CheckCheck = 29,
            Win32_ClassInfoAction = 30,
            Win32_ClassicCOMApplicationClasses = 31,
            Win32_ClassicCOMClass = 32,
            Win32_ClassicCOMClassSetting = 33,
            Win32_ClassicCOMClassSettings = 34,
            Win32_ClientApplicationSetting = 35,
            Win32_ClusterShare = 36,
            Win32_CodecFile = 37,
            Win32_CollectionStatistics = 38,
            Win32_ComClassAutoEmulator = 39,
            Win32_ComClassEmulator = 40,
            Win32_CommandLineAccess = 41,
            Win32_ComponentCategory = 42,
            Win32_ComputerShutdownEvent = 43,
            /// <summary>
            /// GetWin32ComputerSystemValues builds its query from this member's name, so renaming
            /// it changes that query.
            /// </summary>
            Win32_ComputerSystem = 44,
            Win32_ComputerSystemEvent = 45,
            Win32_ComputerSystemProcessor = 46,
            Win32_ComputerSystemProduct = 47,
            Win32_Condition = 48,
            Win32_ConnectionShare = 49,
            Win32_ControllerHasHub = 50,
            Win32_CreateFolderAction = 51,
            Win32_CurrentProbe = 52,
            Win32_CurrentTime = 53,
            Win32_DCOMApplication = 54,
            Win32_DCOMApplicationAccessAllowedSetting = 55,
            Win32_DCOMApplicationLaunchAllowedSetting = 56,
            Win32_DCOMApplicationSetting = 57,
            Win32_DMAChannel = 58,
            Win32_DefragAnalysis = 59,
            Win32_DependentService = 60,
            Win32_Desktop = 61,
            Win32_DesktopMonitor = 62,
            Win32_DeviceBus = 63,
            Win32_DeviceChangeEvent = 64,
            Win32_DeviceMemoryAddress = 65,
            Win32_DeviceSettings = 66,
            Win32_DfsNode = 67,
            Win32_DfsNodeTarget = 68,
            Win32_DfsTarget = 69,
            Win32_Directory = 70,
            Win32_DirectorySpecification = 71,
            Win32_DiskDrive = 72,
            Win32_DiskDrivePhysicalMedia = 73,
            Win32_DiskDriveToDiskPartition = 74,
            Win32_DiskPartition = 75,
            Win32_DiskQuota = 76,
            Win32_DisplayConfiguration = 77,
            Win32_DisplayControllerConfiguration = 78,
            Win32_DriverForDevice = 79,
            Win32_DuplicateFileAction = 80,
            Win32_Environment = 81,
            Win32_EnvironmentSpecification = 82,
            Win32_ExtensionInfoAction = 83,
            Win32_Fan = 84,
            Win32_FileSpecification = 85,
            Win32_FolderRedirection = 86,
            Win32_FolderRedirectionHealth = 87,
            Win32_FolderRedirectionHealthConfiguration = 88,
            Win32_FolderRedirectionUserConfiguration = 89,
            Win32_FontInfoAction = 90,
            Win32_Group = 91,
            Win32_GroupInDomain = 92,
            Win32_GroupUser = 93,
            Win32_HeatPipe = 94,
            Win32_IDEController = 95,
            Win32_IDEControllerDevice = 96,
            Win32_IP4PersistedRouteTable = 97,
            Win32_IP4RouteTable = 98,
            Win32_IP4RouteTableEvent = 99,
            Win32_IRQResource = 100,
            Win32_ImplementedCategory = 101,
            Win32_InfraredDevice = 102,
            Win32_IniFileSpecification = 103,
            Win32_InstalledProgramFramework = 104,
            Win32_InstalledSoftwareElement = 105,
            Win32_InstalledStoreProgram = 106,
            Win32_InstalledWin32Program = 107,
            Win32_JobObjectStatus = 108,
            Win32_Keyboard = 109,
            Win32_LUID = 110,
            Win32_LUIDandAttributes = 111,
            Win32_LaunchCondition = 112,
            Win32_LoadOrderGroup = 113,
            Win32_LoadOrderGroupServiceDependencies = 114,
            Win32_LoadOrderGroupServiceMembers = 115,
            Win32_LocalTime = 116,
            Win32_LoggedOnUser = 117,
            Win32_LogicalDisk = 118,
            Win32_LogicalDiskRootDirectory = 119,
            Win32_LogicalDiskToPartition = 120,
            Win32_LogicalFileAccess = 121,
            Win32_LogicalFileAuditing = 122,
            Win32_LogicalFileGroup = 123,
            Win32_LogicalFileOwner = 124,
            Win32_LogicalFileSecuritySetting = 125,
            Win32_LogicalProgramGroup = 126,
            Win32_LogicalProgramGroupDirectory = 127,
            Win32_LogicalProgramGroupItem = 128,
            Win32_LogicalProgramGroupItemDataFile = 129,
            Win32_LogicalShareAccess = 130,
            Win32_LogicalShareAuditing = 131,
            Win32_LogicalShareSecuritySetting = 132,
            Win32_LogonSession = 133,
            Win32_LogonSessionMappedDisk = 134,
            Win32_MIMEInfoAction = 135,
            Win32_MSIResource = 136,
            Win32_ManagedSystemElementResource = 137,
            Win32_MappedLogicalDisk = 138,
            Win32_MemoryArray = 139,
            Win32_MemoryArrayLocation = 140,
            Win32_MemoryDevice = 141,
            Win32_MemoryDeviceArray = 142,
            Win32_MemoryDeviceLocation = 143,
            Win32_MethodParameterClass = 144,
            Win32_ModuleLoadTrace = 145,
            Win32_ModuleTrace = 146,
            Win32_MotherboardDevice = 147,
            Win32_MountPoint = 148,
            Win32_MoveFileAction = 149,
            Win32_NTDomain = 150,
            Win32_NTEventlogFile = 151,
            Win32_NTLogEvent = 152,
            Win32_NTLogEventComputer = 153,
            Win32_NTLogEventLog = 154,
            Win32_NTLogEventUser = 155,
            Win32_NamedJobObject = 156,
            Win32_NamedJobObjectActgInfo = 157,
            Win32_NamedJobObjectLimit = 158,
            Win32_NamedJobObjectLimitSetting = 159,
            Win32_NamedJobObjectProcess = 160,
            Win32_NamedJobObjectSecLimit = 161,
            Win32_NamedJobObjectSecLimitSetting = 162,
            Win32_NamedJobObjectStatistics = 163,
            Win32_NetworkAdapter = 164,
            Win32_NetworkAdapterConfiguration = 165,
            Win32_NetworkAdapterSetting = 166,
            Win32_NetworkClient = 167,
            Win32_NetworkConnection = 168,
            Win32_NetworkLoginProfile = 169,
            Win32_NetworkProtocol = 170,
            Win32_ODBCAttribute = 171,
            Win32_ODBCDataSourceAttribute = 172,
            Win32_ODBCDataSourceSpecification = 173,
            Win32_ODBCDriverAttribute = 174,
            Win32_ODBCDriverSoftwareElement = 175,
            Win32_ODBCDriverSpecification = 176,
            Win32_ODBCSourceAttribute = 177,
            Win32_ODBCTranslatorSpecification = 178,
            Win32_OSRecoveryConfiguration = 179,
            Win32_OfflineFilesAssociatedItems = 180,
            Win32_OfflineFilesBackgroundSync = 181,
            Win32_OfflineFilesCache = 182,
            Win32_OfflineFilesChangeInfo = 183,
            Win32_OfflineFilesConnectionInfo = 184,
            Win32_OfflineFilesDirtyInfo = 185,
            Win32_OfflineFilesDiskSpaceLimit = 186,
            Win32_OfflineFilesFileSysInfo = 187,
            Win32_OfflineFilesHealth = 188,
            Win32_OfflineFilesItem = 189,
            Win32_OfflineFilesMachineConfiguration = 190,
            Win32_OfflineFilesPinInfo = 191,
            Win32_OfflineFilesSuspendInfo = 192,
            Win32_OfflineFilesUserConfiguration = 193,
            Win32_OnBoardDevice = 194,
            Win32_OperatingSystem = 195,
            Win32_OperatingSystemAutochkSetting = 196,
            Win32_OperatingSystemQFE = 197,
            Win32_OptionalFeature = 198,
            Win32_PCMCIAController = 199,
            Win32_PNPAllocatedResource = 200,
            Win32_POTSModem = 201,
            Win32_POTSModemToSerialPort = 202,
            Win32_PageFile = 203,
            Win32_PageFileElementSetting = 204,
            Win32_PageFileSetting = 205,
            Win32_PageFileUsage = 206,
            Win32_ParallelPort = 207,
            Win32_Patch = 208,
            Win32_PatchFile = 209,
            Win32_PatchPackage = 210,
            /// <summary>
            /// From here through Win32_PerfRawData_vmGuestLib_VMEM the members are
            /// performance-counter classes; GetAvailableCimClasses excludes every Win32_Perf name
            /// from its listings, though these members can still be passed to
            /// GetWin32ValuesForCimClass.
            /// </summary>
            Win32_Perf = 211,
            /// <summary>
            /// Formatted-data members run from 212 to 409. Each one's raw-data twin is exactly 198
            /// higher (ADWS is 213 here and 411 below, usbhub 409 and 607), but that offset holds
            /// only for names present in both blocks.
            /// </summary>
            Win32_PerfFormattedData = 212,
            Win32_PerfFormattedData_ADWS_ADWS = 213,
            Win32_PerfFormattedData_AFDCounters_MicrosoftWinsockBSP = 214,
            Win32_PerfFormattedData_APPPOOLCountersProvider_APPPOOLWAS = 215,
            Win32_PerfFormattedData_ASPNET2050727_ASPNETAppsv2050727 = 216,
            Win32_PerfFormattedData_ASPNET2050727_ASPNETv2050727 = 217,
            Win32_PerfFormattedData_ASPNET4030319_ASPNETAppsv4030319 = 218,
            Win32_PerfFormattedData_ASPNET4030319_ASPNETv4030319 = 219,
            Win32_PerfFormattedData_ASPNET_ASPNET = 220,
            Win32_PerfFormattedData_ASPNET_ASPNETApplications = 221,
            Win32_PerfFormattedData_AuthorizationManager_AuthorizationManagerApplications = 222,
            Win32_PerfFormattedData_BalancerStats_HyperVDynamicMemoryBalancer = 223,
            Win32_PerfFormattedData_BalancerStats_HyperVDynamicMemoryVM = 224,
            Win32_PerfFormattedData_Counters_AppVClientStreamedDataPercentage = 225,
            Win32_PerfFormattedData_Counters_DNS64Global = 226,
            Win32_PerfFormattedData_Counters_DirectoryServicesQOSPolicy = 227,
            Win32_PerfFormattedData_Counters_EventTracingforWindows = 228,
            Win32_PerfFormattedData_Counters_EventTracingforWindowsSession = 229,
            Win32_PerfFormattedData_Counters_FileSystemDiskActivity = 230,
            Win32_PerfFormattedData_Counters_GenericIKEv1AuthIPandIKEv2 = 231,
            Win32_PerfFormattedData_Counters_HTTPService = 232,
            Win32_PerfFormattedData_Counters_HTTPServiceRequestQueues = 233,
            Win32_PerfFormattedData_Counters_HTTPServiceUrlGroups = 234,
            Win32_PerfFormattedData_Counters_HyperVDynamicMemoryIntegrationService = 235,
            Win32_PerfFormattedData_Counters_HyperVVirtualMachineBus = 236,
            Win32_PerfFormattedData_Counters_HyperVVirtualMachineBusPipes = 237,
            Win32_PerfFormattedData_Counters_HyperVVirtualMachineBusProviderPipes = 238,
            Win32_PerfFormattedData_Counters_HyperVVirtualStorageDevice = 239,
            Win32_PerfFormattedData_Counters_IPHTTPSGlobal = 240,
            Win32_PerfFormattedData_Counters_IPHTTPSSession = 241,
            Win32_PerfFormattedData_Counters_IPsecAuthIPIPv4 = 242,
            Win32_PerfFormattedData_Counters_IPsecAuthIPIPv6 = 243,
            Win32_PerfFormattedData_Counters_IPsecConnections = 244,
            Win32_PerfFormattedData_Counters_IPsecDoSProtection = 245,
            Win32_PerfFormattedData_Counters_IPsecDriver = 246,
            Win32_PerfFormattedData_Counters_IPsecIKEv1IPv4 = 247,
            Win32_PerfFormattedData_Counters_IPsecIKEv1IPv6 = 248,
            Win32_PerfFormattedData_Counters_IPsecIKEv2IPv4 = 249,
            Win32_PerfFormattedData_Counters_IPsecIKEv2IPv6 = 250,
            Win32_PerfFormattedData_Counters_KPSSVC = 251,
            Win32_PerfFormattedData_Counters_Netlogon = 252,
            Win32_PerfFormattedData_Counters_NetworkQoSPolicy = 253,
            Win32_PerfFormattedData_Counters_Nodejs = 254,
            Win32_PerfFormattedData_Counters_PacerFlow = 255,
            Win32_PerfFormattedData_Counters_PacerPipe = 256,
            Win32_PerfFormattedData_Counters_PacketDirectECUtilization = 257,
            Win32_PerfFormattedData_Counters_PacketDirectQueueDepth = 258,
            Win32_PerfFormattedData_Counters_PacketDirectReceiveCounters = 259,
            Win32_PerfFormattedData_Counters_PacketDirectReceiveFilters = 260,
            Win32_PerfFormattedData_Counters_PacketDirectTransmitCounters = 261,
            Win32_PerfFormattedData_Counters_PerProcessorNetworkActivityCycles = 262,
            Win32_PerfFormattedData_Counters_PerProcessorNetworkInterfaceCardActivity = 263,
            Win32_PerfFormattedData_Counters_PhysicalNetworkInterfaceCardActivity = 264,
            Win32_PerfFormattedData_Counters_PowerShellWorkflow = 265,
            Win32_PerfFormattedData_Counters_ProcessorInformation = 266,
            Win32_PerfFormattedData_Counters_RDMAActivity = 267,
            Win32_PerfFormattedData_Counters_ReFS = 268,
            Win32_PerfFormattedData_Counters_RemoteFXGraphics = 269,
            Win32_PerfFormattedData_Counters_RemoteFXNetwork = 270,
            Win32_PerfFormattedData_Counters_SMBClientShares = 271,
            Win32_PerfFormattedData_Counters_SMBDirectConnection = 272,
            Win32_PerfFormattedData_Counters_SMBServer = 273,
            Win32_PerfFormattedData_Counters_SMBServerSessions = 274,
            Win32_PerfFormattedData_Counters_SMBServerShares = 275,
            Win32_PerfFormattedData_Counters_StorageSpacesDrt = 276,
            Win32_PerfFormattedData_Counters_StorageSpacesTier = 277,
            Win32_PerfFormattedData_Counters_StorageSpacesVirtualDisk = 278,
            Win32_PerfFormattedData_Counters_StorageSpacesWriteCache = 279,
            Win32_PerfFormattedData_Counters_Synchronization = 280,
            Win32_PerfFormattedData_Counters_SynchronizationNuma = 281,
            Win32_PerfFormattedData_Counters_TeredoClient = 282,
            Win32_PerfFormattedData_Counters_TeredoRelay = 283,
            Win32_PerfFormattedData_Counters_TeredoServer = 284,
            Win32_PerfFormattedData_Counters_ThermalZoneInformation = 285,
            Win32_PerfFormattedData_Counters_WFP = 286,
            Win32_PerfFormattedData_Counters_WFPv4 = 287,
            Win32_PerfFormattedData_Counters_WFPv6 = 288,
            Win32_PerfFormattedData_Counters_WSManQuotaStatistics = 289,
            Win32_PerfFormattedData_Counters_XHCICommonBuffer = 290,
            Win32_PerfFormattedData_Counters_XHCIInterrupter = 291,
            Win32_PerfFormattedData_Counters_XHCITransferRing = 292,
            Win32_PerfFormattedData_DdmCounterProvider_RAS = 293,
            Win32_PerfFormattedData_DirectoryServices_DirectoryServices = 294,
            Win32_PerfFormattedData_ESENT_Database = 295,
            Win32_PerfFormattedData_ESENT_DatabaseInstances = 296,
            Win32_PerfFormattedData_ESENT_DatabaseTableClasses = 297,
            Win32_PerfFormattedData_EthernetPerfProvider_HyperVLegacyNetworkAdapter = 298,
            Win32_PerfFormattedData_DalneNorPasswordManagerSelfServiceClient_DalneNorPasswordManagerSelfServiceClient = 299,
            Win32_PerfFormattedData_GmoPerfProvider_HyperVVMSaveSnapshotandRestore = 300,
            Win32_PerfFormattedData_HvStats_HyperVHypervisor = 301,
            Win32_PerfFormattedData_HvStats_HyperVHypervisorLogicalProcessor = 302,
            Win32_PerfFormattedData_HvStats_HyperVHypervisorPartition = 303,
            Win32_PerfFormattedData_HvStats_HyperVHypervisorRootPartition = 304,
            Win32_PerfFormattedData_HvStats_HyperVHypervisorRootVirtualProcessor = 305,
            Win32_PerfFormattedData_HvStats_HyperVHypervisorVirtualProcessor = 306,
            Win32_PerfFormattedData_HyperVReplicaStats_HyperVReplicaVM = 307,
            Win32_PerfFormattedData_HyperVStorageStats_HyperVConfiguration = 308,
            Win32_PerfFormattedData_IdePerfProvider_HyperVVirtualIDEControllerEmulated = 309,
            Win32_PerfFormattedData_InetInfo_InternetInformationServicesGlobal = 310,
            Win32_PerfFormattedData_LmPerfProvider_HyperVVMLiveMigration = 311,
            Win32_PerfFormattedData_LocalSessionManager_TerminalServices = 312,
            Win32_PerfFormattedData_Lsa_SecurityPerProcessStatistics = 313,
            Win32_PerfFormattedData_Lsa_SecuritySystemWideStatistics = 314,
            Win32_PerfFormattedData_MSDTCBridge3000_MSDTCBridge3000 = 315,
            Win32_PerfFormattedData_MSDTCBridge4000_MSDTCBridge4000 = 316,
            Win32_PerfFormattedData_MSDTC_DistributedTransactionCoordinator = 317,
            Win32_PerfFormattedData_MicrosoftWindowsBitLockerDriverCountersProvider_BitLocker = 318,
            Win32_PerfFormattedData_MicrosoftWindowsW32TimePerf_WindowsTimeService = 319,
            Win32_PerfFormattedData_NETCLRData_NETCLRData = 320,
            Win32_PerfFormattedData_NETCLRNetworking4000_NETCLRNetworking4000 = 321,
            Win32_PerfFormattedData_NETCLRNetworking_NETCLRNetworking = 322,
            Win32_PerfFormattedData_NETDataProviderforMySQL_NETDataProviderforMySQL = 323,
            Win32_PerfFormattedData_NETDataProviderforOracle_NETDataProviderforOracle = 324,
            Win32_PerfFormattedData_NETDataProviderforSqlServer_NETDataProviderforSqlServer = 325,
            Win32_PerfFormattedData_NETFramework_NETCLRExceptions = 326,
            Win32_PerfFormattedData_NETFramework_NETCLRInterop = 327,
            Win32_PerfFormattedData_NETFramework_NETCLRJit = 328,
            Win32_PerfFormattedData_NETFramework_NETCLRLoading = 329,
            Win32_PerfFormattedData_NETFramework_NETCLRLocksAndThreads = 330,
            Win32_PerfFormattedData_NETFramework_NETCLRMemory = 331,
            Win32_PerfFormattedData_NETFramework_NETCLRRemoting = 332,
            Win32_PerfFormattedData_NETFramework_NETCLRSecurity = 333,
            Win32_PerfFormattedData_NETMemoryCache40_NETMemoryCache40 = 334,
            Win32_PerfFormattedData_NvspNicDropReasonsStats_HyperVVirtualNetworkAdapterDropReasons = 335,
            Win32_PerfFormattedData_NvspNicStats_HyperVVirtualNetworkAdapter = 336,
            Win32_PerfFormattedData_NvspNicVRSSStats_HyperVVirtualNetworkAdapterVRSS = 337,
            Win32_PerfFormattedData_NvspPortStats_HyperVVirtualSwitchPort = 338,
            Win32_PerfFormattedData_NvspSwitchProcStats_HyperVVirtualSwitchProcessor = 339,
            Win32_PerfFormattedData_NvspSwitchStats_HyperVVirtualSwitch = 340,
            Win32_PerfFormattedData_OfflineFiles_ClientSideCaching = 341,
            Win32_PerfFormattedData_OfflineFiles_OfflineFiles = 342,
            Win32_PerfFormattedData_PerfDisk_LogicalDisk = 343,
            Win32_PerfFormattedData_PerfDisk_PhysicalDisk = 344,
            Win32_PerfFormattedData_PerfNet_Browser = 345,
            Win32_PerfFormattedData_PerfNet_Redirector = 346,
            Win32_PerfFormattedData_PerfNet_Server = 347,
            Win32_PerfFormattedData_PerfNet_ServerWorkQueues = 348,
            Win32_PerfFormattedData_PerfOS_Cache = 349,
            Win32_PerfFormattedData_PerfOS_Memory = 350,
            Win32_PerfFormattedData_PerfOS_NUMANodeMemory = 351,
            Win32_PerfFormattedData_PerfOS_Objects = 352,
            Win32_PerfFormattedData_PerfOS_PagingFile = 353,
            Win32_PerfFormattedData_PerfOS_Processor = 354,
            Win32_PerfFormattedData_PerfOS_System = 355,
            Win32_PerfFormattedData_PerfProc_JobObject = 356,
            Win32_PerfFormattedData_PerfProc_JobObjectDetails = 357,
            Win32_PerfFormattedData_PerfProc_Process = 358,
            Win32_PerfFormattedData_PerfProc_Thread = 359,
            Win32_PerfFormattedData_PowerMeterCounter_EnergyMeter = 360,
            Win32_PerfFormattedData_PowerMeterCounter_PowerMeter = 361,
            Win32_PerfFormattedData_RemoteAccess_RASPort = 362,
            Win32_PerfFormattedData_RemoteAccess_RASTotal = 363,
            Win32_PerfFormattedData_RemoteDesktopConnectionBrokerRedirectorPerformanceCounterProvider_RemoteDesktopConnectionBrokerRedirectorCounterset = 364,
            Win32_PerfFormattedData_RemotePerfProvider_HyperVVMRemoting = 365,
            Win32_PerfFormattedData_SMSvcHost3000_SMSvcHost3000 = 366,
            Win32_PerfFormattedData_SMSvcHost4000_SMSvcHost4000 = 367,
            Win32_PerfFormattedData_ServiceModel4000_ServiceModelEndpoint4000 = 368,
            Win32_PerfFormattedData_ServiceModel4000_ServiceModelOperation4000 = 369,
            Win32_PerfFormattedData_ServiceModel4000_ServiceModelService4000 = 370,
            Win32_PerfFormattedData_ServiceModelEndpoint3000_ServiceModelEndpoint3000 = 371,
            Win32_PerfFormattedData_ServiceModelOperation3000_ServiceModelOperation3000 = 372,
            Win32_PerfFormattedData_ServiceModelService3000_ServiceModelService3000 = 373,
            Win32_PerfFormattedData_Synth3dVideoPerfProvider_RemoteFXRootGPUManagement = 374,
            Win32_PerfFormattedData_TCPIPCounters_TCPIPPerformanceDiagnostics = 375,
            Win32_PerfFormattedData_TapiSrv_Telephony = 376,
            Win32_PerfFormattedData_Tcpip_ICMP = 377,
            Win32_PerfFormattedData_Tcpip_ICMPv6 = 378,
            Win32_PerfFormattedData_Tcpip_IPv4 = 379,
            Win32_PerfFormattedData_Tcpip_IPv6 = 380,
            Win32_PerfFormattedData_Tcpip_NBTConnection = 381,
            Win32_PerfFormattedData_Tcpip_NetworkAdapter = 382,
            Win32_PerfFormattedData_Tcpip_NetworkInterface = 383,
            Win32_PerfFormattedData_Tcpip_TCPv4 = 384,
            Win32_PerfFormattedData_Tcpip_TCPv6 = 385,
            Win32_PerfFormattedData_Tcpip_UDPv4 = 386,
            Win32_PerfFormattedData_Tcpip_UDPv6 = 387,
            Win32_PerfFormattedData_TermService_TerminalServicesSession = 388,
            Win32_PerfFormattedData_VMBusPipeIOPerfProvider_HyperVVMVirtualDevicePipeIO = 389,
            Win32_PerfFormattedData_VidPerfProvider_HyperVVMVidNumaNode = 390,
            Win32_PerfFormattedData_VidPerfProvider_HyperVVMVidPartition = 391,
            Win32_PerfFormattedData_VmmsVirtualMachineStats_HyperVVirtualMachineHealthSummary = 392,
            Win32_PerfFormattedData_W3SVCW3WPCounterProvider_W3SVCW3WP = 393,
            Win32_PerfFormattedData_W3SVC_WebService = 394,
            Win32_PerfFormattedData_W3SVC_WebServiceCache = 395,
            Win32_PerfFormattedData_WASW3WPCounterProvider_WASW3WP = 396,
            Win32_PerfFormattedData_WinNatCounters_WinNAT = 397,
            Win32_PerfFormattedData_WinNatCounters_WinNATICMP = 398,
            Win32_PerfFormattedData_WinNatCounters_WinNATInstance = 399,
            Win32_PerfFormattedData_WinNatCounters_WinNATTCP = 400,
            Win32_PerfFormattedData_WinNatCounters_WinNATUDP = 401,
            Win32_PerfFormattedData_WindowsMediaPlayer_WindowsMediaPlayerMetadata = 402,
            Win32_PerfFormattedData_WindowsWorkflowFoundation3000_WindowsWorkflowFoundation = 403,
            Win32_PerfFormattedData_WindowsWorkflowFoundation4000_WFSystemWorkflow4000 = 404,
            Win32_PerfFormattedData_WnvCounters_NetworkVirtualization = 405,
            Win32_PerfFormattedData_WorkerVpProvider_HyperVWorkerVirtualProcessor = 406,
            Win32_PerfFormattedData_WorkflowServiceHost4000_WorkflowServiceHost4000 = 407,
            Win32_PerfFormattedData_aspnetstate_ASPNETStateService = 408,
            Win32_PerfFormattedData_usbhub_USB = 409,
            /// <summary>
            /// Raw-data members run from 410 to 609, two more than the formatted block because the
            /// vmGuestLib pair exists only here.
            /// </summary>
            Win32_PerfRawData = 410,
            Win32_PerfRawData_ADWS_ADWS = 411,
            Win32_PerfRawData_AFDCounters_MicrosoftWinsockBSP = 412,
            Win32_PerfRawData_APPPOOLCountersProvider_APPPOOLWAS = 413,
            Win32_PerfRawData_ASPNET2050727_ASPNETAppsv2050727 = 414,
            Win32_PerfRawData_ASPNET2050727_ASPNETv2050727 = 415,
            Win32_PerfRawData_ASPNET4030319_ASPNETAppsv4030319 = 416,
            Win32_PerfRawData_ASPNET4030319_ASPNETv4030319 = 417,
            Win32_PerfRawData_ASPNET_ASPNET = 418,
            Win32_PerfRawData_ASPNET_ASPNETApplications = 419,
            Win32_PerfRawData_AuthorizationManager_AuthorizationManagerApplications = 420,
            Win32_PerfRawData_BalancerStats_HyperVDynamicMemoryBalancer = 421,
            Win32_PerfRawData_BalancerStats_HyperVDynamicMemoryVM = 422,
            Win32_PerfRawData_Counters_AppVClientStreamedDataPercentage = 423,
            Win32_PerfRawData_Counters_DNS64Global = 424,
            Win32_PerfRawData_Counters_DirectoryServicesQOSPolicy = 425,
            Win32_PerfRawData_Counters_EventTracingforWindows = 426,
            Win32_PerfRawData_Counters_EventTracingforWindowsSession = 427,
            Win32_PerfRawData_Counters_FileSystemDiskActivity = 428,
            Win32_PerfRawData_Counters_GenericIKEv1AuthIPandIKEv2 = 429,
            Win32_PerfRawData_Counters_HTTPService = 430,
            Win32_PerfRawData_Counters_HTTPServiceRequestQueues = 431,
            Win32_PerfRawData_Counters_HTTPServiceUrlGroups = 432,
            Win32_PerfRawData_Counters_HyperVDynamicMemoryIntegrationService = 433,
            Win32_PerfRawData_Counters_HyperVVirtualMachineBus = 434,
            Win32_PerfRawData_Counters_HyperVVirtualMachineBusPipes = 435,
            Win32_PerfRawData_Counters_HyperVVirtualMachineBusProviderPipes = 436,
            Win32_PerfRawData_Counters_HyperVVirtualStorageDevice = 437,
            Win32_PerfRawData_Counters_IPHTTPSGlobal = 438,
            Win32_PerfRawData_Counters_IPHTTPSSession = 439,
            Win32_PerfRawData_Counters_IPsecAuthIPIPv4 = 440,
            Win32_PerfRawData_Counters_IPsecAuthIPIPv6 = 441,
            Win32_PerfRawData_Counters_IPsecConnections = 442,
            Win32_PerfRawData_Counters_IPsecDoSProtection = 443,
            Win32_PerfRawData_Counters_IPsecDriver = 444,
            Win32_PerfRawData_Counters_IPsecIKEv1IPv4 = 445,
            Win32_PerfRawData_Counters_IPsecIKEv1IPv6 = 446,
            Win32_PerfRawData_Counters_IPsecIKEv2IPv4 = 447,
            Win32_PerfRawData_Counters_IPsecIKEv2IPv6 = 448,
            Win32_PerfRawData_Counters_KPSSVC = 449,
            Win32_PerfRawData_Counters_Netlogon = 450,
            Win32_PerfRawData_Counters_NetworkQoSPolicy = 451,
            Win32_PerfRawData_Counters_Nodejs = 452,
            Win32_PerfRawData_Counters_PacerFlow = 453,
            Win32_PerfRawData_Counters_PacerPipe = 454,
            Win32_PerfRawData_Counters_PacketDirectECUtilization = 455,
            Win32_PerfRawData_Counters_PacketDirectQueueDepth = 456,
            Win32_PerfRawData_Counters_PacketDirectReceiveCounters = 457,
            Win32_PerfRawData_Counters_PacketDirectReceiveFilters = 458,
            Win32_PerfRawData_Counters_PacketDirectTransmitCounters = 459,
            Win32_PerfRawData_Counters_PerProcessorNetworkActivityCycles = 460,
            Win32_PerfRawData_Counters_PerProcessorNetworkInterfaceCardActivity = 461,
            Win32_PerfRawData_Counters_PhysicalNetworkInterfaceCardActivity = 462,
            Win32_PerfRawData_Counters_PowerShellWorkflow = 463,
            Win32_PerfRawData_Counters_ProcessorInformation = 464,
            Win32_PerfRawData_Counters_RDMAActivity = 465,
            Win32_PerfRawData_Counters_ReFS = 466,
            Win32_PerfRawData_Counters_RemoteFXGraphics = 467,
            Win32_PerfRawData_Counters_RemoteFXNetwork = 468,
            Win32_PerfRawData_Counters_SMBClientShares = 469,
            Win32_PerfRawData_Counters_SMBDirectConnection = 470,
            Win32_PerfRawData_Counters_SMBServer = 471,
            Win32_PerfRawData_Counters_SMBServerSessions = 472,
            Win32_PerfRawData_Counters_SMBServerShares = 473,
            Win32_PerfRawData_Counters_StorageSpacesDrt = 474,
            Win32_PerfRawData_Counters_StorageSpacesTier = 475,
            Win32_PerfRawData_Counters_StorageSpacesVirtualDisk = 476,
            Win32_PerfRawData_Counters_StorageSpacesWriteCache = 477,
            Win32_PerfRawData_Counters_Synchronization = 478,
            Win32_PerfRawData_Counters_SynchronizationNuma = 479,
            Win32_PerfRawData_Counters_TeredoClient = 480,
            Win32_PerfRawData_Counters_TeredoRelay = 481,
            Win32_PerfRawData_Counters_TeredoServer = 482,
            Win32_PerfRawData_Counters_ThermalZoneInformation = 483,
            Win32_PerfRawData_Counters_WFP = 484,
            Win32_PerfRawData_Counters_WFPv4 = 485,
            Win32_PerfRawData_Counters_WFPv6 = 486,
            Win32_PerfRawData_Counters_WSManQuotaStatistics = 487,
            Win32_PerfRawData_Counters_XHCICommonBuffer = 488,
            Win32_PerfRawData_Counters_XHCIInterrupter = 489,
            Win32_PerfRawData_Counters_XHCITransferRing = 490,
            Win32_PerfRawData_DdmCounterProvider_RAS = 491,
            Win32_PerfRawData_DirectoryServices_DirectoryServices = 492,
            Win32_PerfRawData_ESENT_Database = 493,
            Win32_PerfRawData_ESENT_DatabaseInstances = 494,
            Win32_PerfRawData_ESENT_DatabaseTableClasses = 495,
            Win32_PerfRawData_EthernetPerfProvider_HyperVLegacyNetworkAdapter = 496,
            Win32_PerfRawData_DalneNorPasswordManagerSelfServiceClient_DalneNorPasswordManagerSelfServiceClient = 497,
            Win32_PerfRawData_GmoPerfProvider_HyperVVMSaveSnapshotandRestore = 498,
            Win32_PerfRawData_HvStats_HyperVHypervisor = 499,
            Win32_PerfRawData_HvStats_HyperVHypervisorLogicalProcessor = 500,
            Win32_PerfRawData_HvStats_HyperVHypervisorPartition = 501,
            Win32_PerfRawData_HvStats_HyperVHypervisorRootPartition = 502,
            Win32_PerfRawData_HvStats_HyperVHypervisorRootVirtualProcessor = 503,
            Win32_PerfRawData_HvStats_HyperVHypervisorVirtualProcessor = 504,
            Win32_PerfRawData_HyperVReplicaStats_HyperVReplicaVM = 505,
            Win32_PerfRawData_HyperVStorageStats_HyperVConfiguration = 506,
            Win32_PerfRawData_IdePerfProvider_HyperVVirtualIDEControllerEmulated = 507,
            Win32_PerfRawData_InetInfo_InternetInformationServicesGlobal = 508,
            Win32_PerfRawData_LmPerfProvider_HyperVVMLiveMigration = 509,
            Win32_PerfRawData_LocalSessionManager_TerminalServices = 510,
            Win32_PerfRawData_Lsa_SecurityPerProcessStatistics = 511,
            Win32_PerfRawData_Lsa_SecuritySystemWideStatistics = 512,
            Win32_PerfRawData_MSDTCBridge3000_MSDTCBridge3000 = 513,
            Win32_PerfRawData_MSDTCBridge4000_MSDTCBridge4000 = 514,
            Win32_PerfRawData_MSDTC_DistributedTransactionCoordinator = 515,
            Win32_PerfRawData_MicrosoftWindowsBitLockerDriverCountersProvider_BitLocker = 516,
            Win32_PerfRawData_MicrosoftWindowsW32TimePerf_WindowsTimeService = 517,
            Win32_PerfRawData_NETCLRData_NETCLRData = 518,
            Win32_PerfRawData_NETCLRNetworking4000_NETCLRNetworking4000 = 519,
            Win32_PerfRawData_NETCLRNetworking_NETCLRNetworking = 520,
            Win32_PerfRawData_NETDataProviderforMySQL_NETDataProviderforMySQL = 521,
            Win32_PerfRawData_NETDataProviderforOracle_NETDataProviderforOracle = 522,
            Win32_PerfRawData_NETDataProviderforSqlServer_NETDataProviderforSqlServer = 523,
            Win32_PerfRawData_NETFramework_NETCLRExceptions = 524,
            Win32_PerfRawData_NETFramework_NETCLRInterop = 525,
            Win32_PerfRawData_NETFramework_NETCLRJit = 526,
            Win32_PerfRawData_NETFramework_NETCLRLoading = 527,
            Win32_PerfRawData_NETFramework_NETCLRLocksAndThreads = 528,
            Win32_PerfRawData_NETFramework_NETCLRMemory = 529,
            Win32_PerfRawData_NETFramework_NETCLRRemoting = 530,
            Win32_PerfRawData_NETFramework_NETCLRSecurity = 531,
            Win32_PerfRawData_NETMemoryCache40_NETMemoryCache40 = 532,
            Win32_PerfRawData_NvspNicDropReasonsStats_HyperVVirtualNetworkAdapterDropReasons = 533,
            Win32_PerfRawData_NvspNicStats_HyperVVirtualNetworkAdapter = 534,
            Win32_PerfRawData_NvspNicVRSSStats_HyperVVirtualNetworkAdapterVRSS = 535,
            Win32_PerfRawData_NvspPortStats_HyperVVirtualSwitchPort = 536,
            Win32_PerfRawData_NvspSwitchProcStats_HyperVVirtualSwitchProcessor = 537,
            Win32_PerfRawData_NvspSwitchStats_HyperVVirtualSwitch = 538,
            Win32_PerfRawData_OfflineFiles_ClientSideCaching = 539,
            Win32_PerfRawData_OfflineFiles_OfflineFiles = 540,
            Win32_PerfRawData_PerfDisk_LogicalDisk = 541,
            Win32_PerfRawData_PerfDisk_PhysicalDisk = 542,
            Win32_PerfRawData_PerfNet_Browser = 543,
            Win32_PerfRawData_PerfNet_Redirector = 544,
            Win32_PerfRawData_PerfNet_Server = 545,
            Win32_PerfRawData_PerfNet_ServerWorkQueues = 546,
            Win32_PerfRawData_PerfOS_Cache = 547,
            Win32_PerfRawData_PerfOS_Memory = 548,
            Win32_PerfRawData_PerfOS_NUMANodeMemory = 549,
            Win32_PerfRawData_PerfOS_Objects = 550,
            Win32_PerfRawData_PerfOS_PagingFile = 551,
            Win32_PerfRawData_PerfOS_Processor = 552,
            Win32_PerfRawData_PerfOS_System = 553,
            Win32_PerfRawData_PerfProc_JobObject = 554,
            Win32_PerfRawData_PerfProc_JobObjectDetails = 555,
            Win32_PerfRawData_PerfProc_Process = 556,
            Win32_PerfRawData_PerfProc_Thread = 557,
            Win32_PerfRawData_PowerMeterCounter_EnergyMeter = 558,
            Win32_PerfRawData_PowerMeterCounter_PowerMeter = 559,
            Win32_PerfRawData_RemoteAccess_RASPort = 560,
            Win32_PerfRawData_RemoteAccess_RASTotal = 561,
            Win32_PerfRawData_RemoteDesktopConnectionBrokerRedirectorPerformanceCounterProvider_RemoteDesktopConnectionBrokerRedirectorCounterset = 562,
            Win32_PerfRawData_RemotePerfProvider_HyperVVMRemoting = 563,
            Win32_PerfRawData_SMSvcHost3000_SMSvcHost3000 = 564,
            Win32_PerfRawData_SMSvcHost4000_SMSvcHost4000 = 565,
            Win32_PerfRawData_ServiceModel4000_ServiceModelEndpoint4000 = 566,
            Win32_PerfRawData_ServiceModel4000_ServiceModelOperation4000 = 567,
            Win32_PerfRawData_ServiceModel4000_ServiceModelService4000 = 568,
            Win32_PerfRawData_ServiceModelEndpoint3000_ServiceModelEndpoint3000 = 569,
            Win32_PerfRawData_ServiceModelOperation3000_ServiceModelOperation3000 = 570,
            Win32_PerfRawData_ServiceModelService3000_ServiceModelService3000 = 571,
            Win32_PerfRawData_Synth3dVideoPerfProvider_RemoteFXRootGPUManagement = 572,
            Win32_PerfRawData_TCPIPCounters_TCPIPPerformanceDiagnostics = 573,
            Win32_PerfRawData_TapiSrv_Telephony = 574,
            Win32_PerfRawData_Tcpip_ICMP = 575,
            Win32_PerfRawData_Tcpip_ICMPv6 = 576,
            Win32_PerfRawData_Tcpip_IPv4 = 577,
            Win32_PerfRawData_Tcpip_IPv6 = 578,
            Win32_PerfRawData_Tcpip_NBTConnection = 579,
            Win32_PerfRawData_Tcpip_NetworkAdapter = 580,
            Win32_PerfRawData_Tcpip_NetworkInterface = 581,
            Win32_PerfRawData_Tcpip_TCPv4 = 582,
            Win32_PerfRawData_Tcpip_TCPv6 = 583,
            Win32_PerfRawData_Tcpip_UDPv4 = 584,
            Win32_PerfRawData_Tcpip_UDPv6 = 585,
            Win32_PerfRawData_TermService_TerminalServicesSession = 586,
            Win32_PerfRawData_VMBusPipeIOPerfProvider_HyperVVMVirtualDevicePipeIO = 587,
            Win32_PerfRawData_VidPerfProvider_HyperVVMVidNumaNode = 588,
            Win32_PerfRawData_VidPerfProvider_HyperVVMVidPartition = 589,
            Win32_PerfRawData_VmmsVirtualMachineStats_HyperVVirtualMachineHealthSummary = 590,
            Win32_PerfRawData_W3SVCW3WPCounterProvider_W3SVCW3WP = 591,
            Win32_PerfRawData_W3SVC_WebService = 592,
            Win32_PerfRawData_W3SVC_WebServiceCache = 593,
            Win32_PerfRawData_WASW3WPCounterProvider_WASW3WP = 594,
            Win32_PerfRawData_WinNatCounters_WinNAT = 595,
            Win32_PerfRawData_WinNatCounters_WinNATICMP = 596,
            Win32_PerfRawData_WinNatCounters_WinNATInstance = 597,
            Win32_PerfRawData_WinNatCounters_WinNATTCP = 598,
            Win32_PerfRawData_WinNatCounters_WinNATUDP = 599,
            Win32_PerfRawData_WindowsMediaPlayer_WindowsMediaPlayerMetadata = 600,
            Win32_PerfRawData_WindowsWorkflowFoundation3000_WindowsWorkflowFoundation = 601,
            Win32_PerfRawData_WindowsWorkflowFoundation4000_WFSystemWorkflow4000 = 602,
            Win32_PerfRawData_WnvCounters_NetworkVirtualization = 603,
            Win32_PerfRawData_WorkerVpProvider_HyperVWorkerVirtualProcessor = 604,
            Win32_PerfRawData_WorkflowServiceHost4000_WorkflowServiceHost4000 = 605,
            Win32_PerfRawData_aspnetstate_ASPNETStateService = 606,
            Win32_PerfRawData_usbhub_USB = 607,
            /// <summary>
            /// These two raw-data members have no formatted-data counterpart, so the 198 offset
            /// cannot be used to map them back.
            /// </summary>
            Win32_PerfRawData_vmGuestLib_VCPU = 608,
            Win32_PerfRawData_vmGuestLib_VMEM = 609,
            /// <summary>
            /// Numbering resumes at 610 with the non-performance Win32 classes; inserting a member
            /// anywhere above would shift these values only if they were renumbered, since each
            /// value is assigned explicitly.
            /// </summary>
            Win32_PhysicalMedia = 610,
            Win32_PhysicalMemory = 611,
            Win32_PhysicalMemoryArray = 612,
            Win32_PhysicalMemoryLocation = 613,
            Win32_PingStatus = 614,
            Win32_PnPDevice = 615,
            Win32_PnPDeviceProperty = 616,
            Win32_PnPDevicePropertyBinary = 617,
            Win32_PnPDevicePropertyBoolean = 618,
            Win32_PnPDevicePropertyBooleanArray = 619,
            Win32_PnPDevicePropertyDateTime = 620,
            Win32_PnPDevicePropertyReal32 = 621,
            Win32_PnPDevicePropertyReal32Array = 622,
            Win32_PnPDevicePropertyReal64 = 623,
            Win32_PnPDevicePropertyReal64Array = 624,
            Win32_PnPDevicePropertySecurityDescriptor = 625,
            Win32_PnPDevicePropertySecurityDescriptorArray = 626,
            Win32_PnPDevicePropertySint16 = 627,
            Win32_PnPDevicePropertySint16Array = 628,
            Win32_PnPDevicePropertySint32 = 629,
            Win32_PnPDevicePropertySint32Array = 630,
            Win32_PnPDevicePropertySint64 = 631,
            Win32_PnPDevicePropertySint8 = 632,
            Win32_PnPDevicePropertySint8Array = 633,
            Win32_PnPDevicePropertyString = 634,
            Win32_PnPDevicePropertyStringArray = 635,
            Win32_PnPDevicePropertyUint16 = 636,
            Win32_PnPDevicePropertyUint16Array = 637,
            Win32_PnPDevicePropertyUint32 = 638,
            Win32_PnPDevicePropertyUint32Array = 639,
            Win32_PnPDevicePropertyUint64 = 640,
            Win32_PnPDevicePropertyUint8 = 641,
            Win32_PnPEntity = 642,
            Win32_PnPSignedDriver = 643,
            Win32_PnPSignedDriverCIMDataFile = 644,
            Win32_PointingDevice = 645,
            Win32_PortConnector = 646,
            Win32_PortResource = 647,
            Win32_PortableBattery = 648,
            Win32_PowerManagementEvent = 649,
            Win32_PrintJob = 650,
            Win32_Printer = 651,
            Win32_PrinterConfiguration = 652,
            Win32_PrinterController = 653,
            Win32_PrinterDriver = 654,
            Win32_PrinterDriverDll = 655,
            Win32_PrinterSetting = 656,
            Win32_PrinterShare = 657,
            Win32_PrivilegesStatus = 658,
            Win32_Process = 659,
            Win32_ProcessStartTrace = 660,
            Win32_ProcessStartup = 661,
            Win32_ProcessStopTrace = 662,
            Win32_ProcessTrace = 663,
            Win32_Processor = 664,
            Win32_Product = 665,
            Win32_ProductCheck = 666,
            Win32_ProductResource = 667,
            Win32_ProductSoftwareFeatures = 668,
            Win32_ProgIDSpecification = 669,
            Win32_ProgramGroupContents = 670,
            Win32_ProgramGroupOrItem = 671,
            Win32_Property = 672,
            Win32_ProtocolBinding = 673,
            Win32_PublishComponentAction = 674,
            Win32_QuickFixEngineering = 675,
            Win32_QuotaSetting = 676,
            Win32_Refrigeration = 677,
            Win32_Registry = 678,
            Win32_RegistryAction = 679,
            Win32_Reliability = 680,
            Win32_ReliabilityRecords = 681,
            Win32_ReliabilityStabilityMetrics = 682,
            Win32_RemoveFileAction = 683,
            Win32_RemoveIniAction = 684,
            Win32_ReserveCost = 685,
            Win32_RoamingProfileBackgroundUploadParams = 686,
            Win32_RoamingProfileMachineConfiguration = 687,
            Win32_RoamingProfileSlowLinkParams = 688,
            Win32_RoamingProfileUserConfiguration = 689,
            Win32_RoamingUserHealthConfiguration = 690,
            Win32_SCSIController = 691,
            Win32_SCSIControllerDevice = 692,
            Win32_SID = 693,
            Win32_SIDandAttributes = 694,
            Win32_SMBIOSMemory = 695,
            Win32_ScheduledJob = 696,
            Win32_SecurityDescriptor = 697,
            Win32_SecurityDescriptorHelper = 698,
            Win32_SecuritySetting = 699,
            Win32_SecuritySettingAccess = 700,
            Win32_SecuritySettingAuditing = 701,
            Win32_SecuritySettingGroup = 702,
            Win32_SecuritySettingOfLogicalFile = 703,
            Win32_SecuritySettingOfLogicalShare = 704,
            Win32_SecuritySettingOfObject = 705,
            Win32_SecuritySettingOwner = 706,
            Win32_SelfRegModuleAction = 707,
            Win32_SerialPort = 708,
            Win32_SerialPortConfiguration = 709,
            Win32_SerialPortSetting = 710,
            Win32_ServerConnection = 711,
            Win32_ServerFeature = 712,
            Win32_ServerSession = 713,
            Win32_Service = 714,
            Win32_ServiceControl = 715,
            Win32_ServiceSpecification = 716,
            Win32_ServiceSpecificationService = 717,
            Win32_Session = 718,
            Win32_SessionConnection = 719,
            Win32_SessionProcess = 720,
            Win32_SessionResource = 721,
            Win32_SettingCheck = 722,
            Win32_ShadowBy = 723,
            Win32_ShadowContext = 724,
            Win32_ShadowCopy = 725,
            Win32_ShadowDiffVolumeSupport = 726,
            Win32_ShadowFor = 727,
            Win32_ShadowOn = 728,
            Win32_ShadowProvider = 729,
            Win32_ShadowStorage = 730,
            Win32_ShadowVolumeSupport = 731,
            Win32_Share = 732,
            Win32_ShareToDirectory = 733,
            Win32_ShortcutAction = 734,
            Win32_ShortcutFile = 735,
            Win32_ShortcutSAP = 736,
            Win32_SoftwareElement = 737,
            Win32_SoftwareElementAction = 738,
            Win32_SoftwareElementCheck = 739,
            Win32_SoftwareElementCondition = 740,
            Win32_SoftwareElementResource = 741,
            Win32_SoftwareFeature = 742,
            Win32_SoftwareFeatureAction = 743,
            Win32_SoftwareFeatureCheck = 744,
            Win32_SoftwareFeatureParent = 745,
            Win32_SoftwareFeatureSoftwareElements = 746,
            Win32_SoundDevice = 747,
            Win32_StartupCommand = 748,
            Win32_SubDirectory = 749,
            Win32_SubSession = 750,
            Win32_SystemAccount = 751,
            Win32_SystemBIOS = 752,
            Win32_SystemBootConfiguration = 753,
            Win32_SystemConfigurationChangeEvent = 754,
            Win32_SystemDesktop = 755,
            Win32_SystemDevices = 756,
            Win32_SystemDriver = 757,
            Win32_SystemDriverPNPEntity = 758,
            Win32_SystemEnclosure = 759,
            Win32_SystemLoadOrderGroups = 760,
            Win32_SystemMemoryResource = 761,
            Win32_SystemNetworkConnections = 762,
            Win32_SystemOperatingSystem = 763,
            Win32_SystemPartitions = 764,
            Win32_SystemProcesses = 765,
            Win32_SystemProgramGroups = 766,
            Win32_SystemResources = 767,
            Win32_SystemServices = 768,
            Win32_SystemSetting = 769,
            Win32_SystemSlot = 770,
            Win32_SystemSystemDriver = 771,
            Win32_SystemTimeZone = 772,
            Win32_SystemTrace = 773,
            Win32_SystemUsers = 774,
            Win32_TCPIPPrinterPort = 775,
            Win32_TapeDrive = 776,
            Win32_TemperatureProbe = 777,
            Win32_TerminalService = 778,
            Win32_Thread = 779,
            Win32_ThreadStartTrace = 780,
            Win32_ThreadStopTrace = 781,
            Win32_ThreadTrace = 782,
            Win32_TimeZone = 783,
            Win32_TokenGroups = 784,
            Win32_TokenPrivileges = 785,
            Win32_Trustee = 786,
            Win32_TypeLibraryAction = 787,
            Win32_USBController = 788,
            Win32_USBControllerDevice = 789,
            Win32_USBHub = 790,
            Win32_UTCTime = 791,
            Win32_UserAccount = 792,
            Win32_UserDesktop = 793,
            Win32_UserInDomain = 794,
            Win32_UserProfile = 795,
            Win32_UserStateConfigurationControls = 796,
            Win32_VideoConfiguration = 797,
            Win32_VideoController = 798,
            Win32_VideoSettings = 799,
            Win32_VoltageProbe = 800,
            Win32_Volume = 801,
            Win32_VolumeChangeEvent = 802,
            Win32_VolumeQuota = 803,
            Win32_VolumeQuotaSetting = 804,
            Win32_VolumeUserQuota = 805,
            Win32_WMIElementSetting = 806,
            Win32_WMISetting = 807,
            /// <summary>
            /// Last and highest member; a new class added after it would take 809, and values must
            /// stay unique because Enum.ToString() on a duplicated value may return either of the
            /// names sharing it.
            /// </summary>
            Win32_WinSAT = 808,
        }

    }
}
