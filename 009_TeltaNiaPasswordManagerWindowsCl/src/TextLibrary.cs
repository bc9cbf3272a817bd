/*
 * Loads the UI text catalogue from an XML file under the Program Files (x86) configuration folder,
 * checks it against an XSD, and flattens one chosen locale into a string dictionary that GetText
 * reads from. The static constructor does the first load, then watches the file so that each save
 * forces a reload through OnTextLibraryFileChanged. ReadTextLibrary picks a locale from forced,
 * system and default settings, which it reads from both the text library and
 * Config.WindowsClientConfigOptions. It writes its choice back to that shared option map, then
 * layers English, an optional base locale and the selected locale into TextDictionary. Progress is
 * reported through the shared Config.FlowControl flags, and GetText returns caller-supplied text
 * for any missing key.
 */
using TeltaNia.Common.Config;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace TeltaNia.PasswordManager.WindowsClient.Common
{
	/// <summary>
	/// All state is static and is filled by the static constructor. The first use of any member
	/// therefore runs a complete read of the library before that member returns, and all later
	/// callers share the same dictionary and flags.
	/// </summary>
	internal class TextLibrary
	{
		#region Fields

		private static readonly IALog Logger = ALogManager.GetLogger(typeof(TextLibrary));
		/// <summary>
		/// Deserialized text library. It is null when the file is missing or fails any check, and
		/// ReadTextLibrary treats a non-null value as the sign that an unforced call has nothing to
		/// do.
		/// </summary>
		internal static DWindowsClientTextLibrary WindowsClientTextLibrary;
		/// <summary>
		/// Set only by ValidationCallBack and reset at the start of every read; together with agent
		/// parameters it decides whether validation warnings abort the load.
		/// </summary>
		internal static bool WindowsClientTextLibraryHasWarnings;
		/// <summary>
		/// Set only by ValidationCallBack and reset at the start of every read; together with agent
		/// parameters it decides whether validation errors abort the load.
		/// </summary>
		internal static bool WindowsClientTextLibraryHasErrors;
		internal static string TextLanguage;
		/// <summary>
		/// Maps each text id to its display text for the chosen locale. It is rebuilt by every
		/// read, while GetText only reads from it.
		/// </summary>
		internal static Dictionary<string, string> TextDictionary;
		/// <summary>
		/// Fixed location of the library; ReadTextLibrary expects the XSD in the same folder with
		/// the same base name.
		/// </summary>
		internal static string WindowsClientTextLibraryFilePath = Path.Combine(Config.ProgramFilesX86Folder, @"TeltaNia\Configuration\PMWindowsClient\PMWindowsClient.TextLibrary.xml");
		/// <summary>
		/// Held in a static field, which keeps the watcher referenced for the lifetime of the
		/// process.
		/// </summary>
		internal static FileSystemWatcher WindowsClientTextLibraryFileSystemWatcher;

		#endregion

		#region Constructors

		/// <summary>
		/// The initial read runs before the watcher exists, so that first load cannot overlap a
		/// change-triggered reload. If the watcher cannot be created, the error is logged and the
		/// texts already loaded stay in use, just without automatic reloads.
		/// </summary>
		static TextLibrary()
		{
			ReadTextLibrary();
			try
			{
				// Watches only the library file itself, and only for LastWrite changes. One save
				// can raise several Changed events, and each one triggers a full forced reload.
				WindowsClientTextLibraryFileSystemWatcher = new FileSystemWatcher
				{
					Path = System.IO.Path.GetDirectoryName(WindowsClientTextLibraryFilePath),
					Filter = System.IO.Path.GetFileName(WindowsClientTextLibraryFilePath),
					NotifyFilter = NotifyFilters.LastWrite
				};
				WindowsClientTextLibraryFileSystemWatcher.Changed += OnTextLibraryFileChanged;
				// Events start only once EnableRaisingEvents is true, after the handler is
				// attached. Changed is raised on a thread-pool thread, so reloads run alongside
				// GetText calls from the UI.
				WindowsClientTextLibraryFileSystemWatcher.EnableRaisingEvents = true;
			}
			catch (Exception ex)
			{
				Logger.Error("An Exception occurred while watching the Text Library file!", ex);
			}
		}

		#endregion

		#region Config Methods

		/// <summary>
		/// Reads, validates and deserializes the library, then resolves the locale and rebuilds
		/// TextDictionary. Without forceRead it returns at once while a library is loaded; the file
		/// watcher passes true. A failed file check leaves the library null and the dictionary
		/// empty but still adds FlowControls.TextLoaded, so GetText then serves the hardcoded
		/// texts. An exception in locale resolution removes TextLoaded instead.
		/// </summary>
		private static void ReadTextLibrary(bool forceRead = false)
		{
			using (Tracer.GetTracer(Logger))
			{
				try
				{
					// A failed earlier load leaves the library null, so the next unforced call
					// retries the whole read.
					if (!forceRead && WindowsClientTextLibrary != null) return;

					// Both flags are cleared before validation because ValidationCallBack only
					// ever sets them to true.
					WindowsClientTextLibraryHasWarnings = false;
					WindowsClientTextLibraryHasErrors = false;
					// Cleared before any check, so a failed read keeps no texts from an earlier
					// successful load.
					TextDictionary = new Dictionary<string, string>();

					try
					{
						// If any check in this block throws, the catch below logs it and sets
						// WindowsClientTextLibrary to null, which skips the whole
						// dictionary-building region.
						DalneNorAssertException.Assert(File.Exists(WindowsClientTextLibraryFilePath), "The configuration XML file does not exist or is not readable!");

						string xsdConfigurationFilePath = Path.Combine(Config.ProgramFilesX86Folder, @"TeltaNia\Configuration\PMWindowsClient\PMWindowsClient.TextLibrary.xsd");
						DalneNorAssertException.Assert(File.Exists(xsdConfigurationFilePath), "The configuration XSD file does not exist or is not readable!");

						// This text is what gets deserialized at the end; the stream opened below
						// is used only for validation.
						string xmlConfigurationData = File.ReadAllText(WindowsClientTextLibraryFilePath);
						DalneNorAssertException.Assert((!string.IsNullOrEmpty(xmlConfigurationData)) && XMLUtil.IsValidXml(xmlConfigurationData), "The configuration file does not contain valid configuration data!");

						XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
						// Registers the XSD for the expected namespace. ProcessInlineSchema and
						// ProcessSchemaLocation make the reader also honour schema references
						// inside the document, and ReportValidationWarnings sends warnings as well
						// as errors to ValidationCallBack. Because a handler is attached, Load
						// reports schema errors to it rather than throwing them.
						xmlReaderSettings.Schemas.Add("http://www.teltania.com/WindowsClient", xsdConfigurationFilePath);
						xmlReaderSettings.ValidationType = ValidationType.Schema;
						xmlReaderSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessInlineSchema;
						xmlReaderSettings.ValidationFlags |= XmlSchemaValidationFlags.ProcessSchemaLocation;
						xmlReaderSettings.ValidationFlags |= XmlSchemaValidationFlags.ReportValidationWarnings;
						xmlReaderSettings.ValidationEventHandler += ValidationCallBack;

						// Opens the file again, read-only and decoded as UTF-8, purely to feed the
						// validating reader.
						using (FileStream fs = new FileStream(WindowsClientTextLibraryFilePath, FileMode.Open, FileAccess.Read))
						{
							using (StreamReader sr = new StreamReader(fs, Encoding.UTF8))
							{
								XmlReader rd = XmlReader.Create(sr, xmlReaderSettings);
								XmlDocument doc = new XmlDocument();
								doc.Load(rd);

								// The root element must carry exactly the namespace the schema was
								// registered for; content in any other namespace would not be
								// checked against it.
								DalneNorAssertException.Assert(!string.IsNullOrEmpty(doc.DocumentElement.NamespaceURI), "XML Validation not possible as namespace information is missing!");
								DalneNorAssertException.Assert(doc.DocumentElement.NamespaceURI.Equals("http://www.teltania.com/WindowsClient"), "XML Validation not possible as namespace is wrong!");

								ValidationEventHandler eventHandler = new ValidationEventHandler((sender, args) => ValidationCallBack(sender, args));
								// Runs a second validation over the whole loaded document against
								// the same schema set. Its findings also go to ValidationCallBack
								// and set the same flags.
								doc.Validate(eventHandler);

								// Errors abort the load unless the agent parameter
								// ThrowExceptionOnWindowsClientTextLibraryHasErrors is false; true
								// is passed for it here. Warnings abort only when
								// ThrowExceptionOnWindowsClientTextLibraryHasWarnings is true;
								// false is passed for it. Each assert reduces to "no problems, or
								// throwing switched off".
								ConfigBoolean throwOnErrors = new ConfigBoolean("ThrowExceptionOnWindowsClientTextLibraryHasErrors", true, ConfigBase.ConfigSource.AgentParameter);
								DalneNorAssertException.Assert(!WindowsClientTextLibraryHasErrors || (WindowsClientTextLibraryHasErrors && !throwOnErrors.Value()), "XML Validation of the configuration file produced errors!");
								ConfigBoolean throwOnWarnings = new ConfigBoolean("ThrowExceptionOnWindowsClientTextLibraryHasWarnings", false, ConfigBase.ConfigSource.AgentParameter);
								DalneNorAssertException.Assert(!WindowsClientTextLibraryHasWarnings || (WindowsClientTextLibraryHasWarnings && !throwOnWarnings.Value()), "XML Validation of the configuration file produced warnins!");
							}
						}

						// Reached only after every file and validation check above has passed.
						WindowsClientTextLibrary = new XmlSerializationUtil<DWindowsClientTextLibrary>().DeSerialize(xmlConfigurationData);
					}
					catch (Exception ex)
					{
						Logger.Error("An Exception occurred during validation of the Text Library file!", ex);
						WindowsClientTextLibrary = null;
					}

					#region Create dictionary for text fetching

					// A locale candidate counts only if the library has a locale with that name,
					// compared without regard to case, and that locale has at least one text. A
					// candidate containing a hyphen that fails is cut at its first hyphen and
					// tried once more; for example "de-CH" becomes "de". Each accepted choice is
					// also written to Config.WindowsClientConfigOptions["SelectedLocale"].
					if (WindowsClientTextLibrary != null)
					{
						TextDictionary = new Dictionary<string, string>();
						string selectedLocale = null;
						string baseLocale = null;

						// Identify if one of the manually configured locales exist in the Text Library for use
						if (string.IsNullOrEmpty(selectedLocale))
						{
							if (WindowsClientTextLibrary.TextLibrarySettings != null)
							{
								// The value "DefinedInWindowClientConfig" counts as not set, which
								// leaves the decision to the client-config ForcedLocale checked
								// next.
								if (!string.IsNullOrEmpty(WindowsClientTextLibrary.TextLibrarySettings.ForcedLocale) &&
								    (!WindowsClientTextLibrary.TextLibrarySettings.ForcedLocale.Equals("DefinedInWindowClientConfig")))
								{
									string windowsClientTextLibrarySettingsForcedLocale = WindowsClientTextLibrary.TextLibrarySettings.ForcedLocale;
									if (!string.IsNullOrEmpty(windowsClientTextLibrarySettingsForcedLocale))
									{
										if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsForcedLocale, StringComparison.InvariantCultureIgnoreCase))
										    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsForcedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
										    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsForcedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
										{
											Logger.InfoFormat("The configured ForcedLocale '{0}' will be used for UI messages!", windowsClientTextLibrarySettingsForcedLocale);
											selectedLocale = windowsClientTextLibrarySettingsForcedLocale;
											Config.WindowsClientConfigOptions["SelectedLocale"] = selectedLocale;
										}
										else if (windowsClientTextLibrarySettingsForcedLocale.Contains("-")) // The configured locale could be different from the one found in the txt lib (e.g. en_GB vs en_dk)
										{
											windowsClientTextLibrarySettingsForcedLocale = windowsClientTextLibrarySettingsForcedLocale.Substring(0, windowsClientTextLibrarySettingsForcedLocale.IndexOf('-'));
											if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsForcedLocale, StringComparison.InvariantCultureIgnoreCase))
											    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsForcedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
											    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsForcedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
											{
												Logger.InfoFormat("The configured ForcedLocale '{0}' will be used for UI messages!", windowsClientTextLibrarySettingsForcedLocale);
												selectedLocale = windowsClientTextLibrarySettingsForcedLocale;
												Config.WindowsClientConfigOptions["SelectedLocale"] = selectedLocale;
											}
											else
											{
												Logger.WarnFormat("The configured ForceLocale '{0}' could not be used as this locale isn't configured in the text library!", windowsClientTextLibrarySettingsForcedLocale);
											}
										}
										else
										{
											Logger.WarnFormat("The configured ForceLocale '{0}' could not be used as this locale isn't configured in the text library!", windowsClientTextLibrarySettingsForcedLocale);
										}
									}
									else
									{
										Logger.DebugFormat("ForceLocale is not configured!");
									}
								}
								else
								{
									Logger.DebugFormat("ForceLocale is not configured!");
								}
							}
							else
							{
								Logger.DebugFormat("ForceLocale is not configured!");
							}
						}
						// The client-config ForcedLocale is checked whatever the block above
						// chose. Whenever it matches a library locale, it becomes the selected
						// locale.
						if (Config.ConfigOptionExistAndIsNotNull("ForcedLocale"))
						{
							string forcedLocale = Config.WindowsClientConfigOptions["ForcedLocale"];
							if (!string.IsNullOrEmpty(forcedLocale))
							{
								if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(forcedLocale, StringComparison.InvariantCultureIgnoreCase))
								    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(forcedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
								    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(forcedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
								{
									Logger.InfoFormat("The configured ForcedLocale '{0}' will be used for UI messages!", forcedLocale);
									selectedLocale = forcedLocale;
									Config.WindowsClientConfigOptions["SelectedLocale"] = selectedLocale;
								}
								else if (forcedLocale.Contains("-")) // The configured locale could be different from the one found in the txt lib (e.g. en_GB vs en_dk)
								{
									forcedLocale = forcedLocale.Substring(0, forcedLocale.IndexOf('-'));
									if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(forcedLocale, StringComparison.InvariantCultureIgnoreCase))
									    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(forcedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
									    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(forcedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
									{
										Logger.InfoFormat("The configured ForcedLocale '{0}' will be used for UI messages!", forcedLocale);
										selectedLocale = forcedLocale;
										Config.WindowsClientConfigOptions["SelectedLocale"] = selectedLocale;
									}
									else
									{
										Logger.WarnFormat("The configured ForceLocale '{0}' could not be used as this locale isn't configured in the text library!", forcedLocale);
									}
								}
								else
								{
									Logger.WarnFormat("The configured ForceLocale '{0}' could not be used as this locale isn't configured in the text library!", forcedLocale);
								}
							}
							else
							{
								Logger.DebugFormat("ForceLocale is not configured!");
							}
						}
						else
						{
							Logger.DebugFormat("ForceLocale is not configured!");
						}

						// Identify if the operating system locale can be used
						List<int> lcids = new List<int>();
						// LocaleIdentificationMethod sets the order of the three Windows sources.
						// 1 gives thread locale, user UI language, then system UI language. 2
						// gives system UI, user UI, then thread. 3, any other number, or a missing
						// or non-numeric value gives user UI, system UI, then thread.
						if (Config.ConfigOptionExistAndIsNotNull("LocaleIdentificationMethod") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["LocaleIdentificationMethod"]) && int.TryParse(Config.WindowsClientConfigOptions["LocaleIdentificationMethod"], out int localeIdentificationMethod))
						{
							if (localeIdentificationMethod == 1)
							{
								lcids = new List<int>() { 1, 3, 2 };
							}
							else if (localeIdentificationMethod == 2)
							{
								lcids = new List<int>() { 2, 3, 1 };
							}
							else if (localeIdentificationMethod == 3)
							{
								lcids = new List<int>() { 3, 2, 1 };
							}
							else
							{
								lcids = new List<int>() { 3, 2, 1 };
							}
						}
						else
						{
							lcids = new List<int>() { 3, 2, 1 };
						}

						// The first source whose LCID maps to a non-empty culture name is stored
						// as SystemIdentifiedLocale; for example 1033 yields "en-US". If no source
						// maps, the option keeps whatever value it held before this read.
						foreach (int lcidMethod in lcids)
						{
							ushort lcid = 3;
							if (lcidMethod == 1)
								lcid = WindowsApi.GetThreadLocale();
							else if (lcidMethod == 2)
								lcid = WindowsApi.GetSystemDefaultUILanguage();
							else if (lcidMethod == 3)
								lcid = WindowsApi.GetUserDefaultUILanguage();

							string localeName = GetLocaleNameFromLcid(lcid);
							if (!string.IsNullOrEmpty(localeName))
							{
								Config.WindowsClientConfigOptions["SystemIdentifiedLocale"] = localeName;
								break;
							}
						}

						// The operating-system locale is tried only when neither forced setting
						// produced a match.
						if (string.IsNullOrEmpty(selectedLocale))
						{
							if (Config.ConfigOptionExistAndIsNotNull("SystemIdentifiedLocale"))
							{
								string systemIdentifiedLocale = Config.WindowsClientConfigOptions["SystemIdentifiedLocale"];
								if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(systemIdentifiedLocale, StringComparison.InvariantCultureIgnoreCase))
								    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(systemIdentifiedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
								    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(systemIdentifiedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
								{
									Logger.InfoFormat("The SystemIdentifiedLocale '{0}' will be used for UI messages!", systemIdentifiedLocale);
									selectedLocale = systemIdentifiedLocale;
									Config.WindowsClientConfigOptions["SelectedLocale"] = selectedLocale;
								}
								else if (systemIdentifiedLocale.Contains("-")) // The configured locale could be different from the one found in the txt lib (e.g. en_GB vs en_dk)
								{
									systemIdentifiedLocale = systemIdentifiedLocale.Substring(0, systemIdentifiedLocale.IndexOf('-'));
									if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(systemIdentifiedLocale, StringComparison.InvariantCultureIgnoreCase))
									    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(systemIdentifiedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
									    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(systemIdentifiedLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
									{
										Logger.InfoFormat("The SystemIdentifiedLocale '{0}' will be used for UI messages!", systemIdentifiedLocale);
										selectedLocale = systemIdentifiedLocale;
										Config.WindowsClientConfigOptions["SelectedLocale"] = selectedLocale;
									}
									else
									{
										Logger.DebugFormat("The SystemIdentifiedLocale '{0}' could not be used as this locale isn't configured in the text library!", systemIdentifiedLocale);
									}
								}
								else
								{
									Logger.DebugFormat("The SystemIdentifiedLocale '{0}' could not be used as this locale isn't configured in the text library!", systemIdentifiedLocale);
								}
							}
						}

						// Identify if a manually configured default locale exist in the Text Library for use
						if (string.IsNullOrEmpty(selectedLocale))
						{
							if (WindowsClientTextLibrary.TextLibrarySettings != null)
							{
								if (!string.IsNullOrEmpty(WindowsClientTextLibrary.TextLibrarySettings.DefaultLocale) &&
								    (!WindowsClientTextLibrary.TextLibrarySettings.DefaultLocale.Equals("DefinedInWindowClientConfig")))
								{
									string windowsClientTextLibrarySettingsDefaultLocale = WindowsClientTextLibrary.TextLibrarySettings.DefaultLocale;
									if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsDefaultLocale, StringComparison.InvariantCultureIgnoreCase))
									    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsDefaultLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
									    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsDefaultLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
									{
										Logger.InfoFormat("The configured DefaultLocale '{0}' will be used for UI messages!", windowsClientTextLibrarySettingsDefaultLocale);
										selectedLocale = windowsClientTextLibrarySettingsDefaultLocale;
										Config.WindowsClientConfigOptions["SelectedLocale"] = windowsClientTextLibrarySettingsDefaultLocale;
									}
									else if (windowsClientTextLibrarySettingsDefaultLocale.Contains("-")) // The configured locale could be different from the one found in the txt lib (e.g. en_GB vs en_dk)
									{
										windowsClientTextLibrarySettingsDefaultLocale = windowsClientTextLibrarySettingsDefaultLocale.Substring(0, windowsClientTextLibrarySettingsDefaultLocale.IndexOf('-'));
										if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsDefaultLocale, StringComparison.InvariantCultureIgnoreCase))
										    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsDefaultLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
										    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsDefaultLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
										{
											Logger.InfoFormat("The configured DefaultLocale '{0}' will be used for UI messages!", windowsClientTextLibrarySettingsDefaultLocale);
											selectedLocale = windowsClientTextLibrarySettingsDefaultLocale;
											Config.WindowsClientConfigOptions["SelectedLocale"] = selectedLocale;
										}
										else
										{
											Logger.WarnFormat("The configured DefaultLocale '{0}' could not be used as this locale isn't configured in the text library!", windowsClientTextLibrarySettingsDefaultLocale);
										}
									}
									else
									{
										if (windowsClientTextLibrarySettingsDefaultLocale.Contains("-")) // The configured locale could be different from the one found in the txt lib (e.g. en_GB vs en_dk)
										{
											windowsClientTextLibrarySettingsDefaultLocale = windowsClientTextLibrarySettingsDefaultLocale.Substring(0, windowsClientTextLibrarySettingsDefaultLocale.IndexOf('-'));
										}

										if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsDefaultLocale, StringComparison.InvariantCultureIgnoreCase))
										    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsDefaultLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
										    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(windowsClientTextLibrarySettingsDefaultLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
										{
											Logger.InfoFormat("The configured DefaultLocale '{0}' will be used for UI messages!", windowsClientTextLibrarySettingsDefaultLocale);
											selectedLocale = windowsClientTextLibrarySettingsDefaultLocale;
											Config.WindowsClientConfigOptions["SelectedLocale"] = windowsClientTextLibrarySettingsDefaultLocale;
										}
										else
										{
											Logger.WarnFormat("The configured DefaultLocale '{0}' could not be used as this locale isn't configured in the text library!", windowsClientTextLibrarySettingsDefaultLocale);
										}
									}
								}
							}
						}
						// The client-config DefaultLocale is checked whatever was selected above.
						// Whenever it matches a library locale, it becomes the selected locale.
						if (Config.ConfigOptionExistAndIsNotNull("DefaultLocale"))
						{
							string defaultLocale = Config.WindowsClientConfigOptions["DefaultLocale"];
							if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(defaultLocale, StringComparison.InvariantCultureIgnoreCase))
							    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(defaultLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
							    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(defaultLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
							{
								Logger.InfoFormat("The configured DefaultLocale '{0}' will be used for UI messages!", defaultLocale);
								selectedLocale = defaultLocale;
								Config.WindowsClientConfigOptions["SelectedLocale"] = selectedLocale;
							}
							else if (defaultLocale.Contains("-")) // The configured locale could be different from the one found in the txt lib (e.g. en_GB vs en_dk)
							{
								defaultLocale = defaultLocale.Substring(0, defaultLocale.IndexOf('-'));
								if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(defaultLocale, StringComparison.InvariantCultureIgnoreCase))
								    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(defaultLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
								    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(defaultLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
								{
									Logger.InfoFormat("The configured DefaultLocale '{0}' will be used for UI messages!", defaultLocale);
									selectedLocale = defaultLocale;
									Config.WindowsClientConfigOptions["SelectedLocale"] = selectedLocale;
								}
								else
								{
									Logger.WarnFormat("The configured DefaultLocale '{0}' could not be used as this locale isn't configured in the text library!", defaultLocale);
								}
							}
							else
							{
								Logger.WarnFormat("The configured DefaultLocale '{0}' could not be used as this locale isn't configured in the text library!", defaultLocale);
							}
						}

						// If no locale has been assigned yet, use "en"
						if (string.IsNullOrEmpty(selectedLocale))
						{
							string fallbackLocale = "en";
							if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(fallbackLocale, StringComparison.InvariantCultureIgnoreCase))
							    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(fallbackLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
							    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(fallbackLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
							{
								Logger.Warn("Failed to identify a locale to match the configuration. The program will now use english texts as this is the hardcoded fallback logic!");
								selectedLocale = fallbackLocale;
								Config.WindowsClientConfigOptions["SelectedLocale"] = selectedLocale;
							}
							else
							{
								Logger.Warn("Failed to identify a locale to match the configuration and failed to locate texts for english which is the hardcoded fallback locale. The program will now use hardcoded texts but some texts might be mispelled and some texts might be incorrect or even missing!");
							}
						}
						
						// LocaleIdentified is raised only when some locale was found.
						if (!string.IsNullOrEmpty(selectedLocale))
							Config.FlowControl += FlowControls.LocaleIdentified;


						// Check if a base locale has been specified and should be used
						if (string.IsNullOrEmpty(baseLocale))
						{
							DLocale selectedLocaleInfo = WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(selectedLocale, StringComparison.InvariantCultureIgnoreCase));
							string preferredBaseLocale = "";
							// A locale without a BaseLocale leaves baseLocale empty, so only
							// English and the selected locale are layered. A given BaseLocale
							// passes through the same matching and hyphen-trimming rules as the
							// other candidates.
							if (!string.IsNullOrEmpty(selectedLocaleInfo.LocaleSettings.BaseLocale))
							{
								preferredBaseLocale = selectedLocaleInfo.LocaleSettings.BaseLocale;
								if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(preferredBaseLocale, StringComparison.InvariantCultureIgnoreCase))
								    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(preferredBaseLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
								    && WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(preferredBaseLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
								{
									Logger.InfoFormat("The Locale '{0}' will be used as BaseLocale for the selected locale!", preferredBaseLocale);
									baseLocale = preferredBaseLocale;
								}
								else if (preferredBaseLocale.Contains("-")) // The configured locale could be different from the one found in the txt lib (e.g. en_GB vs en_dk)
								{
									preferredBaseLocale = preferredBaseLocale.Substring(0, preferredBaseLocale.IndexOf('-'));
									if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals(preferredBaseLocale, StringComparison.InvariantCultureIgnoreCase)) 
										&& WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(preferredBaseLocale, StringComparison.InvariantCultureIgnoreCase)).Texts != null
										&& WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(preferredBaseLocale, StringComparison.InvariantCultureIgnoreCase)).Texts.Count > 0)
									{
										Logger.InfoFormat("The Locale '{0}' will be used as BaseLocale for the selected locale!", preferredBaseLocale);
										baseLocale = preferredBaseLocale;
									}
									else
									{
										Logger.WarnFormat("The configured BaseLocale '{0}' could not be used as this locale isn't configured in the text library!", preferredBaseLocale);
									}
								}
								else
								{
									Logger.WarnFormat("The configured BaseLocale '{0}' could not be used as this locale isn't configured in the text library!", preferredBaseLocale);
								}
							}
						}

						// First we copy the English locale from the text library into the text dictionary, then we copy the base locale (if any) and finally we copy the selected locale in the order needed to create a 'filled in dictionary'
						if (WindowsClientTextLibrary.Locales.Exists(x => x.LocaleSettings.Name.Equals("en")))
						{
							DLocale locale = WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals("en", StringComparison.InvariantCultureIgnoreCase));
							if ((locale != null) && (locale.Texts != null) && locale.Texts.Count > 0)
							{
								Logger.DebugFormat("Identified {0} english texts in the Text Library file", locale.Texts.Count);
								int counter = 0;
								foreach (DText text in locale.Texts)
								{
									// Within English, a repeated TextId keeps its first value.
									if (!TextDictionary.ContainsKey(text.TextId))
									{
										TextDictionary.Add(text.TextId, text.TextValue);
										counter += 1;
									}
								}

								Logger.DebugFormat("Copied {0} english texts from the Text Library file into the internal text dictionary", counter);
							}
						}

						// The base locale is layered only when it differs from both "en" and the
						// selected locale. If English texts are already present, base texts only
						// replace existing keys and skip ids unknown to English; if the dictionary
						// is empty, every base text is added. Example: English {A:"Hi", B:"Bye"}
						// with base {A:"Hoi", C:"X"} gives {A:"Hoi", B:"Bye"}.
						if (!string.IsNullOrEmpty(baseLocale) && (!baseLocale.Equals("en", StringComparison.InvariantCultureIgnoreCase)) && (!baseLocale.Equals(selectedLocale, StringComparison.InvariantCultureIgnoreCase)))
						{
							// Check if more config options is missing to make sure we keep all possible configuration options configured despite which locale is used as the primary locale
							bool continueOnNotFound = TextDictionary.Count > 0;

							DLocale locale = WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(baseLocale, StringComparison.InvariantCultureIgnoreCase));
							if ((locale != null) && (locale.Texts != null) && locale.Texts.Count > 0)
							{
								Logger.DebugFormat("Identified {0} base locale texts in the Text Library file", locale.Texts.Count);
								int counter = 0;
								foreach (DText text in locale.Texts)
								{
									if (TextDictionary.ContainsKey(text.TextId))
									{
										TextDictionary[text.TextId] = text.TextValue;
										counter += 1;
									}
									else
									{
										if (!continueOnNotFound)
										{
											TextDictionary.Add(text.TextId, text.TextValue);
											counter += 1;
										}
									}
								}

								Logger.DebugFormat("Copied {0} base locale texts from the Text Library file into the internal text dictionary", counter);
							}
						}

						// The selected locale is layered last by the same rule: existing keys are
						// replaced, and new ids are added only if the dictionary was empty. For
						// "en" this step is skipped because English was already copied.
						if (!selectedLocale.Equals("en", StringComparison.InvariantCultureIgnoreCase))
						{
							// Check if more config options is missing to make sure we keep all possible configuration options configured despite which locale is used as the primary locale
							bool continueOnNotFound = TextDictionary.Count > 0;

							DLocale locale = WindowsClientTextLibrary.Locales.First(x => x.LocaleSettings.Name.Equals(selectedLocale, StringComparison.InvariantCultureIgnoreCase));
							if ((locale != null) && (locale.Texts != null) && locale.Texts.Count > 0)
							{
								Logger.DebugFormat("Identified {0} localized texts in the Text Library file", locale.Texts.Count);
								int counter = 0;
								foreach (DText text in locale.Texts)
								{
									if (TextDictionary.ContainsKey(text.TextId))
									{
										TextDictionary[text.TextId] = text.TextValue;
										counter += 1;
									}
									else
									{
										if (!continueOnNotFound)
										{
											TextDictionary.Add(text.TextId, text.TextValue);
											counter += 1;
										}
									}
								}

								Logger.DebugFormat("Copied {0} localized texts from the Text Library file into the internal text dictionary", counter);
							}
						}
					}

					#endregion

					// Reached both after a full build and after a failed file check that left the
					// dictionary empty; TextLoaded is raised in either case.
					Config.FlowControl += FlowControls.TextLoaded;
				}
				catch (Exception)
				{
					// Any exception outside the file checks, for example in locale resolution,
					// withdraws TextLoaded. The dictionary keeps whatever had been filled in
					// before the failure.
					Config.FlowControl -= FlowControls.TextLoaded;
				}
			}
		}

		/// <summary>
		/// Handles the watcher's Changed event. forceRead skips the already-loaded shortcut, so the
		/// edited file is re-read and revalidated.
		/// </summary>
		private static void OnTextLibraryFileChanged(object source, FileSystemEventArgs e)
		{
			ReadTextLibrary(forceRead:true);
		}

		/// <summary>
		/// Receives events from both validation passes in ReadTextLibrary. It only sets the
		/// matching flag and logs, catching its own exceptions, so the decision to abort stays with
		/// the asserts after doc.Validate. Line and position are logged only when the event carries
		/// an exception.
		/// </summary>
		private static void ValidationCallBack(object sender, ValidationEventArgs args)
		{
			using (Tracer.GetTracer(Logger))
			{
				try
				{
					switch (args.Severity)
					{
						case XmlSeverityType.Error:
							WindowsClientTextLibraryHasErrors = true;
							if (args.Exception != null)
							{
								Logger.ErrorFormat("Error at validation of XML! Details: [Severity: {0}], [Message: {1}], [LineNumber: {2}], [LinePosition: {3}]", args.Severity, args.Message, args.Exception.LineNumber, args.Exception.LinePosition);
							}
							else
							{
								Logger.ErrorFormat("Error at validation of XML! Details: [Severity: {0}], [Message: {1}]", args.Severity, args.Message);
							}

							break;

						case XmlSeverityType.Warning:
							WindowsClientTextLibraryHasWarnings = true;
							if (args.Exception != null)
							{
								Logger.WarnFormat("Warning at validation of XML! Details: [Severity: {0}], [Message: {1}], [LineNumber: {2}], [LinePosition: {3}]", args.Severity, args.Message, args.Exception.LineNumber, args.Exception.LinePosition);
							}
							else
							{
								Logger.WarnFormat("Warning at validation of XML! Details: [Severity: {0}], [Message: {1}]", args.Severity, args.Message);
							}
							break;
					}
				}
				catch (Exception ex)
				{
					Logger.Error("An Exception occurred!", ex);
				}
			}
		}

		/// <summary>
		/// Returns the dictionary text for textKey, or hardcodedText when the key is absent. In
		/// either case each two-character sequence of a backslash followed by n becomes
		/// Environment.NewLine, so "One\nTwo" stored with a literal backslash turns into two lines.
		/// A null key or a null fallback throws inside, and the method returns "TextError" instead.
		/// </summary>
		internal static string GetText(string textKey, string hardcodedText = "")
		{
			using (Tracer.GetTracer(Logger))
			{
				try
				{
					if (TextDictionary.ContainsKey(textKey))
					{
						return TextDictionary[textKey].Replace("\\n", Environment.NewLine);
					}
					else
					{
						return hardcodedText.Replace("\\n", Environment.NewLine);
					}
				}
				catch (Exception)
				{
					return "TextError";
				}
			}
		}

		/// <summary>
		/// Maps a Windows LCID to a culture name through CultureInfo; for example 1031 gives
		/// "de-DE". An LCID the runtime does not know throws CultureNotFoundException and returns
		/// null here, while the invariant culture gives an empty name. The caller treats both null
		/// and empty as no match.
		/// </summary>
		internal static string GetLocaleNameFromLcid(ushort lcid)
		{
			using (Tracer.GetTracer(Logger))
			{
				try
				{
					return new CultureInfo(lcid).Name;
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		#endregion
	}
}
