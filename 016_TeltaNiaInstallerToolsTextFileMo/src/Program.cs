using System;

namespace TeltaNia.InstallerTools.TextFileModifier
{
    class Program
    {
        // Command line example: PMTextFileModifier.exe ReplaceStringsInFile "filePath" "searchString" "replaceString"
        // Command line example: PMTextFileModifier.exe RemoveStringsInFile "filePath" "searchString"
        public static void Main(string[] args)
        {
            // Declare and initialize variables
            string action = "";
            // A single argument leaves the action empty, which falls through to the usage message.
            if (args.Length > 1) { action = args[0]; }
            bool success = false;

            // Determine how we are to proceed
            if (action.Equals("ReplaceStringsInFile") && args.Length == 4)
            {
                // --------------------------------------------------
                // Set up variables
                String filePath = args[1];
                String searchString = args[2];
                String replaceString = args[3];
                Console.WriteLine("Calling the ReplaceStringsInFile() method...");

                // Call the method and evaluate the return value
                success = ReplaceStringsInFile(filePath, searchString, replaceString);
                Console.WriteLine("The ReplaceStringsInFile() method returned " + success.ToString());
                if (!success) { Environment.ExitCode = 1; }
            }
            else if (action.Equals("RemoveStringsInFile") && args.Length == 3)
            {
                // --------------------------------------------------
                // Set up variables
                String filePath = args[1];
                String searchString = args[2];
                Console.WriteLine("Calling the RemoveStringsInFile() method...");

                // Call the method and evaluate the return value
                success = RemoveStringsInFile(filePath, searchString);
                Console.WriteLine("The RemoveStringsInFile() method returned " + success.ToString());
                if (!success) { Environment.ExitCode = 1; }
            }
            else
            {
                // --------------------------------------------------
                // Write out the correct usage
                Console.WriteLine();
                Console.WriteLine("USAGE: PMTextFileModifier.exe ...");
                Console.WriteLine("         [ReplaceStringsInFile \"filePath\" \"searchString\" \"replaceString\"]");
                Console.WriteLine("         [RemoveStringsInFile \"filePath\" \"searchString\"]");
                Console.WriteLine();
                // Exit code 2 is used only for wrong usage. A failed edit ends with exit code 1.
                Environment.Exit(2);
            }
        }

        public static bool ReplaceStringsInFile(String filePath, String searchString, String replaceString)
        {
            // Declare and initialize variables
            bool success = false;

            // Any read or write failure, or a missing file, is printed and reported as false
            // instead of being thrown.
            try
            {
                // Open the file, replace the strings and write it back out. A byte order mark
                // names the encoding; a file without one is read as UTF-8 when it is valid UTF-8,
                // else (a legacy code page) byte for byte as Latin-1, so that every byte outside
                // the replaced text is written back unchanged.
                System.Text.Encoding encoding = new System.Text.UTF8Encoding(false, true);
                String str1;
                try
                {
                    using (var reader = new System.IO.StreamReader(filePath, encoding, true))
                    {
                        str1 = reader.ReadToEnd();
                        encoding = reader.CurrentEncoding;
                    }
                }
                catch (System.Text.DecoderFallbackException)
                {
                    encoding = System.Text.Encoding.GetEncoding(28591);
                    str1 = System.IO.File.ReadAllText(filePath, encoding);
                }
                // InvariantCultureIgnoreCase treats "Foo", "FOO" and "foo" as the same match. The
                // matched text is removed, so its original casing is lost.
                var str2 = StringExtension.Replace(str1, searchString, replaceString, StringComparison.InvariantCultureIgnoreCase);
                // The file is rewritten even when nothing matched, in the encoding it was read in.
                System.IO.File.WriteAllText(filePath, str2, encoding);

                // If we are here then report that we succeeded
                success = true;
            }
            catch (Exception ex)
            {
                // Write out the error details
                Console.WriteLine("An Exception occured in method 'ReplaceStringsInFile()'!");
                Console.WriteLine(ex.Message ?? "");
            }

            // Return the result to the caller
            return success;
        }

        /// <summary>
        /// Removal is a replacement with an empty string.
        /// </summary>
        public static bool RemoveStringsInFile(String filePath, String searchString)
        {
            // Declare and initialize variables
            String replaceString = "";

            // Call the method and return the result to the caller
            return ReplaceStringsInFile(filePath, searchString, replaceString);
        }
    }

    static class StringExtension
    {
        /// <summary>
        /// Returns null for a null s, and s unchanged for a null or empty oldValue. A null or empty
        /// newValue removes each match. Matches do not overlap: "aaa" with "aa" replaced by "b"
        /// gives "ba".
        /// </summary>
        public static string Replace(this String s, String oldValue, String newValue, StringComparison comparisonType)
        {
            // Check inputs.
            if (s == null)
            {
                // Same as original.
                return null;
            }
            else if (String.IsNullOrEmpty(oldValue))
            {
                // Same as original.
                return s;
            }

            // Prepare string builder for storing the processed string.
            System.Text.StringBuilder resultStringBuilder = new System.Text.StringBuilder(Math.Min(4 * 1024, s.Length));

            // Analyze the replacement: replace or remove.
            bool isReplacementNullOrEmpty = String.IsNullOrEmpty(newValue);

            // Replace all values.
            const int valueNotFound = -1;
            int foundAt, startSearchFromIndex = 0;
            // Each match is searched for in the original string, never in the output, so an
            // inserted value can never be matched again. Example: in "aXbXc" with oldValue "x",
            // the matches are found at 1 and 3, and the search resumes at 2 and then at 4.
            while ((foundAt = s.IndexOf(oldValue, startSearchFromIndex, comparisonType)) != valueNotFound)
            {
                // Append all characters until the found replacement.
                int charsUntilReplacment = foundAt - startSearchFromIndex;
                bool isNothingToAppend = charsUntilReplacment == 0;
                if (!isNothingToAppend)
                {
                    // Copies the text that lies between the previous match and this one. When two
                    // matches are adjacent there is nothing to copy, so the append is skipped.
                    resultStringBuilder.Append(s, startSearchFromIndex, charsUntilReplacment);
                }

                // Process the replacement.
                if (!isReplacementNullOrEmpty)
                {
                    resultStringBuilder.Append(newValue);
                }

                // Prepare start index for the next search.
                // This needed to prevent infinite loop, otherwise method always start search 
                // from the start of the string. For example: if an oldValue == "EXAMPLE", newValue == "example"
                // and comparisonType == "any ignore case" will conquer to replacing:
                // "EXAMPLE" to "example" to "example" to "example" … infinite loop.
                startSearchFromIndex = foundAt + oldValue.Length;
                // Without this early return, the next IndexOf would run with a start index equal
                // to s.Length, and the tail append below would add zero characters anyway.
                if (startSearchFromIndex == s.Length)
                {
                    // It is end of the input string: no more space for the next search.
                    // The input string ends with a value that has already been replaced. 
                    // Therefore, the string builder with the result is complete and no further action is required.
                    return resultStringBuilder.ToString();
                }
            }

            // Append the last part to the result.
            int charsUntilStringEnd = s.Length - startSearchFromIndex;
            // The text after the last match is copied here. If nothing matched at all, this copies
            // the whole input.
            resultStringBuilder.Append(s, startSearchFromIndex, charsUntilStringEnd);

            return resultStringBuilder.ToString();
        }
    }
}
