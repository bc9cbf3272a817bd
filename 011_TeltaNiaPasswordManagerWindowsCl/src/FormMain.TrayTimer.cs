/*
 * Runs the tray timer of the enrollment enforcement form. Each tick asks the server for the user's
 * enrollment information again only when the cached result is not usable, then applies the
 * enforcement method the server returned. The cached result is unusable after a failure, after the
 * status check interval has passed, after an unrespected postpone, or when configuration forces a
 * check. A configuration flag switches the tick into a load test instead: threads call
 * FetchUserInformation many times, swapping the shared domain identity in
 * CommonConfiguration.Config before each call, and the process can then exit. State is shared
 * across ticks through UserInformationFromServer, the postpone and failure times,
 * ApplyRandomWaitTimeBeforeFetch and the timer interval. SetVisibleCore keeps the form hidden the
 * first time it is shown, so it only appears when the "Window" method makes it visible.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using TeltaNia.Common;
using TeltaNia.Common.Config;
using TeltaNia.Common.Logging;
using TeltaNia.BRAVELIA.Data;
using TeltaNia.PasswordManager.WindowsClient.Common;
using CommonConfiguration = TeltaNia.PasswordManager.WindowsClient.Common.Configuration;
using ProcessWindowStyle = System.Diagnostics.ProcessWindowStyle;

namespace TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient
{
	public partial class FormMain : Form
	{
		/// <summary>
		/// Handles each expiry of TimerTraybarIcon. Most paths end with SetupTrayIcon, a possible
		/// enforcement action, or Application.Exit. Every exception in the main body is logged and
		/// swallowed.
		/// </summary>
		private void TimerTraybarIcon_Tick(object sender, EventArgs e)
		{
			using (Tracer t = Tracer.GetTracer(Logger))
			{
				// Load-test mode is read from configuration on every tick and defaults to off.
				// When it is off, the whole block is skipped and only normal enforcement runs.
				ConfigBoolean userEnrollmentEnforcementLoadTestModeEnabledConfig = new ConfigBoolean("UserEnrollmentEnforcementLoadTestModeEnabled", false);
				if (userEnrollmentEnforcementLoadTestModeEnabledConfig.Value() == true)
				{
					// Defaults mean 5 threads each make 500 calls, sleeping 0–499 ms between
					// calls.
					ConfigInteger userEnrollmentEnforcementLoadTestModeThreadCountConfig = new ConfigInteger("UserEnrollmentEnforcementLoadTestModeThreadCount", 5);
					ConfigInteger userEnrollmentEnforcementLoadTestModeTransactionCountPerThreadConfig = new ConfigInteger("UserEnrollmentEnforcementLoadTestModeTransactionCountPerThread", 500);
					ConfigInteger userEnrollmentEnforcementLoadTestModeMinimumSleepBetweenTransactionsConfig = new ConfigInteger("UserEnrollmentEnforcementLoadTestModeMinimumSleepBetweenTransactions", 0);
					ConfigInteger userEnrollmentEnforcementLoadTestModeMaximumSleepBetweenTransactionsConfig = new ConfigInteger("UserEnrollmentEnforcementLoadTestModeMaximumSleepBetweenTransactions", 500);

					// determine what environment we're running in
					ConfigString userEnrollmentEnforcementLoadTestModeUsernameListConfig = null;
					// Both stay null when the computer is in neither an AD nor an Azure AD domain.
					// The null-conditional calls below then pass null, and the threads fetch with
					// the unchanged identity.
					ConfigString userEnrollmentEnforcementLoadTestModeUserDomainConfig = null;
					if (CommonConfiguration.Config.ComputerIsInMicrosoftAdDomain == true)
					{
						// In an AD domain, the default username list is just the current user
						// name, so the load test repeats calls for the logged-on user unless
						// configured otherwise.
						userEnrollmentEnforcementLoadTestModeUsernameListConfig = new ConfigString("UserEnrollmentEnforcementLoadTestModeUsernameList", CommonConfiguration.Config.MicrosoftAdDomainInfo.UserName);
						userEnrollmentEnforcementLoadTestModeUserDomainConfig = new ConfigString("UserEnrollmentEnforcementLoadTestModeUserDomain", CommonConfiguration.Config.MicrosoftAdDomainInfo.UserDomainName);
					}
					else if (CommonConfiguration.Config.ComputerIsInMicrosoftAzureAdDomain == true)
					{
						// In Azure AD, the default list holds the user principal name rather than
						// the plain user name.
						userEnrollmentEnforcementLoadTestModeUsernameListConfig = new ConfigString("UserEnrollmentEnforcementLoadTestModeUsernameList", CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.UserPrincipalName);
						userEnrollmentEnforcementLoadTestModeUserDomainConfig = new ConfigString("UserEnrollmentEnforcementLoadTestModeUserDomain", CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.UserDomainName);
					}

					// Blocks this thread until every spawned thread has finished all its
					// transactions.
					SpawnThreadsForMultipleFetchUserInformation(userEnrollmentEnforcementLoadTestModeThreadCountConfig.Value(),
					                                     userEnrollmentEnforcementLoadTestModeTransactionCountPerThreadConfig.Value(),
					                                     userEnrollmentEnforcementLoadTestModeMinimumSleepBetweenTransactionsConfig.Value(),
													     userEnrollmentEnforcementLoadTestModeMaximumSleepBetweenTransactionsConfig.Value(),
														 userEnrollmentEnforcementLoadTestModeUsernameListConfig?.Value(),
														 userEnrollmentEnforcementLoadTestModeUserDomainConfig?.Value()
														);

					ConfigBoolean userEnrollmentEnforcementLoadTestModeExitWhenFinishedConfig = new ConfigBoolean("UserEnrollmentEnforcementLoadTestModeExitWhenFinished", true);
					// Defaults to true and ends the process with exit code 0. When it is set to
					// false, the tick falls through into the normal enforcement logic below.
					if (userEnrollmentEnforcementLoadTestModeExitWhenFinishedConfig.Value() == true)
					{
						Environment.Exit(0);
					}
				}
				
				try
				{
					// "N/A" marks a time still at DateTime.MinValue. These strings are reused
					// further down as flags: they pick which random delay range applies before a
					// refetch.
					string failureTimeDebugText = FailureTime.Equals(DateTime.MinValue) ? "N/A" : FailureTime.ToString("yyyy/MM/dd HH:mm:ss 'UTC'");
					string postponeTimeDebugText = PostponeTime.Equals(DateTime.MinValue) ? "N/A" : PostponeTime.ToString("yyyy/MM/dd HH:mm:ss 'UTC'");
					// A grace period of 0 is shown as "N/A"; it is only used for this log line.
					string timeGracePeriodDebugText = UserInformationFromServer.UserEnrollmentEnforcementGracePeriod == 0 ? "N/A" : UserInformationFromServer.UserEnrollmentEnforcementGracePeriod + " minutes";
					Logger.Info($"TimerTraybarIcon expired. Details: [User: {GetLoggedOnUserIdentificationString()}], [Window.Visible: {Visible}], [FullScreen.Visible: {FullscreenActive}], [TimePostponed: {postponeTimeDebugText}], [MinutesPostponed: {PostponeDuration}], [TimeGracePeriod: {timeGracePeriodDebugText}], , [TimeFailed: {failureTimeDebugText}]");

					// IMPORTANT: DO NOT REMOVE THESE CHECKS!
					if (Visible == false && FullscreenActive == false)
					{
						// The checks above gate all enforcement: while the window or full-screen
						// action is shown, the tick does nothing, which avoids stacking a second
						// action on top of a visible one.
						if (Logger.IsDebugEnabled) { Logger.Debug("Neither the 'Window' nor the 'FullScreen' action is active at this time."); }
						
						ConfigBoolean alwaysTestAtEntrance = new ConfigBoolean("AlwaysTestAtEntrance", false);

						// Forces a fresh server call when AlwaysTestAtEntrance is set, or whenever
						// the last call did not succeed. This happens before any interval or
						// postpone rule is considered.
						if (alwaysTestAtEntrance.Value() || !UserInformationFromServer.OperationStatus.Equals(OperationStatus.Success))
						{
							if (Logger.IsDebugEnabled) { Logger.Debug($"OperationStatus from last call was '{UserInformationFromServer.OperationStatus}' but we will now call to get a fresh status..."); }

							// The flag is cleared before sleeping, so this initial random delay
							// happens at most once per process, and only when a positive maximum
							// is configured.
							if (ApplyRandomWaitTimeBeforeFetch && EECSettings.MaximumRandomTimingVariance > 0)
							{
								ApplyRandomWaitTimeBeforeFetch = false;
								
								// Random.Next excludes the upper bound. With min 10 and max 60
								// this gives 10–59 seconds. It throws if the configured minimum
								// exceeds the maximum, and the catch below would then log that.
								int maxrandom = new Random().Next(EECSettings.MinimumRandomTimingVariance, EECSettings.MaximumRandomTimingVariance);
								Logger.Info($"Random Timing Variance is enabled by configuration (min: {EECSettings.MinimumRandomTimingVariance}, max: {EECSettings.MaximumRandomTimingVariance})");
								Logger.Info($"Sleeping {maxrandom} seconds");

								// Seconds are converted to milliseconds. The sleep blocks the
								// thread that raised the tick for the whole delay.
								Thread.Sleep(maxrandom * 1000);
								Logger.Info($"Done sleeping {maxrandom} seconds.");

								// Sets the timer's next interval to 1 ms.
								TimerTraybarIcon.Interval = 1;
							}
							else
							{
								Logger.Info("Random Timing Variance is disabled by configuration.");
							}

							if (Logger.IsDebugEnabled)
							{
								Logger.Debug("Calling the 'FetchUserInformation()' method...");
							}
							// FetchUserInformation refreshes UserInformationFromServer, and
							// SaveUserInformation persists it. The checks that follow read the
							// refreshed status.
							FetchUserInformation();
							if (Logger.IsDebugEnabled)
							{
								Logger.Debug("completed");
								Logger.Debug("Calling the 'SaveUserInformation()' method...");
							}
							SaveUserInformation();
							if (Logger.IsDebugEnabled)
							{
								Logger.Debug("completed");
							}

							if (UserInformationFromServer.OperationStatus.Equals(OperationStatus.Success) == true)
							{
								// An "Exit" instruction hides the tray icon before
								// Application.Exit, and returns at once without marking the tracer
								// successful.
								if (UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("Exit") == true)
								{
									NotifyIconTraybar.Visible = false;
									Logger.Info("The 'FetchUserInformation()' method returned instructions to exit!");
									Logger.Info("-> Exiting");
									Application.Exit();
									return;
								}
							}
						}
						if (UserInformationFromServer.OperationStatus.Equals(OperationStatus.Success) == true)
						{
							// Only these three passive methods may reuse a cached result. Any
							// other method, such as "Window" or "Browser", always goes on to the
							// postpone and refetch logic.
							if (UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("None") || UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("Hide") || UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("Exit"))
							{
								DateTime statusCheckIntervalTime = UserInformationFromServer.OperationStatusTime;
								// Example: status fetched at 10:00 UTC with an interval of 60
								// minutes means no refetch until 11:00 UTC. Because the sum is
								// compared against DateTime.UtcNow, OperationStatusTime has to be
								// in UTC.
								statusCheckIntervalTime = statusCheckIntervalTime.AddMinutes(UserInformationFromServer.UserEnrollmentStatusCheckInterval);

								// if the check interval is > Now, we don't have to fetch anymore
								if (statusCheckIntervalTime.CompareTo(DateTime.UtcNow) > 0)
								{
									if (Logger.IsDebugEnabled) { Logger.Debug($"Last User Enrollment Status returned from server is '{UserInformationFromServer.UserEnrollmentStatus}' and time since retrieval is less than check interval ({UserInformationFromServer.UserEnrollmentStatusCheckInterval})"); }
									if (UserInformationFromServer.OperationStatus.Equals(OperationStatus.Success) == true)
									{
										if (UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("Exit") == true)
										{
											NotifyIconTraybar.Visible = false;
											Logger.Info("Last User Enrollment Enforcement Method is '" + UserInformationFromServer.UserEnrollmentEnforcementMethod + "'.");
											Logger.Info("-> Exiting");
											Application.Exit();
											return;
										}
									}

									if (Logger.IsDebugEnabled) { Logger.Debug("Calling the 'SetupTrayIcon()' method..."); }
									// Refreshes the tray icon from the cached result and ends the
									// tick without contacting the server.
									SetupTrayIcon();
									if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }
									t.Success();
									return;
								}
							}
						}
						
						// Mirrors the success case for a failed last call. A failed result with a
						// passive method and an unexpired interval is kept until the interval runs
						// out.
						if (UserInformationFromServer.OperationStatus.Equals(OperationStatus.Failure))
						{
							if (UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("None") || UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("Hide") || UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("Exit"))
							{
								// The interval comes from the stored result, so a failed call
								// reuses whatever interval it carries.
								DateTime statusCheckIntervalTime = UserInformationFromServer.OperationStatusTime;
								statusCheckIntervalTime = statusCheckIntervalTime.AddMinutes(UserInformationFromServer.UserEnrollmentStatusCheckInterval);

								// if the check interval is > Now, we don't have to fetch anymore
								if (statusCheckIntervalTime.CompareTo(DateTime.UtcNow) > 0)
								{
									if (Logger.IsDebugEnabled) { Logger.Debug($"Last User Enrollment Status returned from server is '{UserInformationFromServer.UserEnrollmentStatus}' and time since retrieval is less than check interval ({UserInformationFromServer.UserEnrollmentStatusCheckInterval})"); }
									if (UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("Exit") == true)
									{
										NotifyIconTraybar.Visible = false;
										Logger.Info("Last User Enrollment Enforcement Method is '" + UserInformationFromServer.UserEnrollmentEnforcementMethod + "'.");
										Logger.Info("-> Exiting");
										Application.Exit();
										return;
									}

									if (Logger.IsDebugEnabled) { Logger.Debug("Calling the 'SetupTrayIcon()' method..."); }
									SetupTrayIcon();
									if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }
									t.Success();
									return;
								}
							}
						}

						// do we need to call the web service?
						bool postponeRespected = false;
						// A postpone counts only when the last call succeeded, a postpone time is
						// recorded and the duration is non-zero.
						if (UserInformationFromServer.OperationStatus.Equals(OperationStatus.Success))
						{
							if (!PostponeTime.Equals(DateTime.MinValue) && PostponeDuration != 0)
							{
								// A negative duration means the postpone is respected on every
								// tick, with no end time.
								if (PostponeDuration <= 0)
								{
									postponeRespected = true;
								}
								// If the postpone time hasn't expired and the end-user has not changed enrollment status override flag then skip the call to the web service
								else if (DateTime.UtcNow.CompareTo(PostponeTime.AddMinutes(PostponeDuration)) <= 0 && PostponeEnrollmentStatus.Equals(UserInformationFromServer.UserEnrollmentStatus))
								{
									// Example: postponed at 09:00 for 30 minutes, the postpone
									// holds through 09:30 UTC. It is dropped early if the
									// enrollment status has changed since the postpone was
									// recorded.
									postponeRespected = true;
								}
							}
						}

						// This is reached with a successful status and no respected postpone. The
						// enforcement method is then applied, possibly after one more fetch.
						if (UserInformationFromServer.OperationStatus.Equals(OperationStatus.Success) && !postponeRespected)
						{
							if (Logger.IsDebugEnabled) { Logger.Debug("The user has not postponed or has not postponed beyond this time."); }

							// check to see if the last operation was too recent 
							if (UserInformationFromServer.OperationStatusTime.CompareTo(DateTime.UtcNow.AddSeconds(-1 * new ConfigInteger("ServerRequestMinimumTimeSinceLast", 30).Value())) < 0)
							{
								// Only one delay range is used. A recorded failure takes
								// precedence over a recorded postpone, and the normal range
								// applies when neither is set.
								if (failureTimeDebugText.Equals("N/A") && postponeTimeDebugText.Equals("N/A"))
								{
									// no failure or poitpone occured before so just regular wait
									// perform configured random waitim variance which may or may not be > 0
									if (EECSettings.MaximumRandomTimingVariance > 0)
									{
										// This is the same normal random delay as the one before
										// the first fetch, but it is not limited by
										// ApplyRandomWaitTimeBeforeFetch, so it can repeat on
										// later ticks.
										int maxrandom = new Random().Next(EECSettings.MinimumRandomTimingVariance, EECSettings.MaximumRandomTimingVariance);
										Logger.Info($"Random Timing Variance is enabled by configuration (min: {EECSettings.MinimumRandomTimingVariance}, max: {EECSettings.MaximumRandomTimingVariance})");
										Logger.Info($"Sleeping {maxrandom} seconds");

										Thread.Sleep(maxrandom * 1000);
										Logger.Info($"Done sleeping {maxrandom} seconds.");

										TimerTraybarIcon.Interval = 1;
									}
									else
									{
										Logger.Info("Random Timing Variance is disabled by configuration.");
									}
								}
								else if (!failureTimeDebugText.Equals("N/A"))
								{
									// a failure occured before
									if (EECSettings.MaximumRandomTimingVarianceAfterFailure > 0)
									{
										// Example: after-failure range 30 to 120 gives a 30–119
										// second pause before the retry.
										int maxrandom = new Random().Next(EECSettings.MinimumRandomTimingVarianceAfterFailure, EECSettings.MaximumRandomTimingVarianceAfterFailure);
										Logger.Info($"Random Timing Variance After Failure is enabled by configuration (min: {EECSettings.MinimumRandomTimingVarianceAfterFailure}, max: {EECSettings.MaximumRandomTimingVarianceAfterFailure})");
										Logger.Info($"Sleeping {maxrandom} seconds");

										Thread.Sleep(maxrandom * 1000);
										Logger.Info($"Done sleeping {maxrandom} seconds.");

										TimerTraybarIcon.Interval = 1;
									}
									else
									{
										Logger.Info("Random Timing Variance After Failure is disabled by configuration.");
									}
								}
								else if (!postponeTimeDebugText.Equals("N/A"))
								{
									// a postpone occured before
									if (EECSettings.MaximumRandomTimingVarianceAfterPostpone > 0)
									{
										// The same exclusive upper bound applies: a postpone range
										// of 5 to 6 always sleeps 5 seconds.
										int maxrandom = new Random().Next(EECSettings.MinimumRandomTimingVarianceAfterPostpone, EECSettings.MaximumRandomTimingVarianceAfterPostpone);
										Logger.Info($"Random Timing Variance After Postpone is enabled by configuration (min: {EECSettings.MinimumRandomTimingVarianceAfterPostpone}, max: {EECSettings.MaximumRandomTimingVarianceAfterPostpone})");
										Logger.Info($"Sleeping {maxrandom} seconds");

										Thread.Sleep(maxrandom * 1000);
										Logger.Info($"Done sleeping {maxrandom} seconds.");

										TimerTraybarIcon.Interval = 1;
									}
									else
									{
										Logger.Info("Random Timing Variance After Postpone is disabled by configuration.");
									}
								}

								// The refetch only happens when the last result is older than
								// ServerRequestMinimumTimeSinceLast seconds, 30 by default.
								// Example: a result from 12:00:00 is reused at 12:00:20 without a
								// new call.
								if (Logger.IsDebugEnabled)
								{
									Logger.Debug("Calling the 'FetchUserInformation()' method...");
								}
								FetchUserInformation();
								if (Logger.IsDebugEnabled)
								{
									Logger.Debug("completed");
									Logger.Debug("Calling the 'SaveUserInformation()' method...");
								}
								SaveUserInformation();
								if (Logger.IsDebugEnabled)
								{
									Logger.Debug("completed");
								}

								if (UserInformationFromServer.OperationStatus.Equals(OperationStatus.Success) == true)
								{
									// A refetch can return "Exit" even though the cached method
									// was not passive, so this is checked again here.
									if (UserInformationFromServer.UserEnrollmentEnforcementMethod.Equals("Exit") == true)
									{
										NotifyIconTraybar.Visible = false;
										Logger.Info("The 'FetchUserInformation()' method returned instructions to exit!");
										Logger.Info("-> Exiting");
										Application.Exit();
										return;
									}
								}
							}

							if (Logger.IsDebugEnabled) { Logger.Debug("Calling the 'SetupTrayIcon()' method..."); }
							// The tray icon is refreshed before the enforcement action runs.
							SetupTrayIcon();
							if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }

							if (Logger.IsDebugEnabled) { Logger.Debug("Examining the UserInformation object returned by the 'FetchUserInformation()' method..."); }
							// The action needs a successful status and a method other than empty
							// or "None". A failed refetch above therefore leads to no action.
							if (UserInformationFromServer.OperationStatus == OperationStatus.Success && !string.IsNullOrEmpty(UserInformationFromServer.UserEnrollmentEnforcementMethod) && UserInformationFromServer.UserEnrollmentEnforcementMethod != "None")
							{
								Logger.Info("The UserInformation object returned by the 'FetchUserInformation()' method is valid and contained an enforcement method request (" + UserInformationFromServer.UserEnrollmentEnforcementMethod + "')");
								switch (UserInformationFromServer.UserEnrollmentEnforcementMethod)
								{
									case "Baloon":
										{
											Logger.Info("Enrollment Enforcement method 'Baloon' will be executed.");
											// Shows a warning balloon with a 3000 ms timeout. Its
											// title and text come from TextLibrary by key.
											NotifyIconTraybar.ShowBalloonTip(3000, TextLibrary.GetText("EnrollmentEnforcementClient-Baloon-NotEnrolledTitle"), TextLibrary.GetText("EnrollmentEnforcementClient-Baloon-NotEnrolledText"), ToolTipIcon.Warning);
											break;
										}
									case "Window":
										{
											Logger.Info("Enrollment Enforcement method 'Window' will be executed.");
											if (Logger.IsDebugEnabled) { Logger.Debug("Calling the 'SetupGUIObjects()' method..."); }
											SetupGUIObjects();
											if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }
											if (Logger.IsDebugEnabled) { Logger.Debug("Displaying Window"); }
											// Making the form visible closes the gate at the top
											// of this handler, so later ticks skip until the
											// window is hidden again.
											Visible = true;
											break;
										}
									case "Browser":
										{
											Logger.Info("Enrollment Enforcement method 'Browser' will be executed.");
											if (Logger.IsDebugEnabled) { Logger.Debug("Calling the 'StartWindowsClient()' method..."); }
											// Launches the Windows client in a normal window with
											// the "UserEnrollmentEnforcement" argument.
											StartWindowsClient("UserEnrollmentEnforcement", ProcessWindowStyle.Normal);
											if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }
											break;
										}
									case "FullScreen":
										{
											Logger.Info("Enrollment Enforcement method 'FullScreen' will be executed.");
											if (Logger.IsDebugEnabled) { Logger.Debug("Calling the 'StartWindowsClient()' method..."); }
											// This is the same launch as "Browser" but with a
											// maximized window style.
											StartWindowsClient("UserEnrollmentEnforcement", ProcessWindowStyle.Maximized);
											if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }
											break;
										}
									case "Hide":
										{
											Logger.Info("Enrollment Enforcement method 'Hide' will be executed.");
											if (Logger.IsDebugEnabled) { Logger.Debug("Setting the TraybarIcon.Visible = False..."); }
											// Only the tray icon is hidden; the timer keeps
											// ticking.
											NotifyIconTraybar.Visible = false;
											if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }
											break;
										}
									default:
										// Every value not listed above reaches this branch,
										// including "Exit". It is only logged, and nothing is
										// executed.
										Logger.Error("Enrollment Enforcement method '" + UserInformationFromServer.UserEnrollmentEnforcementMethod + "' is unknown and will not be executed.");
										break;
								}
							}
							else
							{
								// The two checks separate a valid result with no enforcement
								// request from an unsuccessful call, for logging only.
								if (UserInformationFromServer.OperationStatus == OperationStatus.Success)
								{
									if (string.IsNullOrEmpty(UserInformationFromServer.UserEnrollmentEnforcementMethod) || UserInformationFromServer.UserEnrollmentEnforcementMethod == "None")
									{
										Logger.Info("The UserInformation object returned by the 'FetchUserInformation()' method is valid but contained no enforcement method request.");
									}
								}

								if (UserInformationFromServer.OperationStatus != OperationStatus.Success)
								{
									Logger.Info("The 'FetchUserInformation()' method did not complete with success so there is nothing to do.");
								}
							}
						}
						else if (UserInformationFromServer.OperationStatus != OperationStatus.Success)
						{
							// Reached when the last call failed and none of the cached-interval
							// rules applied. Only the tray icon is refreshed.
							Logger.Info("The 'FetchUserInformation()' method did not complete with success so there is nothing to do.");

							if (Logger.IsDebugEnabled) { Logger.Debug("Calling the 'SetupTrayIcon()' method..."); }
							SetupTrayIcon();
							if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }
						}
						else
						{
							// Reached when the postpone is respected. No server call and no
							// enforcement action happen until it lapses.
							Logger.Info("The user has postponed beyond this time so this will be respected.");

							if (Logger.IsDebugEnabled) { Logger.Debug("Calling the 'SetupTrayIcon()' method..."); }
							SetupTrayIcon();
							if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }
						}
					}
					else
					{
						// Tells in the log which action blocked the tick.
						if (Visible == true)
						{
							Logger.Info("The 'Window' action is currently active so we will just skip this timer expiration.");
						}
						else if (FullscreenActive == true)
						{
							Logger.Info("The 'FullScreen' action is currently active so we will just skip this timer expiration.");
						}
					}
					// Marks the tracer successful only when the body finishes without an exception
					// or an early return.
					t.Success();
				}
				catch (Exception ex)
				{
					// The exception is swallowed, so a fault in one tick does not propagate out of
					// the timer handler.
					Logger.Error("An Exception occurred in method 'TimerTraybarIcon_Tick(..)'!", ex);
					Logger.Error("-> Continue");
				}
			}
		}

		// MULTI-threaded to call multiple(!) times

		private void SpawnThreadsForMultipleFetchUserInformation(int threadCount, int transactionCountPerThread, int minimumSleepBetweenTransactions, int maximumSleepBetweenTransactions,
																	string usernameList, string userDomain)
		{
			// Every thread is started before any is joined, so all threads run their transactions
			// at the same time.
			List<Thread> ThreadList = new List<Thread>();
			for (int threadNumber = 0; threadNumber < threadCount; threadNumber++)
			{
				if (Logger.IsDebugEnabled) { Logger.Debug($"Spawning thread for call of the 'FetchUserInformation()' method (#{threadNumber})..."); }
				// The lambda captures the method parameters. Every thread gets the same counts,
				// sleep range, username list and domain.
				Thread newThread = new Thread(() => { ExecuteMultipleFetchUserInformation(transactionCountPerThread, minimumSleepBetweenTransactions, maximumSleepBetweenTransactions, usernameList, userDomain); });
				newThread.Start();
				ThreadList.Add(newThread);
				if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }
			}

			foreach (Thread t in ThreadList)
			{
				// Join blocks until each thread ends. The caller then continues only after every
				// transaction on every thread is done.
				t.Join();
			}
		}

		/// <summary>
		/// Each thread runs this loop with its own Random for sleep times. Username choice goes
		/// through the shared UsernameRandomizer.
		/// </summary>
		private void ExecuteMultipleFetchUserInformation(int transactionCount, int minimumSleepBetweenTransactions, int maximumSleepBetweenTransactions,
														 string usernameTokenList, string userDomain)
		{
			Random rand = new Random();

			List<string> usernameList = new List<string>();
			// A null list is treated as empty, and empty tokens are dropped. Example: "u1;;u2;"
			// becomes the two entries u1 and u2.
			foreach (string username in (usernameTokenList ?? string.Empty).Split(';'))
			{
				if (!string.IsNullOrEmpty(username))
				{
					usernameList.Add(username);
				}
			}

			for (int transactionNumber = 0; transactionNumber < transactionCount; transactionNumber++)
			{
				// With no usernames, the shared identity is left as it is and every call fetches
				// for the current user.
				if (usernameList.Count > 0)
				{
					if (CommonConfiguration.Config.ComputerIsInMicrosoftAdDomain == true)
					{
						// Each thread writes the same shared domain-info object that
						// FetchUserInformation reads. The principal name is the chosen user name
						// plus "@" and the configured domain, e.g. "u1@corp".
						CommonConfiguration.Config.MicrosoftAdDomainInfo.UserName = usernameList[UsernameRandomizer.Next(0, usernameList.Count)];
						CommonConfiguration.Config.MicrosoftAdDomainInfo.UserPrincipalName = CommonConfiguration.Config.MicrosoftAdDomainInfo.UserName + "@" + userDomain;
						if (Logger.IsDebugEnabled) { Logger.DebugFormat("Calling the 'FetchUserInformation({0})' method (#{1:000.})...", CommonConfiguration.Config.MicrosoftAdDomainInfo.UserName, transactionNumber); }
					}
					else if (CommonConfiguration.Config.ComputerIsInMicrosoftAzureAdDomain == true)
					{
						// In Azure AD, the log line shows the principal name built here rather
						// than the plain user name.
						CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.UserName = usernameList[UsernameRandomizer.Next(0, usernameList.Count)];
						CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.UserPrincipalName = CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.UserName + "@" + userDomain;
						if (Logger.IsDebugEnabled) { Logger.DebugFormat("Calling the 'FetchUserInformation({0})' method (#{1:000.})...", CommonConfiguration.Config.MicrosoftAzureAdDomainInfo.UserPrincipalName, transactionNumber); }
					}
				}

				// The result of each call is not saved here. Only FetchUserInformation runs,
				// without SaveUserInformation.
				FetchUserInformation();
				if (Logger.IsDebugEnabled) { Logger.Debug("completed"); }

				// The sleep is skipped when the maximum is 0 or the minimum exceeds it. Values are
				// in milliseconds, and Next excludes the maximum, so equal bounds sleep exactly
				// that value.
				if (maximumSleepBetweenTransactions > 0 && minimumSleepBetweenTransactions <= maximumSleepBetweenTransactions)
				{
					Thread.Sleep(rand.Next(minimumSleepBetweenTransactions, maximumSleepBetweenTransactions));
				}
			}
		}

		/// <summary>
		/// Runs whenever the form's visibility changes.
		/// </summary>
		protected override void SetVisibleCore(bool value)
		{
			using (Tracer t = Tracer.GetTracer(Logger))
			{
				try
				{
					// On the first request to show the form, the window handle is created without
					// displaying it, and the request is turned into hide. FormLoaded makes this
					// happen only once, so later requests such as the "Window" method really show
					// the form.
					if (value && !FormLoaded)
					{
						CreateHandle();
						value = false;
						FormLoaded = true;
					}
					base.SetVisibleCore(value);
					t.Success();
				}
				catch (Exception ex)
				{
					// Errors are logged and swallowed. If the exception came from
					// base.SetVisibleCore, the visibility change may not have been applied.
					Logger.Error("An Exception occurred in method 'SetVisibleCore(.)'!", ex);
					Logger.Error("-> Continue");
				}
			}
		}
	}
}
