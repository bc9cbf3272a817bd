/*
 * Runs inside LogonUI.exe and, on a click, checks the installed client files before starting the
 * separate BrowserMain process. The click handler stops any browser-process monitor timer left
 * from an earlier launch. It then locates the credential provider DLL, the BrowserMain executable
 * and, when configured, a fixed list of client modules. For each enabled check it compares the
 * Authenticode signer certificate with fixed values and then asks WinVerifyTrust to validate the
 * signature; any missing file or failed check shows an error box and ends the whole process with
 * exit code -1. It then requires this code to be loaded from the located DLL inside
 * System32\LogonUI.exe before handing control to StartBrowserMain, which launches the process, can
 * start one of three timer kinds to watch it, and hides the form. The BrowserWindowOpening and
 * BrowserWindowOpened flags, shared by these two methods, make a click return at once while a
 * launch is in progress or a browser is open.
 */
namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography.X509Certificates;

    using Telerik.WinControls.UI;

    using Timer = System.Threading.Timer;

    /// <summary>
    /// The FormLaunchWindow component.
    /// </summary>
    /// <seealso cref="Telerik.WinControls.UI.RadForm" />
    public partial class FormLaunchWindow : RadForm
    {
        #region Methods

        /// <summary>
        /// Handles the <see cref="FormLaunchWindow_Click"/> event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void FormLaunchWindow_Click(object sender, System.EventArgs e)
        {
            // Each handler in this class wraps its body in a tracer obtained from Logger; the
            // tracer is disposed when the using block ends.
            using (var trace = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                // The outer try only logs what the checks below do not handle themselves, and its
                // finally always clears BrowserWindowOpening, so an unexpected exception does not
                // leave every later click ignored.
                try
                {
                    // Safety Check - To Ensure that the Browser Window is not already opened
                    if (this.BrowserWindowOpening || this.BrowserWindowOpened)
                    {
                        // Re-entry guard: Opening is true while this handler runs, and Opened is
                        // set by StartBrowserMain once the browser process has started, so a
                        // double click or a click while the browser is up does nothing.
                        return;
                    }

                    // Set before any slow work so that a second click arriving during the file
                    // checks hits the guard above; the outer finally resets it.
                    this.BrowserWindowOpening = true;

                    // Only the timer kind named by TimerBrowserProcessMonitorType is created by
                    // StartBrowserMain, so only that field is torn down here before a new launch;
                    // the other two branches are skipped.
                    if (this.TimerBrowserProcessMonitorType.Equals(typeof(System.Windows.Forms.Timer)))
                    {
                        try
                        {
                            // Stop, then Dispose, then null: clearing the field is how the finally
                            // below tells whether this sequence ran to the end.
                            this.TimerBrowserProcessMonitor1.Stop();
                            this.TimerBrowserProcessMonitor1.Dispose();
                            this.TimerBrowserProcessMonitor1 = null;
                        }
                        catch(System.Exception ex)
                        {
                            Logger.Error("Failed to stop the browser process monitor timer!", ex);
                        }
                        finally
                        {
                            // Reached with a non-null field only when Stop or Dispose threw before
                            // the field was cleared; it tries Dispose once more and clears the
                            // field before StartBrowserMain can create a new timer.
                            if(this.TimerBrowserProcessMonitor1 != null)
                            {
                                this.TimerBrowserProcessMonitor1.Dispose();
                                this.TimerBrowserProcessMonitor1 = null;
                            }
                        }
                    }
                    else if (this.TimerBrowserProcessMonitorType.Equals(typeof(System.Threading.Timer)))
                    {
                        try
                        {
                            // The threading timer exists only if an earlier launch enabled the
                            // monitor with this timer kind.
                            if (this.TimerBrowserProcessMonitor2 != null)
                            {
                                // Change(-1, -1) sets both due time and period to
                                // Timeout.Infinite, so no further callback is scheduled before
                                // Dispose runs.
                                this.TimerBrowserProcessMonitor2.Change(-1, -1);
                                this.TimerBrowserProcessMonitor2.Dispose();
                                this.TimerBrowserProcessMonitor2 = null;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Logger.Error("Failed to stop the browser process monitor timer!", ex);
                        }
                        finally
                        {
                            // Same retry as for the Windows Forms timer: a timer still referenced
                            // here means the sequence above threw part way.
                            if (this.TimerBrowserProcessMonitor2 != null)
                            {
                                this.TimerBrowserProcessMonitor2.Dispose();
                                this.TimerBrowserProcessMonitor2 = null;
                            }
                        }
                    }
                    else if (this.TimerBrowserProcessMonitorType.Equals(typeof(System.Timers.Timer)))
                    {
                        try
                        {
                            // Same stop, dispose and clear sequence for the System.Timers.Timer
                            // variant, guarded by a null check because the monitor may never have
                            // been started.
                            if (this.TimerBrowserProcessMonitor3 != null)
                            {
                                this.TimerBrowserProcessMonitor3.Stop();
                                this.TimerBrowserProcessMonitor3.Dispose();
                                this.TimerBrowserProcessMonitor3 = null;
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Logger.Error("Failed to stop the browser process monitor timer!", ex);
                        }
                        finally
                        {
                            // Retries Dispose only when the try above threw before the field was
                            // set to null.
                            if (this.TimerBrowserProcessMonitor3 != null)
                            {
                                this.TimerBrowserProcessMonitor3.Dispose();
                                this.TimerBrowserProcessMonitor3 = null;
                            }
                        }
                    }



                    // Read once here for the default base directories; the path searches below
                    // read the same option again.
                    var InstallLocation = new TeltaNia.Common.Config.ConfigString("InstallLocation").Value();

                    // Starts false; only a fully matching signature, or a disabled check, sets it
                    // true, and the test after this block ends the process otherwise.
                    bool GlobalVerificationSucceed = false;

                    // Verify DalneNor Windows Client Credential Provider - Begin
                    var Component1Description = "DalneNor Windows Client Credential Provider";
                    // Default with a trailing separator; replaced below by the directory where the
                    // DLL is actually found.
                    var Component1BaseDirectory = Path.Combine(InstallLocation, "TeltaNia\\PMWindowsClient\\");

                    // Stays empty when the DLL is in neither searched directory, which the first
                    // Assert below rejects.
                    string Component1ProgramFilePath = string.Empty;

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Checking integrity of the " + Component1Description + " module...");
                    }

                    // Identify the actual path
                    try
                    {
                        const string Component1ProgramFileName = "TeltaNia.PasswordManager.WindowsClient.CredentialProvider.dll";

                        // Search order is the install directory under TeltaNia\PMWindowsClient
                        // first, then the process's current directory; if the DLL exists in both,
                        // the install-directory copy is chosen.
                        var WorkingDirectory = Path.Combine(new TeltaNia.Common.Config.ConfigString("InstallLocation").Value(), "TeltaNia\\PMWindowsClient");
                        if (File.Exists(Path.Combine(WorkingDirectory, Component1ProgramFileName)))
                        {
                            Component1BaseDirectory = WorkingDirectory;
                            Logger.Debug("Identified WorkingDirectory: '" + Component1BaseDirectory + "'");

                            Component1ProgramFilePath = Path.Combine(Component1BaseDirectory, Component1ProgramFileName);
                            Logger.Debug("Identified ProgramFilePath: '" + Component1ProgramFilePath + "'");
                        }
                        else if (File.Exists(Path.Combine(System.Environment.CurrentDirectory, Component1ProgramFileName)))
                        {
                            Component1BaseDirectory = System.Environment.CurrentDirectory;
                            Logger.Debug("Identified WorkingDirectory: '" + Component1BaseDirectory + "'");

                            Component1ProgramFilePath = Path.Combine(Component1BaseDirectory, Component1ProgramFileName);
                            Logger.Debug("Identified ProgramFilePath: '" + Component1ProgramFilePath + "'");
                        }
                        // Both Asserts must hold: the path was set by one of the branches above
                        // and the file still exists at that path.
                        TeltaNia.Common.Exceptions.DalneNorAssertException.Assert(!string.IsNullOrEmpty(Component1ProgramFilePath), "Failed to identify the path of the '" + Component1Description + "' module!");
                        TeltaNia.Common.Exceptions.DalneNorAssertException.Assert(File.Exists(Component1ProgramFilePath), "Failed to identify the path of the '" + Component1Description + "' module!");
                    }
                    catch(System.Exception ex)
                    {
                        // Failing to locate the module is fatal: a generic message box is shown,
                        // then Environment.Exit(-1) terminates the hosting process rather than
                        // only closing this form.
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem identifying the '" + Component1Description + "' module! -> Exiting", ex);

                        System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there was a problem identifying a module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Environment.Exit(-1);
                    }

                    // The signature check runs only when this option exists and equals "True"
                    // ignoring case; a missing option or any other value skips it and counts as
                    // success in the else branch.
                    if (Common.Configuration.Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CheckAuhenticodeOfCredentialProvider-OnClick")
                        &&
                        Common.Configuration.Config.WindowsClientConfigOptions["LaunchWindow-CheckAuhenticodeOfCredentialProvider-OnClick"].Equals("True", System.StringComparison.OrdinalIgnoreCase)
                    )
                    {
                        try
                        {
                            // CreateFromSignedFile reads the signer certificate from the file's
                            // Authenticode signature; wrapping it in X509Certificate2 exposes the
                            // subject, issuer, serial number and thumbprint compared below.
                            X509Certificate2 X509Certificate2Signer1 = new X509Certificate2(X509Certificate.CreateFromSignedFile(Component1ProgramFilePath));

                            if (X509Certificate2Signer1 != null)
                            {
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug("The " + Component1Description + " component is Authenticode signed.");
                                }

                                // All five conditions must hold. Subject and issuer common names,
                                // serial number and thumbprint are compared with fixed strings by
                                // ordinal, case-sensitive string.Equals. The || short-circuits
                                // left to right, so WinVerifyTrust runs only when all four
                                // certificate fields match. Reading the certificate alone does not
                                // show that the file content is unchanged;
                                // IsAuthenticodeSignatureValid adds that check.
                                if (!GetCommonName(X509Certificate2Signer1.SubjectName.Name).Equals("TeltaNia A/S")
                                    ||
                                    !GetCommonName(X509Certificate2Signer1.IssuerName.Name).Equals("Certum Extended Validation Code Signing 2021 CA")
                                    ||
                                    !X509Certificate2Signer1.SerialNumber.Equals("1DC3BD36668D91732B3444DF7B8135F1")
                                    ||
                                    !X509Certificate2Signer1.Thumbprint.Equals("10C8FFF3D6F796AB6F7A73CBCAE472AD2C27534B")
                                    ||
                                    !IsAuthenticodeSignatureValid(Component1ProgramFilePath)
                                )
                                {
                                    // A mismatch is only logged here; GlobalVerificationSucceed
                                    // stays false, so the test after this block ends the process.
                                    Logger.Error("The " + Component1Description + " component is not signed with the expected Authenticode certificate!");
                                }
                                else
                                {
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug("The " + Component1Description + " component is signed with the expected Authenticode certificate!");
                                    }

                                    // The only place where an enabled check for this module can
                                    // succeed.
                                    GlobalVerificationSucceed = true;
                                }
                            }
                            else
                            {
                                Logger.Error("The " + Component1Description + " component is not Authenticode signed.");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Any exception while extracting or checking the certificate is fatal,
                            // in the same way as a failure to locate the file.
                            Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem checking the Authenticode of the '" + Component1Description + "' module! -> Exiting", ex);

                            System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there was a problem checking the Authenticode of a module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            System.Environment.Exit(-1);
                        }
                    }
                    else
                    {
                        // Check disabled by configuration: the module is accepted without its
                        // signature being inspected.
                        GlobalVerificationSucceed = true;
                    }

                    // Single exit point for a mismatching or unverified signature of the
                    // credential provider DLL.
                    if(!GlobalVerificationSucceed)
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem with the signature of the '" + Component1Description + "' module! -> Exiting");

                        System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there was a problem with the signature of a module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Environment.Exit(-1);
                    }
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Done checking integrity of the " + Component1Description + " module. The module is valid.");
                    }
                    // Verify DalneNor Windows Client Credential Provider - End



                    // Verify DalneNor Windows Client Browser - Begin
                    bool GlobalVerificationSucceed2 = false;

                    var Component2Description = "DalneNor Windows Client Browser";
                    // Unlike Component1BaseDirectory, this value is never replaced by the
                    // directory where the executable is found, and it is what StartBrowserMain
                    // later receives as the working directory.
                    var Component2BaseDirectory = Path.Combine(InstallLocation, "TeltaNia\\PMWindowsClient\\");

                    // Empty until one of the two searched directories holds BrowserMain.exe; the
                    // Assert below rejects an empty result.
                    string Component2ProgramFilePath = string.Empty;

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Checking integrity of the " + Component2Description + " module...");
                    }

                    // Identify the actual path
                    try
                    {
                        const string Component2ProgramFileName = "TeltaNia.PasswordManager.WindowsClient.BrowserMain.exe";

                        // Same two-location search as for the credential provider: install
                        // directory first, then the current directory.
                        var WorkingDirectory = Path.Combine(new TeltaNia.Common.Config.ConfigString("InstallLocation").Value(), "TeltaNia\\PMWindowsClient");
                        if (File.Exists(Path.Combine(WorkingDirectory, Component2ProgramFileName)))
                        {
                            var BaseDirectory = WorkingDirectory;
                            Logger.Debug("Identified WorkingDirectory: '" + BaseDirectory + "'");

                            Component2ProgramFilePath = Path.Combine(BaseDirectory, Component2ProgramFileName);
                            Logger.Debug("Identified ProgramFilePath: '" + Component2ProgramFilePath + "'");
                        }
                        else if (File.Exists(Path.Combine(System.Environment.CurrentDirectory, Component2ProgramFileName)))
                        {
                            var BaseDirectory = System.Environment.CurrentDirectory;
                            Logger.Debug("Identified WorkingDirectory: '" + BaseDirectory + "'");

                            Component2ProgramFilePath = Path.Combine(BaseDirectory, Component2ProgramFileName);
                            Logger.Debug("Identified ProgramFilePath: '" + Component2ProgramFilePath + "'");
                        }
                        TeltaNia.Common.Exceptions.DalneNorAssertException.Assert(!string.IsNullOrEmpty(Component2ProgramFilePath), "Failed to identify the path of the '" + Component2Description + "' module!");
                        TeltaNia.Common.Exceptions.DalneNorAssertException.Assert(File.Exists(Component2ProgramFilePath), "Failed to identify the path of the '" + Component2Description + "' module!");
                    }
                    catch(System.Exception ex)
                    {
                        // Failing to locate BrowserMain is fatal in the same way as for the
                        // credential provider.
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem identifying the '"+ Component2Description + "' module! -> Exiting", ex);

                        System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there was a problem with the signature of a module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Environment.Exit(-1);
                    }

                    // Separate switch for the BrowserMain check, with the same rule: only "True"
                    // in any case enables it, and anything else passes the module unchecked.
                    if (Common.Configuration.Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CheckAuhenticodeOfBrowserMain-OnClick")
                        &&
                        Common.Configuration.Config.WindowsClientConfigOptions["LaunchWindow-CheckAuhenticodeOfBrowserMain-OnClick"].Equals("True", System.StringComparison.OrdinalIgnoreCase)
                    )
                    {
                        try
                        {
                            // Same certificate extraction and five-part comparison as for the
                            // credential provider, applied to the executable that StartBrowserMain
                            // will launch.
                            X509Certificate2 X509Certificate2Signer1 = new X509Certificate2(X509Certificate.CreateFromSignedFile(Component2ProgramFilePath));

                            if (X509Certificate2Signer1 != null)
                            {
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug("The " + Component2Description + " component is Authenticode signed.");
                                }

                                if (!GetCommonName(X509Certificate2Signer1.SubjectName.Name).Equals("TeltaNia A/S")
                                    ||
                                    !GetCommonName(X509Certificate2Signer1.IssuerName.Name).Equals("Certum Extended Validation Code Signing 2021 CA")
                                    ||
                                    !X509Certificate2Signer1.SerialNumber.Equals("1DC3BD36668D91732B3444DF7B8135F1")
                                    ||
                                    !X509Certificate2Signer1.Thumbprint.Equals("10C8FFF3D6F796AB6F7A73CBCAE472AD2C27534B")
                                    ||
                                    !IsAuthenticodeSignatureValid(Component2ProgramFilePath)
                                )
                                {
                                    // Logged only; the false flag leads to the exit after this
                                    // block.
                                    Logger.Error("The " + Component2Description + " component is not signed with the expected Authenticode certificate!");
                                }
                                else
                                {
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug("The " + Component2Description + " component is signed with the expected Authenticode certificate!");
                                    }

                                    GlobalVerificationSucceed2 = true;
                                }
                            }
                            else
                            {
                                Logger.Error("The " + Component2Description + " component is not Authenticode signed.");
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem checking the Authenticode of the '" + Component2Description + "' module! -> Exiting", ex);

                            System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there was a problem with the Authenticode of a module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            System.Environment.Exit(-1);
                        }
                    }
                    else
                    {
                        // Check disabled by configuration, so BrowserMain is accepted without its
                        // signature being inspected.
                        GlobalVerificationSucceed2 = true;
                    }

                    // Single exit point for a failed BrowserMain signature check.
                    if (!GlobalVerificationSucceed2)
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem checking the signature of the '" + Component2Description + "' module! -> Exiting");

                        System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there was a problem with the signature of a module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Environment.Exit(-1);
                    }
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Done checking integrity of the " + Component2Description + " module. The module is valid.");
                    }
                    // Verify DalneNor Windows Client Browser - End






                    // Verify all DalneNor Windows Client Files - Begin
                    bool GlobalVerificationSucceed3 = false;

                    var AllFilesDescription = "DalneNor Windows Client";
                    var AllFilesBaseDirectory = Path.Combine(InstallLocation, "TeltaNia\\PMWindowsClient\\");

                    // Third switch: when enabled, each module in the fixed list must be found and
                    // must carry the expected signature. The credential provider DLL is not in the
                    // list, while BrowserMain.exe appears in it as well.
                    if (Common.Configuration.Config.ConfigOptionExistAndIsNotNull("LaunchWindow-CheckAuhenticodeOfAllDalneNorFiles-OnClick")
                        &&
                        Common.Configuration.Config.WindowsClientConfigOptions["LaunchWindow-CheckAuhenticodeOfAllDalneNorFiles-OnClick"].Equals("True", System.StringComparison.OrdinalIgnoreCase)
                    )
                    {
                        Logger.Debug("Looping DalneNor modules to check their integrity...");
                        // Eleven modules are checked in list order; the first one that fails ends
                        // the process or the loop, so later modules are not examined.
                        foreach (var Module in new System.Collections.Generic.List<string>
                                              {
                                                  "TeltaNia.Common.dll",
                                                  "TeltaNia.Common.Logging.dll",
                                                  "TeltaNia.Crypto.Application.dll",
                                                  "TeltaNia.Crypto.Contract.dll",
                                                  "TeltaNia.Crypto.CryptoInterface.dll",
                                                  "TeltaNia.BRAVELIA.Data.dll",
                                                  "TeltaNia.PasswordManager.WindowsClient.BrowserCommon.dll",
                                                  "TeltaNia.PasswordManager.WindowsClient.BrowserMain.exe",
                                                  "TeltaNia.PasswordManager.WindowsClient.BrowserRenderer.exe",
                                                  "TeltaNia.PasswordManager.WindowsClient.Common.dll",
                                                  "TeltaNia.PasswordManager.WindowsClient.EnrollmentEnforcementClient.exe"
                                              }
                                )
                        {
                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug("Checking integrity of the " + Module + " module...");
                            }

                            // Reset to null for each module so a path found for an earlier module
                            // cannot carry over to this one.
                            string ProgramFilePath = null;

                            // Identify the actual path
                            try
                            {
                                // Same two-location search as above, applied to the current module
                                // name.
                                var WorkingDirectory = Path.Combine(new TeltaNia.Common.Config.ConfigString("InstallLocation").Value(), "TeltaNia\\PMWindowsClient");
                                if (File.Exists(Path.Combine(WorkingDirectory, Module)))
                                {
                                    var BaseDirectory = WorkingDirectory;
                                    Logger.Debug("Identified WorkingDirectory: '" + BaseDirectory + "'");

                                    ProgramFilePath = Path.Combine(BaseDirectory, Module);
                                    Logger.Debug("Identified ProgramFilePath: '" + ProgramFilePath + "'");
                                }
                                else if (File.Exists(Path.Combine(System.Environment.CurrentDirectory, Module)))
                                {
                                    var BaseDirectory = System.Environment.CurrentDirectory;
                                    Logger.Debug("Identified WorkingDirectory: '" + BaseDirectory + "'");

                                    ProgramFilePath = Path.Combine(BaseDirectory, Module);
                                    Logger.Debug("Identified ProgramFilePath: '" + ProgramFilePath + "'");
                                }
                                TeltaNia.Common.Exceptions.DalneNorAssertException.Assert(!string.IsNullOrEmpty(ProgramFilePath), "Failed to identify the path of a '" + AllFilesDescription + "' module!");
                                TeltaNia.Common.Exceptions.DalneNorAssertException.Assert(File.Exists(ProgramFilePath), "Failed to identify the path of a '" + AllFilesDescription + "' module!");
                            }
                        catch (System.Exception ex)
                        {
                            // A module missing from both directories is fatal and stops the loop
                            // by ending the process.
                            Logger.Fatal("Execution of the DalneNor Windows Client failed as there were problems identifying a '" + AllFilesDescription + "' module! -> Exiting", ex);

                            System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there were problems identifying a module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            System.Environment.Exit(-1);
                        }

                        // Check the Authenticode of the module
                        try
                        {
                            // Same certificate extraction and five-part comparison as for the two
                            // single modules.
                            X509Certificate2 X509Certificate2Signer1 = new X509Certificate2(X509Certificate.CreateFromSignedFile(ProgramFilePath));

                            if (X509Certificate2Signer1 != null)
                            {
                                if (Logger.IsDebugEnabled)
                                {
                                    Logger.Debug("The " + Component2Description + " component is Authenticode signed.");
                                }

                                if (!GetCommonName(X509Certificate2Signer1.SubjectName.Name).Equals("TeltaNia A/S")
                                    ||
                                    !GetCommonName(X509Certificate2Signer1.IssuerName.Name).Equals("Certum Extended Validation Code Signing 2021 CA")
                                    ||
                                    !X509Certificate2Signer1.SerialNumber.Equals("1DC3BD36668D91732B3444DF7B8135F1")
                                    ||
                                    !X509Certificate2Signer1.Thumbprint.Equals("10C8FFF3D6F796AB6F7A73CBCAE472AD2C27534B")
                                    ||
                                    !IsAuthenticodeSignatureValid(ProgramFilePath)
                                )
                                {
                                    Logger.Error("The " + Component2Description + " component is not signed with the expected Authenticode certificate!");

                                    // Set false even if earlier modules passed, and break leaves
                                    // the loop so no later module can set the flag back to true.
                                    // Example: modules 1 to 3 pass (flag true), module 4
                                    // mismatches (flag false, break), modules 5 to 11 are never
                                    // read, and the test after the loop exits.
                                    GlobalVerificationSucceed3 = false;
                                    break;
                                }
                                else
                                {
                                    if (Logger.IsDebugEnabled)
                                    {
                                        Logger.Debug("The " + AllFilesDescription + " component is signed with the expected Authenticode certificate!");
                                    }

                                    // Set on each passing module; the flag ends true only when the
                                    // loop reaches the end without a break.
                                    GlobalVerificationSucceed3 = true;
                                }
                            }
                            else
                            {
                                // Unlike the two single-module checks, this branch exits at once
                                // instead of going through the flag.
                                Logger.Error("The " + AllFilesDescription + " component is not Authenticode signed.");

                                Logger.Fatal("Execution of the DalneNor Windows Client failed as there were problems checking the Authenticode of a '" + AllFilesDescription + "' module! -> Exiting");

                                System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there were problems checking the Authenticode of a module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                System.Environment.Exit(-1);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            // Any exception while checking a module's certificate is fatal, as in
                            // the single-module checks.
                            Logger.Fatal("Execution of the DalneNor Windows Client failed as there were problems checking the Authenticode of a '" + AllFilesDescription + "' module! -> Exiting", ex);

                            System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there were problems checking the Authenticode of a module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                            System.Environment.Exit(-1);
                        }


                            if (Logger.IsDebugEnabled)
                            {
                                Logger.Debug("Done checking integrity of the " + Module + " module. The module is valid.");
                            }
                        }
                    }
                    else
                    {
                        // Check disabled by configuration, so none of the listed modules is
                        // inspected.
                        GlobalVerificationSucceed3 = true;
                    }

                    // Reached after the loop when a module broke out with a mismatch.
                    if (!GlobalVerificationSucceed3)
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem with the signature of a '" + AllFilesDescription + "' module! -> Exiting");

                        System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there was a problem with the signature of a module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Environment.Exit(-1);
                    }
                    // Verify all DalneNor Windows Client Files - End

                    
                    // Ensure that the CredentialProvider module is the executing assembly of the CredentialProvider

                    var CurrentlyExecutionModuleFilePathName = System.Reflection.Assembly.GetExecutingAssembly().Location;

                    // Assembly.GetExecutingAssembly().Location is the file this code was loaded
                    // from; it must equal, ignoring case, the credential provider path located and
                    // checked above, otherwise the process ends. The comparison is on the path
                    // strings as they stand.
                    if (!CurrentlyExecutionModuleFilePathName.Equals(Component1ProgramFilePath, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem with the location of the '" + Component1Description + "' module! Details: [ExecutingAssemblyFilePath: " + CurrentlyExecutionModuleFilePathName + "], [CredentialProviderProgramFilePath: " + Component1ProgramFilePath + "]. -> Exiting");

                        System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there was a problem with the location of the executing module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Environment.Exit(-1);
                    }

                    // Expected host is the Windows directory plus System32\LogonUI.exe; with a
                    // Windows folder of C:\Windows this gives C:\Windows\System32\LogonUI.exe.
                    var ExpectedMainLogonUIModuleFilePathName = Path.Combine(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Windows), "System32"), "LogonUI.exe");
                    // MainModule.FileName is the executable of the current process, the program
                    // that loaded this DLL; any other host fails the comparison below and exits.
                    var CurrentlyExecutionMainLogonUIModuleFilePathName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;

                    if (!CurrentlyExecutionMainLogonUIModuleFilePathName.Equals(ExpectedMainLogonUIModuleFilePathName, System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        Logger.Fatal("Execution of the DalneNor Windows Client failed as there was a problem with the location of the executing module! Details: [MainModuleAssemblyFilePath: " + CurrentlyExecutionMainLogonUIModuleFilePathName + "], [ExpectedMainModuleAssemblyFilePath: " + ExpectedMainLogonUIModuleFilePathName + "]. -> Exiting");

                        System.Windows.Forms.MessageBox.Show("Execution of the DalneNor Windows Client failed as there was a problem with the location of the executing module!", "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Environment.Exit(-1);
                    }



                    // Execute the DalneNor Windows Client
                    this.StartBrowserMain(Component2BaseDirectory, Component2ProgramFilePath);
                }
                catch (System.Exception ex)
                {
                    // Anything not handled by the checks is only logged; the click then ends
                    // without a launch, and the finally lets a later click try again.
                    Logger.Error("An Exception occurred!", ex);
                }
                finally
                {
                    // Runs on every path that returns normally, including the early return from
                    // the guard, which leaves the flag as it was set by the click in progress.
                    this.BrowserWindowOpening = false;
                }
            }
        }

        /// <summary>
        /// Starts BrowserMain from the given path with the argument "LogonUI" and, with the browser
        /// process monitor on, hides the window until that process ends. The click runs this once
        /// the installed files have passed their checks.
        /// </summary>
        internal void StartBrowserMain(string Component2BaseDirectory, string Component2ProgramFilePath)
        {
            using (var trace = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    // WorkingDirectory and FileName come straight from the caller, so the launched
                    // process starts in Component2BaseDirectory.
                    var processStartInfo = new System.Diagnostics.ProcessStartInfo();
                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Identifying WorkingDirectory and BrowserMain to use...");
                    }
                    processStartInfo.WorkingDirectory = Component2BaseDirectory;
                    processStartInfo.FileName = Component2ProgramFilePath;

                    if(Logger.IsDebugEnabled)
                    {
                        Logger.Debug("Identified WorkingDirectory: '" + Component2BaseDirectory + "'");
                        Logger.Debug("Identified BrowserMain: '" + Component2ProgramFilePath + "'");
                    }

                    // If the path is empty or the file has disappeared since the checks, nothing
                    // is started and nothing is logged beyond the debug lines above;
                    // BrowserWindowOpened stays false.
                    if (!string.IsNullOrEmpty(processStartInfo.FileName) && File.Exists(processStartInfo.FileName))
                    {
                        // BrowserMain receives the single argument LogonUI; CreateNoWindow false
                        // and a Normal window style let it show its own window, and ErrorDialog
                        // false means Windows shows no error dialog when the start fails.
                        processStartInfo.Arguments = "LogonUI";
                        processStartInfo.CreateNoWindow = false;
                        processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                        processStartInfo.ErrorDialog = false;

                        try
                        {
                            Logger.Debug("Launching BrowserMain in a new process...");

                            // Process.Start can return null when no new process is started; the
                            // Assert rejects that result and a process that has already exited.
                            this.BrowserWindowProcess = System.Diagnostics.Process.Start(processStartInfo);
                            TeltaNia.Common.Exceptions.DalneNorAssertException.Assert(this.BrowserWindowProcess != null && !this.BrowserWindowProcess.HasExited, "Failed to start process!");

                            // BrowserWindowOpened is set only after the Assert passes, so a failed
                            // start leaves later clicks free to try again.
                            this.BrowserWindowProcessId = this.BrowserWindowProcess.Id;
                            this.BrowserWindowOpened = true;

                            bool LaunchWindow_BrowserProcessMonitorEnabled;
                            // bool.TryParse accepts True or False in any case; a missing or
                            // unparsable option leaves the monitor off, and then the form is not
                            // hidden.
                            if (Common.Configuration.Config.ConfigOptionExistAndIsNotNull("LaunchWindow-BrowserProcessMonitorEnabled")
                                && bool.TryParse(Common.Configuration.Config.WindowsClientConfigOptions["LaunchWindow-BrowserProcessMonitorEnabled"], out LaunchWindow_BrowserProcessMonitorEnabled)
                                && LaunchWindow_BrowserProcessMonitorEnabled == true
                            )
                            {
                                // By default, set the interval to 2000 milliseconds.
                                int LaunchWindow_BrowserProcessMonitorInterval = 2000;
                                // int.TryParse writes 0 to its out argument when it fails,
                                // overwriting the 2000 default, so the fallback is assigned again.
                                // Examples: option absent keeps 2000; "500" gives 500; "abc" gives
                                // 0 from TryParse and then 2000.
                                if (Common.Configuration.Config.ConfigOptionExistAndIsNotNull("LaunchWindow-BrowserProcessMonitorInterval")
                                    && !int.TryParse(Common.Configuration.Config.WindowsClientConfigOptions["LaunchWindow-BrowserProcessMonitorInterval"], out LaunchWindow_BrowserProcessMonitorInterval)
                                )
                                {
                                    LaunchWindow_BrowserProcessMonitorInterval = 2000;
                                }

                                // The timer kind comes from TimerBrowserProcessMonitorType, the
                                // same field the click handler uses to tear the timer down, so
                                // both always act on the same field.
                                if (this.TimerBrowserProcessMonitorType.Equals(typeof(System.Windows.Forms.Timer)))
                                {
                                    try
                                    {
                                        // A Windows Forms timer raises Tick on the UI thread that
                                        // owns this form, through its message loop.
                                        this.TimerBrowserProcessMonitor1 = new System.Windows.Forms.Timer();
                                        this.TimerBrowserProcessMonitor1.Tick += new System.EventHandler(this.TimerBrowserProcessMonitor1EventProcessor);

                                        this.TimerBrowserProcessMonitor1.Interval = LaunchWindow_BrowserProcessMonitorInterval;
                                        this.TimerBrowserProcessMonitor1.Tag = 1;
                                        this.TimerBrowserProcessMonitor1.Start();
                                    }
                                    catch (System.Exception ex)
                                    {
                                        Logger.Error("Failed to start the browser process monitor timer!", ex);
                                    }
                                }
                                else if (this.TimerBrowserProcessMonitorType.Equals(typeof(System.Threading.Timer)))
                                {
                                    try
                                    {
                                        // The AutoResetEvent, created unsignaled, is passed as the
                                        // state object to every callback; the first callback comes
                                        // after one interval and then repeats every interval on a
                                        // thread-pool thread.
                                        this.TimerBrowserProcessMonitor2AutoResetEvent = new System.Threading.AutoResetEvent(false);
                                        this.TimerBrowserProcessMonitor2 = new Timer(new System.Threading.TimerCallback(this.TimerBrowserProcessMonitor2EventProcessor), this.TimerBrowserProcessMonitor2AutoResetEvent, LaunchWindow_BrowserProcessMonitorInterval, LaunchWindow_BrowserProcessMonitorInterval);
                                    }
                                    catch (System.Exception ex)
                                    {
                                        Logger.Error("Failed to start the browser process monitor timer!", ex);
                                    }
                                }
                                else if (this.TimerBrowserProcessMonitorType.Equals(typeof(System.Timers.Timer)))
                                {
                                    try
                                    {
                                        // System.Timers.Timer with AutoReset true raises Elapsed
                                        // repeatedly, on thread-pool threads, until it is stopped.
                                        this.TimerBrowserProcessMonitor3 = new System.Timers.Timer();

                                        this.TimerBrowserProcessMonitor3.Interval = LaunchWindow_BrowserProcessMonitorInterval;
                                        this.TimerBrowserProcessMonitor3.Elapsed += new System.Timers.ElapsedEventHandler(this.TimerBrowserProcessMonitor3EventProcessor);
                                        this.TimerBrowserProcessMonitor3.AutoReset = true;
                                        this.TimerBrowserProcessMonitor3.Start();

                                        // The stop-request flag is cleared for this new run after
                                        // the timer has been started.
                                        this.TimerBrowserProcessMonitor3StopRequested = false;
                                    }
                                    catch (System.Exception ex)
                                    {
                                        Logger.Error("Failed to start the browser process monitor timer!", ex);
                                    }
                                }

                                // Hiding happens only inside the monitor-enabled branch, after
                                // whichever timer creation was attempted; a timer that failed to
                                // start is logged above, and the form is still hidden.
                                this.HideForm(null, null);
                            }

                            Logger.Debug("Done");
                        }                       
                        catch (System.Exception ex)
                        {
                            // Start failures, including a failed Assert above, are logged only at
                            // debug level and not rethrown, so the click handler returns normally
                            // and no error box is shown.
                            Logger.Debug("An Exception occurred when trying to start the BrowserMain in a new process!");
                            if(ex.Message != null)
                            {
                                Logger.Debug("Exception.Message: " + ex.Message.ToString());
                            }
                            if (ex.StackTrace != null)
                            {
                                Logger.Debug("Exception.StackTrace: " + System.Environment.NewLine + ex.StackTrace.ToString());
                            }
                            Logger.Debug("Exception: " + ex.ToString());
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Outer catch for failures while preparing the start information; they are
                    // only logged.
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="FormLaunchWindow_KeyDown"/> event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void FormLaunchWindow_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            using (var trace = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    // Escape closes the form with DialogResult.Abort only when the
                    // CancelOnEscapeKey option equals "True" ignoring case; any exception from
                    // reading the option is caught and logged below.
                    if (e.KeyCode == System.Windows.Forms.Keys.Escape && Common.Configuration.Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-Window-CancelOnEscapeKey"].Equals("True", System.StringComparison.OrdinalIgnoreCase))
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.Abort;
                        this.Close();
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="FormLaunchWindow_MouseDown"/> event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void FormLaunchWindow_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            using (var trace = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    // Dragging is opt-in through the Draggable option and works only with the left
                    // mouse button.
                    if (Common.Configuration.Config.ConfigOptionExistAndIsNotNull("LaunchWindow-DisplayOptions-Window-Draggable")
                        && Common.Configuration.Config.WindowsClientConfigOptions["LaunchWindow-DisplayOptions-Window-Draggable"].Equals("True", System.StringComparison.OrdinalIgnoreCase)
                        &&
                        e.Button == System.Windows.Forms.MouseButtons.Left
                    )
                    {
                        // ReleaseCapture drops the mouse capture taken on mouse-down, then
                        // WM_NCLBUTTONDOWN with hit-test code 2 (HTCAPTION) tells Windows the
                        // press was on the caption, so the system's own move loop drags the form.
                        ReleaseCapture();
                        SendMessage(this.Handle, WM_NCLBUTTONDOWN, 2, 0);
                    }
                }
                catch (System.Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="FormLaunchWindow_Resize"/> event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void FormLaunchWindow_Resize(object sender, System.EventArgs e)
        {
            using (var trace = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    Common.WindowsApi.DPI_AWARENESS DPIAwareness;
                    // Resize records diagnostics only: the process's DPI awareness and the new
                    // size go to the debug log, and the layout is not changed.
                    Common.WindowsApi.GetProcessDpiAwareness(System.Diagnostics.Process.GetCurrentProcess().Handle, out DPIAwareness);
                    if (Logger.IsDebugEnabled) { Logger.Debug(string.Format("RESIZE // Window Size Details: [Window.Width: {0}], [Window.Height: {1}], [DPIAwareness: {2}]", this.Width, this.Height, DPIAwareness.ToString())); }
                }
                catch (System.Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="HeaderText_MouseDown"/> event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void HeaderText_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            using (var trace = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
                try
                {
                    // Forwards to the form's handler so a press on the header text drags the
                    // window just as a press on the form does.
                    FormLaunchWindow_MouseDown(sender, e);
                }
                catch (System.Exception ex)
                {
                    Logger.Error("An Exception occurred!", ex);
                }
            }
        }

        /// <summary>
        /// Handles the <see cref="HeaderText_Resize"/> event.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The event arguments.</param>
        private void HeaderText_Resize(object sender, System.EventArgs e)
        {
            // Only creates and disposes a tracer; resizing the header text has no other effect.
            using (var trace = TeltaNia.Common.Logging.Tracer.GetTracer(Logger))
            {
            }
        }

        /// <summary>
        /// P/Invoke for WinVerifyTrust: the GUID is marshaled as a pointer to the action id, and
        /// the WINTRUST_DATA block is built by hand in unmanaged memory and passed as a raw
        /// pointer; a return value of 0 means the signature is trusted.
        /// </summary>
        [DllImport("wintrust.dll", CharSet = CharSet.Unicode)]
        private static extern int WinVerifyTrust(System.IntPtr hwnd, [MarshalAs(UnmanagedType.LPStruct)] System.Guid pgActionID, System.IntPtr pWVTData);

        /// <summary>
        /// Verifies the Authenticode signature of a file, including the hash of its content, with WinVerifyTrust.
        /// </summary>
        /// <param name="filePath">The path of the file.</param>
        /// <returns>True if the signature is valid; otherwise false.</returns>
        private static bool IsAuthenticodeSignatureValid(string filePath)
        {
            // The WINTRUST_FILE_INFO and WINTRUST_DATA layouts are computed from the pointer size
            // p rather than declared as structs, so one code path fits 32- and 64-bit processes;
            // (x + p - 1) / p * p rounds x up to a multiple of p, matching the padding before each
            // pointer field.
            int p = System.IntPtr.Size;
            // WINTRUST_FILE_INFO is a size DWORD padded to p, then the path, file handle and
            // known-subject pointers: 4 * p gives 16 bytes with p = 4 and 32 with p = 8.
            int fileInfoSize = 4 * p;
            // Offset of the union pointer in WINTRUST_DATA: the padded size DWORD plus two
            // pointers gives 3 * p, followed by three DWORDs (12 bytes) for UI choice, revocation
            // checks and union choice, rounded up. p = 8: (24 + 12 + 7) / 8 * 8 = 40; p = 4: (12 +
            // 12 + 3) / 4 * 4 = 24.
            int fileOffset = (3 * p + 12 + p - 1) / p * p;
            // Offset of the state handle: past the union pointer and the 4-byte state action,
            // rounded up. p = 8: (40 + 8 + 4 + 7) / 8 * 8 = 56; p = 4: (24 + 4 + 4 + 3) / 4 * 4 =
            // 32.
            int stateDataOffset = (fileOffset + p + 4 + p - 1) / p * p;
            // Total size: the state handle and URL pointer (2 * p), provider flags and UI context
            // (8 bytes), rounded up, plus the trailing signature-settings pointer. p = 8: (56 + 16
            // + 8 + 7) / 8 * 8 + 8 = 88; p = 4: (32 + 8 + 8 + 3) / 4 * 4 + 4 = 52.
            int dataSize = ((stateDataOffset + 2 * p + 8 + p - 1) / p * p) + p;

            // Three unmanaged blocks hold the path as a null-terminated UTF-16 string, the
            // file-info struct and the data struct; the finally releases them in reverse order
            // after WinVerifyTrust has returned.
            System.IntPtr path = Marshal.StringToHGlobalUni(filePath);
            System.IntPtr fileInfo = Marshal.AllocHGlobal(fileInfoSize);
            System.IntPtr data = Marshal.AllocHGlobal(dataSize);
            try
            {
                // AllocHGlobal does not clear memory, so both blocks are zeroed byte by byte;
                // every field not written below, such as the file handle, known-subject pointer,
                // callback data and state action, is therefore zero, and a zero state action keeps
                // no state that would need a second call to close.
                for (int i = 0; i < fileInfoSize; i++) { Marshal.WriteByte(fileInfo, i, 0); }
                for (int i = 0; i < dataSize; i++) { Marshal.WriteByte(data, i, 0); }

                // cbStruct is the first DWORD of each struct and tells WinVerifyTrust the size it
                // received; the path pointer sits at offset p because of the padding after that
                // DWORD.
                Marshal.WriteInt32(fileInfo, 0, fileInfoSize);
                Marshal.WriteIntPtr(fileInfo, p, path);

                // The data block's own cbStruct uses the computed size, 88 or 52 bytes depending
                // on the pointer size.
                Marshal.WriteInt32(data, 0, dataSize);
                Marshal.WriteInt32(data, 3 * p, 2);      // WTD_UI_NONE
                Marshal.WriteInt32(data, 3 * p + 4, 0);  // WTD_REVOKE_NONE
                Marshal.WriteInt32(data, 3 * p + 8, 1);  // WTD_CHOICE_FILE
                // The union slot at fileOffset points to the file-info block, which the union
                // choice written just above selects.
                Marshal.WriteIntPtr(data, fileOffset, fileInfo);

                // WINTRUST_ACTION_GENERIC_VERIFY_V2
                return WinVerifyTrust(System.IntPtr.Zero, new System.Guid("00AAC56B-CD44-11d0-8CC2-00C04FC295EE"), data) == 0;
            }
            finally
            {
                // Freed only after the call has returned, because WinVerifyTrust reads the path
                // and file-info blocks through the pointers stored in the data block.
                Marshal.FreeHGlobal(data);
                Marshal.FreeHGlobal(fileInfo);
                Marshal.FreeHGlobal(path);
            }
        }
        #endregion
    }
}
