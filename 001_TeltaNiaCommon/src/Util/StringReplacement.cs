using System;
using System.Text;
using System.Collections.Generic;

namespace TeltaNia.Common.Util
{
	/// <summary>
	/// A class for replacing string keys with thier actual values.
	/// </summary>
	/// Content $(key) will replace "key" with what ever value it maps to
	/// Unbalanced or unknown keys are dropped from the result
	public static class StringReplacement	
	{
			/// <summary> 
			/// This is a utility for replacing content markers with values for the constructed string.   Constants are in the string, them the contents are placed automatically into the generated 
			/// object.   The essential replacement transformation is the function below: 
			/// 
			/// Replaces String.Format with an alternative that takes keys anywhere
			/// that arguments may be used.
			/// 
			/// The replacement is done with no format pattern ala $($Name), but instead uses
			///  a simple pattern of $(Name).
			/// </summary>
			/// <param name="_ReplacementSet">Key / Value set to be replaced, string 'search for'</param>
			/// <param name="_Source">Partial string in which to Replace content values, string 'target for search'</param>
			/// <param name="_ErrorValue">String replacement value to use when a replacement is not found, use to make the string more readable.</param>
			/// <returns>String of the replaced content</returns>
			public static String ReplaceKeys(String _Source, Dictionary<String, String> _ReplacementSet, String _ErrorValue)
			{
                // Unknown keys take the error value; when that value is not valid, the key is
                // dropped.
                return StringReplacement.ReplaceKeys(_Source, _ReplacementSet, _ErrorValue, true);
			}

			/// <summary> OVERLOAD
			/// This is a utility for replacing content markers with values for the constructed string.   Constants are in the string, them the contents are placed automatically into the generated 
			/// object.   The essential replacement transformation is the function below: 
			/// 
			/// Replaces String.Format with an alternative that takes keys anywhere
			/// that arguments may be used.
			/// 
			/// The replacement is done with no format pattern ala $($Name), but instead uses
			///  a simple pattern of $(Name).
			/// </summary>
			/// <param name="_ReplacementSet">Key / Value set to be replaced, string 'search for'</param>
			/// <param name="_Source">Partial string in which to Replace content values, string 'target for search'</param>
			/// <param name="_ErrorValue">String replacement value to use when a replacement is not found, use to make the string more readable.</param>
			/// <param name="useErrorValue">If true, unknown keys are replaced by the error value.</param>
			/// <returns>String of the replaced content</returns>
			public static String ReplaceKeys(String _Source, Dictionary<String, String> _ReplacementSet, String _ErrorValue, Boolean useErrorValue )
			{
				String keyBegin = "$(";
				String keyEnd = ")";
				Int32 cFirst = 0;
				Int32 cLast = 0;
				Int32 cContent = 0;
				String keyValue;
				Int32 keyLength;
				Int32 contentLength;
				StringBuilder sbResult = new StringBuilder();
				// The lookup copy uses lowercase keys so placeholders match in any letter case;
				// two source keys that differ only in case make Add throw.
				Dictionary<String, String> keySet = new Dictionary<String, String>(_ReplacementSet.Count);
				try
				{
                    // keys are matched case insensitive
    				foreach (String key in _ReplacementSet.Keys)
					{
						keySet.Add(key.ToLower(), _ReplacementSet[key]);
					}
				
                    //
                    // The processing steps through each of the bracketed keys, and copies elements into
                    // a new string.   As a new element is found, the intermediate content is also copied, 
                    // as is the transition replacement string. 
                    // cFirst is the start position of the next key
                    // cContent is the end position of the key
                    // cLast is the position after the last processed key
                    // 
    				while ((cFirst = _Source.IndexOf(keyBegin, cLast)) >= 0) 
					{
						// Every ArgumentException raised for this key is caught and discarded
						// here, so a bad key is dropped and scanning continues; callers never see
						// these exceptions.
						try
						{
							// append the intermediate chunk of plain text, appending nothing if the strings are adjacent
							contentLength = cFirst - cLast;
							sbResult.Append(_Source.Substring(cLast, contentLength));
							// cLast is moved past "$(" before the end search, so after a key
							// without ")" scanning resumes there and the text after it is copied
							// through as plain text.
							cLast = cFirst + keyBegin.Length;		// jump to cLast of '$('
							cContent = _Source.IndexOf(keyEnd, cLast);
							// Any ")" found is after "$(", so this check fails only when IndexOf
							// returns -1.
							if(cContent > cFirst) 
							{
								//extract the key and replacement
								keyLength = cContent - cLast;
								keyValue = _Source.Substring(cLast, keyLength).ToLower();
								cLast = cContent + keyEnd.Length;		// jump to the end of  ')'
								// A "$(" inside the key means a previous placeholder was left
								// unclosed, as in "$(a $(b)"; the whole span is dropped.
								if(keyValue.LastIndexOf(keyBegin) >= 0)
								{
									throw new System.ArgumentException("Unbalanced key end pattern: '" + keyValue );
								}
								// replace the key if possible
								// Lookup value from the dictionary
								if (keySet.ContainsKey(keyValue))
								{
									sbResult.Append(keySet[keyValue]);
								}
								// default to the error value if the useErrorValue flag is set
								else if(useErrorValue)
								{
									// With useErrorValue false, an unknown key is dropped
									// silently; with it true and an invalid error value, it is
									// dropped as well.
									if (StringUtil.IsValid(_ErrorValue))
									{
										sbResult.Append(_ErrorValue);
									}
									else
									{
										throw new System.ArgumentException("Unknown key: '" + keyValue + "'" );
									}
								}
							}
							else
							{
								// error handling
								throw new System.ArgumentException("No matching end key pattern: '" + _Source.Substring(cFirst) + "'");
							}
						}
						catch
						{
						}
					}
					// append the trailing plain text
					if (cLast < _Source.Length)
					{
						sbResult.Append(_Source.Substring(cLast));
					}
				}
                finally
				{
                    // keySet is never null here; clearing only releases the lowercase copy early.
                    if (keySet != null)
                        keySet.Clear();
				}
				return sbResult.ToString();
			}

