/*
 * Reads a server-selection XML file and exposes each config/services/service element as a
 * ConfigRecord, whose properties hold the node lists and timeout selected from that element.
 * Configuration.GetEnumerator loads the file again on every call. Unless DisableLowercaseConfig is
 * set, it lowercases all tag markup and reparses the text, then passes the document to an
 * Enumerator. The Enumerator walks the service nodes and builds a ConfigRecord only when Current
 * is read, reusing it until MoveNext moves on. Every XPath query uses lowercase element names, so
 * the tags must be lowercase for the queries to match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;
using TeltaNia.Common.Util;
using TeltaNia.Common.Config;

namespace TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection {
	/// <summary>
	/// Built from one service element; each query runs once in the constructor, and every property
	/// setter is private, so the properties are assigned only there.
	/// </summary>
	public sealed class ConfigRecord {
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private XmlNodeList _zProbe;
		public XmlNodeList Probes {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zProbe;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zProbe = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private XmlNodeList _zWebProbe;
		public XmlNodeList WebProbes {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zWebProbe;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zWebProbe = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private XmlNodeList _zNetworks;
		public XmlNodeList Networks {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zNetworks;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zNetworks = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private XmlNodeList _zDefaultGateways;
		public XmlNodeList DefaultGateways {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zDefaultGateways;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zDefaultGateways = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private XmlNodeList _zDnsSuffixes;
		public XmlNodeList DnsSuffixes {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zDnsSuffixes;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zDnsSuffixes = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private XmlNodeList _zDnsServers;
		public XmlNodeList DnsServers {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zDnsServers;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zDnsServers = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private XmlNodeList _zDhcpServers;
		public XmlNodeList DhcpServers {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zDhcpServers;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zDhcpServers = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private int _zServerTimeout;
		public int ServerTimeout {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zServerTimeout;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zServerTimeout = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private XmlNodeList _zServers;
		public XmlNodeList Servers {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zServers;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zServers = value;
			}
		}

		/// <summary>
		/// Each list comes from a relative path built by XPathBuilder; for example, Conditions,
		/// Pings, Ping gives conditions/pings/ping under configRecord. A path that matches nothing
		/// gives an empty list. configRecord must not be null, and helper is used only when a
		/// servers element is present.
		/// </summary>
		public ConfigRecord (XmlNode configRecord, IHelper helper) {
			string path = XPathBuilder (
				ConfigurationKeywords.Conditions,
				ConfigurationKeywords.Pings,
				ConfigurationKeywords.Ping);
			Probes = configRecord.SelectNodes (path);

			path = XPathBuilder (
				ConfigurationKeywords.Conditions,
				ConfigurationKeywords.WebProbes,
				ConfigurationKeywords.WebProbe);
			WebProbes = configRecord.SelectNodes (path);

			path = XPathBuilder (
				ConfigurationKeywords.Conditions,
				ConfigurationKeywords.Networks,
				ConfigurationKeywords.Network);
			Networks = configRecord.SelectNodes (path);

			path = XPathBuilder (
				ConfigurationKeywords.Conditions,
				ConfigurationKeywords.DefaultGateways,
				ConfigurationKeywords.DefaultGateway);
			DefaultGateways = configRecord.SelectNodes (path);

			path = XPathBuilder (
				ConfigurationKeywords.Conditions,
				ConfigurationKeywords.DnsSuffixes,
				ConfigurationKeywords.DnsSuffix);
			DnsSuffixes = configRecord.SelectNodes (path);

			path = XPathBuilder (
				ConfigurationKeywords.Conditions,
				ConfigurationKeywords.DnsServers,
				ConfigurationKeywords.DnsServer);
			DnsServers = configRecord.SelectNodes (path);

			path = XPathBuilder (
				ConfigurationKeywords.Conditions,
				ConfigurationKeywords.DhcpServers,
				ConfigurationKeywords.DhcpServer);
			DhcpServers = configRecord.SelectNodes (path);

			path = XPathBuilder (ConfigurationKeywords.Servers);
			// ServerTimeout is assigned only when a servers element exists; without one it keeps
			// the int default of 0.
			XmlNode serversElement = configRecord.SelectSingleNode (path);
			if (serversElement != null) {
				string serverTimeout = helper.GetAttributeValue (serversElement, ConfigurationKeywords.Timeout, false);
				int timeOutValue;
				// Falls back to 5 when the attribute text doesn't parse as an int, for example
				// "abc", an empty string or null; "10" gives 10.
				ServerTimeout = int.TryParse (serverTimeout, out timeOutValue) ? timeOutValue : 5;
			}

			// Queried relative to the service node rather than serversElement, so it runs whether
			// or not that element exists; without one it matches nothing.
			path = XPathBuilder (ConfigurationKeywords.Servers, ConfigurationKeywords.Server);
			Servers = configRecord.SelectNodes (path);
		}

		/// <summary>
		/// Formatting is left to ToStringSupport; the flags ask it to cover both private and public
		/// members.
		/// </summary>
		public override string ToString () {
			return new ToStringSupport () {
				Inheritance = ToStringSupportFlags.Inheritance.All,
				Kind = ToStringSupportFlags.Kind.All,
				PF = ToStringSupportFlags.PF.All,
				Scope = ToStringSupportFlags.Scope.Private | ToStringSupportFlags.Scope.Public
			}.ToString (this);
		}

		/// <summary>
		/// Joins the lowercased enum member names with '/' and no leading slash, so the path is
		/// relative to the node it is run against; an empty sequence gives an empty string. It
		/// matches only if the document's tags are lowercase too.
		/// </summary>
		private static string XPathBuilder (IEnumerable<ConfigurationKeywords> @params)
		{
			string retVal = string.Empty;
			foreach (ConfigurationKeywords param in @params) {
				if (retVal.Length > 0) {
					retVal += @"/";
				}

				retVal += param.ToString ().ToLower ();
			}

			return retVal;
		}

		/// <summary>
		/// The fixed-arity overloads only wrap their arguments in an array for the sequence
		/// version.
		/// </summary>
		private static string XPathBuilder (ConfigurationKeywords param1, ConfigurationKeywords param2, ConfigurationKeywords param3)
		{
			return XPathBuilder (new ConfigurationKeywords[] { param1, param2, param3, });
		}

		private static string XPathBuilder (ConfigurationKeywords param1, ConfigurationKeywords param2)
		{
			return XPathBuilder (new ConfigurationKeywords[] { param1, param2, });
		}

		private static string XPathBuilder (ConfigurationKeywords param1)
		{
			return XPathBuilder (new ConfigurationKeywords[] { param1, });
		}
	}

	/// <summary>
	/// Enumerable view over the file at ConfigFile; it keeps no parsed state, so each enumeration
	/// rereads the file and sees its current contents.
	/// </summary>
	public sealed class Configuration :IEnumerable<ConfigRecord> {
		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private Uri _zConfigFile;
		public Uri ConfigFile {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zConfigFile;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zConfigFile = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private IHelper _zHelper;
		public IHelper Helper {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zHelper;
			}
			[System.Diagnostics.DebuggerStepThrough]
			private set {
				_zHelper = value;
			}
		}

		/// <summary>
		/// Only stores the arguments; the file isn't opened until GetEnumerator, so a missing or
		/// malformed file shows up there.
		/// </summary>
		public Configuration (Uri configFile, IHelper helper) {
			ConfigFile = configFile;
			Helper = helper;
		}

		/// <summary>
		/// Iterates the service nodes of an already loaded document. Because the constructor calls
		/// Reset, a new instance sits before the first node, and MoveNext must be called before
		/// Current.
		/// </summary>
		public sealed class Enumerator :IEnumerator<ConfigRecord> {
			private ConfigRecord _zCurrent;
			private XmlNode _zCurrentXml;
			/// <summary>
			/// Throws once Dispose has run or if no node list was obtained. The record is cached
			/// together with its node, and the node comparison rebuilds it when the underlying
			/// position has changed without MoveNext clearing the cache, as after Reset.
			/// </summary>
			public ConfigRecord Current {
				get {
					if (InternalEnumerator == null)
						throw new InvalidOperationException ();

					object current = InternalEnumerator.Current;
					if (current != null) {
						if (_zCurrent == null || !current.Equals (_zCurrentXml)) {
							_zCurrentXml = (XmlNode)current;
							_zCurrent = new ConfigRecord (_zCurrentXml, Helper);
						}
					}

					return _zCurrent;
				}
			}

			#region IDisposable Members
			/// <summary>
			/// Afterwards MoveNext returns false and Current throws, because both depend on
			/// InternalEnumerator being non-null.
			/// </summary>
			public void Dispose () {
				ItemList = null;
				InternalEnumerator = null;
			}
			#endregion

			#region IEnumerator Members

			object IEnumerator.Current {
				get {
					return Current;
				}
			}

			/// <summary>
			/// Clearing the cached record makes the next Current read build a record for the new
			/// node.
			/// </summary>
			public bool MoveNext () {
				if (InternalEnumerator == null) {
					return false;
				}

				_zCurrent = null;
				return InternalEnumerator.MoveNext ();
			}

			/// <summary>
			/// Reruns the query on the stored document and starts a fresh underlying enumerator;
			/// nothing is reloaded from disk, so a second pass sees the same content as the first.
			/// </summary>
			public void Reset () {
				ItemList = TargetConfiguration.SelectNodes (@"config/services/service");
				if(ItemList != null) {
					InternalEnumerator = ItemList.GetEnumerator ();
				}
			}
			#endregion

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			private IEnumerator _zInternalEnumerator;
			/// <summary>
			/// Set only by the constructor through Reset, and by Dispose.
			/// </summary>
			public IEnumerator InternalEnumerator {
				[System.Diagnostics.DebuggerStepThrough]
				get {
					return _zInternalEnumerator;
				}
				[System.Diagnostics.DebuggerStepThrough]
				private set {
					_zInternalEnumerator = value;
				}
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			private XmlNodeList _zItemList;
			public XmlNodeList ItemList {
				[System.Diagnostics.DebuggerStepThrough]
				get {
					return _zItemList;
				}
				[System.Diagnostics.DebuggerStepThrough]
				private set {
					_zItemList = value;
				}
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			private XmlDocument _zTargetConfiguration;
			public XmlDocument TargetConfiguration {
				[System.Diagnostics.DebuggerStepThrough]
				get {
					return _zTargetConfiguration;
				}
				[System.Diagnostics.DebuggerStepThrough]
				private set {
					_zTargetConfiguration = value;
				}
			}

			[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
			private IHelper _zHelper;
			public IHelper Helper {
				[System.Diagnostics.DebuggerStepThrough]
				get {
					return _zHelper;
				}
				[System.Diagnostics.DebuggerStepThrough]
				private set {
					_zHelper = value;
				}
			}

			/// <summary>
			/// helper is passed unchanged to every ConfigRecord that Current builds.
			/// </summary>
			public Enumerator (XmlDocument targetConfiguration, IHelper helper) {
				TargetConfiguration = targetConfiguration;
				Helper = helper;
				Reset ();
			}
		}

		/// <summary>
		/// Read once through ConfigBoolean during static initialisation, so a later change to the
		/// setting isn't seen while this process runs.
		/// </summary>
		private static readonly bool DisableLowercaseConfig = new ConfigBoolean ("DisableLowercaseConfig", false).Value ();
		/// <summary>
		/// Each call loads ConfigFile.LocalPath, so ConfigFile needs a local path, and
		/// XmlDocument.Load errors surface here rather than in MoveNext.
		/// </summary>
		public IEnumerator<ConfigRecord> GetEnumerator () {
			IEnumerator<ConfigRecord> retVal;
			XmlDocument targetConfiguration = new XmlDocument ();
			targetConfiguration.Load (ConfigFile.LocalPath);

			if (DisableLowercaseConfig) {
				retVal = new Enumerator (targetConfiguration, Helper);
			} else {
				// To fix the issue convert all tags to lowercase
				// http://support.microsoft.com/kb/316059
				MatchEvaluator toLower = new MatchEvaluator (ToLower);
				// The pattern matches each run between '<' and '>' that contains no angle
				// brackets, meaning each tag, and lowercases all of it, attribute values included,
				// while leaving text between tags alone. For example, <Service Name="A"> becomes
				// <service name="a">. Reparsing the text gives the Enumerator element names that
				// match ConfigRecord's lowercase paths.
				string content = Regex.Replace (targetConfiguration.OuterXml, @"<[^<>]+>", toLower, RegexOptions.Multiline | RegexOptions.Singleline);

				XmlDocument targetConfiguration1 = new XmlDocument ();
				targetConfiguration1.LoadXml (content);

				retVal = new Enumerator (targetConfiguration1, Helper);
			}

			return retVal;
		}

		/// <summary>
		/// MatchEvaluator target for the regex above; string.ToLower uses the current culture.
		/// </summary>
		private static string ToLower (Match m) {
			return m.Value.ToLower ();
		}

		#region IEnumerable Members
		/// <summary>
		/// The non-generic form forwards to the generic one, so it also reloads the file.
		/// </summary>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator () {
			return GetEnumerator ();
		}
		#endregion
	}
}
