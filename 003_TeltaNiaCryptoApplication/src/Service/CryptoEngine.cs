/*
 * Wraps CryptoEngineBase with typed encrypt, decrypt and validity methods for strings, booleans,
 * dates, doubles and integers, and chains engines together for fallback. Each entry point with a
 * body first asserts that the calling assembly is signed and production-signed. Decrypt and
 * IsValid then strip unwanted characters from the cipher text. Encryption goes to BaseEncrypt
 * unless the crypto specification is inactive or outside its time window; in that case the value
 * is handed to the next engine from the CryptoService singleton, or else to the master engine.
 * Decryption and validation try this engine first; on any exception they log by ID and Version,
 * then retry with the engine at the next index or, for a master engine with no identification,
 * with the other master version.
 */
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.Crypto.Contract.Constants;
using TeltaNia.Crypto.Contract.Data;
using TeltaNia.Crypto.Contract.Interface;
using System;
using System.Security;
using System.Text.RegularExpressions;

namespace TeltaNia.Crypto.Application.Service
{
    /// <summary>
    /// Keeps no state of its own except the shared logger. ID, Version, CryptoSpecification,
    /// CryptoEngineIdentification and the logging switches all come from CryptoEngineBase, and the
    /// methods here only read them. The engine's behaviour is therefore fixed by how the base was
    /// set up before the first call.
    /// </summary>
    public class CryptoEngine : CryptoEngineBase, ICryptoEngine
    {
        /// <summary>
        /// Static, so all instances share it. It is registered under CryptoEngineBase's type rather
        /// than this class's, so entries written here appear under the base class's logger name.
        /// </summary>
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(CryptoEngineBase));

        /// <summary>
        /// Reads the version straight from a cipher text without decrypting it. The DecryptEntity
        /// constructor parses the string and only its Version is returned. This method needs no
        /// engine instance, makes no signing assertions and does not catch, so any parse error
        /// inside the constructor reaches the caller.
        /// </summary>
        public static VersionCode GetVersion(string cipherValue)
        {
            DecryptEntity decryptEntity = new DecryptEntity(cipherValue);
            return decryptEntity.Version;
        }