            /// <summary>
            /// Tester (not currently tied to anything)
            /// </summary>
            /// <returns>String of the successfully (hopefully) resulting string</returns>
			public static String TestReplace() 
			{
				// tests
				Dictionary<String, String> testKeys = new Dictionary<String, String>(3);
				testKeys.Add("Wild", "fox");
				testKeys.Add("Domestic", "dog");
				testKeys.Add("Human", "man");
				StringBuilder sbTest = new StringBuilder();
				// Expected "the quick brown fox jumps over a lazy dog": Action is unknown and
				// takes the error value, and domestic matches Domestic regardless of case.
				sbTest.Append(StringReplacement.ReplaceKeys("the quick brown $(Wild) $(Action) over a lazy $(domestic)", testKeys, "jumps"));
				sbTest.Append("\r\n");
				try
				{
					sbTest.Append(StringReplacement.ReplaceKeys("the quick brown $(Wild) $(Action over a lazy $(domestic)", testKeys, "jumps"));
				}
				catch(System.ArgumentException ex)
				{
					// Unreachable in practice, since ReplaceKeys swallows its own
					// ArgumentExceptions.
					sbTest.Append(ex.Message);
				}
				try
				{
					sbTest.Append("\r\n");
					sbTest.Append(StringReplacement.ReplaceKeys("the quick brown $(Wild) $(Action) over a lazy $(domestic", testKeys, "jumps"));
				}
				catch (System.ArgumentException ex)
				{
					sbTest.Append(ex.Message);
				}
				try
				{
					sbTest.Append("\r\n");
					sbTest.Append(StringReplacement.ReplaceKeys("the quick brown $(Wild) $(Action) over a lazy $(domestic)", testKeys, ""));
				}
				catch (System.ArgumentException ex)
				{
					sbTest.Append(ex.Message);
				}
				try
				{
					sbTest.Append("\r\n");
				}
				catch (System.ArgumentException ex)
				{
					sbTest.Append(ex.Message);
				
				}
				return sbTest.ToString();
			}
	}
}
