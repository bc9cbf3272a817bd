/*
 * Static helpers for ASP.NET Web Forms pages. They sort a user-agent string into a browser or
 * device enum by checking for substrings in a fixed order, add stylesheet links and meta tags to
 * the page head, build JavaScript statements as strings, and download a script's text. Each
 * detector returns the first branch that matches, so the order of the branches decides any string
 * that fits several cases. The head helpers add controls straight to Page.Header, and only the
 * three-argument RegisterStyleSheet first looks for an existing control with the same ID. The
 * script builders only return text, which the caller joins and emits.
 */
using System.Web.UI.HtmlControls; //Settings-
using System.Web.UI;
using System.Net; //Download javascript code from url

namespace TeltaNia.Common.Util
{	/// <summary>
	/// The HtmlHelper class that supplies functions to help register JavaScript, Style-sheets, and other stuffs. Independant of TeltaNia.Common dependency
	/// </summary>
    public static class HtmlHelper
    {
        public enum BrowserType
        {
            Unknown,
            iPhone,
            iPad,
            Android,
            WindowsPhone,
            BlackBerry
        }
        /// <summary>
        /// DeviceType has the same mobile values as BrowserType plus Tablet, desktop systems and
        /// Bot, and only DetectDevice returns it.
        /// </summary>
        public enum DeviceType
        {
            Unknown,
            iPhone,
            iPad,
            Android,
            Tablet,
            WindowsPhone,
            BlackBerry,
            Windows,
            Linux,
            Mac,
            Bot
        }
        /// <summary>
        /// The input is not lowered before the Contains checks, so this matches only lower-case
        /// text: "iPhone" falls through to Unknown, while "iphone" gives iPhone.
        /// </summary>
        public static BrowserType DetectBrowserUserAgent(string userAgentString)
        {
            BrowserType broswerType;

            //registeredUserAgentStrings
            if (string.IsNullOrEmpty(userAgentString))
            {
                broswerType = HtmlHelper.BrowserType.Unknown;
            }
            else if (userAgentString.Contains("blackberry"))
            {
                broswerType = HtmlHelper.BrowserType.BlackBerry;
            }
            else if (userAgentString.Contains("rim") && userAgentString.Contains("playbook"))
            {
                broswerType = HtmlHelper.BrowserType.BlackBerry;
            }
            else if (userAgentString.Contains("windows phone os"))
            {
                broswerType = HtmlHelper.BrowserType.WindowsPhone;
            }
            else if (userAgentString.Contains("iphone"))
            {
                broswerType = HtmlHelper.BrowserType.iPhone;
            }
            else if (userAgentString.Contains("ipad"))
            {
                broswerType = HtmlHelper.BrowserType.iPad;
            }
            else if (userAgentString.Contains("android"))
            {
                broswerType = HtmlHelper.BrowserType.Android;
            }
            else
            {
                broswerType = HtmlHelper.BrowserType.Unknown;
            }

            return broswerType;
        }
        /// <summary>
        /// Unlike DetectBrowserUserAgent, each check lowers the input first, so matching ignores
        /// case.
        /// </summary>
        public static DeviceType DetectDevice(string userAgentString)
        {
            DeviceType deviceType;
            //registeredUserAgentStrings
            if (string.IsNullOrEmpty(userAgentString))
            {
                deviceType = HtmlHelper.DeviceType.Unknown;
            }
            else if (userAgentString.ToLower().Contains("blackberry"))
            {
                deviceType = HtmlHelper.DeviceType.BlackBerry;
            }
            else if (userAgentString.ToLower().Contains("rim") && userAgentString.ToLower().Contains("playbook"))
            {
                deviceType = HtmlHelper.DeviceType.BlackBerry;
            }
            else if (userAgentString.ToLower().Contains("windows phone os"))
            {
                deviceType = HtmlHelper.DeviceType.WindowsPhone;
            }
            else if (userAgentString.ToLower().Contains("iphone"))
            {
                deviceType = HtmlHelper.DeviceType.iPhone;
            }
            else if (userAgentString.ToLower().Contains("ipad"))
            {
                deviceType = HtmlHelper.DeviceType.iPad;
            }
            else if (userAgentString.ToLower().Contains("android"))
            {
                deviceType = HtmlHelper.DeviceType.Android;
            }
            else if (userAgentString.ToLower().Contains("linux") && !userAgentString.ToLower().Contains("android"))
            {
                deviceType = HtmlHelper.DeviceType.Linux;
            }
            else if (userAgentString.ToLower().Contains("macintosh"))
            {
                deviceType = HtmlHelper.DeviceType.Mac;
            }
            else if (userAgentString.ToLower().Contains("windows nt"))
            {
                deviceType = HtmlHelper.DeviceType.Windows;
            }
            else if (userAgentString.ToLower().Contains("tablet"))
            {
                deviceType = HtmlHelper.DeviceType.Tablet;
            }
            else if (userAgentString.ToLower().Contains("googlebot") || userAgentString.ToLower().Contains("msnbot") || userAgentString.ToLower().Contains("duckduckgo") || userAgentString.ToLower().Contains("baiduspider") || userAgentString.ToLower().Contains("bingbot") || userAgentString.ToLower().Contains("sogou") || userAgentString.ToLower().Contains("yandexbot") || userAgentString.ToLower().Contains("slackbot"))
            {
                deviceType = HtmlHelper.DeviceType.Bot;
            }
            else
            {
                deviceType = HtmlHelper.DeviceType.Unknown;
            }

            return deviceType;
        }
        /// <summary>
        /// This overload adds a new link every time it is called, even if one with the same ID
        /// exists. It needs Page.Header, which exists only when the page's head element runs at the
        /// server.
        /// </summary>
        public static void RegisterStyleSheet(Page page, string id, string styleSheetUrl, string media)
        {
            HtmlLink objHtmlLink = new HtmlLink();

            if (!string.IsNullOrEmpty(id))
            {
                objHtmlLink.ID = id;
            }

            //To indicate that the file is a Cascading Style Sheet
            objHtmlLink.Attributes.Add("rel", "stylesheet");

            // To indicate that the link is a style sheet and that it's a Cascading Style Sheet (CSS)
            objHtmlLink.Attributes.Add("type", "text/css");

            // Type of media you want to apply these style sheets
            if (string.IsNullOrEmpty(media))
            {
                objHtmlLink.Attributes.Add("media","screen");
            }
            else
            {
                objHtmlLink.Attributes.Add("media", media);
            }

            //URL Location of the style library you want to include
            objHtmlLink.Href = styleSheetUrl;

            //Add this to Header section of the HTML 
            page.Header.Controls.Add(objHtmlLink);
        }
        /// <summary>
        /// The sheet is added only if no control with this ID is already in the head, so repeated
        /// calls with one ID register it once.
        /// </summary>
        public static void RegisterStyleSheet(Page page, string id, string styleSheetUrl)
        {
            if (!IsRegisterStyleSheetRegistered(page, id))
                RegisterStyleSheet(page, id, styleSheetUrl, null);
        }
        /// <summary>
        /// No ID is set and no duplicate check runs, so calling this twice adds two links.
        /// </summary>
        public static void RegisterStyleSheet(Page page, string styleSheetUrl)
        {
            RegisterStyleSheet(page, null, styleSheetUrl, null);
        }
        public static bool IsRegisterStyleSheetRegistered(Page page, string id)
        {
            return page.Header.FindControl(id) != null;
        }

