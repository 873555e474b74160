/*
 * Drives a ScanFront device's web application over HTTP through extension methods on ScanFront.
 * Every public operation except DoesWebAppWork first runs AdminLogin, which chains three requests
 * (root page, login page, password POST) and passes each response's cookies to the next so the
 * session carries over. The login cookies then authorise one feature request: backup, restore, the
 * user list or the version page. Each step wraps its raw response in a ResponsePage subtype whose
 * IsErrorPage decides failure, and the first failing step's ChorinWebError is returned. Results
 * end up in a file or in the ScanFront's User and Versions collections.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Torvidex.Util;
using Torvidex.Util.Net;
using Scan2GoogleDocs;
using SFAdministrationTool.Web.Chorin4Stella;

namespace SFAdministrationTool.Data.Chorin4Stella
{
    /// <summary>
    /// Pairs a step's outcome code with the page it came from, so a caller can pass that page's
    /// session cookies to the next request.
    /// </summary>
    class ChorinResponse
    {
        public ChorinResponse(ChorinWebError error, ResponsePage responsePage)
        {
            Error = error;
            ResponsePage = responsePage;
        }

        public ChorinWebError Error {get; private set;}
        /// <summary>
        /// Reads through to the wrapped page on every access; the constructors in this file always
        /// receive a page, even on failure.
        /// </summary>
        public CookieCollection Cookies {get { return ResponsePage.Cookies; }}
        private ResponsePage ResponsePage{ get; set;}
    }

    public static class Chorin4Stella
    {
        /// <summary>
        /// Reports whether the device answers with its web application, without logging in. Only
        /// the pre-login page is judged; the root page only supplies cookies. The title check runs
        /// before the error-page check, so a page whose title lacks the product name yields
        /// ERROR_UNKNOWN even if it is also an error page.
        /// </summary>
        public static ChorinWebError DoesWebAppWork(this ScanFront sf)
        {
            ResponsePage attachResult = sf.Attach();
            ResponsePage preLoginResult = sf.preLogin(attachResult.Cookies);

            // Isn’t it a Chorin3 web application screen?
            if ( ! preLoginResult.IsChorinWebAppPage())
                return ChorinWebError.ERROR_UNKNOWN;

            // Failed to attach?
            if (preLoginResult.IsErrorPage())
                return ChorinWebError.ERROR_FAILED_TO_ATTACH;

            return ChorinWebError.ERROR_SUCCESS;
        }

        /// <summary>
        /// A full login is the test; only the error code is kept and the login cookies are not used
        /// further.
        /// </summary>
        public static ChorinWebError CanLogin(this ScanFront sf)
        {
            ChorinResponse loginResult = sf.AdminLogin();

            return loginResult.Error;
        }

        /// <summary>
        /// The login cookies from AdminLogin authorise the backup POST, and the file is written
        /// only when both steps succeed.
        /// </summary>
        public static ChorinWebError BackupAllSettings(this ScanFront sf, string outputFile)
        {
            ChorinResponse result = sf.AdminLogin();
            if (result.Error != ChorinWebError.ERROR_SUCCESS)
                return result.Error;

            ChorinResponse backupResult = sf.AllBackup(result.Cookies, outputFile);

            if (backupResult.Error != ChorinWebError.ERROR_SUCCESS)
                return backupResult.Error;

            return ChorinWebError.ERROR_SUCCESS;
        }

        /// <summary>
        /// Restore fetches its initial page inside the logged-in session before uploading the file;
        /// see AllRestore.
        /// </summary>
        public static ChorinWebError RestoreAllSettings(this ScanFront sf, string filePath)
        {
            ChorinResponse result = sf.AdminLogin();
            if (result.Error != ChorinWebError.ERROR_SUCCESS)
                return result.Error;
            
            ChorinResponse restoreResult = sf.AllRestore(result.Cookies, filePath);
            
            if (restoreResult.Error != ChorinWebError.ERROR_SUCCESS)
                return restoreResult.Error;
            
            return ChorinWebError.ERROR_SUCCESS; 
        }

        /// <summary>
        /// Replaces the device's User list only after a parsed list comes back, so on any failure
        /// the existing entries stay as they were. A page with no name or server cells gives null
        /// and an error. A page holding only default users gives an empty list, which still clears
        /// User.
        /// </summary>
        public static ChorinWebError DownLoadUserList(this ScanFront sf)
        {
            ChorinResponse result = sf.AdminLogin();
            if (result.Error != ChorinWebError.ERROR_SUCCESS)
                return result.Error;
            
            ResponsePage4UserManagement userMgr = sf.UserManagement(result.Cookies);
            
            if (userMgr.IsErrorPage())
                return ChorinWebError.ERROR_FAILED_TO_USERMANAGEMENT;

            List<SFUser> userList = userMgr.GetUserList();
            if (userList == null)
                return ChorinWebError.ERROR_FAILED_TO_USERMANAGEMENT;

            sf.User.Clear();
            sf.User.AddRange(userList);
            
            return ChorinWebError.ERROR_SUCCESS;
        }

        /// <summary>
        /// A missing or unparsable version block still returns ERROR_SUCCESS. Only a session-error
        /// page counts as failure, and Versions is then left unchanged.
        /// </summary>
        public static ChorinWebError GetVersionInformation(this ScanFront sf)
        {
            ChorinResponse result = sf.AdminLogin();
            if (result.Error != ChorinWebError.ERROR_SUCCESS)
                return result.Error;

            ResponsePage4VersionInformation verInfo = sf.VersionInformation(result.Cookies);

            if (verInfo.IsErrorPage())
                return ChorinWebError.ERROR_FAILED_TO_GET_VERSIONINFO;

            List<SFVersion> versionList = verInfo.GetVersionList();
            if (versionList != null)
                sf.Versions.AddRangeSFVersion(versionList);

            return ChorinWebError.ERROR_SUCCESS;
        }

        /// <summary>
        /// Runs the login in a fixed order: GET root, GET /Login/, then POST the administrator
        /// password. Each request carries the previous response's cookies, so skipping a step loses
        /// the session. The login result is a field-error page, so a rejected password shows up as
        /// hasFieldErrors rather than as a session redirect.
        /// </summary>
        static ChorinResponse AdminLogin(this ScanFront sf)
        {
            ResponsePage attachResult = sf.Attach();
            if (attachResult.IsErrorPage())
                return new ChorinResponse(ChorinWebError.ERROR_FAILED_TO_ATTACH, attachResult);

            ResponsePage preLoginResult = sf.preLogin(attachResult.Cookies);
            if (preLoginResult.IsErrorPage())
                return new ChorinResponse(ChorinWebError.ERROR_FAILED_TO_PRELOGIN, preLoginResult);

            ResponsePage4HavingFieldError loginResult = sf.Login(preLoginResult.Cookies);
            if (loginResult.IsErrorPage())
                return new ChorinResponse(ChorinWebError.ERROR_FAILED_TO_LOGIN, loginResult);

            return new ChorinResponse(ChorinWebError.ERROR_SUCCESS, loginResult);
        }

        static ResponsePage Attach(this ScanFront sf)
        {
            TorvidexWebResponse response = AccessWebApp(sf, "/", null);
            return new ResponsePage(response);
        }

        static ResponsePage preLogin(this ScanFront sf, CookieCollection cookies)
        {
            TorvidexWebResponse response = AccessWebApp(sf, "/Login/", cookies);
            return new ResponsePage(response);
        }

        /// <summary>
        /// Posts the administrator password as a URL-encoded form to the same /Login/ path that the
        /// pre-login GET read; every other form field is a fixed value.
        /// </summary>
        static ResponsePage4HavingFieldError Login(this ScanFront sf, CookieCollection cookies)
        {
            string url      = sf.AppBaseUrl() + "/Login/";

            var postData = new System.Collections.Specialized.NameValueCollection
            {
                { "managerPassword" , sf.Administrator.Password }   ,
                { "localeCode"      , "0403"                    }   ,
                { "method:managerLogin", string.Empty }
            }.
            UrlEncode();

            TorvidexWebResponse response = TorvidexWebClient.POST(url, postData, Encoding.UTF8, "application/x-www-form-urlencoded", null, cookies);

            return new ResponsePage4HavingFieldError(response);
        }

        /// <summary>
        /// Saves the raw response body as the backup file. A response matching the session-error
        /// redirect is reported as ERROR_FAILED_TO_BACKUP, and nothing is written.
        /// </summary>
        static ChorinResponse AllBackup(this ScanFront sf, CookieCollection cookies, string outputPath)
        {
            ResponsePage4AllBackup response = sf.AllBackup(cookies);
            if (response.IsErrorPage())
                return new ChorinResponse(ChorinWebError.ERROR_FAILED_TO_BACKUP, response);

            response.Write(outputPath);

            return new ChorinResponse(ChorinWebError.ERROR_SUCCESS, response);
        }

        /// <summary>
        /// The two selector fields are sent as fixed values, and the response body is what
        /// AllBackup writes to disk.
        /// </summary>
        static ResponsePage4AllBackup AllBackup(this ScanFront sf, CookieCollection cookies)
        {
            string url      = sf.AppBaseUrl() + "/AllBackup/initial";

            var postData = new System.Collections.Specialized.NameValueCollection
            {
                { "addressBookTypeSelectedValue" , "2" },
                { "destinationTypeSelectedValue" , "0" } 
            }.
            UrlEncode();

            TorvidexWebResponse response = TorvidexWebClient.POST(url, postData, Encoding.UTF8, "application/x-www-form-urlencoded", null, cookies);

            return new ResponsePage4AllBackup(response);
        }
        
        /// <summary>
        /// Sends two requests in order: the initial restore page, then the upload. The upload uses
        /// the cookies from the initial page rather than the login cookies, so any session update
        /// made by that page carries into the upload.
        /// </summary>
        static ChorinResponse AllRestore(this ScanFront sf, CookieCollection cookies, string filePath)
        {
            ResponsePage restoreInitial = sf.AllRestoreInitial(cookies);

            if (restoreInitial.IsErrorPage())
                return new ChorinResponse(ChorinWebError.ERROR_FAILED_TO_RESTORE_INITIAL, restoreInitial);

            ResponsePage response = sf.AllRestoreRestoreByPc(restoreInitial.Cookies, filePath);
            if (response.IsErrorPage())
                return new ChorinResponse(ChorinWebError.ERROR_FAILED_TO_RESTORE, response);

            return new ChorinResponse(ChorinWebError.ERROR_SUCCESS, response);
        }
        
        static ResponsePage AllRestoreInitial(this ScanFront sf, CookieCollection cookies)
        {
            TorvidexWebResponse response = AccessWebApp(sf, "/AllRestore/initial", cookies);
            
            return new ResponsePage(response);
        }
        
        /// <summary>
        /// Uploads the file at filePath as a multipart part named importFile, always declaring the
        /// filename settings.dat whatever the local name is. The response is wrapped as a
        /// field-error page, so IsErrorPage on it checks hasFieldErrors rather than the session
        /// redirect, even though the return type is ResponsePage.
        /// </summary>
        static ResponsePage AllRestoreRestoreByPc(this ScanFront sf, CookieCollection cookies, string filePath)
        {
            string url = sf.AppBaseUrl() + "/AllRestore/restoreByPc";

            Multipart multi         = new Multipart();
            multi.Boundary          = "------SFAdministrationToolForStella";
            multi.Content           = "multipart/form-data";
            
            string contentDisposition = @"form-data; name=""importFile""; filename=""settings.dat""";
            MultipartDataExFile part = new MultipartDataExFile(filePath, contentDisposition);
            
            multi.Add(part);
            
            TorvidexWebResponse response = TorvidexWebClient.POST(url, multi, null, Encoding.UTF8, cookies);
            
            return new ResponsePage4HavingFieldError(response);
        }
        
        static ResponsePage4UserManagement UserManagement(this ScanFront sf, CookieCollection cookies)
        {
            TorvidexWebResponse response = AccessWebApp(sf, "/UserManagement/initial", cookies);
            
            return new ResponsePage4UserManagement(response);
        }
        
        static ResponsePage4VersionInformation VersionInformation(this ScanFront sf, CookieCollection cookies)
        {
            TorvidexWebResponse response = AccessWebApp(sf, "/VersionInformation/initial", cookies);
            
            return new ResponsePage4VersionInformation(response);
        }

        /// <summary>
        /// Builds the URL and issues a GET with the given cookies; Attach passes null cookies for
        /// the first request. A path without a leading slash gets one, so "Login/" becomes
        /// "/Login/".
        /// </summary>
        static TorvidexWebResponse AccessWebApp(this ScanFront sf, string dir, CookieCollection cookies)
        {
            if ( ! dir.StartsWith("/"))
                dir = "/" + dir;

            string url  = sf.AppBaseUrl() + dir;

            TorvidexWebClient.AcceptAllCertificate();
            
            TorvidexWebClient.SetSecurityProtocol(SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);

            return TorvidexWebClient.GET(url, string.Empty, null, cookies);
        }

        static string AppBaseUrl(this ScanFront sf)
        {
            return sf.UrlScheme + sf.IpAddress + ":" + sf.WebAppPortIndirect + "/" + sf.WebAppBase;
        }
    }
}
