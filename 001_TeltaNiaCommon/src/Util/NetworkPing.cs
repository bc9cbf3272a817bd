/*
 * Pings a host through the WMI Win32_PingStatus class and records the outcome in two properties.
 * Ping builds a WQL condition on the address, reads the first result object, maps its numeric
 * status to text and returns true only when that status is zero. A ManagementException stores the
 * exception's error code and message and yields false. When the query returns no object or a null
 * status, the properties keep whatever an earlier call left there.
 */
using System.Diagnostics;
using System.Management;

namespace TeltaNia.Common.Util
{
	public class NetworkPing
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int StatusCode { get; protected set; }
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public string StatusMessage { get; protected set; }

		public bool Ping(string Target)
		{
			// Backslashes are doubled before quotes are escaped, so the backslash added for a
			// quote is not doubled again; a null target becomes an empty string.
			var escapedTarget = (Target ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
			var pingQuery = string.Concat("(" + string.Format("Address='{0}'", escapedTarget) + ") ");
			var searcher = new ManagementObjectSearcher(new SelectQuery("Win32_PingStatus", pingQuery));

			try
			{
				// Only the first returned object is examined, because the loop body always
				// returns; with no objects the method falls through to false.
				foreach (var obj in searcher.Get())
				{
					if (obj["StatusCode"] != null)
					{
						var status = (uint)obj["StatusCode"];
						StatusCode = (int)status;
						// Any code outside the listed cases gets "General Failure*", which keeps
						// it apart from the explicit 11050 text.
						switch (status)
						{
							case 0:
								StatusMessage = "Success";
								break;
							case 11001:
								StatusMessage = "Buffer Too Small";
								break;
							case 11002:
								StatusMessage = "Destination Net Unreachable";
								break;
							case 11003:
								StatusMessage = "Destination Host Unreachable";
								break;
							case 11004:
								StatusMessage = "Destination Protocol Unreachable";
								break;
							case 11005:
								StatusMessage = "Destination Port Unreachable";
								break;
							case 11006:
								StatusMessage = "No Resources";
								break;
							case 11007:
								StatusMessage = "Bad Option";
								break;
							case 11008:
								StatusMessage = "Hardware Error";
								break;
							case 11009:
								StatusMessage = "Packet Too Big";
								break;
							case 11010:
								StatusMessage = "Request Timed Out";
								break;
							case 11011:
								StatusMessage = "Bad Request";
								break;
							case 11012:
								StatusMessage = "Bad Route";
								break;
							case 11013:
								StatusMessage = "TimeToLive Expired Transit";
								break;
							case 11014:
								StatusMessage = "TimeToLive Expired Reassembly";
								break;
							case 11015:
								StatusMessage = "Parameter Problem";
								break;
							case 11016:
								StatusMessage = "Source Quench";
								break;
							case 11017:
								StatusMessage = "Option Too Big";
								break;
							case 11018:
								StatusMessage = "Bad Destination";
								break;
							case 11032:
								StatusMessage = "Negotiating IPSEC";
								break;
							case 11050:
								StatusMessage = "General Failure";
								break;
							default:
								StatusMessage = "General Failure*";
								break;
						}
					}

					return obj["StatusCode"] != null && (uint)obj["StatusCode"] == 0;

				}
			}
			catch (ManagementException me)
			{
				// ErrorCode is a ManagementStatus enum, so the stored value is its numeric member.
				StatusCode = (int)me.ErrorCode;
				StatusMessage = me.Message;
			}
			return false;
		}
	}
}
