/*
 * Decides whether the machine can reach its Active Directory domain by trying an LDAP bind against
 * each domain controller in turn. CheckDomainControllerConnection needs domain membership and a
 * domain name from Config, opens one domain controller enumeration, takes server names from it one
 * at a time, and stops at the first server that answers. The enumeration handle and the last name
 * buffer are released after the loop.
 */
using System.DirectoryServices.Protocols;
using System.Windows.Forms;


using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;


using System;
using System.Linq;
using System.Diagnostics;
using System.Runtime.InteropServices;


namespace TeltaNia.PasswordManager.WindowsClient.Common.Util
{
  class DomainConnectionUtility
  {
    static readonly IALog Logger = ALogManager.GetLogger(typeof(DomainConnectionUtility));


    /// <summary>
    /// Returns true once any controller answers. Returns false when none does, when the computer
    /// has no domain or domain name, or when the enumeration fails. Errors are logged, not thrown.
    /// </summary>
    public bool CheckDomainControllerConnection()
    {
      using (Tracer tracer = Tracer.GetTracer(Logger))
      {
        bool result = false;

        Logger.Info("Checking domain infrastructure connectivity");

        if (Config.ComputerIsInMicrosoftAdDomain && !string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.ComputerDomainName))
        {
          IntPtr pDomainControllerInfo;
          try
          {
            DomainInfo.DsGetDcOpen(Config.MicrosoftAdDomainInfo.ComputerDomainName, 0, null, IntPtr.Zero, null, 0, out pDomainControllerInfo);

            bool closetime = false;
            IntPtr dcname = IntPtr.Zero;

            while (!closetime)
            {
              dcname = IntPtr.Zero;

              IntPtr ForestName = IntPtr.Zero;

              try
              {
                DomainInfo.DsGetDcNext(pDomainControllerInfo, ref ForestName, out _, out dcname);

                string serverToConnect = Marshal.PtrToStringUni(dcname);

                // A null name means the enumeration has no more servers, which ends the loop with
                // result still false.
                if (serverToConnect == null)
                  closetime = true;
                else
                {
                  Logger.Info("Checking connection to Domain Controller '" + serverToConnect + "'...");

                  try
                  {
                    using (LdapConnection ldapConnection = new LdapConnection(new LdapDirectoryIdentifier(serverToConnect)))
                    {
                      // Caps each bind at 5 seconds so that one unreachable server cannot stall
                      // the whole walk.
                      ldapConnection.Timeout = new TimeSpan(0, 0, 5);
                      ldapConnection.Bind();

                      Logger.Info("Succeeded to connect to Domain Controller '" + serverToConnect + "' (LDAP).");
                      result = true;
                      // This break leaves the while loop itself, so no further servers are tried.
                      break;
                    }
                  }
                  catch (LdapException e)
                  {
                    // A rejected credential (LDAP result code 49, or its message text) still
                    // proves the server answered, so it counts as reachable just like a successful
                    // bind. Other LDAP errors move on to the next server.
                    if (e.Message.ToLower().Contains("the supplied credential is invalid") || e.ErrorCode == 49)
                    {
                      Logger.Info("Succeeded to connect to Domain Controller '" + serverToConnect + "' (LDAP).");
                      result = true;
                      break;
                    }
                    else
                    {
                      Logger.Warn("Failed to connect to Domain Controller '" + serverToConnect + "' (LDAP).", e);
                    }
                  }
                  catch (Exception e)
                  {
                    Logger.Warn("Failed to connect to Domain Controller '" + serverToConnect + "' (LDAP).", e);
                  }
                }
              }
              catch (Exception e)
              {
                // A failing DsGetDcNext call or name conversion is logged, and the loop asks for
                // the next name.
                Logger.Warn("Exception in CheckDomainControllerConnection (Exception)", e);
              }
            }


            DomainInfo.NetApiBufferFree(dcname);
            DomainInfo.DsGetDcClose(pDomainControllerInfo);
          }
          catch (Exception e)
          {
            // Any failure while opening, freeing or closing the enumeration reports no
            // connectivity, even after a successful bind.
            result = false;
            Logger.Error("Exception in CheckDomainControllerConnection() (Exception)", e);
          }


          Logger.Debug(!result ? "Not on Local Network" : "On Local Network");
        }
        else
        {
          Logger.Debug("Config.MicrosoftAdDomainInfo.ComputerFullyQualifiedDomainName is empty");
        }

        tracer.Success();

        return result;
      }
    }
  }
}
