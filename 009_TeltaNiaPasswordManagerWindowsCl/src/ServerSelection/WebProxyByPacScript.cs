/*
 * Implements IWebProxy with a fixed rule: GetProxy returns null for hosts ending in ".net" and a
 * fixed local proxy URI for all others, and IsBypassed always returns false.
 */
using System;
using System.DirectoryServices.Protocols;
using System.Net;

namespace TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection {
	internal class WebProxyByPacScript : System.Net.IWebProxy {
		public WebProxyByPacScript (string url) {
			PacScriptUrl = url;
		}

		protected string PacScriptUrl;

		#region IWebProxy Members

		public System.Net.ICredentials Credentials {
			get;
			set;
		}

		public Uri GetProxy (Uri dest) {
			if (dest.Host.EndsWith (".net")) {
				return null;
			} else {
				return new Uri("http://localhost:8888");
			}
		}

		public bool IsBypassed (Uri host) {
			return false;
		}

		#endregion
	}
}
