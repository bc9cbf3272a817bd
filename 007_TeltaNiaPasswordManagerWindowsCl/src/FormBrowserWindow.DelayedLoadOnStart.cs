/*
 * Builds the placeholder pages and the start URL for an embedded browser window, and drives the
 * first navigation to that URL from a timer. GenerateLocalHtml renders a small HTML page for a
 * named startup state and queues it. ModifyUrl rewrites a server URL so it goes through
 * InitiateTrack.aspx with the requested track, its arguments and the user and domain, then adds
 * the wSInf session parameter. Three timer handlers, one per timer type, each run on the UI thread
 * and share WebBrowserStartUrl and WebBrowserStartUrlPassedToBrowser. They keep retrying until the
 * browser sits idle on an http or https address, then park their timer. Requests are added to
 * QueuedBrowserNavigationList only while holding QueuedBrowserNavigationLock.
 */
using System;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using CefSharp;
using CefSharp.WinForms;
using TeltaNia.Common.Constants;
using TrackManagement = TeltaNia.Common.Constants.TrackManagement;
using TeltaNia.Common.Exceptions;
using TeltaNia.Common.Logging;
using TeltaNia.Common.Util;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
	internal partial class FormBrowserWindow
    {
		#region FormBrowserWindow - Web browser private methods

		private void GenerateLocalHtml(string state, string[] args)
		{
			// The tracer is disposed when the block ends; this method never calls Success on it.
			using (Tracer tracer = Tracer.GetTracer(Logger))
			{
				System.Text.StringBuilder sbHtml = new System.Text.StringBuilder();

				// State names are compared case-sensitively, so "startup" takes the default
				// branch.
				switch (state)
				{
                    // Window title plus a status line telling the user the server is still being
                    // identified.
                    case "StartUp":
                        sbHtml.AppendLine("<html>");
                        sbHtml.AppendLine("  <header>");
                        sbHtml.AppendLine("    <title>" + this.Text + "</title>");
                        sbHtml.AppendLine("    <script>");
                        sbHtml.AppendLine("    </script>");
                        sbHtml.AppendLine("  </header>");
                        sbHtml.AppendLine("  <body style='background-color: white;'>");
                        sbHtml.AppendLine("    <h1 style='color: navyblue;'>" + this.Text + "</h1>");
                        sbHtml.AppendLine("    <br /><br />");
                        sbHtml.AppendLine("    <h4 style='color: navyblue;'>Identifying the server to connect to...</h4>");
                        sbHtml.AppendLine("  </body>");
                        sbHtml.AppendLine("</html>");
                        break;

					// Produces text only when BrowserWindow-StartPage-Enabled is "True" in any
					// letter case; otherwise the builder stays empty and nothing is queued below.
					case "ConnectToServer":
                        if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Enabled") && Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                        {
                            // A configured URL wins over configured HTML when both are present.
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Content-Url"))
                            {
                                sbHtml.AppendLine("file:///" + Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Url"]);
                            }
                            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Content-Html"))
                            {
                                sbHtml.AppendLine(Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"]);
                            }
                        }
                        break;

                    // Same layout as StartUp, but with the failure message in place of the
                    // progress message.
                    case "FailedToIdentifyRespondingServer":
                        sbHtml.AppendLine("<html>");
                        sbHtml.AppendLine("  <header>");
                        sbHtml.AppendLine("    <title>" + this.Text + "</title>");
                        sbHtml.AppendLine("    <script>");
                        sbHtml.AppendLine("    </script>");
                        sbHtml.AppendLine("  </header>");
                        sbHtml.AppendLine("  <body style='background-color: white;'>");
                        sbHtml.AppendLine("    <h1 style='color: navyblue;'>" + this.Text + "</h1>");
                        sbHtml.AppendLine("    <br /><br />");
                        sbHtml.AppendLine("    <h4 style='color: navyblue;'>Failed to identify a responding server!</h4>");
                        sbHtml.AppendLine("  </body>");
                        sbHtml.AppendLine("</html>");
                        break;

					// Unknown states still get a page showing the window title.
					default:
                        sbHtml.AppendLine("<html>");
                        sbHtml.AppendLine("  <header>");
                        sbHtml.AppendLine("    <title>" + this.Text + "</title>");
                        sbHtml.AppendLine("  </header>");
                        sbHtml.AppendLine("  <body style='background-color: white;'>");
                        sbHtml.AppendLine("    <h1 style='color: navyblue;'>" + this.Text + "</h1>");
                        sbHtml.AppendLine("  </body>");
                        sbHtml.AppendLine("</html>");
						break;
				}

				string sHTML = sbHtml.ToString();
				// Empty output, reachable only through the ConnectToServer case, queues no
				// request.
				if (!string.IsNullOrEmpty(sHTML))
				{
					Logger.TraceFormat("{0}:1 // Thread is ready to receive monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
					// Waits at most 3000 ms for the queue lock; if another thread holds it longer,
					// this page is dropped without any log beyond the first trace line.
					if (Monitor.TryEnter(QueuedBrowserNavigationLock, 3000))
					{
						Logger.TraceFormat("{0}:2 // Thread has now received monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
						try
						{
							Logger.TraceFormat("{0}:3 // Queueing DATA navigation request ([HTML.Length: {1}], [ALIAS: {2}])", Thread.CurrentThread.ManagedThreadId, sHTML.Length, "https://server/HardCodedPage");
							// The same fixed alias is used for every generated page, whatever the
							// state.
							QueuedBrowserNavigationList.Add(new DWebBrowserNavigationRequest(sHTML, "https://server/HardCodedPage"));
							Logger.TraceFormat("{0}:4 // Queueing DATA navigation request ([HTML.Length: {1}], [ALIAS: {2}]) completed", Thread.CurrentThread.ManagedThreadId, sHTML.Length, "https://server/HardCodedPage");
						}
						finally
						{
							Logger.TraceFormat("{0}:5 // Thread is ready to release monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
							// Released in finally so an exception while adding cannot leave the
							// queue locked for the other timer handlers.
							Monitor.Exit(QueuedBrowserNavigationLock);
							Logger.TraceFormat("{0}:6 // Thread has now released monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
						}
					}
				}
			}
		}

		private string ModifyUrl(string sInputUrl, string sWCSessionInfo)
		{
			using (Tracer tracer = Tracer.GetTracer(Logger))
			{
				string sNewUrl = string.Empty;

				// With no requested track, the input passes through unchanged and only gets wSInf
				// below.
				if (Config.RequestedTrack != TrackManagement.TrackIdX.Undefined)
				{
					// Url contains Arguments
					if (sInputUrl.IndexOf("?") != -1)
					{
						// Only the first "?" splits path from query; later "?" characters stay in
						// sQueryString.
						int iStartOfQuery = sInputUrl.IndexOf("?");
						sNewUrl = sInputUrl.Substring(0, iStartOfQuery);
						string sQueryString = sInputUrl.Substring(iStartOfQuery + 1, (sInputUrl.Length - iStartOfQuery - 1));

						// Strip escape pages from end of URL
						int iLastForwardSlash = sNewUrl.LastIndexOf("/");
						sNewUrl = sNewUrl.Substring(0, (iLastForwardSlash));

						if (!Config.RequestedTrack.Equals(TrackManagement.TrackIdX.Undefined))
						{
							// The enum is written with ToString, so the parameter carries the
							// member name.
							sNewUrl = sNewUrl + "/InitiateTrack.aspx" + "?CurrentTrackID=" + Config.RequestedTrack.ToString();

							// An empty RequestedTrackArgs adds neither the arguments nor
							// User/Domain, so user and domain are only sent alongside explicit
							// track arguments.
							if (!string.IsNullOrEmpty(Config.RequestedTrackArgs))
							{
								// The additions are written back into Config.RequestedTrackArgs,
								// so a second call sees User= and does not append it again.
								if (!Config.RequestedTrackArgs.Contains("User="))
								{
									// |- user
									if (Config.ComputerIsInMicrosoftAdDomain && (Config.MicrosoftAdDomainInfo != null) && (!string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.UserName)))
									{
										// On-premises AD is checked before Azure AD; its UserName
										// wins when both domains report a user.
										Config.RequestedTrackArgs = Config.RequestedTrackArgs + "&User=" + Config.MicrosoftAdDomainInfo.UserName;
									}
									else if (Config.ComputerIsInMicrosoftAzureAdDomain && (Config.MicrosoftAzureAdDomainInfo != null) && (!string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.UserPrincipalName)))
									{
										// For Azure AD the user principal name is sent as User.
										Config.RequestedTrackArgs = Config.RequestedTrackArgs + "&User=" + Config.MicrosoftAzureAdDomainInfo.UserPrincipalName;
									}
								}

								if (!Config.RequestedTrackArgs.Contains("Domain="))
								{
									// |- Domain
									if (Config.ComputerIsInMicrosoftAdDomain && (Config.MicrosoftAdDomainInfo != null) && (!string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.UserDomainNetbiosName)))
									{
										// The on-premises NetBIOS domain name takes precedence
										// over the Azure AD domain name.
										Config.RequestedTrackArgs = Config.RequestedTrackArgs + "&Domain=" + Config.MicrosoftAdDomainInfo.UserDomainNetbiosName;
									}
									else if (Config.ComputerIsInMicrosoftAzureAdDomain && (Config.MicrosoftAzureAdDomainInfo != null) && (!string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.UserDomainName)))
									{
										Config.RequestedTrackArgs = Config.RequestedTrackArgs + "&Domain=" + Config.MicrosoftAzureAdDomainInfo.UserDomainName;
									}
								}
		
								// sNewUrl already holds "?CurrentTrackID=", so the arguments join
								// with "&".
								sNewUrl = sNewUrl + "&" + Config.RequestedTrackArgs;
							}
						}

						// The original query goes after the track arguments, e.g. "...&x=1&a=1".
						sNewUrl = sNewUrl + "&" + sQueryString;
					}
					// Url does not contain Arguments
					else
					{
						// Strip escape pages from end of URL
						int iLastForwardSlash = sInputUrl.LastIndexOf("/");
						sNewUrl = sInputUrl.Substring(0, (iLastForwardSlash));

						if (!Config.RequestedTrack.Equals(TrackManagement.TrackIdX.Undefined))
						{
							sNewUrl = sNewUrl + "/InitiateTrack.aspx" + "?CurrentTrackID=" + Config.RequestedTrack.ToString();

							if (!string.IsNullOrEmpty(Config.RequestedTrackArgs))
							{
								if (!Config.RequestedTrackArgs.Contains("User="))
								{
									// |- user
									if (Config.ComputerIsInMicrosoftAdDomain && (Config.MicrosoftAdDomainInfo != null) && (!string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.UserName)))
									{
										Config.RequestedTrackArgs = Config.RequestedTrackArgs + "&User=" + Config.MicrosoftAdDomainInfo.UserName;
									}
									else if (Config.ComputerIsInMicrosoftAzureAdDomain && (Config.MicrosoftAzureAdDomainInfo != null) && (!string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.UserPrincipalName)))
									{
										Config.RequestedTrackArgs = Config.RequestedTrackArgs + "&User=" + Config.MicrosoftAzureAdDomainInfo.UserPrincipalName;
									}
								}

								if (!Config.RequestedTrackArgs.Contains("Domain="))
								{
									// |- domain
									if (Config.ComputerIsInMicrosoftAdDomain && (Config.MicrosoftAdDomainInfo != null) && (!string.IsNullOrEmpty(Config.MicrosoftAdDomainInfo.UserDomainNetbiosName)))
									{
										Config.RequestedTrackArgs = Config.RequestedTrackArgs + "&Domain=" + Config.MicrosoftAdDomainInfo.UserDomainNetbiosName;
									}
									else if (Config.ComputerIsInMicrosoftAzureAdDomain && (Config.MicrosoftAzureAdDomainInfo != null) && (!string.IsNullOrEmpty(Config.MicrosoftAzureAdDomainInfo.UserDomainName)))
									{
										Config.RequestedTrackArgs = Config.RequestedTrackArgs + "&Domain=" + Config.MicrosoftAzureAdDomainInfo.UserDomainName;
									}
								}
								
								// With a URL that has no query, only the track arguments follow
								// CurrentTrackID; there is no original query to append.
								sNewUrl = sNewUrl + "&" + Config.RequestedTrackArgs;
							}
						}
					}
				}
				else
				{
					sNewUrl = sInputUrl;
				}

				// Logged before wSInf is added, so the session info does not appear in this log
				// line.
				Logger.Info("ServerUrl: " + sNewUrl);

				if (sNewUrl.IndexOf("?") != -1)
				{
					// sWCSessionInfo is concatenated as given, with no URL encoding.
					sNewUrl = sNewUrl + "&" + "wSInf" + "=" + sWCSessionInfo;  //not encrypt this parameter
				}
				else
				{
					sNewUrl = sNewUrl + "?" + "wSInf" + "=" + sWCSessionInfo;  // not encrypt this parameter
				}

				tracer.Success();
				return sNewUrl;
			}
		}

		#endregion FormBrowserWindow - Web browser private methods

		#region FormBrowserWindow - Event processors for WebBrowser component

		/// <summary>
		/// Tick handler for the System.Windows.Forms.Timer variant. Unlike the other two handlers,
		/// it navigates directly through InitiateNavigation instead of the queue, and it applies
		/// the configured retry limit and failure action.
		/// </summary>
		private void TimerDelayedLoadOnStart1EventProcessor(object sender, EventArgs eventArgs)
		{
			using (Tracer tracer = Tracer.GetTracer(Logger))
			{
				try
				{
					// Checks that this handler matches the configured timer type; anything it
					// raises is logged by the catch at the end, like every other exception here.
					DalneNorAssertException.Assert(TimerDelayedLoadOnStartType.Equals(typeof(System.Windows.Forms.Timer)), "TimerDelayedLoadOnStart1EventProcessor method called using wrong timer type!");

					Logger.TraceFormat("{0}:0 // Thread is executing timer tick/elapse action 'TimerDelayedLoadOnStart1EventProcessor'", Thread.CurrentThread.ManagedThreadId);

					// Forms timers normally tick on the UI thread, but when called from another
					// thread the handler re-runs itself through a synchronous Invoke, where
					// InvokeRequired is false.
					if (this.InvokeRequired)
					{
						// 03-09-2014 // In case First Chance Exceptions are enabled in Visula Studio it should be
						// noted that a first chance exception of type 'System.InvalidOperationException'
						// can show at repeatedly (the relevant method is 'WindowMessageSink.WindowMessageHook(..)')
						this.Invoke((System.Windows.Forms.MethodInvoker)delegate()
						{
							TimerDelayedLoadOnStart1EventProcessor(sender, eventArgs);
						});
					}
					else
					{
						// method is executing on the forms UI thread
						if (!this.WebBrowserStartUrlPassedToBrowser)
						{
							Logger.Debug("DelayedLoadOnStart is ready and waiting for server and url identification");

							// The URL is filled in elsewhere once a server is identified. Until
							// then each tick only logs and waits, keeping the current interval.
							if (!string.IsNullOrEmpty(this.WebBrowserStartUrl))
							{
								Logger.DebugFormat("DelayedLoadOnStart identified that a start Url has been constructed and will now request the browser to load this. [Url: {0}]", this.WebBrowserStartUrl);
								// Set before the retry check, so if the failure action is unknown
								// the next tick goes to the monitoring branch instead of
								// navigating again.
								this.WebBrowserStartUrlPassedToBrowser = true;

								this.TimerDelayedLoadOnStart1.Stop();
								// From now on the tick period is the selected server's timeout, so
								// the next check waits that long for the page to load.
								this.TimerDelayedLoadOnStart1.Interval = Config.SelectedServer.Timeout;
								this.TimerDelayedLoadOnStart1.Start();

								// // Detection of and processing of forced retry limit
								int iCurrentRetryCount;
								int iMaximumRetryCount;
								// The limit applies only when both counts exist, contain only
								// digits and parse as int. For example, current "3" and maximum
								// "3" give 3 >= 3 and take the failure path, while "2" and "3", or
								// a missing value, navigate normally.
								if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartNavigation-CurrentRetryCount") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-CurrentRetryCount"])
									&& int.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-CurrentRetryCount"], out iCurrentRetryCount)
									&& Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartNavigation-MaximumRetryCount") && StringUtil.ContainsOnlyNumbers(Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-MaximumRetryCount"])
									&& int.TryParse(Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-MaximumRetryCount"], out iMaximumRetryCount)
									&& iCurrentRetryCount >= iMaximumRetryCount)
								{
									if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartNavigation-FailureAction"))
									{
										// Action names are compared ignoring case. CloseBrowser
										// closes with DialogResult.Abort and shows no message.
										if (Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-FailureAction"].Equals("CloseBrowser", StringComparison.InvariantCultureIgnoreCase))
										{
											this.DialogResult = System.Windows.Forms.DialogResult.Abort;
											this.Close();
											return;
										}
										else if (Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-FailureAction"].Equals("DisplayErrorAndCloseBrowser", StringComparison.InvariantCultureIgnoreCase))
										{
											System.Windows.Forms.MessageBox.Show(TextLibrary.GetText("BrowserWindow-Error-FailedToConnectToServer", "Failed to connect to the server!"), TextLibrary.GetText("MessageBox-Title-Error", "ERROR"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
											this.DialogResult = System.Windows.Forms.DialogResult.Abort;
											this.Close();
											return;
										}
										else if (Config.WindowsClientConfigOptions["BrowserWindow-StartNavigation-FailureAction"].Equals("DisplayError", StringComparison.InvariantCultureIgnoreCase))
										{
											System.Windows.Forms.MessageBox.Show(TextLibrary.GetText("BrowserWindow-Error-FailedToConnectToServer", "Failed to connect to the server!"), TextLibrary.GetText("MessageBox-Title-Error", "ERROR"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
											// DisplayError keeps the window open but stops the
											// timer, so no further attempts are made.
											this.TimerDelayedLoadOnStart1.Stop();
											return;
										}
									}
									else
									{
										// With no failure action configured, the default is to
										// show the error and close with Abort.
										System.Windows.Forms.MessageBox.Show(TextLibrary.GetText("BrowserWindow-Error-FailedToConnectToServer", "Failed to connect to the server!"), TextLibrary.GetText("MessageBox-Title-Error", "ERROR"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
										this.DialogResult = System.Windows.Forms.DialogResult.Abort;
										this.Close();
										return;
									}
								}
								else
								{
									// Normal
									bool passedToBrowser;
									// The out flag replaces the true set above, so a navigation
									// the browser did not accept is attempted again on the next
									// tick.
									this.InitiateNavigation(this.WebBrowserStartUrl, this.WebBrowserStartUrl, out passedToBrowser);
									this.WebBrowserStartUrlPassedToBrowser = passedToBrowser;
								}
							}
							else
							{
								Logger.DebugFormat("DelayedLoadOnStart identified that no start Url has yet been constructed");
							}
						}
						else
						{
							// Second phase: the URL was handed over, and the browser state decides
							// whether to stop or retry.
							Logger.Debug("Delayed first loading is stopping its timer");

							// Success means the browser is idle on an http or https address. The
							// interval becomes int.MaxValue ms, about 24.8 days, which parks the
							// timer without stopping it.
							if (this.WebBrowser.IsLoading == false && !string.IsNullOrEmpty(this.WebBrowser.Address) && ((this.WebBrowser.Address.StartsWith("https://")) || (this.WebBrowser.Address.StartsWith("http://"))))
							{
								this.TimerDelayedLoadOnStart1.Stop();
								this.TimerDelayedLoadOnStart1.Interval = int.MaxValue;
								this.TimerDelayedLoadOnStart1.Start();
							}
							else if (this.WebBrowser.IsLoading == false)
							{
								// Idle on no address or a non-http page, such as a local
								// placeholder, clears the flag so the next tick navigates again.
								// While the browser is still loading, nothing changes.
								this.WebBrowserStartUrlPassedToBrowser = false;
							}
						}
					}

					tracer.Success();
				}
				catch (Exception ex)
				{
					// Exceptions are logged as warnings and swallowed, so the timer keeps ticking.
					Logger.Warn("An Exception occurred!", ex);
				}
			}
		}

		/// <summary>
		/// As a browser control is component of a form, loading the browser form cannot be executed until the browser form is initialized. In order to solve this we start a timer on the form when displayed and on the timer tick we check whether the browser is supposed to be loaded, if so we queue a navigation request (executing on the forms UI thread).
		/// </summary>
		private void TimerDelayedLoadOnStart2EventProcessor(object stateInfo)
		{
			// Variant for System.Threading.Timer, whose callback runs on a thread-pool thread and
			// is therefore normally marshalled below. It queues the start URL rather than
			// navigating directly.
			using (Tracer tracer = Tracer.GetTracer(Logger))
			{
				try
				{
					DalneNorAssertException.Assert(TimerDelayedLoadOnStartType.Equals(typeof(System.Threading.Timer)), "TimerDelayedLoadOnStart2EventProcessor method called using wrong timer type!");

					Logger.TraceFormat("{0}:0 // Thread is executing timer tick/elapse action 'TimerDelayedLoadOnStart2EventProcessor'", Thread.CurrentThread.ManagedThreadId);

					// Invoke blocks the pool thread until the UI thread has run the handler.
					if (this.InvokeRequired)
					{
						// 03-09-2014 // In case First Chance Exceptions are enabled in Visula Studio it should be
						// noted that a first chance exception of type 'System.InvalidOperationException' can show at repeatedly
						this.Invoke((System.Windows.Forms.MethodInvoker)delegate()
						{
							TimerDelayedLoadOnStart2EventProcessor(stateInfo);
						});
					}
					else
					{
						// method is executing on the forms UI thread
						if (!this.WebBrowserStartUrlPassedToBrowser)
						{
							Logger.Debug("Delayed first loading is now ready to initiate loading");

							// Set even when no start URL exists yet; the monitoring branch then
							// resets it while the browser is idle and not on http(s), so the wait
							// continues.
							this.WebBrowserStartUrlPassedToBrowser = true;

							// Switches to a 10 s due time and period for the load checks that
							// follow.
							this.TimerDelayedLoadOnStart2.Change(10000, 10000);

							if (!string.IsNullOrEmpty(this.WebBrowserStartUrl))
							{
								Logger.TraceFormat("{0}:1 // Thread is ready to receive monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
								// As in GenerateLocalHtml, the request is skipped if the lock is
								// not obtained within 3000 ms; the monitoring branch will later
								// clear the flag and retry.
								if (Monitor.TryEnter(QueuedBrowserNavigationLock, 3000))
								{
									Logger.TraceFormat("{0}:2 // Thread has now received monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
									try
									{
										Logger.TraceFormat("{0}:3 // Queueing URL navigation request ([Url: {1}])", Thread.CurrentThread.ManagedThreadId, this.WebBrowserStartUrl);
										// The start URL is queued as both target and alias.
										QueuedBrowserNavigationList.Add(new DWebBrowserNavigationRequest(this.WebBrowserStartUrl, this.WebBrowserStartUrl));
										Logger.TraceFormat("{0}:4 // Queueing URL navigation request ([Url: {1}]) completed", Thread.CurrentThread.ManagedThreadId, this.WebBrowserStartUrl);
									}
									finally
									{
										Logger.TraceFormat("{0}:5 // Thread is ready to release monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
										Monitor.Exit(QueuedBrowserNavigationLock);
										Logger.TraceFormat("{0}:6 // Thread has now released monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
									}
								}
							}

							// Logged whether or not a request was actually queued.
							Logger.DebugFormat("Browser has been asked to load url {0}", this.WebBrowserStartUrl);
						}
						else
						{
							Logger.Debug("Delayed first loading is stopping its timer");

							if (this.WebBrowser.IsLoading == false && !string.IsNullOrEmpty(this.WebBrowser.Address) && ((this.WebBrowser.Address.StartsWith("https://")) || (this.WebBrowser.Address.StartsWith("http://"))))
							{
								// Infinite due time and period disable the callback completely
								// once the browser sits idle on an http(s) page.
								this.TimerDelayedLoadOnStart2.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
							}
							else if (this.WebBrowser.IsLoading == false)
							{
								// Clears the flag so the next 10 s callback queues the URL again.
								this.WebBrowserStartUrlPassedToBrowser = false;
							}
						}
					}

					tracer.Success();
				}
				catch (Exception ex)
				{
					// Logged as an error and swallowed so the callback keeps firing.
					Logger.Error("An Exception occurred!", ex);
				}
			}
		}


		/// <summary>
		/// As a browser control is component of a form, loading the browser form cannot be executed until the browser form is initialized. In order to solve this we start a timer on the form when displayed and on the timer tick we check whether the browser is supposed to be loaded, if so we queue a navigation request (executing on the forms UI thread).
		/// </summary>
		private void TimerDelayedLoadOnStart3EventProcessor(object sender, ElapsedEventArgs eventArgs)
		{
			// Variant for System.Timers.Timer, whose Elapsed event is marshalled to the UI thread
			// when it arrives on another thread. Its flow matches the System.Threading.Timer
			// handler, with Stop/Interval/Start in place of Change.
			using (Tracer tracer = Tracer.GetTracer(Logger))
			{
				try
				{
					DalneNorAssertException.Assert(TimerDelayedLoadOnStartType.Equals(typeof(System.Timers.Timer)), "TimerDelayedLoadOnStart3EventProcessor method called using wrong timer type!");

					Logger.TraceFormat("{0}:0 // Thread is executing timer tick/elapse action 'TimerDelayedLoadOnStart3EventProcessor'", Thread.CurrentThread.ManagedThreadId);

					if (this.InvokeRequired)
					{
						// 03-09-2014 // In case First Chance Exceptions are enabled in Visula Studio it should be
						// noted that a first chance exception of type 'System.InvalidOperationException' can show at repeatedly
						this.Invoke((System.Windows.Forms.MethodInvoker)delegate()
						{
							TimerDelayedLoadOnStart3EventProcessor(sender, eventArgs);
						});
					}
					else
					{
						// method is executing on the forms UI thread
						if (!this.WebBrowserStartUrlPassedToBrowser)
						{
							Logger.Debug("Delayed first loading is now ready to initiate loading");

							this.WebBrowserStartUrlPassedToBrowser = true;

							// Stopping before setting Interval and restarting makes the next check
							// fire a full 10 s later.
							this.TimerDelayedLoadOnStart3.Stop();

							this.TimerDelayedLoadOnStart3.Interval = 10000;
							this.TimerDelayedLoadOnStart3.Start();

							if (!string.IsNullOrEmpty(this.WebBrowserStartUrl))
							{
								Logger.TraceFormat("{0}:1 // Thread is ready to receive monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
								if (Monitor.TryEnter(QueuedBrowserNavigationLock, 3000))
								{
									Logger.TraceFormat("{0}:2 // Thread has now received monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
									try
									{
										Logger.TraceFormat("{0}:3 // Queueing URL navigation request ([Url: {1}])", Thread.CurrentThread.ManagedThreadId, this.WebBrowserStartUrl);
										// The counts before and after the add show in verbose logs
										// whether earlier requests are still waiting in the queue.
										Logger.VerboseFormat("BEFORE QueuedBrowserNavigationList.Count: {0}", QueuedBrowserNavigationList.Count);
										QueuedBrowserNavigationList.Add(new DWebBrowserNavigationRequest(this.WebBrowserStartUrl, this.WebBrowserStartUrl));
										Logger.VerboseFormat("AFTER QueuedBrowserNavigationList.Count: {0}", QueuedBrowserNavigationList.Count);
										Logger.TraceFormat("{0}:4 // Queueing URL navigation request ([Url: {1}]) completed", Thread.CurrentThread.ManagedThreadId, this.WebBrowserStartUrl);
									}
									finally
									{
										Logger.TraceFormat("{0}:5 // Thread is ready to release monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
										Monitor.Exit(QueuedBrowserNavigationLock);
										Logger.TraceFormat("{0}:6 // Thread has now released monitor lock 'QueuedBrowserNavigationLock'", Thread.CurrentThread.ManagedThreadId);
									}
								}
							}

							Logger.DebugFormat("Browser has been asked to load url {0}", this.WebBrowserStartUrl);
						}
						else
						{
							Logger.Debug("Delayed first loading is stopping its timer");

							if (this.WebBrowser.IsLoading == false && !string.IsNullOrEmpty(this.WebBrowser.Address) && ((this.WebBrowser.Address.StartsWith("https://")) || (this.WebBrowser.Address.StartsWith("http://"))))
							{
								// Stopped outright once the browser is idle on an http or https
								// address.
								this.TimerDelayedLoadOnStart3.Stop();
							}
							else if (this.WebBrowser.IsLoading == false)
							{
								// Idle on a non-http address or none at all: the flag is reset so
								// the next Elapsed event queues the start URL again.
								this.WebBrowserStartUrlPassedToBrowser = false;
							}
						}
					}

					tracer.Success();
				}
				catch (Exception ex)
				{
					Logger.Error("An Exception occurred!", ex);
				}
			}
		}

		#endregion FormBrowserWindow - Event processors for WebBrowser component
	}
}
