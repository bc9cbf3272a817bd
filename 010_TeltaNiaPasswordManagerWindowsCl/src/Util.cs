/*
 * Decides whether a file on disk carries an Authenticode signature that the client accepts.
 * CheckAuthenticode reads the signature through GetAuthenticodeFileSignatureInfo, then requires a
 * signed-and-trusted state, a signing certificate that verifies, and a matching thumbprint. Two
 * config flags can turn the last two kinds of failure into acceptance. Both methods run inside a
 * tracer on the shared logger and turn any exception into a negative result.
 */
namespace TeltaNia.PasswordManager.WindowsClient.CredentialProvider
{
    using TeltaNia.Common.Config;
    using TeltaNia.Common.Logging;
    using Microsoft.Security.Extensions;
    using System;
    using System.IO;

    internal class Util
    {
        private static readonly IALog Logger = ALogManager.GetLogger(typeof(Util));

        public static bool CheckAuthenticode(String file)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    if (!File.Exists(file))
                    {
                        // A missing file is rejected before the signature is read, and no config
                        // flag can override this.
                        return false;
                    }
                    FileSignatureInfo sigInfo = GetAuthenticodeFileSignatureInfo(file);
                    if (sigInfo != null)
                    {
                        // A file whose signature or certificate chain fails verification is refused
                        // unless this config flag allows it; its default is false.
                        if (sigInfo.State == SignatureState.SignedAndTrusted && sigInfo.SigningCertificate.Verify())
                        {
                            // String.Equals compares ordinally and case-sensitively, so the same
                            // thumbprint in different letter case counts as a mismatch.
                            if (sigInfo.SigningCertificate.Thumbprint.Equals("SIGNING_CERTIFICATE_THUMBPRINT"))
                            {
                                return true;
                            }
                            else
                            {
                                // Reached only when the state is trusted and the certificate
                                // verifies, but the thumbprint differs.
                                return new ConfigBoolean("LaunchWindow_CheckAuthenticodeOfBrowserMain_AcceptWrongThumbprint", false).Value();
                            }
                        }
                        else
                        {
                            return new ConfigBoolean("LaunchWindow_CheckAuthenticodeOfBrowserMain_AcceptNoAuthenticode", false).Value();
                        }
                    }
                    else
                    {
                        // Null means the file vanished or reading it threw; that is rejected
                        // whatever the config flags say.
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred!", e);
                    // Any exception, including one from reading a config flag, yields false.
                    return false;
                }
            }
        }

        public static FileSignatureInfo GetAuthenticodeFileSignatureInfo(String file)
        {
            using (Tracer.GetTracer(Logger))
            {
                try
                {
                    if (!File.Exists(file))
                    {
                        // Null is returned both here and on an exception, so callers cannot tell a
                        // missing file from a failed read.
                        return null;
                    }
                    using (FileStream readStream = File.OpenRead(file))
                    {
                        FileSignatureInfo fsi = FileSignatureInfo.GetFromFileStream(readStream);
                        readStream.Close();
                        return fsi;
                    }
                }
                catch (Exception e)
                {
                    Logger.Warn("An Exception occurred!", e);
                    return null;
                }
            }
        }
    }
}
