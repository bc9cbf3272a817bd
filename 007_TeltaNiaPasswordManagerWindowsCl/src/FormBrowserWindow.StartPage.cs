/*
 * Builds the HTML for the browser window's start page and keeps it, with its pictures, in the
 * shared Config.WindowsClientConfigOptions dictionary, which is both the input and the output of
 * the work. The HTML comes from a named embedded resource, else from a file path, else from a
 * default resource chosen by product ID. If none of these gives any text, the page is turned off.
 * Image resources are then turned into Base64 entries, and a custom picture file is copied into a
 * new temp folder. Placeholder comments and image tags in the HTML are then rewritten in a fixed
 * order. Most read and copy failures are only logged, but a failure while extracting images is
 * rethrown to the outer handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using TeltaNia.Common.Logging;
using TeltaNia.PasswordManager.WindowsClient.Common;
using TeltaNia.PasswordManager.WindowsClient.Common.Configuration;

namespace TeltaNia.PasswordManager.WindowsClient.BrowserMain
{
    /// <inheritdoc />
    ///     <summary>
    /// Summary description for ChromiumWindow.
    /// </summary>
    internal partial class FormBrowserWindow : Form
    {
         /// <summary>
         /// Does nothing unless BrowserWindow-StartPage-Enabled is "True", compared without regard
         /// to case. Its results are entries written into Config.WindowsClientConfigOptions:
         /// BrowserWindow-StartPage-Content-Html holds the finished page, one
         /// BrowserWindow-StartPage-Content-&lt;name&gt; entry holds each extracted picture in
         /// Base64, BrowserWindow-StartPage-Image may be rewritten to a copied path or to
         /// "Default", and Enabled is set to "False" when no HTML could be found.
         /// </summary>
         private void PrepareStartPage()
        {
            // The tracer is marked as a success only when the try block runs to its end. An
            // exception caught below leaves it unmarked, but it is still disposed.
            using (var tracer = Tracer.GetTracer(Logger)){
                try
            {
                    Logger.VerboseFormat("Selected ProductID: {0}", Config.WindowsClientConfigOptions["GlobalSettings-ProductId"]);

                    // The option must both exist and read "True". A missing key, or any other
                    // value such as "Yes", skips all start page work, and the HTML entry keeps
                    // whatever value it had before.
                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Enabled") &&
                        Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Enabled"].Equals("True", StringComparison.OrdinalIgnoreCase))
                    {
                        // This only executes once, so we can abuse a loop for easier breaking ;-)
                        for (var i = 1; i == 1; i++)
                        {
                            var guid = Guid.Empty;
                            guid.ToString();

                            Assembly.GetExecutingAssembly();
                            // A Common.dll in the current directory is preferred as the source of
                            // resources. The relative path is resolved against the process's
                            // working directory, so the assembly used depends on where the process
                            // was started. Without that file, the running assembly is searched
                            // with the same resource names.
                            Assembly remoteAssembly = null;
                            if (File.Exists("TeltaNia.PasswordManager.WindowsClient.Common.dll")) {
                                remoteAssembly = Assembly.LoadFrom("TeltaNia.PasswordManager.WindowsClient.Common.dll");
                            } else {
                                remoteAssembly = Assembly.GetExecutingAssembly();
                            }
                            // Each call makes a folder with a new name, for example
                            // <Temp>\<UPPERCASE-GUID>\. The trailing backslash matters: new
                            // Uri(tempPath) then ends in a slash, so file names can be appended
                            // straight to it further down to form file URIs.
                            var tempPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString().ToUpper()) + "\\";

                            if (!Directory.Exists(tempPath)){
                                try  {
                                    Directory.CreateDirectory(tempPath);
                                } catch(Exception ex){
                                    Logger.Warn(string.Format("Failed to created temporary directory '{0}'!", tempPath), ex);
                                    // If the folder can't be created, the shared temp folder is
                                    // used instead. The custom image copy and the image source
                                    // prefixes then point there.
                                    tempPath = Path.GetTempPath();
                                }
                            }
                            
                            // Get the user selected page source
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Content") &&
                                ! Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content"].Equals("Default") &&
                                remoteAssembly.GetManifestResourceNames().Contains(string.Format("TeltaNia.PasswordManager.WindowsClient.Common.Resources.{0}", Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content"]), StringComparer.InvariantCultureIgnoreCase))
                            {
                                // The resource names contain the prefixed configured name compared without
                                // regard to case. The stream itself is then fetched by its full
                                // prefixed name, so a case mismatch makes the stream null and the
                                // read fails here. That failure is only logged, and the default
                                // page below takes over.
                                try {
                                    using (var reader = new StreamReader(remoteAssembly.GetManifestResourceStream( 
                                       string.Format("TeltaNia.PasswordManager.WindowsClient.Common.Resources.{0}", 
                                       Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content"])))) {
                                        // The HTML is stored straight into the shared options. The
                                        // check below that falls back to the default page looks
                                        // only at this entry.
                                        Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = reader.ReadToEnd();
                                        reader.Close();
                                     }
                                } catch (Exception ex) {
                                    Logger.Warn(string.Format(
                                          "Failed to read StartPage HTML from resource '{0}'!",
                                          String.Format("TeltaNia.PasswordManager.WindowsClient.Common.Resources.{0}",
                                         Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content"])), ex);
                                }
                            }

                            // Get the user specified html string
                            else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Content") &&
                                File.Exists(Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content"]))
                            {
                                try  {
                                    // The second argument lets StreamReader pick the encoding from
                                    // a byte order mark, so UTF-16 or UTF-8 files with a mark are
                                    // read correctly.
                                    using (var reader = new StreamReader(Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content"], true)) {
                                        Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = reader.ReadToEnd();
                                        reader.Close();
                                    }
                                } catch (Exception ex){
                                    Logger.Warn(string.Format(
                                    "Failed to read StartPage HTML from file '{0}'!", Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content"]), ex);
                                }
                            }

                            // Use Default HTML if no request for a selected HTML
                            if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Content-Html") ||
                                String.IsNullOrEmpty(Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"])) {
                                    
                                    // For a product ID of "ABC", this looks up
                                    // "...Common.Resources.ABC.StartPage.htm". The name is matched
                                    // exactly, including case.
                                    var resName = string.Format("TeltaNia.PasswordManager.WindowsClient.Common.Resources.{0}.StartPage.htm", Config.WindowsClientConfigOptions["GlobalSettings-ProductId"]);
                                    
                                    // If no resource has that name, GetManifestResourceStream
                                    // returns null and the StreamReader constructor throws. The
                                    // catch below logs only the name, and the entry stays empty,
                                    // so the next check turns the page off.
                                    try {
                                        using (var reader = new StreamReader(remoteAssembly.GetManifestResourceStream(resName))) {
                                            Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = reader.ReadToEnd();
                                            Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"];
                                            reader.Close();
                                        }
                                    } catch (Exception) {
                                        // The exception is not passed to the logger here, so the
                                        // log shows only which resource name failed.
                                        Logger.Warn(string.Format(
                                            "Failed to read StartPage HTML from resource '{0}'!", resName));
                                    }
                            }

                            // If no HTML was read from a local file or an embedded resource, disable the StartPage
                            if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Content-Html") ||
                                string.IsNullOrEmpty(Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"])) {
                                    // Writing "False" lets later code see that there is no page.
                                    // The break leaves the run-once loop, so tracer.Success is
                                    // still reached.
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Enabled"] = "False";
                                    // Every step below may assume the Content-Html entry holds a
                                    // non-empty string.
                                    break;
                            }

                            // Extract embedded image resources
                            var resources = remoteAssembly.GetManifestResourceNames();

                            Array.Sort(resources);
                            // Maps a short image name such as "fplogo.png" to a complete data URI.
                            // The logo and custom image steps use it to inline pictures into the
                            // HTML.
                            var imageDataUri = new Dictionary<string, string>();
                            // Maps each short name kept in imageDataUri to its full resource name.
                            // It is filled at the same point, so both dictionaries always have the
                            // same keys.
                            var tempFileNames = new Dictionary<string, string>();

                            foreach (var resource in resources) {
                                
                                    // Only resources under the product's own folder prefix are
                                    // looked at. For a product ID "ABC", the prefix is
                                    // "...Common.Resources.ABC.", so other products' resources and
                                    // the top-level page resources are skipped.
                                    if (resource.StartsWith(string.Format("TeltaNia.PasswordManager.WindowsClient.Common.Resources.{0}.", 
                                          Config.WindowsClientConfigOptions["GlobalSettings-ProductId"])) ||
                                        resource.StartsWith(string.Format("TeltaNia.PasswordManager.WindowsClient.Common.Resources.{0}.", 
                                          Config.WindowsClientConfigOptions["GlobalSettings-ProductId"]))) {
                                      
                                        try {
                                            // This short name becomes the suffix of the option key
                                            // and the key in imageDataUri. The logo step later
                                            // looks for it as "fplogo.png".
                                            var resourceFileName = resource.Substring(resource.IndexOf(".Resources.") + 48);

                                            // Only these four endings count as images, and the
                                            // match is case-sensitive, so ".PNG" is skipped. The
                                            // .htm page and other resources under the prefix are
                                            // left out.
                                            if (resource.EndsWith(".png") ||
                                                resource.EndsWith(".jpg") ||
                                                resource.EndsWith(".gif") ||
                                                resource.EndsWith(".ico") ) {
                                                
                                                Logger.Verbose("Extracting resource: " + resource);
                                                // The stream is only null if the name can't be
                                                // opened. In that case the resource is skipped
                                                // without a log entry.
                                                using (var imgStream = remoteAssembly.GetManifestResourceStream(resource)) {
                                                            if (imgStream != null) {
                                                                var byteArray = new byte[imgStream.Length];
                                                                // The buffer is sized from the stream length, so the
                                                                // whole resource is read in one call. For a
                                                                // 2048-byte PNG, 2048 bytes are read and become 2732
                                                                // Base64 characters.
                                                                imgStream.Read(byteArray, 0, (int)imgStream.Length);

                                                                // The key is "BrowserWindow-StartPage-Content-" plus
                                                                // the short name, for example
                                                                // BrowserWindow-StartPage-Content-fplogo.png. The
                                                                // HTML rewrites below point image sources at exactly
                                                                // these key names when images are accessed by URL.
                                                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-" + resourceFileName] = Convert.ToBase64String(byteArray);

                                                                // The data URI is built from the same Base64 text as
                                                                // the option entry above. It is what the page gets
                                                                // when images are inlined instead of fetched by key.
                                                                var resImage = "data:image/gif;base64," + Convert.ToBase64String(byteArray);

                                                                if (!imageDataUri.ContainsKey(resourceFileName))
                                                                {
                                                                    imageDataUri.Add(resourceFileName, resImage);
                                                                    tempFileNames.Add(resourceFileName, resource);
                                                                }

                                                                Logger.Verbose(string.Format("Extracted resource '{0}'  ({1} bytes).", resourceFileName, byteArray.Length));
                                                            }
                                                }
                                            }
                                        } catch (Exception ex){
                                            // The exception is logged here and rethrown. The outer
                                            // catch then ends the whole method, so the HTML is
                                            // left without placeholder or image processing, and
                                            // tracer.Success is not called.
                                            Logger.Warn("An Exception occurred when extracting and converting images for the StartPage!", ex);
                                            throw;
                                        }
                                    }
                                }

                            // Copy the custom image into the temporary directory
                            if (!Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Image") ||
                                !Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"].Equals("Default")) {
                                // This block runs when the Image option is missing or is not
                                // "Default". Only an existing file is copied. A path that doesn't
                                // exist is reset to "Default", and a missing key is left missing.
                                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Image") &&
                                   File.Exists(Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"])) {
                                    
                                    // "png" is used when the path has no dot at all. Otherwise
                                    // everything after the last dot is taken, for example
                                    // "C:\pics\logo.jpg" gives "jpg".
                                    var ext = "png";
                                    if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"].Contains("."))  {
                                        ext = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"].Substring(Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"].LastIndexOf(".") + 1, Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"].Length - Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"].LastIndexOf(".") - 1);
                                    }                            
                                        
                                    // The copy is always named CUSTOMIMAGE.<ext> inside the folder
                                    // for this call. The overwrite flag on the copy replaces a
                                    // file left there by an earlier run when tempPath fell back to
                                    // the shared temp folder.
                                    var destination = Path.Combine(tempPath, "CUSTOMIMAGE." + ext);
                                    try  {
                                        File.Copy(Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"], destination, true);
                                        if (File.Exists(destination)) {
                                            Logger.Debug(string.Format("Succeeded copying custom image from '{0}' to '{1}'.", Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"], destination));
                                            // The option now holds the copied path and no longer
                                            // "Default". Because of that, the CUSTOMIMAGE step
                                            // further down takes its non-Default branch.
                                            Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"] = destination;
                                        } else {
                                            Logger.Error(String.Format("Failed to copy file '{0}' to '{1}'.", Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"], destination));
                                            // Both failure paths reset the option to "Default",
                                            // the same value used when no custom file is set. The
                                            // CUSTOMIMAGE tag is then handled as for the default
                                            // image.
                                            Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"] = "Default";
                                        }
                                    } catch  {
                                        Logger.Error(String.Format("Failed to copy file '{0}' to '{1}'.", Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"], destination));
                                        Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"] = "Default";
                                    }
                                } else if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Image") &&
                                   !File.Exists(Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"])) {
                                    
                                    // A configured path that doesn't exist is handled like
                                    // "Default", so no copy is tried.
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"] = "Default";
                                }
                            }
                        
                            // Replace the standard custom text Html tag with the one read from the user selected file
                            var ctPos = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("<!--CUSTOMTEXT-->");
                            // The placeholder counts only when found after the first character,
                            // because the test is greater than zero. Without a Text option, the
                            // introduction text from TextLibrary is used instead, in the else
                            // branch.
                            if (ctPos > 0 &&
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Text") &&
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Text"] != null)
                            {
                                var customText = "";
                                // "Default", in any case, selects the localized introduction text.
                                // Any other value takes the text from the
                                // BrowserWindow-StartPage-Content-Text entry.
                                if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Text"].Equals("Default", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    customText = TextLibrary.GetText("BrowserWindow-IntroductionText", "");
                                }else{
                                    customText = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Text"];
                                }

                                // With a color set, the text is wrapped. For TextColor "red" and
                                // text "Hi", the placeholder becomes <font color='red'>Hi</font>.
                                if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-TextColor") &&
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-TextColor"] != null)
                                {
                                    // Replace changes every copy of the placeholder, not only the
                                    // one found at ctPos.
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("<!--CUSTOMTEXT-->",
                                        "<font color='" +
                                        Config.WindowsClientConfigOptions["BrowserWindow-StartPage-TextColor"] + "'>" +
                                        customText + "</font>");
                                }
                                else
                                {
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("<!--CUSTOMTEXT-->", customText);
                                }
                            }else {
                                // Without a Text option, the placeholder is still filled with the
                                // localized introduction text. Only HTML with no placeholder is
                                // left as it was.
                                if (ctPos > 0)
                                {
                                    var customText = TextLibrary.GetText("BrowserWindow-IntroductionText", "");
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("<!--CUSTOMTEXT-->", customText);
                                }
                                else
                                {
                                    // no request for a Custom Text
                                }
                            }

                            // Patch-in the background color of the body
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-BackgroundColor") &&
                              Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("<body style=\"background-color: white", StringComparison.InvariantCultureIgnoreCase) > 0) {
                                // Only the text "background-color: white" is swapped, and the rest
                                // of the attribute stays. For example, `white;` with
                                // BackgroundColor "#EEEEEE" becomes `#EEEEEE;`. Pages whose body
                                // starts with any other color keep it.
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = 
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("<body style=\"background-color: white", 
                                                                "<body style=\"background-color: " + Config.WindowsClientConfigOptions["BrowserWindow-StartPage-BackgroundColor"]);
                              }

                            // Replace the standard solution Html tag with the one read from the user selected file
                            var stPos = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("<!--SOLUTIONTITLE-->");
                            // The title is filled in the same three ways as the custom text.
                            // "Default" gives the localized BrowserWindow-SolutionTitle, with
                            // "Password Manager" as the fallback. Any other value is put in as
                            // written. A missing option also gives the localized title.
                            if (stPos > 0 && Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-SolutionTitle") &&
                                             Config.WindowsClientConfigOptions["BrowserWindow-StartPage-SolutionTitle"] != null)
                            {
                                if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-SolutionTitle"].Equals("Default", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("<!--SOLUTIONTITLE-->", TextLibrary.GetText("BrowserWindow-SolutionTitle", "Password Manager"));
                                }
                                else
                                {
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("<!--SOLUTIONTITLE-->", Config.WindowsClientConfigOptions["BrowserWindow-StartPage-SolutionTitle"]);
                                }
                            }else {
                                // When the SolutionTitle option is missing, the placeholder still
                                // gets the localized title, so it never stays in the page as an
                                // HTML comment.
                                if (stPos > 0)
                                {
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("<!--SOLUTIONTITLE-->", TextLibrary.GetText("BrowserWindow-SolutionTitle", "Password Manager"));
                                }
                                else
                                {
                                    // no request for a EndUser Solution Name
                                }
                            }

                            // Replace the standard product Html tag with the one read from the user selected file
                            var ptPos = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("<!--PRODUCTTITLE-->");
                            // This follows the solution title pattern. "Default", or a missing
                            // option, gives the localized BrowserWindow-ProductTitle, with
                            // "Self-Service Client" as the fallback. Any other value replaces the
                            // placeholder as it is.
                            if (ptPos > 0 &&
                                Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-ProductTitle") &&
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-ProductTitle"] != null)
                            {
                                if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-ProductTitle"].Equals("Default", StringComparison.InvariantCultureIgnoreCase))
                                {
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("<!--PRODUCTTITLE-->", TextLibrary.GetText("BrowserWindow-ProductTitle", "Self-Service Client"));
                                }
                                else
                                {
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("<!--PRODUCTTITLE-->", Config.WindowsClientConfigOptions["BrowserWindow-StartPage-ProductTitle"]);
                                }
                            }else {
                                if (ptPos > 0)
                                {
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("<!--PRODUCTTITLE-->", TextLibrary.GetText("BrowserWindow-ProductTitle", "Self-Service Client"));
                                }else
                                {
                                    // no request for a EndUser Product Name
                                }
                            }

                            // Add the path to the base path of the images for the current HTML
                            var ipos = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("img src=\"");
                            while (ipos >= 0)
                            {
                                // The value 9 is the length of `img src="`, so the URI goes right
                                // after the opening quote. A source that is already an absolute
                                // URL gets the prefix too.
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Insert(ipos + 9, new Uri(tempPath)?.ToString() + @"");
                                // The search restarts one character after the match just handled.
                                // The inserted URI has no `img src="` in it, so each tag is
                                // prefixed exactly once and the loop ends.
                                ipos = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("img src=\"", ipos + 1);
                            }

                            // Replace the standard header-logo Html tag with the one read from the user selected file
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Logo")) {
                                // The whole tag must match character for character, including its
                                // alt text and style. Any change to those attributes in the HTML
                                // means the logo is neither swapped nor removed.
                                if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"]
                                .IndexOf("<img src=\"" + new Uri(tempPath)?.ToString() + @"" +
                                 "fplogo.png\" alt=\"\" style=\"width: 120px; height: 92px; text-align: left; border: none;\" class=\"container-logo-image\" />") > 0) {
                                    if (Config.ConfigOptionExistAndIsNotNull(
                                    "BrowserWindow-StartPage-AccessImagesByUrl") &&
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-AccessImagesByUrl"].Equals("True", StringComparison.OrdinalIgnoreCase) &&
                                   imageDataUri.ContainsKey("fplogo.png") && !string.IsNullOrEmpty(imageDataUri["fplogo.png"])) {
                                        Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"]
                                          .Replace("<img src=\"" + new Uri(tempPath)?.ToString() + "fplogo.png\"", "<img src=\"BrowserWindow-StartPage-Content-fplogo.png\"");
                                    } else {
                                        // With AccessImagesByUrl set to "False", the logo's data
                                        // URI is placed inline. In every other case, such as a
                                        // missing option, another value or no extracted
                                        // fplogo.png, the whole logo tag is removed.
                                        if (Config.ConfigOptionExistAndIsNotNull(
                                        "BrowserWindow-StartPage-AccessImagesByUrl") &&
                                        Config.WindowsClientConfigOptions["BrowserWindow-StartPage-AccessImagesByUrl"].Equals("False", StringComparison.OrdinalIgnoreCase) &&
                                        imageDataUri.ContainsKey("fplogo.png") && !string.IsNullOrEmpty(imageDataUri["fplogo.png"])) {
                                            Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"]
                                                .Replace("<img src=\"" + new Uri(tempPath)?.ToString() + "fplogo.png\"", "<img src=\"" + imageDataUri["fplogo.png"] + "\"");
                                        } else {
                                            Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"]
                                                .Replace("<img src=\"" + new Uri(tempPath)?.ToString() + "fplogo.png\" alt=\"\" style=\"width: 120px; height: 92px; text-align: left; border: none;\" class=\"container-logo-image\" />", "");
                                        }
                                    }
                                }
                            } else {
                                // If no logo is specified
                                if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("<img src=\"" + new Uri(tempPath)?.ToString() + @"" +
                                "fplogo.png\" alt=\"\" style=\"width: 120px; height: 92px; text-align: left; border: none;\" class=\"container-logo-image\" />") > 0) {
                                    // Without a Logo option, the default logo tag is removed, so
                                    // the page shows no header logo.
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"]
                                        .Replace("<img src=\"" + new Uri(tempPath)?.ToString() + "fplogo.png\" alt=\"\" style=\"width: 120px; height: 92px; text-align: left; border: none;\" class=\"container-logo-image\" />", "");
                                }
                            }

                            // Replace the standard content-logo Html tag with the one read from the user selected file
                            if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-Image") &&
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Image"].Equals("Default",
                                 StringComparison.InvariantCultureIgnoreCase)) {
                                // This compares with the CUSTOMIMAGE tag text as it is after the
                                // prefix step, with the temp folder URI in front of the name.
                                if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("<img src=\"" + new Uri(tempPath)?.ToString() + "CUSTOMIMAGE\" alt=\"\" style=\"border: none; \"") > 0) {
                                    // When the Image option is "Default", the CUSTOMIMAGE source
                                    // is replaced either by an entry of imageDataUri or by the
                                    // name BrowserWindow-StartPage-Content-Image. Which one is
                                    // used depends on the AccessImagesByUrl option and the entry
                                    // for "CUSTOMIMAGE".
                                    if (Config.ConfigOptionExistAndIsNotNull("BrowserWindow-StartPage-AccessImagesByUrl") && 
                                        Config.WindowsClientConfigOptions["BrowserWindow-StartPage-AccessImagesByUrl"].Equals("False", StringComparison.OrdinalIgnoreCase) 
                                      && imageDataUri.ContainsKey("CUSTOMIMAGE") && string.IsNullOrEmpty(imageDataUri["CUSTOMIMAGE"])) {
                                        Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] =
                                            Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"]
                                                .Replace("<img src=\"" + new Uri(tempPath)?.ToString() + "CUSTOMIMAGE\"", "<img src=\"" + imageDataUri["CUSTOMIMAGE"] + "\"");
                                        
                                        } else {
                                            Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] =
                                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"]
                                                    .Replace("<img src=\"" + new Uri(tempPath)?.ToString() + "CUSTOMIMAGE\"", "<img src=\"BrowserWindow-StartPage-Content-Image\"");
                                        }
                                }
                            } else {
                                // With a copied custom image, or with no Image option at all, the
                                // tag is removed. The search matches a shorter piece of the tag,
                                // but the removal needs the tag to end with ` />` exactly as
                                // written here.
                                if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("<img src=\"" + new Uri(tempPath)?.ToString() + "CUSTOMIMAGE\" alt=\"\" style=\"border: none; \"") > 0) {
                                    Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] =
                                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"]
                                                .Replace("<img src=\"" + new Uri(tempPath)?.ToString() + "CUSTOMIMAGE\" alt=\"\" style=\"border: none; \" />", "");
                                }
                            }

                            // Replace the standard header background HTML tag with the one read from the user selected file
                            if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("url('fpheaderleft.png');") > 0) {
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = 
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("fpheaderleft.png", "BrowserWindow-StartPage-Content-fpheaderleft.png");
                            }
                            // This is the same rename for the center header image. The url() text
                            // must appear after the first character of the page for the rename to
                            // happen.
                            if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("url('fpheadercenter.png');") > 0) {
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = 
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("fpheadercenter.png", "BrowserWindow-StartPage-Content-fpheadercenter.png");
                            }
                            // This is the same rename for the right header image. It works
                            // independently of the left and center ones, so any mix of the three
                            // can be present.
                            if (Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].IndexOf("url('fpheaderright.png');") > 0) {
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"] = 
                                Config.WindowsClientConfigOptions["BrowserWindow-StartPage-Content-Html"].Replace("fpheaderright.png", "BrowserWindow-StartPage-Content-fpheaderright.png");
                            }
                        }
                    }

                    // This is reached after a normal run and after the break that turned the page
                    // off, but not after any exception.
                    tracer.Success();
            }catch(Exception e2)
            {
                // Any exception from the steps above ends up here, including the rethrow from
                // image extraction. Options already written, such as partly edited HTML or a
                // copied image path, stay as they are.
                Logger.Error(string.Format("ERROR:   Exception '{0}'  msg2='{1}'", e2, e2.InnerException));
            }
         }
        }
    }
}