        /// <summary>
        /// Returns true only when this engine, or an engine reached through the fallback chain,
        /// yields a status carrying Success. Null, empty, whitespace-only, short or wrongly
        /// prefixed values return false from inside the try, before any fallback is tried.
        /// acceptEmpty is passed unchanged to GetCryptStatus and to every fallback engine.
        /// </summary>
        public override bool IsValid(string cipherValue, bool acceptEmpty = false)
        {
            // Both assertions run before the try block, so a failure here is not caught below. It
            // reaches the caller instead of becoming false or a fallback attempt.
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			// The value is cleaned in place through ref before any check. The length and prefix
			// tests, GetCryptStatus and every fallback engine therefore all see the cleaned
			// string.
			CryptoEngineBase.RemoveUnwantedCharacters(ref cipherValue);

            try
            {
                // Taken together, this check and the next two reject null, empty and
                // whitespace-only values. For example, three spaces pass the null and
                // IsNullOrEmpty tests and fail only the trimmed test.
                if (cipherValue == null)
                {
                    return false;
                }

                if (string.IsNullOrEmpty(cipherValue))
                {
                    return false;
                }

                if (string.IsNullOrEmpty(cipherValue.Trim()))
                {
                    return false;
                }

                // Eight characters is the shortest value that goes on. "M3abcdef" reaches the
                // prefix test, while the seven-character "M3abcde" returns false here.
                if (cipherValue.Length < 8)
                {
                    return false;
                }

                // Only values starting with M3, M4 or C4 go on, and "m3..." in lower case returns
                // false. The prefix is checked against the value, not against this engine's own ID
                // and Version, so a C4 value given to a master engine still goes on to
                // GetCryptStatus.
                if (!cipherValue.StartsWith("M3") && !cipherValue.StartsWith("M4") && !cipherValue.StartsWith("C4"))
                {
                    return false;
                }

                // With no specification there is no time check at all. With one, only the start of
                // the window is tested on this path; the Encrypt overloads test both bounds.
                if (CryptoSpecification != null)
                {
                    if (CryptoSpecification.IsTimeLimited && CryptoSpecification.TimeLimitedValidFrom > DateTime.UtcNow)
                    {
                        // Thrown inside the try, so it is caught below. The value is then logged
                        // and retried on the fallback engines instead of being rejected at once.
                        throw new Exception("Not Yet Valid");
                    }
                }

                // The status is computed by the base class. acceptEmpty is passed through and
                // decides there how an empty payload is judged.
                CryptStatus cryptStatus = GetCryptStatus(cipherValue, acceptEmpty);

                // The status is treated as bit flags: the assertion passes only if every bit of
                // Success is also set in cryptStatus. A status that combines Success with other
                // bits therefore still counts as valid. If the assertion fails, its exception is
                // caught below and leads to the fallback steps.
                DalneNorAssertException.Assert((int)CryptStatus.Success == ((int)cryptStatus & (int)CryptStatus.Success), "Encryption is not valid!");

                return true;
            }
            catch (Exception e)
            {
                // Logging is switched by LogCryptoErrorFromIsValid and never changes the result.
                // The message is picked from ID and Version. Only the custom V4 branch with a
                // specification adds details, and it adds the window bounds only when the
                // specification is time-limited.
                if (LogCryptoErrorFromIsValid)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.WarnFormat("Failed to decrypt value using master encryption V4.");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.WarnFormat("Failed to decrypt value using master encryption V3.");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                // The bounds are formatted with the "G" specifier, so their text
                                // follows the current culture's general date and time pattern.
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            // Used when a custom V4 engine was built without a crypto
                            // specification, so no details are available to log.
                            Logger.WarnFormat($"Failed to decrypt value using custom Encryption without a crypto specification.");
                        }
                    }
                    else
                    {
                        // The only warning in this method that passes the caught exception to the
                        // logger. The other branches log the engine kind alone.
                        Logger.WarnFormat($"Failed to decrypt value using unknown encryption.", e);
                    }
                }

                // Fallback by index: with an identification, CryptoService is asked for the engine
                // at Index + 1, and that engine's IsValid decides. It may repeat the step at Index
                // + 2 and so on until the service returns null. Example: the engine at index 0
                // fails and the one at index 1 is tried; if nothing exists at index 1, the method
                // returns false.
                if (CryptoEngineIdentification != null)
                {
                    // Each engine in the chain goes through its own signing assertions and
                    // cleaning again. An assertion failure deeper in the chain is not caught by
                    // this catch block and reaches the caller.
                    ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

                    if (cryptoEngine != null)
                    {
                        return cryptoEngine.IsValid(cipherValue, acceptEmpty);
                    }
                }
                else
                {
                    // With no identification, a master V3 engine retries values that look like
                    // master V4: first part "M", a version part that is the digit "4", and a
                    // Base64 remainder. The Substring results are compared with one-character
                    // strings, so these tests can only pass when SIZE_ID and SIZE_VERSION are both
                    // 1. Example: "M4" followed by Base64 text, given to a V3 master engine, goes
                    // to the V4 master engine.
                    if (ID == 'M' && Version == VersionCode.V3 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        // Looks up a master engine of version V4 by name. If the service returns
                        // null, control falls through to the final return false.
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V4);

                        if (cryptoEngine != null)
                        {
                            return cryptoEngine.IsValid(cipherValue, acceptEmpty);
                        }
                    }
                    else if (ID == 'M' && Version == VersionCode.V4 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        // The mirror case, where a V4 master engine hands a value with version "3"
                        // to the V3 master. Each branch requires the version digit to differ from
                        // the engine's own, and the target engine's check wants the other digit.
                        // The hand-off therefore goes one step and cannot bounce back.
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V3);

                        if (cryptoEngine != null)
                        {
                            return cryptoEngine.IsValid(cipherValue, acceptEmpty);
                        }
                    }
                }

                // Reached when there is no usable fallback, so a failed validation ends as false
                // rather than an exception. Only the signing assertions before the try can make
                // this method throw.
                return false;
            }
        }

        /// <summary>
        /// Gives the same result as IsValid. The signing assertions run once, inside IsValid.
        /// </summary>
        public override bool IsValidV2(string cipherValue, bool acceptEmpty = false)
        {
            return this.IsValid(cipherValue, acceptEmpty);
        }

        /// <summary>
        /// Encrypts with this engine unless the specification says it may not be used now. The
        /// inactive-specification path forwards to another engine, so the returned cipher text may
        /// come from a different engine than the one called.
        /// </summary>
        public string Encrypt(string plainValue, VersionCode masterCryptoVersionCode = VersionCode.V0)
        {
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

            // Read once, so both window bounds are compared against the same instant.
            DateTime dtUtc = DateTime.UtcNow;

            if (CryptoSpecification != null)
            {
                // && binds tighter than ||, so this engine is bypassed when Status is not exactly
                // "Active", or when the specification is time-limited and now lies before
                // ValidFrom or after ValidTo. Example: an active, time-limited specification whose
                // window ended an hour ago has ValidTo < dtUtc and is bypassed. A Status of
                // "active" in lower case is also bypassed, because Equals is case-sensitive.
                if (!CryptoSpecification.Status.Equals("Active") || CryptoSpecification.IsTimeLimited && (CryptoSpecification.TimeLimitedValidFrom > dtUtc || CryptoSpecification.TimeLimitedValidTo < dtUtc))
                {
                    // With no identification, an inactive or expired specification does not stop
                    // encryption. Control falls through to BaseEncrypt on this engine.
                    if (CryptoEngineIdentification != null)
                    {
                        // This overload passes a third argument, true, to GetCryptoEngine. The
                        // other Encrypt overloads use the two-argument form.
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1, true);

                        // If no engine exists at the next index, the master engine identified by
                        // name "Master", version V0 and index 0 encrypts instead. This way a value
                        // is not encrypted under a specification that was just found inactive.
                        if (cryptoEngine != null)
                        {
                            // The next engine runs the same checks. Forwarding can therefore
                            // continue through several indexes until an engine with an active,
                            // in-window specification, or one with none, encrypts the value.
                            return cryptoEngine.Encrypt(plainValue, masterCryptoVersionCode);
                        }
                        else
                        {
							// Master Engine
							return CryptoService.GetInstance().GetCryptoEngine(new DCryptoEngineIdentification("Master", null, null, null, 0, VersionCode.V0), 0).Encrypt(plainValue, masterCryptoVersionCode);
						}
                    }
                }
            }

            // TypeCode.String tags the payload kind for BaseEncrypt, and masterCryptoVersionCode
            // goes along unchanged (V0 by default). The string Decrypt overloads read the result
            // back with the same TypeCode.
            return BaseEncrypt(plainValue, TypeCode.String, masterCryptoVersionCode);
        }

        /// <summary>
        /// Works like the plain string overload and also reports which specification or master
        /// version produced the cipher text. Callers can store that id beside the value.
        /// </summary>
        public string Encrypt(string plainValue, out string cryptoSpecificationId, VersionCode masterCryptoVersionCode = VersionCode.V0)
        {
			// As in every overload here, these assertions run before any specification check, so
			// an unsigned caller is refused even on the forwarding path.
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			DateTime dtUtc = DateTime.UtcNow;

			// The forwarding rule here is the same as in the plain string overload: not "Active",
			// or time-limited and outside its window.
			if (CryptoSpecification != null)
			{
				if (!CryptoSpecification.Status.Equals("Active") || CryptoSpecification.IsTimeLimited && (CryptoSpecification.TimeLimitedValidFrom > dtUtc || CryptoSpecification.TimeLimitedValidTo < dtUtc))
				{
					if (CryptoEngineIdentification != null)
					{
						// Unlike the plain string overload, this uses the two-argument
						// GetCryptoEngine call.
						ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

						if (cryptoEngine != null)
						{
							// The forwarded engine fills cryptoSpecificationId itself, so the
							// caller learns the id of the engine that actually encrypted, not of
							// this one.
							return cryptoEngine.Encrypt(plainValue, out cryptoSpecificationId, masterCryptoVersionCode);
						}
						else
						{
							// Master Engine
							cryptoSpecificationId = null;
							// The master engine's Encrypt assigns cryptoSpecificationId again
							// through its own out parameter. This replaces the null set just
							// above.
							return CryptoService.GetInstance().GetCryptoEngine(new DCryptoEngineIdentification("Master", null, null, null, 0, VersionCode.V0), 0).Encrypt(plainValue, out cryptoSpecificationId, masterCryptoVersionCode);
						}
					}
				}
			}

			// Reached only when this engine encrypts the value itself. The id is the
			// specification's Id when there is one. Otherwise ID 'M' gives "Master " plus the
			// version name, such as "Master V3" for Version V3, and any other ID gives "Unknown".
			if (CryptoSpecification != null)
            {
                cryptoSpecificationId = CryptoSpecification?.Id;
            }
            else
            {
                if (ID == 'M')
                {
                    cryptoSpecificationId = $"Master {Version}";
                }
                else
                {
                    cryptoSpecificationId = "Unknown";
                }
            }
            // The id is fixed before BaseEncrypt runs. If BaseEncrypt throws, the exception
            // reaches the caller, because there is no try here.
            return BaseEncrypt(plainValue, TypeCode.String, masterCryptoVersionCode);
        }

        /// <summary>
        /// Decrypts to a string and sets plainValue. On any failure it works down the fallback
        /// chain and throws only if no engine succeeds.
        /// </summary>
        public void Decrypt(string cipherValue, out string plainValue)
        {
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			// Cleaning happens before the try, and the cleaned value is also what fallback engines
			// and the warning messages receive.
			CryptoEngineBase.RemoveUnwantedCharacters(ref cipherValue);

            try
            {
                // Debug output only, switched by LogCryptoDetailsFromDecrypt. It is written before
                // the attempt, so it names the engine even if decryption then fails.
                if (LogCryptoDetailsFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V4");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V3");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.DebugFormat($"Trying to decrypt value using custom encryption without a crypto specification");
                        }
                    }
                    else
                    {
                        Logger.DebugFormat($"Trying to decrypt value using unknown encryption");
                    }
                }

                // A time-limited specification that has not started yet throws here inside the
                // try. The catch then sends the value to the fallback engines. The end of the
                // window is not tested on the decrypt path.
                if (CryptoSpecification != null)
                {
                    if (CryptoSpecification.IsTimeLimited && CryptoSpecification.TimeLimitedValidFrom > DateTime.UtcNow)
                    {
                        throw new Exception("Not Yet Valid");
                    }
                }

                // BaseDecrypt is given TypeCode.String, matching what the string Encrypt overloads
                // pass to BaseEncrypt.
                plainValue = this.BaseDecrypt(cipherValue, TypeCode.String);

                return;
            }
            catch (Exception e)
            {
                // In this overload the warnings include the cleaned cipher text itself. The other
                // decrypt overloads log only the engine details.
                if (LogCryptoErrorFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V4. Details: [CipherValue: {cipherValue}]");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V3. Details: [CipherValue: {cipherValue}]");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }], [CipherValue: {cipherValue}]");
                            }
                            else
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [CipherValue: {cipherValue}]");
                            }
                        }
                        else
                        {
                            Logger.WarnFormat($"Failed to decrypt value using custom Encryption without a crypto specification. Details: [CipherValue: {cipherValue}]");
                        }
                    }
                    else
                    {
                        // Only this unknown-engine branch passes the caught exception to the
                        // logger.
                        Logger.WarnFormat($"Failed to decrypt value using unknown encryption. Details: [CipherValue: {cipherValue}]", e);
                    }
                }

                // With an identification, the engine at Index + 1 takes over and assigns
                // plainValue through its own out parameter. With a null result, control reaches
                // the final throw.
                if (this.CryptoEngineIdentification != null)
                {
                    ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

                    if (cryptoEngine != null)
                    {
                        cryptoEngine.Decrypt(cipherValue, out plainValue);

                        return;
                    }
                }
                else
                {
                    // For a master V3 engine without identification, a value carrying version "4"
                    // after the "M" and a Base64 body is retried on the V4 master.
                    if (ID == 'M' && Version == VersionCode.V3 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V4);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue);

                            return;
                        }
                    }
                    else if (ID == 'M' && Version == VersionCode.V4 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        // The reverse case: the V4 master retries a version "3" value on the V3
                        // master. The V3 engine's own branch looks for "4", so it does not send
                        // the value back.
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V3);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue);

                            return;
                        }
                    }
                }

                // A new exception is thrown without the original as its inner exception. The first
                // failure is visible only through the logger, and there only in the unknown-engine
                // branch.
                throw new Exception("Decryption failed with all available CryptoEngines.");
            }
        }

        /// <summary>
        /// Adds the specification id of the engine that decrypted. The id is set before the
        /// attempt. A fallback engine that succeeds overwrites it through its own out parameter, so
        /// the caller always sees the id of the engine that produced plainValue.
        /// </summary>
        public void Decrypt(string cipherValue, out string plainValue, out string cryptoSpecificationId)
        {
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			CryptoEngineBase.RemoveUnwantedCharacters(ref cipherValue);

            // Same rule as the Encrypt overload with an id: the specification's Id, else "Master "
            // plus the version for ID 'M', else "Unknown".
            if (CryptoSpecification != null)
            {
                cryptoSpecificationId = CryptoSpecification?.Id;
            }
            else
            {
                if (ID == 'M')
                {
                    cryptoSpecificationId = $"Master {Version}";
                }
                else
                {
                    cryptoSpecificationId = "Unknown";
                }
            }

            try
            {
                // Diagnostic messages only, switched by LogCryptoDetailsFromDecrypt. Unlike the
                // two-output-free string overload, the warnings below do not include the cipher
                // text.
                if (LogCryptoDetailsFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V4");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V3");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.DebugFormat($"Trying to decrypt value using custom encryption without a crypto specification");
                        }
                    }
                    else
                    {
                        Logger.DebugFormat($"Trying to decrypt value using unknown encryption");
                    }
                }

                // A not-yet-valid specification throws inside the try, so it leads to the fallback
                // chain like any decryption error.
                if (CryptoSpecification != null)
                {
                    if (CryptoSpecification.IsTimeLimited && CryptoSpecification.TimeLimitedValidFrom > DateTime.UtcNow)
                    {
                        throw new Exception("Not Yet Valid");
                    }
                }

                // On success here, cryptoSpecificationId keeps the value this engine set above.
                plainValue = this.BaseDecrypt(cipherValue, TypeCode.String);

                return;
            }
            catch (Exception e)
            {
                // Warnings are switched by LogCryptoErrorFromDecrypt and never change the outcome.
                if (LogCryptoErrorFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V4.");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V3.");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.WarnFormat($"Failed to decrypt value using custom Encryption without a crypto specification.");
                        }
                    }
                    else
                    {
                        Logger.WarnFormat($"Failed to decrypt value using unknown encryption.", e);
                    }
                }

                // The fallback engine is called with both out parameters, so its specification id
                // replaces this engine's.
                if (CryptoEngineIdentification != null)
                {
                    ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

                    if (cryptoEngine != null)
                    {
                        cryptoEngine.Decrypt(cipherValue, out plainValue, out cryptoSpecificationId);

                        return;
                    }
                }
                else
                {
                    // The master V3 to V4 retry, with the same conditions as in the other decrypt
                    // overloads. The V4 engine reports its own id.
                    if (ID == 'M' && Version == VersionCode.V3 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V4);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue, out cryptoSpecificationId);

                            return;
                        }
                    }
                    else if (ID == 'M' && Version == VersionCode.V4 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        // The master V4 to V3 retry. The V3 engine reports its own id, such as
                        // "Master V3".
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V3);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue, out cryptoSpecificationId);

                            return;
                        }
                    }
                }

                // Thrown when neither the indexed chain nor the master version swap produced a
                // result.
                throw new Exception("Decryption failed with all available CryptoEngines.");
            }
        }

        /// <summary>
        /// Same behaviour as Decrypt with one out parameter. The assertions and cleaning run once,
        /// inside Decrypt.
        /// </summary>
        public void DecryptV2(string cipherValue, out string plainValue)
        {
            this.Decrypt(cipherValue, out plainValue);
        }

        /// <summary>
        /// Same behaviour as Decrypt with plain value and specification id outputs.
        /// </summary>
        public void DecryptV2(string cipherValue, out string plainValue, out string cryptoSpecificationId)
        {
            this.Decrypt(cipherValue, out plainValue, out cryptoSpecificationId);
        }

        /// <summary>
        /// Returns the plain string instead of using an out parameter. The steps and fallback chain
        /// are the same as in the out overloads.
        /// </summary>
        public string Decrypt(string cipherValue)
        {
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			CryptoEngineBase.RemoveUnwantedCharacters(ref cipherValue);

            try
            {
                // Debug messages only; they have no effect on the result.
                if (LogCryptoDetailsFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V4");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V3");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.DebugFormat($"Trying to decrypt value using custom encryption without a crypto specification");
                        }
                    }
                    else
                    {
                        Logger.DebugFormat($"Trying to decrypt value using unknown encryption");
                    }
                }

                // Only the start of a time-limited window is tested. A future start throws and is
                // handled by the catch below.
                if (CryptoSpecification != null)
                {
                    if (CryptoSpecification.IsTimeLimited && CryptoSpecification.TimeLimitedValidFrom > DateTime.UtcNow)
                    {
                        throw new Exception("Not Yet Valid");
                    }
                }

                // Returned straight from the try, so any exception from BaseDecrypt is caught
                // below and leads to the fallback steps.
                return this.BaseDecrypt(cipherValue, TypeCode.String);
            }
            catch (Exception e)
            {
                // Warnings here do not include the cipher text.
                if (LogCryptoErrorFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V4.");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V3.");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.WarnFormat($"Failed to decrypt value using custom Encryption without a crypto specification.");
                        }
                    }
                    else
                    {
                        Logger.WarnFormat($"Failed to decrypt value using unknown encryption.", e);
                    }
                }

                // The fallback engine's result is returned unchanged. With no engine at the next
                // index, control reaches the final throw.
                if (this.CryptoEngineIdentification != null)
                {
                    ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

                    if (cryptoEngine != null)
                    {
                        return cryptoEngine.Decrypt(cipherValue);
                    }
                }
                else
                {
                    // Retries a version "4" master value on the V4 master when this is the V3
                    // master and has no identification.
                    if (ID == 'M' && Version == VersionCode.V3 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V4);

                        if (cryptoEngine != null)
                        {
                            return cryptoEngine.Decrypt(cipherValue);
                        }
                    }
                    else if (ID == 'M' && Version == VersionCode.V4 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        // Retries a version "3" master value on the V3 master when this is the V4
                        // master.
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V3);

                        if (cryptoEngine != null)
                        {
                            return cryptoEngine.Decrypt(cipherValue);
                        }
                    }
                }

                // Callers of this overload get this generic exception, not the one from the first
                // attempt.
                throw new Exception("Decryption failed with all available CryptoEngines.");
            }
        }

        /// <summary>
        /// Gives the same result as Decrypt(string), including the signing assertions and fallback
        /// steps.
        /// </summary>
        public string DecryptV2(string cipherValue)
        {
            return Decrypt(cipherValue);
        }

        /// <summary>
        /// Encrypts a boolean as one of two fixed payloads, tagged TypeCode.Boolean. The forwarding
        /// rule for inactive or out-of-window specifications is the same as for strings.
        /// </summary>
        public string Encrypt(bool plainValue, VersionCode masterCryptoVersionCode = VersionCode.V0)
        {
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			// One timestamp serves both window bounds.
			DateTime dtUtc = DateTime.UtcNow;

			if (CryptoSpecification != null)
			{
				// Bypasses this engine when Status is not "Active", or when the specification is
				// time-limited and now is outside its window.
				if (!CryptoSpecification.Status.Equals("Active") || CryptoSpecification.IsTimeLimited && (CryptoSpecification.TimeLimitedValidFrom > dtUtc || CryptoSpecification.TimeLimitedValidTo < dtUtc))
				{
					if (CryptoEngineIdentification != null)
					{
						// If the next engine cannot be obtained, the master engine is used, as in
						// the string overload.
						ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

						if (cryptoEngine != null)
						{
							return cryptoEngine.Encrypt(plainValue, masterCryptoVersionCode);
						}
						else
						{
							// Master Engine
							return CryptoService.GetInstance().GetCryptoEngine(new DCryptoEngineIdentification("Master", null, null, null, 0, VersionCode.V0), 0).Encrypt(plainValue, masterCryptoVersionCode);
						}
					}
				}
			}

			// The boolean itself is never encrypted. true becomes Constants.TRUE and false becomes
			// Constants.FALSE, and Decrypt(out bool) reads them back by their first element.
			if (plainValue)
            {
                return BaseEncrypt(Constants.TRUE, TypeCode.Boolean, masterCryptoVersionCode);
            }
            else
            {
                return BaseEncrypt(Constants.FALSE, TypeCode.Boolean, masterCryptoVersionCode);
            }
        }

        /// <summary>
        /// Decrypts a value written by the boolean Encrypt. The result is true only when the first
        /// decrypted byte matches the first element of Constants.TRUE.
        /// </summary>
        public void Decrypt(string cipherValue, out bool plainValue)
        {
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			CryptoEngineBase.RemoveUnwantedCharacters(ref cipherValue);

            try
            {
                // Diagnostic output before the attempt, switched by LogCryptoDetailsFromDecrypt.
                if (LogCryptoDetailsFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V4");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V3");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.DebugFormat($"Trying to decrypt value using custom encryption without a crypto specification");
                        }
                    }
                    else
                    {
                        Logger.DebugFormat($"Trying to decrypt value using unknown encryption");
                    }
                }

                // A specification whose window has not started makes this attempt fail and hands
                // the value to the fallback chain.
                if (CryptoSpecification != null)
                {
                    if (CryptoSpecification.IsTimeLimited && CryptoSpecification.TimeLimitedValidFrom > DateTime.UtcNow)
                    {
                        throw new Exception("Not Yet Valid");
                    }
                }

                // Uses the byte form of decryption with TypeCode.Boolean, matching the tag given
                // by the boolean Encrypt.
                byte[] _cipherValue = BaseDecryptToByte(cipherValue, TypeCode.Boolean);

                // Only the first byte is compared. Any other first byte gives false, and an empty
                // array throws IndexOutOfRangeException, which is caught below and sent down the
                // fallback chain.
                if (Constants.TRUE[0].Equals(_cipherValue[0]))
                {
                    plainValue = true;
                }
                else
                {
                    plainValue = false;
                }

                return;
            }
            catch (Exception e)
            {
                // Warnings are switched by LogCryptoErrorFromDecrypt and leave the result
                // unchanged.
                if (LogCryptoErrorFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V4.");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V3.");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.WarnFormat($"Failed to decrypt value using custom Encryption without a crypto specification.");
                        }
                    }
                    else
                    {
                        Logger.WarnFormat($"Failed to decrypt value using unknown encryption.", e);
                    }
                }

                // The engine at Index + 1 assigns plainValue through its own boolean Decrypt.
                if (this.CryptoEngineIdentification != null)
                {
                    ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

                    if (cryptoEngine != null)
                    {
                        cryptoEngine.Decrypt(cipherValue, out plainValue);

                        return;
                    }
                }
                else
                {
                    // Retries a master version "4" value on the V4 master when this engine is the
                    // V3 master without identification.
                    if (ID == 'M' && Version == VersionCode.V3 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V4);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue);

                            return;
                        }
                    }
                    else if (ID == 'M' && Version == VersionCode.V4 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        // Retries a master version "3" value on the V3 master when this engine is
                        // the V4 master.
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V3);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue);

                            return;
                        }
                    }
                }

                // Reached when no engine in the chain decrypted the boolean.
                throw new Exception("Decryption failed with all available CryptoEngines.");
            }
        }

        /// <summary>
        /// Encrypts a DateTime by serializing it to XML under the name "DateTime" and tagging the
        /// payload TypeCode.DateTime. Decrypt(out DateTime) reverses this with
        /// DeserializeXmlToDateTimeRoundtrip.
        /// </summary>
        public string Encrypt(DateTime plainValue, VersionCode masterCryptoVersionCode = VersionCode.V0)
        {
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			// Read once, so both window bounds are compared against the same instant.
			DateTime dtUtc = DateTime.UtcNow;

			if (CryptoSpecification != null)
			{
				// The same bypass rule as the other Encrypt overloads: not "Active", or
				// time-limited and now outside the window.
				if (!CryptoSpecification.Status.Equals("Active") || CryptoSpecification.IsTimeLimited && (CryptoSpecification.TimeLimitedValidFrom > dtUtc || CryptoSpecification.TimeLimitedValidTo < dtUtc))
				{
					if (CryptoEngineIdentification != null)
					{
						// Forwards to the engine at the next index. If there is none, the master
						// engine with index 0 is used.
						ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

						if (cryptoEngine != null)
						{
							return cryptoEngine.Encrypt(plainValue, masterCryptoVersionCode);
						}
						else
						{
							// Master Engine
							return CryptoService.GetInstance().GetCryptoEngine(new DCryptoEngineIdentification("Master", null, null, null, 0, VersionCode.V0), 0).Encrypt(plainValue, masterCryptoVersionCode);
						}
					}
				}
			}

			// The XML text, not the DateTime itself, is what BaseEncrypt receives. Any
			// serialization error reaches the caller, because there is no try.
			return BaseEncrypt(FirstClassSerializeToXml.SerializeToXml("DateTime", plainValue), TypeCode.DateTime, masterCryptoVersionCode);
        }

        /// <summary>
        /// Decrypts a value written by the DateTime Encrypt. Decryption, deserialization and a
        /// missing result are all failures that lead to the fallback chain.
        /// </summary>
        public void Decrypt(string cipherValue, out DateTime plainValue)
        {
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			CryptoEngineBase.RemoveUnwantedCharacters(ref cipherValue);

            try
            {
                // Debug messages only; they do not affect decryption.
                if (LogCryptoDetailsFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V4");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V3");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.DebugFormat($"Trying to decrypt value using custom encryption without a crypto specification");
                        }
                    }
                    else
                    {
                        Logger.DebugFormat($"Trying to decrypt value using unknown encryption");
                    }
                }

                // A window that has not started makes this engine's attempt fail before
                // BaseDecrypt runs.
                if (CryptoSpecification != null)
                {
                    if (CryptoSpecification.IsTimeLimited && CryptoSpecification.TimeLimitedValidFrom > DateTime.UtcNow)
                    {
                        throw new Exception("Not Yet Valid");
                    }
                }

                // BaseDecrypt is given TypeCode.DateTime, and the XML it returns is turned back
                // into a nullable DateTime.
                DateTime? _datetime = FirstClassSerializeToXml.DeserializeXmlToDateTimeRoundtrip(this.BaseDecrypt(cipherValue, TypeCode.DateTime));

                // A null result is treated as a failure. The ArgumentException below is caught by
                // this method's own catch, so the value is then retried on the fallback engines.
                if (_datetime.HasValue)
                {
                    plainValue = _datetime.Value;
                }
                else
                {
                    throw new ArgumentException("Null value when decrypting DateTime Value");
                }

                return;
            }
            catch (Exception e)
            {
                // Warnings are chosen by ID and Version as in the other overloads.
                if (LogCryptoErrorFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V4.");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V3.");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.WarnFormat($"Failed to decrypt value using custom Encryption without a crypto specification.");
                        }
                    }
                    else
                    {
                        Logger.WarnFormat($"Failed to decrypt value using unknown encryption.", e);
                    }
                }

                // The engine at Index + 1 assigns plainValue through its own DateTime Decrypt.
                if (this.CryptoEngineIdentification != null)
                {
                    ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

                    if (cryptoEngine != null)
                    {
                        cryptoEngine.Decrypt(cipherValue, out plainValue);

                        return;
                    }
                }
                else
                {
                    // Retries a master version "4" value on the V4 master when this is the V3
                    // master without identification.
                    if (ID == 'M' && Version == VersionCode.V3 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V4);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue);

                            return;
                        }
                    }
                    else if (ID == 'M' && Version == VersionCode.V4 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        // Retries a master version "3" value on the V3 master when this is the V4
                        // master.
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V3);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue);

                            return;
                        }
                    }
                }

                // Covers deserialization failures too, so a value that decrypts but holds no date
                // ends here once the chain is exhausted.
                throw new Exception("Decryption failed with all available CryptoEngines.");
            }
        }

        /// <summary>
        /// Encrypts the double's text form, tagged TypeCode.Double. The forwarding rule for
        /// inactive or out-of-window specifications matches the other overloads.
        /// </summary>
        public string Encrypt(double plainValue, VersionCode masterCryptoVersionCode = VersionCode.V0)
        {
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			DateTime dtUtc = DateTime.UtcNow;

			if (CryptoSpecification != null)
			{
				// Bypasses this engine when Status is not "Active", or when the specification is
				// time-limited and now lies outside it.
				if (!CryptoSpecification.Status.Equals("Active") || CryptoSpecification.IsTimeLimited && (CryptoSpecification.TimeLimitedValidFrom > dtUtc || CryptoSpecification.TimeLimitedValidTo < dtUtc))
				{
					if (CryptoEngineIdentification != null)
					{
						// Forwards to the next indexed engine. If none is returned, the master
						// engine with index 0 is used.
						ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

						if (cryptoEngine != null)
						{
							return cryptoEngine.Encrypt(plainValue, masterCryptoVersionCode);
						}
						else
						{
							// Master Engine
							return CryptoService.GetInstance().GetCryptoEngine(new DCryptoEngineIdentification("Master", null, null, null, 0, VersionCode.V0), 0).Encrypt(plainValue, masterCryptoVersionCode);
						}
					}
				}
			}

			// ToString here and double.Parse in Decrypt both use the current culture. For example,
			// 1.5 is written as "1,5" under a culture with a comma decimal separator and must be
			// parsed under a culture that reads it the same way.
			return BaseEncrypt(plainValue.ToString(), TypeCode.Double, masterCryptoVersionCode);
        }

        /// <summary>
        /// Decrypts a value written by the double Encrypt and parses it. A parse failure counts as
        /// a decryption failure.
        /// </summary>
        public void Decrypt(string cipherValue, out double plainValue)
        {
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			CryptoEngineBase.RemoveUnwantedCharacters(ref cipherValue);

            try
            {
                // Debug output only; the attempt runs whether or not it is enabled.
                if (LogCryptoDetailsFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V4");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V3");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.DebugFormat($"Trying to decrypt value using custom encryption without a crypto specification");
                        }
                    }
                    else
                    {
                        Logger.DebugFormat($"Trying to decrypt value using unknown encryption");
                    }
                }

                // A specification whose window has not yet started throws here, inside the try.
                if (CryptoSpecification != null)
                {
                    if (CryptoSpecification.IsTimeLimited && CryptoSpecification.TimeLimitedValidFrom > DateTime.UtcNow)
                    {
                        throw new Exception("Not Yet Valid");
                    }
                }

                // A FormatException or OverflowException from double.Parse is caught below and
                // sends the value down the fallback chain, as any decryption error does.
                plainValue = double.Parse(this.BaseDecrypt(cipherValue, TypeCode.Double));

                return;
            }
            catch (Exception e)
            {
                // Warnings are switched by LogCryptoErrorFromDecrypt.
                if (LogCryptoErrorFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V4.");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V3.");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.WarnFormat($"Failed to decrypt value using custom Encryption without a crypto specification.");
                        }
                    }
                    else
                    {
                        Logger.WarnFormat($"Failed to decrypt value using unknown encryption.", e);
                    }
                }

                // The engine at Index + 1 assigns plainValue through its own double Decrypt.
                if (this.CryptoEngineIdentification != null)
                {
                    ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

                    if (cryptoEngine != null)
                    {
                        cryptoEngine.Decrypt(cipherValue, out plainValue);

                        return;
                    }
                }
                else
                {
                    // Retries a master version "4" value on the V4 master when this is the V3
                    // master without identification.
                    if (ID == 'M' && Version == VersionCode.V3 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V4);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue);

                            return;
                        }
                    }
                    else if (ID == 'M' && Version == VersionCode.V4 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        // Retries a master version "3" value on the V3 master when this is the V4
                        // master.
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V3);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue);

                            return;
                        }
                    }
                }

                // Reached when every available engine failed to decrypt or to parse the double.
                throw new Exception("Decryption failed with all available CryptoEngines.");
            }
        }

        /// <summary>
        /// Encrypts the integer's text form, tagged TypeCode.Int32. The same specification checks
        /// and forwarding apply as for the other Encrypt overloads.
        /// </summary>
        public string Encrypt(int plainValue, VersionCode masterCryptoVersionCode = VersionCode.V0)
        {
            DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			DateTime dtUtc = DateTime.UtcNow;

			if (CryptoSpecification != null)
			{
				// Bypasses this engine when Status is not "Active", or when the specification is
				// time-limited and now is before its start or after its end.
				if (!CryptoSpecification.Status.Equals("Active") || CryptoSpecification.IsTimeLimited && (CryptoSpecification.TimeLimitedValidFrom > dtUtc || CryptoSpecification.TimeLimitedValidTo < dtUtc))
				{
					if (CryptoEngineIdentification != null)
					{
						// Forwards to the next indexed engine. If none is returned, the master
						// engine with index 0 is used.
						ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

						if (cryptoEngine != null)
						{
							return cryptoEngine.Encrypt(plainValue, masterCryptoVersionCode);
						}
						else
						{
							// Master Engine
							return CryptoService.GetInstance().GetCryptoEngine(new DCryptoEngineIdentification("Master", null, null, null, 0, VersionCode.V0), 0).Encrypt(plainValue, masterCryptoVersionCode);
						}
					}
				}
			}

			// The text comes from int.ToString under the current culture. For example, 42 becomes
			// "42", which int.Parse reads back in Decrypt.
			return BaseEncrypt(plainValue.ToString(), TypeCode.Int32, masterCryptoVersionCode);
        }

        /// <summary>
        /// Decrypts a value written by the int Encrypt and parses it. A parse failure is handled
        /// like any decryption failure.
        /// </summary>
        public void Decrypt(string cipherValue, out int plainValue)
        {
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblySigned(), "Unavailable");
			DalneNorAssertException.Assert(AssemblyUtil.IsCallingAssemblyProductionSigned(), "Unavailable");

			CryptoEngineBase.RemoveUnwantedCharacters(ref cipherValue);

            try
            {
                // Debug messages only, switched by LogCryptoDetailsFromDecrypt.
                if (LogCryptoDetailsFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V4");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.DebugFormat($"Trying to decrypt value using master encryption V3");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.DebugFormat($"Trying to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.DebugFormat($"Trying to decrypt value using custom encryption without a crypto specification");
                        }
                    }
                    else
                    {
                        Logger.DebugFormat($"Trying to decrypt value using unknown encryption");
                    }
                }

                // A time-limited specification with a future start makes this attempt fail and
                // starts the fallback steps.
                if (CryptoSpecification != null)
                {
                    if (CryptoSpecification.IsTimeLimited && CryptoSpecification.TimeLimitedValidFrom > DateTime.UtcNow)
                    {
                        throw new Exception("Not Yet Valid");
                    }
                }

                // Decrypted text that is not an Int32, such as "3000000000", makes int.Parse
                // throw. The exception is caught below and the value is retried on the fallback
                // engines.
                plainValue = int.Parse(this.BaseDecrypt(cipherValue, TypeCode.Int32));

                return;
            }
            catch (Exception e)
            {
                // Warnings are switched by LogCryptoErrorFromDecrypt and leave the outcome
                // unchanged.
                if (LogCryptoErrorFromDecrypt)
                {
                    if (ID == 'M' && Version == VersionCode.V4)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V4.");
                    }
                    else if (ID == 'M' && Version == VersionCode.V3)
                    {
                        Logger.WarnFormat($"Failed to decrypt value using master encryption V3.");
                    }
                    else if (ID == 'C' && Version == VersionCode.V4)
                    {
                        if (CryptoSpecification != null)
                        {
                            if (CryptoSpecification.IsTimeLimited)
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }], [TimeLimitedValidFrom: {CryptoSpecification.TimeLimitedValidFrom.ToString("G") }], [TimeLimitedValidTo: {CryptoSpecification.TimeLimitedValidTo.ToString("G") }]");
                            }
                            else
                            {
                                Logger.WarnFormat($"Failed to decrypt value using custom encryption! Details: [SpecificationID: {CryptoSpecification.Id }], [Category: {CryptoSpecification.Category }], [Target: {CryptoSpecification.Target }], [TargetSpec: {CryptoSpecification.TargetSpec }], [OrganizationId: {CryptoSpecification.OrganizationId }], [IsTimeLimited: {CryptoSpecification.IsTimeLimited }]");
                            }
                        }
                        else
                        {
                            Logger.WarnFormat($"Failed to decrypt value using custom Encryption without a crypto specification.");
                        }
                    }
                    else
                    {
                        Logger.WarnFormat($"Failed to decrypt value using unknown encryption.", e);
                    }
                }

                // The engine at Index + 1 assigns plainValue through its own int Decrypt.
                if (this.CryptoEngineIdentification != null)
                {
                    ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine(CryptoEngineIdentification, CryptoEngineIdentification.Index + 1);

                    if (cryptoEngine != null)
                    {
                        cryptoEngine.Decrypt(cipherValue, out plainValue);

                        return;
                    }
                }
                else
                {
                    // Retries a master version "4" value on the V4 master when this is the V3
                    // master without identification.
                    if (ID == 'M' && Version == VersionCode.V3 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("4") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V4);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue);

                            return;
                        }
                    }
                    else if (ID == 'M' && Version == VersionCode.V4 && !string.IsNullOrEmpty(cipherValue) && cipherValue.Substring(0, Constants.SIZE_ID).Equals("M") && (new Regex("^\\d+$").IsMatch(cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION))) && cipherValue.Substring(Constants.SIZE_ID, Constants.SIZE_VERSION).Equals("3") && Base64.IsBase64String(cipherValue.Substring(Constants.SIZE_ID + Constants.SIZE_VERSION)))
                    {
                        // Retries a master version "3" value on the V3 master when this is the V4
                        // master.
                        ICryptoEngine cryptoEngine = CryptoService.GetInstance().GetCryptoEngine("Master", null, null, null, 0, false, VersionCode.V3);

                        if (cryptoEngine != null)
                        {
                            cryptoEngine.Decrypt(cipherValue, out plainValue);

                            return;
                        }
                    }
                }

                // Reached when no engine could decrypt the value and parse it as an Int32.
                throw new Exception("Decryption failed with all available CryptoEngines.");
            }
        }


        public string Encrypt(SecureString _SecureText, VersionCode masterCryptoVersionCode = VersionCode.V0)
        {
            throw new Exception("The method or operation is not implemented.");
        }
        /// <summary>
        /// Evaluated on each read by calling AssemblyUtil; nothing is cached, and no signing
        /// assertion runs first.
        /// </summary>
        public bool IsSystemProductionSigned => AssemblyUtil.IsCallingAssemblyProductionSigned();
        /// <summary>
        /// Evaluated on each read by calling AssemblyUtil, like IsSystemProductionSigned; the
        /// result is not stored.
        /// </summary>
        public bool IsSystemDevelopmentSigned => AssemblyUtil.IsCallingAssemblyDevelopmentSigned();

        public bool IsCallingAssemblyLegallySigned => throw new Exception("The method or operation is not implemented.");
    }
}