        public static void AddMetaTag(Page page, string name, string content)
        {
            AddMetaTag(page, name, null, content);
        }
        /// <summary>
        /// Content is always set, while name and http-equiv are set only when non-empty. For
        /// example, passing only httpEquiv "refresh" with content "30" gives a tag without a name.
        /// </summary>
        public static void AddMetaTag(Page page, string name, string httpEquiv, string content)
        {
            HtmlMeta objHtmlMeta = new HtmlMeta();

            if (!string.IsNullOrEmpty(name))
            {
                objHtmlMeta.Name = name;
            }

            objHtmlMeta.Content = content;

            if (!string.IsNullOrEmpty(httpEquiv))
            {
                objHtmlMeta.HttpEquiv = httpEquiv;
            }

            //Add this to Header section of the HTML 
            page.Header.Controls.Add(objHtmlMeta);
        }

        /// <summary>
        /// The name is inserted as is into three places. For "menu" this gives var menu =
        /// document.all ? document.all['menu'] : document.getElementById('menu'); followed by a
        /// newline.
        /// </summary>
        public static string CreateExpandoVariable(string variableName)
        {
            return "var " + variableName + " = document.all ? document.all['" + variableName + "'] : document.getElementById('" + variableName + "');\n";
        }

        /// <summary>
        /// The value is wrapped in single quotes without changes, so ("menu","title","Hi") gives
        /// menu.title='Hi'; followed by a newline.
        /// </summary>
        public static string RegisterExpandoAttribute(string variableName, string attributeName, string attributeValue)
        {
            return variableName + "." + attributeName + "='" + attributeValue + "';\n";
        }

        /// <summary>
        /// The typeof guard keeps a second emitted declaration from replacing an array that already
        /// holds values.
        /// </summary>
        public static string CreateArrayDeclaration(string arrayName)
        {
            return "if(typeof(" + arrayName + ") == 'undefined') " +
                                "var " + arrayName + " = new Array();\n";
        }

        /// <summary>
        /// The value is not quoted, so the caller passes a JavaScript literal. Passing "'a'" gives
        /// arr.push('a'); while passing "a" pushes the variable a.
        /// </summary>
        public static string AddArrayValue(string arrayName, string arrayValue)
        {
            return arrayName + ".push(" + arrayValue + ");\n";
        }

        /// <summary>
        /// Reads a JavaScript file from a URL address.
        /// <br />Warning: This method requires that your server can reach
        /// the specify <paramref name="javascriptFileUrl"/>. If not, this method will fail.
        /// </summary>
        /// <param name="javascriptFileUrl">The URL of the JavaScript file</param>
        /// <returns>The reading of the JavaScript file</returns>
        public static string ReadJavascriptFile(string javascriptFileUrl)
        {
            // The download is synchronous and blocks the request until the whole file is read.
            // WebClient throws a WebException if the URL cannot be reached.
            WebClient webClient = new WebClient();
            return webClient.DownloadString(javascriptFileUrl);
        }
    }

}
