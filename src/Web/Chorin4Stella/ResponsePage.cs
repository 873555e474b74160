/*
 * Wraps HTTP responses from the device's web application and reads them as HTML. The base class
 * decodes the body as UTF-8 on every call and offers two checks: whether the page title names the
 * product, and whether the page redirects to the session-error page. Subclasses change what counts
 * as an error, as with field errors on form pages, or use regular expressions to pull the user
 * table or the web application version out of particular pages. The backup subclass writes the raw
 * body to a file.
 */
using System;
using System.Net;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Scan2GoogleDocs;

namespace SFAdministrationTool.Web.Chorin4Stella
{
    class ResponsePage
    {
		public ResponsePage(TorvidexWebResponse response)
		{
            Response = response;
		}

        public virtual bool IsChorinWebAppPage()
        {
            // Line breaks and tabs are removed first. Only the first title element is read and the
            // check is case-sensitive, so a page without a title returns false.
            string responseHtml = GetHtml().Replace("\r\n", "").Replace("\n", "").Replace("\t", "");
            Regex regex = new Regex(@"<title>(?<Title>.*?)</title>", RegexOptions.Singleline);

            Match match = regex.Match(responseHtml);
            if (!match.Success)
                return false;

            return match.Groups["Title"].Value.Contains("ScanFront");
        }
        
        /// <summary>
        /// A page is an error here only if it contains a script call to
        /// location.replace('../Error/session'); any other content, including an empty body, is not
        /// an error.
        /// </summary>
        public virtual bool IsErrorPage()
        {
            // Check the response
            Regex regex = new Regex(@"location\.replace\('\.\./Error/session'\)");
            Match match = regex.Match(GetHtml());
            
            if (match.Success)
                return true;
            
            return false;
        }

        /// <summary>
        /// Decodes the whole body again on each call; nothing is cached.
        /// </summary>
        protected string GetHtml()
        {
            string html = Encoding.UTF8.GetString(Response.ResponseData);
            return html;
        }

        public TorvidexWebResponse Response{ get; protected set; }
        public CookieCollection Cookies { get{ return Response.Cookies; }}
    }
    
    class ResponsePage4AllBackup : ResponsePage
    {
		public ResponsePage4AllBackup(TorvidexWebResponse response)
            :base(response)
		{
		}
		
        /// <summary>
        /// Writes the body bytes unchanged, creating or overwriting the file at outputPath.
        /// </summary>
        public void Write(string outputPath)
        {
            File.WriteAllBytes(outputPath, Response.ResponseData);
        }
    }
    
    class ResponsePage4HavingFieldError : ResponsePage
    {
		public ResponsePage4HavingFieldError(TorvidexWebResponse response)
            :base(response)
		{
		}
		
        /// <summary>
        /// Replaces the base test entirely: only the literal text "hasFieldErrors = true" marks an
        /// error, and the session-error redirect is not looked for.
        /// </summary>
        public override bool IsErrorPage()
        {
            string responseHtml = GetHtml();
            
            // Check the response
            if (responseHtml.Contains("hasFieldErrors = true"))
                return true;
            
            return false;
        }
    }
    
    class ResponsePage4UserManagement : ResponsePage
    {
        public ResponsePage4UserManagement(TorvidexWebResponse response)
            :base(response)
        {
        }
        
