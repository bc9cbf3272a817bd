// Stand-in for the self-service backend server (not the product's server): the pages the browser
// window opens. The start page reads the client's session package (wSInf), the reset and enroll
// pages record what the user did for that session or user (the OpenService answers read it back),
// and the message page carries the JavaScript variables block the browser window reads.
using System;
using System.Net;
using System.Text;
using System.Web;

namespace TeltaNia.Backend.Stub
{
    internal static class Pages
    {
        private static string LastMessage = "No operation has been performed yet.";
        private static string LastStatusCode = "None";

        private static string Page(string title, string body)
        {
            return "<html><head><title>" + WebUtility.HtmlEncode(title) + "</title></head><body style='font-family: sans-serif;'>"
                 + "<h1>" + WebUtility.HtmlEncode(title) + "</h1>" + body + "</body></html>";
        }

        /// <summary>The raw wSInf value: Base64 may hold '+', which query decoding would turn into a space.</summary>
        private static string RawParameter(string query, string name)
        {
            foreach (string part in (query ?? "").TrimStart('?').Split('&'))
            {
                if (part.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase))
                {
                    return Uri.UnescapeDataString(part.Substring(name.Length + 1));
                }
            }
            return null;
        }

        internal static string Render(BackendServer server, string path, string query, out int status)
        {
            status = 200;
            var parameters = HttpUtility.ParseQueryString(query ?? "");
            string wSInf = RawParameter(query, "wSInf");
            var session = server.ReadSessionInfo(wSInf);
            string sessionText = session == null
                ? "<p>No Windows client session information was passed.</p>"
                : "<p>Windows client session <b>" + WebUtility.HtmlEncode(session.WCSessionInfoGUID) + "</b> from host '" + WebUtility.HtmlEncode(session.WCSessionInfoHostname) + "' (" + WebUtility.HtmlEncode(session.WCSessionInfoLanguage) + ").</p>";
            string file = path.Substring(path.LastIndexOf('/') + 1);

            if (file.Equals("ResetPassword.aspx", StringComparison.OrdinalIgnoreCase))
            {
                if (session == null || string.IsNullOrEmpty(parameters["User"]) || string.IsNullOrEmpty(parameters["NewPassword"]))
                {
                    status = 400;
                    return Page("Password reset failed", "<p>A session, a user and a new password are needed.</p>");
                }
                server.Resets[session.WCSessionInfoGUID] = new BackendServer.ResetRecord
                {
                    UserID = parameters["User"],
                    Domain = parameters["Domain"] ?? session.WCSessionInfoDomain,
                    EncryptedPassword = server.EncryptPassword(parameters["NewPassword"])
                };
                LastMessage = "The password of '" + parameters["User"] + "' has been reset.";
                LastStatusCode = "Success";
                return MessagePage(path);
            }
            if (file.Equals("Enroll.aspx", StringComparison.OrdinalIgnoreCase))
            {
                if (string.IsNullOrEmpty(parameters["User"]))
                {
                    status = 400;
                    return Page("Enrollment failed", "<p>A user is needed.</p>");
                }
                server.SetUser(parameters["User"], TeltaNia.BRAVELIA.Data.UserEnrollmentStatus.UserIsEnrolled, "None", 1440, 0);
                LastMessage = "'" + parameters["User"] + "' has been enrolled.";
                LastStatusCode = "Success";
                return MessagePage(path);
            }
            if (file.Equals("Message.aspx", StringComparison.OrdinalIgnoreCase))
            {
                return MessagePage(path);
            }
            if (file.Equals("InitiateTrack.aspx", StringComparison.OrdinalIgnoreCase))
            {
                return Page("Self-Service: " + parameters["CurrentTrackID"], sessionText
                    + "<p>Track requested by the client: <b>" + WebUtility.HtmlEncode(parameters["CurrentTrackID"]) + "</b>"
                    + (string.IsNullOrEmpty(parameters["User"]) ? "" : " for user '" + WebUtility.HtmlEncode(parameters["User"]) + "'") + ".</p>"
                    + "<form method='get' action='Enroll.aspx'><input type='hidden' name='wSInf' value='" + WebUtility.HtmlEncode(wSInf) + "'/>"
                    + "User: <input name='User' value='" + WebUtility.HtmlEncode(parameters["User"]) + "'/> <input type='submit' value='Enroll'/></form>");
            }
            if (file.Length == 0 || file.Equals("Default.aspx", StringComparison.OrdinalIgnoreCase))
            {
                return Page("Self-Service Password Reset", sessionText
                    + "<form method='get' action='ResetPassword.aspx'><input type='hidden' name='wSInf' value='" + WebUtility.HtmlEncode(wSInf) + "'/>"
                    + "User: <input name='User'/> Domain: <input name='Domain'/> New password: <input type='password' name='NewPassword'/> <input type='submit' value='Reset password'/></form>"
                    + "<p><a href='InitiateTrack.aspx?CurrentTrackID=TRACK_ENROLL_USER&amp;wSInf=" + Uri.EscapeDataString(wSInf ?? "") + "'>Enroll</a></p>"
                    + "<p><a href='http://www.example.com/'>An outside web site</a></p>");
            }
            status = 404;
            return Page("Not found", "<p>The backend stand-in has no page '" + WebUtility.HtmlEncode(path) + "'.</p>");
        }

        private static string MessagePage(string path)
        {
            string host = "127.0.0.1";
            var body = new StringBuilder();
            body.Append("<!-- Begin block for JavaScript variables --><script>");
            body.Append("var xServerAlias = \"" + host + "\"; var xStatusCode = \"" + LastStatusCode + "\";");
            body.Append("</script><!-- End block for JavaScript variables -->");
            body.Append("<p>" + WebUtility.HtmlEncode(LastMessage) + "</p>");
            body.Append("<button id='ctl00_ContentPlaceHolder1_btnMessageBootstrapInlineContinue'>Continue</button>");
            return Page("Message", body.ToString());
        }
    }
}
