using System;
using System.Collections.Generic;
using System.Linq;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using TeltaNia.PasswordManager.WindowsClient.Common.ServerSelection;

namespace TeltaNia.Tests.P009
{
    /// <summary>009 as a program uses it, inside a domain of its own (see P009Environment.InDomain).</summary>
    public class P009Worker : MarshalByRefObject
    {
        public bool ConfigurationLoaded()
        {
            return Config.WindowsClientConfig != null && Config.FlowControl.HasFlag(FlowControls.ConfigurationLoaded);
        }

        /// <summary>One service with these servers and no conditions; answers the selected server's URL.</summary>
        public string SelectServer(params string[] serverUrls)
        {
            Config.WindowsClientConfig.Services = new List<DService>
            {
                new DService { Servers = serverUrls.Select(url => new DServer { Url = url, Timeout = 5000 }).ToList() }
            };
            bool selected = new ServerAndProxySelection().Process("SplashWindow", Guid.NewGuid().ToString(), null);
            return selected ? Config.SelectedServer?.Url : null;
        }
    }
}