        /// <summary>
        /// Name cells and server cells are matched as two separate sequences and paired by
        /// position, the nth name with the nth server. Returns null if either kind is absent. The
        /// loop stops when either sequence runs out, so surplus cells of the longer kind are
        /// ignored. Skipped rows still advance both matches, which keeps the pairing aligned. For
        /// example, names ["&amp;lt;Default User&amp;gt;", "u1"] with servers ["s0", "s1"] yield
        /// one user, u1, on server s1.
        /// </summary>
        public List<Data.SFUser> GetUserList()
        {
            List<Data.SFUser> userList = new List<Data.SFUser>();
            
            // Retrieve User Name
            // Retrieve Authentication Server Name
            Regex regexUser = new Regex(@"<div class=""name_cell"">(?<user>.*?)</div>", RegexOptions.Singleline);
            Regex regexSvr  = new Regex(@"<div class=""server_cell"">(?<server>.*?)</div>", RegexOptions.Singleline);

            string html = GetHtml();
            Match match        = regexUser.Match(html);
            Match matchSvr     = regexSvr.Match(html);
            if ( ! match.Success || ! matchSvr.Success)
                return null;

            while (match.Success && matchSvr.Success)
            {
                string userVal      = match.Groups["user"].Value.Trim();
                string serverVal    = matchSvr.Groups["server"].Value.Trim();

                if ( ! isDefaultUser(userVal) && ! string.IsNullOrEmpty(userVal))
                {
                    // Only the name is filled from the page; the other two constructor values are
                    // empty strings.
                    Data.SFUser userInf = new Data.SFUser(userVal, string.Empty, string.Empty);
                    userInf.AuthServer = serverVal;
                    userList.Add(userInf);
                }
                match       = match.NextMatch();
                matchSvr    = matchSvr.NextMatch();
            }
            return userList;
        }
        
        /// <summary>
        /// Compares the trimmed but still HTML-escaped cell text exactly and case-sensitively
        /// against the default-user label of each display language.
        /// </summary>
        static bool isDefaultUser(string userName)
        {
            string[] defaultUsernames =
            {
                "&lt;Default User&gt;",     //English
                "＜既定のユーザー＞",        //Japanese
                "&lt;Standaardgebruiker&gt;",//Netherlands
                "&lt;Utente predefinito&gt;",//Italy
                "&lt;Standardbenutzer&gt;",         //Germany
                "&lt;Utilisateur par défaut&gt;",   //French
                "&lt;Usuario por defecto&gt;",      //Spanish
                "&lt;기본 사용자&gt;",               //Korea
                "&lt;Пользователь по умолчанию&gt;",//Russia
                "&lt;Varsayılan Kullanıcı&gt;",     //Turkey
                "&lt;المستخدم الافتراضي&gt;"        //Arabic
            };
            
            foreach (string name in defaultUsernames)
            {
                if (string.Equals(name, userName))
                    return true;
            }
            return false;
        }
    }
    
    class ResponsePage4VersionInformation : ResponsePage
    {
        public ResponsePage4VersionInformation(TorvidexWebResponse response)
            :base(response)
        {
        }
        
        /// <summary>
        /// Works in two passes: it first captures the list inside the VersionInformation form, then
        /// finds the value span that follows a span reading Web application. Any failed match or
        /// empty capture returns null. On success the result holds a single entry keyed App.
        /// </summary>
        public List<SFVersion> GetVersionList()
        {
            // Lone \n characters are kept here, unlike in IsChorinWebAppPage; the patterns allow
            // for them through \s and Singleline mode.
            string responseHtml = GetHtml().Replace("\r\n", "").Replace("\t", "");

            // Get WebApplication Frage
            Regex regexVersionInformation = new Regex(@"<form\s*id=""VersionInformation"".*>\s*<ul\s*id=""list"" class=""no_top_margin"">(?<VersionInformation>.*?)</ul>\s*</form>", RegexOptions.Singleline);
            
            Match matchVersionInformation = regexVersionInformation.Match(responseHtml);
            if (!matchVersionInformation.Success)
                return null;
            
            string versionInformation = matchVersionInformation.Groups["VersionInformation"].Value;
            if (string.IsNullOrEmpty(versionInformation))
                return null;
            
            // Get WebApplication Version
            Regex regexWebAppVersion = new Regex(@"<span.*>Web application</span>\s*<span\s*class=""list_value no_margin_top triangle_mark en"">(?<WebAppVersion>.*?)</span>", RegexOptions.Singleline);
            Match matchWebAppVersion = regexWebAppVersion.Match(versionInformation);
            if(!matchWebAppVersion.Success)
            	return null;
            
            string webAppVersion = matchWebAppVersion.Groups["WebAppVersion"].Value;
            if (string.IsNullOrEmpty(webAppVersion))
            	return null;
                      
         	var versionList = new List<SFVersion>();
			versionList.Add(new SFVersion("App", webAppVersion));
			
			return versionList;
        }
    }
}
