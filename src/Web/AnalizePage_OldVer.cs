/*
 * Classifies an HTML page from an older version of the web interface by searching it for fixed
 * markup fragments and mapping the result to a WebMenuPage value. Analize does the matching, and
 * IsLoginPage and IsErrorPage wrap it. Every member is virtual, so a subclass can supply different
 * markers.
 */
using System;
using System.Linq;
using SFAdministrationTool.Web;

namespace SFAdministrationTool.Web
{
    public class AnalizePage_OldVer
    {
        const string LOGIN_MATCH_STRING1 = "<label for=\"langSelect\">Language :</label>";
        const string LOGIN_MATCH_STRING2 = "<script language=\"javascript\" src=\"/js/login.js\"></script>";
        const string LOGIN_MATCH_STRING3 = "<script language=\"javascript\" src=\"/js/md5.js\"></script>";
        const string LOGIN_MATCH_STRING4 = "<table class=\"loginTable loginTop\">";
        const string LOGIN_MATCH_STRING5 = "<input class=\"btn\" type=\"button\" value=\"Login\" onclick=\"login();\">";

        const string ERROR_MATCH_STRING1 = "function returnPage()";

        public AnalizePage_OldVer()
        {

        }

        public virtual WebMenuPage Analize(string htmlpage)
        {
            // A page counts as the login page only when all five fragments are present. The login
            // test runs first, so a page that also holds the error marker is still classed as
            // login.
            if (htmlpage.Contains(LOGIN_MATCH_STRING1) &&
                htmlpage.Contains(LOGIN_MATCH_STRING2) &&
                htmlpage.Contains(LOGIN_MATCH_STRING3) &&
                htmlpage.Contains(LOGIN_MATCH_STRING4) &&
                htmlpage.Contains(LOGIN_MATCH_STRING5))
            {
                return WebMenuPage.login;
            }
            else if (htmlpage.Contains(ERROR_MATCH_STRING1))
            {
                return WebMenuPage.ERRORPAGE;
            }
            else
            {
                // A page matching neither test yields unknown rather than an exception.
                return WebMenuPage.unknown;
            }
        }

        public virtual bool IsLoginPage(string htmlpage)
        {
            WebMenuPage ret = Analize(htmlpage);

            bool boolret = false;
            if (ret == WebMenuPage.login)
            {
                boolret = true;
            }

            return boolret;
        }

        public virtual bool IsErrorPage(string htmlpage)
        {
            WebMenuPage ret = Analize(htmlpage);

            bool boolret = false;
            if (ret == WebMenuPage.ERRORPAGE)
            {
                boolret = true;
            }

            return boolret;
        }

        /// <summary>
        /// Ignores the page content and always returns the invalid-password message, so every error
        /// page reports the same text.
        /// </summary>
        public virtual string GetError(string htmlpage)
        {
            return AdminToolException.ErrorNo2String(AdminToolException.ERROR_PASSWORD_INVALID);
        }
    }
}
