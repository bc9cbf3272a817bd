/*
 * Holds the IP configuration that one network interface reports: gateways, DHCP and DNS servers,
 * the DNS suffix and the unicast addresses. The constructor fills every property from the
 * adapter's GetIPProperties, and the private setters mean nothing outside the class can replace
 * them later. ToString walks each list into a labelled ToStringUtil group to build a one-line
 * diagnostic description of the adapter.
 */
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;
using TeltaNia.Common.Util;
// ReSharper disable StringLiteralTypo

namespace TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection
{
	public sealed class FPAdapter
	{
		/// <summary>
		/// Backing fields are hidden from the debugger so that only the public properties show in
		/// watch windows.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private NetworkInterface _zBaseAdapter;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private UnicastIPAddressInformationCollection _zClientIpAddressList;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private GatewayIPAddressInformationCollection _zClientDefaultGatewayList;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IPAddressCollection _zClientDnsServerList;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private IPAddressCollection _zClientDhcpServerList;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private FPDnsSuffix _zClientDnsSuffix;

		public NetworkInterface BaseAdapter
		{
			[DebuggerStepThrough]
			get { return _zBaseAdapter; }
			[DebuggerStepThrough]
			private set { _zBaseAdapter = value; }
		}

		public UnicastIPAddressInformationCollection IpAddressList
		{
			[DebuggerStepThrough]
			get { return _zClientIpAddressList; }
			[DebuggerStepThrough]
			private set { _zClientIpAddressList = value; }
		}

		public GatewayIPAddressInformationCollection DefaultGatewayList
		{
			[DebuggerStepThrough]
			get { return _zClientDefaultGatewayList; }
			[DebuggerStepThrough]
			private set { _zClientDefaultGatewayList = value; }
		}

		public IPAddressCollection DnsServerList
		{
			[DebuggerStepThrough]
			get { return _zClientDnsServerList; }
			[DebuggerStepThrough]
			private set { _zClientDnsServerList = value; }
		}

		public IPAddressCollection DhcpServerList
		{
			[DebuggerStepThrough]
			get { return _zClientDhcpServerList; }
			[DebuggerStepThrough]
			private set { _zClientDhcpServerList = value; }
		}

		public FPDnsSuffix DnsSuffix
		{
			[DebuggerStepThrough]
			get { return _zClientDnsSuffix; }
			[DebuggerStepThrough]
			private set { _zClientDnsSuffix = value; }
		}

		/// <summary>
		/// The adapter must not be null, because the first GetIPProperties call would throw;
		/// GetIPProperties is called separately for each list it reads.
		/// </summary>
		public FPAdapter(NetworkInterface adapter)
		{
			BaseAdapter = adapter;

			DefaultGatewayList = adapter.GetIPProperties().GatewayAddresses;
			DhcpServerList = adapter.GetIPProperties().DhcpServerAddresses;
			DnsServerList = adapter.GetIPProperties().DnsAddresses;

			var dnsSuffix = adapter.GetIPProperties().DnsSuffix;
			// DnsSuffix stays null whenever StringUtil.IsValid rejects the reported suffix, so
			// callers must check it before use.
			DnsSuffix = StringUtil.IsValid(dnsSuffix) ? new FPDnsSuffix(dnsSuffix) : null;

			IpAddressList = adapter.GetIPProperties().UnicastAddresses;
		}

		/// <summary>
		/// Output order is Description, GW, DHCP, DNS, IP; each group is built as its own
		/// ToStringUtil, and its text is added even when its collection is empty.
		/// </summary>
		public override string ToString()
		{
			ToStringUtil result = new ToStringUtil("Adapter");
			// The cast makes the call use the Add overload that takes an object value.
			result.Add("Description", (object)BaseAdapter.Description);

			ToStringUtil gw = new ToStringUtil("GW");
			// Gateway and unicast entries wrap an address, so their Address is printed, while DHCP
			// and DNS entries are plain IPAddress values.
			foreach (GatewayIPAddressInformation gateway in DefaultGatewayList) gw.Add(gateway.Address.ToString());
			result.Add(gw.ToString());

			ToStringUtil dhcpList = new ToStringUtil("DHCP");
			foreach (IPAddress dhcp in DhcpServerList) dhcpList.Add(dhcp.ToString());
			result.Add(dhcpList.ToString());

			ToStringUtil dnsList = new ToStringUtil("DNS");
			foreach (IPAddress dns in DnsServerList) dnsList.Add(dns.ToString());
			result.Add(dnsList.ToString());
			
			ToStringUtil ips = new ToStringUtil("IP");
			foreach (UnicastIPAddressInformation ip in IpAddressList) ips.Add(ip.Address.ToString());
			result.Add(ips.ToString());

			return result.ToString();
		}
	}
}
