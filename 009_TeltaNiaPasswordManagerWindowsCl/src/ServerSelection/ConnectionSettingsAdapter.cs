/*
 * Parses a binary connection-settings blob into editable proxy and auto-configuration properties
 * and can serialise them back. The constructor copies the input and reads a flags byte from the
 * header. It then reads three strings in order: proxy address, exception list and auto-config
 * address. Each string is a 4-byte length in BitConverter's byte order followed by that many UTF-8
 * bytes, and whatever follows them is kept unparsed. GetRawData rebuilds the blob from the
 * original header bytes, the current property values and the kept tail, so callers change
 * properties between the two calls.
 */
using System;
using System.Collections;

namespace TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection {
	internal class ConnectionSettingsAdapter {
		/// <summary>
		/// Private copy of the input; GetRawData takes header bytes from it, so later changes to
		/// the caller's array have no effect.
		/// </summary>
		private byte[] RawData;
		private byte[] First12;
		private byte[] Remaining;
		/// <summary>
		/// Offset of the next unread byte, advanced by GetLength and GetString while the
		/// constructor parses.
		/// </summary>
		private int _readingPosition;

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _zAutoConfigAddress;
		public string AutoConfigAddress {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zAutoConfigAddress;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				_zAutoConfigAddress = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _zAutoConfigAutoDetect;
		public bool AutoConfigAutoDetect {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zAutoConfigAutoDetect;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				_zAutoConfigAutoDetect = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _zAutoConfigUseScript;
		public bool AutoConfigUseScript {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zAutoConfigUseScript;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				_zAutoConfigUseScript = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _zProxyServerUse;
		public bool ProxyServerUse {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zProxyServerUse;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				_zProxyServerUse = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _zProxyServerAddress;
		public string ProxyServerAddress {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zProxyServerAddress;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				_zProxyServerAddress = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _zProxyServerBypassLocal;
		public bool ProxyServerBypassLocal {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zProxyServerBypassLocal;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				_zProxyServerBypassLocal = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private bool _zServerUseSameAddress;
		public bool ServerUseSameAddress {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zServerUseSameAddress;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				_zServerUseSameAddress = value;
			}
		}

		[System.Diagnostics.DebuggerBrowsable (System.Diagnostics.DebuggerBrowsableState.Never)]
		private string _zExceptions;
		public string Exceptions {
			[System.Diagnostics.DebuggerStepThrough]
			get {
				return _zExceptions;
			}
			[System.Diagnostics.DebuggerStepThrough]
			set {
				_zExceptions = value;
			}
		}

		/// <summary>
		/// rawData must not be null and must hold the header and all three length-prefixed strings;
		/// otherwise Array.Copy, BitConverter or Encoding.GetString throw.
		/// </summary>
		public ConnectionSettingsAdapter (byte[] rawData) {
			RawData = new byte[rawData.Length];
			Array.Copy (rawData, RawData, rawData.Length);

			_readingPosition = 0;

			First12 = new byte[12];
			// The compound assignment moves the reading position to 12, so the first string's
			// length is read from offset 12.
			Array.Copy (rawData, _readingPosition += 12, First12, 0, 12);

			// BitArray numbers bits from the least significant, so flags[1] is the 2s bit. For
			// example, a byte of 0x0B (binary 1011) gives ProxyServerUse true, AutoConfigUseScript
			// false and AutoConfigAutoDetect true.
			BitArray flags = new BitArray (new byte[] { rawData[8] });
			// bit 1 is proxyServerUse
			ProxyServerUse = flags[1];
			// bit 2 is autoConfigUseScript
			AutoConfigUseScript = flags[2];
			AutoConfigAutoDetect = flags[3];

			ProxyServerAddress = GetString ();
			// True when the address has at most one non-empty ';' entry: "a:80" gives true, while
			// "http=a:80;https=b:443" gives false.
			string[] servers = ProxyServerAddress.Split (new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			ServerUseSameAddress = servers.Length <= 1;
			string[] splitted = GetString ().Split (new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();

			ProxyServerBypassLocal = false;
			// Only a trailing "<local>" entry is turned into ProxyServerBypassLocal. For example,
			// "x;;y;<local>" gives Exceptions "x;y" with bypass true, because empty entries are
			// dropped, while a "<local>" in any other position stays in Exceptions.
			if (splitted.Length > 0) {
				int len = splitted.Length;
				if ("<local>".Equals (splitted[len - 1])) {
					ProxyServerBypassLocal = true;
					len--;
				}

				for (int i = 0; i < len; i++) {
					if (sb.Length > 0) {
						sb.Append (";");
					}
					sb.Append (splitted[i]);
				}
			}

			Exceptions = sb.ToString ();
			AutoConfigAddress = GetString ();

			// Everything after the third string is kept byte for byte and appended by GetRawData.
			int remainLength = rawData.Length - _readingPosition;
			Remaining = new byte[remainLength];
			Array.Copy (rawData, _readingPosition, Remaining, 0, remainLength);
		}

		/// <summary>
		/// Bytes 0 to 11 come from RawData, except byte 4, which is incremented, and byte 8, whose
		/// bits 1 to 3 take the flag properties. The strings are written from the current
		/// properties, so their lengths may differ from the input. ProxyServerAddress, Exceptions
		/// and AutoConfigAddress must not be null.
		/// </summary>
		public byte[] GetRawData () {
			System.Collections.Generic.List<byte> result = new System.Collections.Generic.List<byte> ();

			result.Add (RawData[0]);
			result.Add (RawData[1]);
			result.Add (RawData[2]);
			result.Add (RawData[3]);
			// In the default unchecked context the cast keeps the low 8 bits, so 255 wraps to 0.
			result.Add ((byte)(RawData[4] + 1));
			result.Add (RawData[5]);
			result.Add (RawData[6]);
			result.Add (RawData[7]);

			// Starting from the original byte keeps bits 0 and 4 to 7 unchanged.
			BitArray flags = new BitArray (new byte[] { RawData[8] });
			flags[1] = ProxyServerUse;
			flags[2] = AutoConfigUseScript;
			flags[3] = AutoConfigAutoDetect;

			// Reassembles the byte by giving bit i the value 2 to the power i; for example, an
			// original 0x01 with only ProxyServerUse set gives 1 | 2 = 3.
			int value = 1;
			int res = 0;
			foreach (object t in flags) {
				if ((bool)t) {
					res |= value;
				}
				value <<= 1;
			}
			result.Add ((byte)res);

			result.Add (RawData[9]);
			result.Add (RawData[10]);
			result.Add (RawData[11]);

			AddString (result, ProxyServerAddress);

			string exceptionString;
			// Puts "<local>" back at the end, mirroring the constructor, so a parse and rebuild
			// without edits keeps a trailing "<local>"; empty entries dropped while parsing are
			// not restored.
			if (ProxyServerBypassLocal) {
				if (Exceptions.Length > 0) {
					exceptionString = Exceptions + ";<local>";
				} else {
					exceptionString = "<local>";
				}
			} else {
				exceptionString = Exceptions;
			}

			AddString (result, exceptionString);
			AddString (result, AutoConfigAddress);

			result.AddRange (Remaining);
			return result.ToArray ();
		}

		/// <summary>
		/// Lists each property on its own CRLF-separated line; the raw bytes are not included.
		/// </summary>
		public override string ToString () {
			System.Text.StringBuilder sb = new System.Text.StringBuilder ();

			sb.Append ("AutoConfigAddress: ").Append (AutoConfigAddress);
			sb.Append ("\r\n").Append ("AutoConfigAutoDetect: ").Append (AutoConfigAutoDetect);
			sb.Append ("\r\n").Append ("AutoConfigUseScript: ").Append (AutoConfigUseScript);
			sb.Append ("\r\n").Append ("Exceptions: ").Append (Exceptions);
			sb.Append ("\r\n").Append ("ProxyServerAddress: ").Append (ProxyServerAddress);
			sb.Append ("\r\n").Append ("ProxyServerBypassLocal: ").Append (ProxyServerBypassLocal);
			sb.Append ("\r\n").Append ("ProxyServerUse: ").Append (ProxyServerUse);
			sb.Append ("\r\n").Append ("ServerUseSameAddress: ").Append (ServerUseSameAddress);

			return sb.ToString ();
		}

		/// <summary>
		/// Reads a 4-byte int at the reading position in BitConverter's byte order, which follows
		/// the machine, and moves past it.
		/// </summary>
		private int GetLength () {
			int retVal = BitConverter.ToInt32 (RawData, _readingPosition);
			_readingPosition += 4;

			return retVal;
		}

		/// <summary>
		/// The length is a byte count, not a character count; a length of 0 gives an empty string.
		/// </summary>
		private string GetString () {
			int bodyLength = GetLength ();
			string retVal = System.Text.Encoding.UTF8.GetString (RawData, _readingPosition, bodyLength);
			_readingPosition += bodyLength;

			return retVal;
		}

		/// <summary>
		/// Inverse of GetString: writes the UTF-8 byte count (for example, 2 for "é") in
		/// BitConverter's byte order, followed by the bytes.
		/// </summary>
		private static void AddString (System.Collections.Generic.List<byte> target, string value) {
			byte[] targetValue = System.Text.Encoding.UTF8.GetBytes (value);
			byte[] targetValueLength = BitConverter.GetBytes (targetValue.Length);
			target.AddRange (targetValueLength);
			target.AddRange (targetValue);
		}
	}
}
