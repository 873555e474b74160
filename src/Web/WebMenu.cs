/*
 * Sends HTTP requests to the device's web menu and reads the replies. WebMenuClient holds the
 * host, credentials and modes. Every GET, POST, UPLOAD or DOWNLOAD first calls InitCookie, which
 * fetches a fresh session id from the login page and copies the current settings into the shared
 * WebMenuCookie. The request then carries the cookies built by WebMenuCookie.GetWebMenuCookies,
 * including a password value derived from that session id. Bodies are form-encoded parameter
 * strings or multipart uploads written in fixed-size chunks. Replies come back as UTF-8 text, or
 * are saved to a file when the server sends an attachment.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;


using SFAdministrationTool.Data;
using SFAdministrationTool.Encode;

namespace SFAdministrationTool.Web
{
    public class WebMenuClient
    {
        #region constant

        /// <summary>
        /// Chunk size in bytes for the body writes in WriteRequest and the size of its file read
        /// buffer, so a 2,500,000-byte body goes out as 1,048,576 + 1,048,576 + 402,848 bytes.
        /// </summary>
        const int TRANSMIT_SIZE = 1048576;

        /// <summary>
        /// Schemes that CreateUri puts in front of HostName, chosen by AccessMode.
        /// </summary>
        protected const string HEADER_HTTP = "http://";
        protected const string HEADER_HTTPS = "https://";

        /// <summary>
        /// Content type for bodies built by PostParam2String, used by POST and the two-list
        /// DOWNLOAD.
        /// </summary>
        protected const string CONTENTS_FORMDATA = "application/x-www-form-urlencoded";

        #endregion
        #region enum

        /// <summary>
        /// Member names double as HTTP method names through ToString(), so GET and POST must keep
        /// this exact spelling.
        /// </summary>
        public enum ACCESS_METHOD : int
        {
            GET = 0,
            POST
        }

        #endregion


        #region field

        // 認証ページより決定感知中
        protected WebMenuAuthMode _AuthMode = WebMenuAuthMode.Login_Mode_SentBy_MD5;

        // 言語設定
        protected int _Lang;

        // アクセスモード
        protected WebMenuAccessMode _AccessMode = WebMenuAccessMode.HTTP;

        // cookie
        protected WebMenuCookie _WebCookie = null;

        // server証明書のチェックはしない
        private bool OnSiciiyCertificationValidationCallback(
                object sender,
                System.Security.Cryptography.X509Certificates.X509Certificate certificate,
                System.Security.Cryptography.X509Certificates.X509Chain chain,
                System.Net.Security.SslPolicyErrors sslpolicyerrors)
        {
            return true;
        }
        #endregion

        #region Property

        /// <summary>
        /// Backing fields for the public properties below. The constructor sets them, CreateUri
        /// reads them, and InitCookie copies them into _WebCookie before each request.
        /// </summary>
        protected string _UserName = string.Empty;
        protected string _Password = string.Empty;
        protected string _HostName = string.Empty;

        /// <summary>
        /// Sent as its integer value in both the lm and l cookies.
        /// </summary>
        protected WebMenuLoginMode _LoginMode = WebMenuLoginMode.Login_As_Admin;

        /// <summary>
        /// Assigns through the public properties and creates the WebMenuCookie that every later
        /// request reuses. Because InitCookie refreshes that cookie before each request, settings
        /// changed after construction still take effect.
        /// </summary>
        public WebMenuClient(string username, string password, string hostname, WebMenuAuthMode auth, WebMenuLoginMode login, int lang, WebMenuAccessMode access)
        {
            UserName = username;
            Password = password;
            HostName = hostname;
            AuthMode = auth;
            LoginMode = login;
            Lang = lang;
            AccessMode = access;

            _WebCookie = new WebMenuCookie(HostName, UserName, Password, string.Empty, AuthMode, LoginMode, Lang);

            ServicePointManager.ServerCertificateValidationCallback = new System.Net.Security.RemoteCertificateValidationCallback(OnSiciiyCertificationValidationCallback);
        }

        /// <summary>
        /// login page から cookie を取得する
        /// </summary>
        /// <returns></returns>
        protected CookieCollection GetCookiesFromLoginPage()
        {
            // A fresh CookieContainer captures the cookies the login page sets.
            // HttpWebRequest.GetResponse throws WebException for error statuses, and that
            // exception leaves every request method, since they all come through here first.
            HttpWebRequest webreq = (HttpWebRequest)WebRequest.Create(CreateUri(WebPath.LOGIN));
            webreq.CookieContainer = new CookieContainer();
            CookieCollection cookies = new CookieCollection();
            using (HttpWebResponse webres = (HttpWebResponse)webreq.GetResponse())
            {
                // Only cookies that match the login URI are returned; the response body is never
                // read.
                cookies = webreq.CookieContainer.GetCookies(webreq.RequestUri);
            }
            return cookies;
        }
        /// <summary>
        /// SiCi SSID を取得する
        /// </summary>
        /// <returns></returns>
        protected string GetSiciSSID()
        {
            // Scans all cookies. If sicissid occurs more than once the last value wins, and with
            // none the result is an empty string, which then also goes into the password cookie.
            CookieCollection cookies = GetCookiesFromLoginPage();
            string ssid = string.Empty;
            for (int i = 0; i < cookies.Count; i++)
            {
                if (cookies[i].Name == WebMenuCookie.COOKIENAME_SSID)
                {
                    ssid = cookies[i].Value;
                }
            }
            return ssid;
        }
        /// <summary>
        /// cookie の情報を更新する
        /// </summary>
        protected void InitCookie()
        {
            // Runs before every request, so each call costs an extra request to /login and uses a
            // session id fetched just now. SSID must be set before GetWebMenuCookies, which
            // derives the pw cookie from it.
            _WebCookie.SSID = GetSiciSSID();
            _WebCookie.UserName = UserName;
            _WebCookie.Password = Password;
            _WebCookie.HostName = HostName;
            _WebCookie.AuthMode = AuthMode;
            _WebCookie.LoginMode = LoginMode;
            _WebCookie.Lang = Lang;
        }
        /// <summary>
        /// webmenu からの返事を取得する
        /// defaultの場合、エンコードを utf8 で行う
        /// </summary>
        /// <param name="webreq"></param>
        /// <returns></returns>
        protected string GetWebMenuResponseHTMLTxt(ref HttpWebRequest webreq)
        {
            return GetWebMenuResponseHTMLTxt(ref webreq, Encoding.UTF8);
        }

        /// <summary>
        /// webmenu からの返事を取得する
        /// defaultの場合、エンコードを utf8 で行う
        /// </summary>
        /// <param name="webreq"></param>
        /// <returns></returns>
        protected string GetWebMenuResponseHTMLTxt(ref HttpWebRequest webreq, Encoding enc)
        {
            string strRet = string.Empty;
            // GetResponse sends the request, so any body must already be written. Disposing the
            // response closes its stream after ReadToEnd has taken the whole text.
            using (HttpWebResponse webres = (HttpWebResponse)webreq.GetResponse())
            {
                Stream webstream = webres.GetResponseStream();
                StreamReader sr = new StreamReader(webstream, enc);
                strRet = sr.ReadToEnd();
            }
            return strRet;
        }

        /// <summary>
        /// WEBMENUから返ってくる情報をバイト配列に格納して返す
        /// </summary>
        /// <param name="webreq"></param>
        /// <returns></returns>
        protected byte[] GetWebMenuResponseData(ref HttpWebRequest webreq)
        {
            // Copies the entire response body into memory and returns it as one array; an empty
            // body gives an empty array.
            MemoryStream data = new MemoryStream();
            using (HttpWebResponse webres = (HttpWebResponse)webreq.GetResponse())
            {
                Stream webstream = webres.GetResponseStream();
                webstream.CopyTo(data);
            }
            return data.ToArray();
        }
        protected string CreateUri(string pagepath, List<PostParam> postparams)
        {
            string uri = CreateUri(pagepath);
            if (uri.EndsWith("/") == false)
            {
                uri = uri + "/";
            }
            uri = uri + "?" + PostParam2String(postparams);
            return uri;
        }
        protected string CreateUri(string pagepath)
        {
            string uri = string.Empty;
            if (AccessMode == WebMenuAccessMode.HTTP)
            {
                uri = HEADER_HTTP + HostName + pagepath;
            }
            else if (AccessMode == WebMenuAccessMode.HTTPS)
            {
                uri = HEADER_HTTPS + HostName + pagepath;
            }
            return uri;
        }
        /// <summary>
        /// Both overloads refresh the cookie state first and give each request its own
        /// CookieContainer, holding only the cookies built by WebCookie. This overload puts
        /// postparams in the query string.
        /// </summary>
        protected void CreateWebMenuRequest(out HttpWebRequest webreq, string pagepath, List<PostParam> postparams)
        {
            InitCookie();

            webreq = (HttpWebRequest)WebRequest.Create(CreateUri(pagepath, postparams));

            webreq.CookieContainer = new CookieContainer();
            webreq.CookieContainer.Add(WebCookie.GetWebMenuCookies());
        }
        /// <summary>
        /// Same as above without a query string. POST and UPLOAD use this one and send their
        /// parameters in the body.
        /// </summary>
        protected void CreateWebMenuRequest(out HttpWebRequest webreq, string pagepath)
        {
            InitCookie();

            webreq = (HttpWebRequest)WebRequest.Create(CreateUri(pagepath));

            webreq.CookieContainer = new CookieContainer();
            webreq.CookieContainer.Add(WebCookie.GetWebMenuCookies());
        }

        /// <summary>
        /// Timeout and ReadWriteTimeout are in milliseconds, so 600000 allows ten minutes for the
        /// response and for each stream read or write.
        /// </summary>
        public string GET(string pagepath)
        {
            HttpWebRequest webreq = null;
            CreateWebMenuRequest(out webreq, pagepath);

            webreq.Method = ACCESS_METHOD.GET.ToString();

            webreq.ReadWriteTimeout = 600000;
            webreq.Timeout = 600000;
            string strRet = GetWebMenuResponseHTMLTxt(ref webreq);
            return strRet;
        }
        /// <summary>
        /// Parameters travel in the query string built by CreateUri rather than in a body.
        /// </summary>
        public string GET(string pagepath, List<PostParam> postparams)
        {
            HttpWebRequest webreq = null;
            CreateWebMenuRequest(out webreq, pagepath, postparams);

            webreq.Method = ACCESS_METHOD.GET.ToString();

            webreq.ReadWriteTimeout = 600000;
            webreq.Timeout = 600000;
            string strRet = GetWebMenuResponseHTMLTxt(ref webreq);
            return strRet;
        }

        /// <summary>
        /// Joins parameters as Name=Value pairs with '&amp;' in list order, appending names and
        /// values as given. [(UploadFile, user), (overwrite, 1)] gives
        /// 'UploadFile=user&amp;overwrite=1', and an empty list gives an empty string.
        /// </summary>
        protected string PostParam2String(List<PostParam> postparams)
        {
            string poststring = string.Empty;

            foreach (PostParam postparam in postparams)
            {
                poststring += postparam.Name;
                poststring += "=";
                poststring += postparam.Value;
                poststring += "&";
            }
            // The check guards the empty case, where there is no separator to remove; otherwise
            // exactly one trailing '&' is dropped.
            if (poststring.EndsWith("&") == true)
            {
                // 最後の＆を消す
                poststring = poststring.Substring(0, poststring.Length - 1);
            }
            return poststring;

        }

        /// <summary>
        /// Encoding.ASCII turns every character outside ASCII into '?' in the bytes sent.
        /// </summary>
        protected byte[] PostParam2Data(List<PostParam> postparams)
        {
            string poststring = PostParam2String(postparams);

            Encoding enc = Encoding.ASCII;
            byte[] PostData = enc.GetBytes(poststring);
            return PostData;
        }


        /// <summary>
        /// Writes the array in TRANSMIT_SIZE pieces to a stream the caller owns and closes. An
        /// empty array writes nothing.
        /// </summary>
        protected void WriteRequest(ref HttpWebRequest webreq, Stream st, byte[] PostData)
        {
            int write_size = 0;
            int remain_size = PostData.Length;

            while (remain_size > 0)
            {
                if (remain_size < TRANSMIT_SIZE)
                {
                    write_size = remain_size;
                }
                else
                {
                    write_size = TRANSMIT_SIZE;
                }

                // The offset is the count already written, PostData.Length - remain_size, so for
                // 2,500,000 bytes the writes start at 0, 1,048,576 and 2,097,152.
                st.Write(PostData, PostData.Length - remain_size, write_size);
                remain_size -= write_size;
            }
        }

        /// <summary>
        /// Opens the request stream, writes the whole array and closes the stream, which ends the
        /// request body.
        /// </summary>
        protected void WriteRequest(ref HttpWebRequest webreq, byte[] PostData)
        {
            using (Stream st = webreq.GetRequestStream())
            {
                WriteRequest(ref webreq, st, PostData);
            }
        }

        /// <summary>
        /// Copies the file into st in buffer-sized pieces until fs.Length bytes are counted out. A
        /// 1,500,000-byte file goes out as 1,048,576 and then 451,424 bytes, and an empty file
        /// writes nothing.
        /// </summary>
        protected void WriteRequest(ref HttpWebRequest webreq, Stream st, string filepath)
        {
            byte[] buff = new byte[TRANSMIT_SIZE];
            long nread = buff.Length;

            using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                long rest = fs.Length;

                while (rest > 0)
                {
                    if (rest < nread)
                    {
                        nread = rest;
                    }
                    else
                    {
                        nread = buff.Length;
                    }

                    fs.Read(buff, 0, (int)nread);
                    // ストリームに書き込む
                    st.Write(buff, 0, (int)nread);
                    rest -= nread;
                }
            }
        }

        protected void WriteRequest(ref HttpWebRequest webreq, string filepath)
        {
            using (Stream st = webreq.GetRequestStream())
            {
                WriteRequest(ref webreq, st, filepath);
            }
        }

        /// <summary>
        /// Serializes the parameters as an ASCII form body and writes it as the whole request body.
        /// </summary>
        protected void WriteRequest(ref HttpWebRequest webreq, List<PostParam> postparams)
        {
            byte[] PostData = PostParam2Data(postparams);


            WriteRequest(ref webreq, PostData);
        }

        /// <summary>
        /// Sends postparams as a form-encoded body to a URI without a query string.
        /// </summary>
        public string POST(string pagepath, List<PostParam> postparams)
        {
            HttpWebRequest webreq = null;

            CreateWebMenuRequest(out webreq, pagepath);

            string poststring = PostParam2String(postparams);

            webreq.Method = ACCESS_METHOD.POST.ToString();
            webreq.ContentType = CONTENTS_FORMDATA;

            webreq.ReadWriteTimeout = 600000;
            webreq.Timeout = 600000;
            // The body must be written and its stream closed before GetWebMenuResponseHTMLTxt,
            // because GetResponse completes the request.
            WriteRequest(ref webreq, postparams);

            string strRet = GetWebMenuResponseHTMLTxt(ref webreq);

            return strRet;
        }

        /// <summary>
        /// Builds a multipart body with MultiPartData and returns the reply page as UTF-8 text.
        /// </summary>
        public string UPLOAD(string pagepath, string filepath, List<PostParam> postparams)
        {
            HttpWebRequest webreq = null;

            CreateWebMenuRequest(out webreq, pagepath);

            webreq.Method = ACCESS_METHOD.POST.ToString();

            MultiPartData mpdata = new MultiPartData();

            webreq.ContentType = mpdata.ContentType;
            // ContentLength is fixed before the request stream opens, so the four writes below
            // must add up to exactly this value.
            webreq.ContentLength = mpdata.ContentLength(filepath, postparams);

            webreq.ReadWriteTimeout = 600000;
            webreq.Timeout = 600000;

            // All four pieces share one request stream, in this order: the parameter data, the
            // file status data, the raw file bytes and the end content. The stream is closed
            // before the response is read.
            using (Stream st = webreq.GetRequestStream())
            {
                WriteRequest(ref webreq, st, mpdata.MakeParamData(postparams));

                WriteRequest(ref webreq, st, mpdata.MakeFileStatusData(filepath));

                WriteRequest(ref webreq, st, filepath);

                WriteRequest(ref webreq, st, mpdata.EndContent());
            }

            string strRet = GetWebMenuResponseHTMLTxt(ref webreq);

            return strRet;
        }

        /// <summary>
        /// Sends a GET with postparams in the query string. An empty result means the body was
        /// saved to filepath; anything else is the page the server sent instead.
        /// </summary>
        public string DOWNLOAD(string pagepath, string filepath, List<PostParam> postparams)
        {
            HttpWebRequest webreq = null;

            CreateWebMenuRequest(out webreq, pagepath, postparams);

            webreq.Method = ACCESS_METHOD.GET.ToString();

            webreq.ReadWriteTimeout = 600000;
            webreq.Timeout = 600000;

            string strRet = AttachMentContents2File(ref webreq, filepath);

            return strRet;
        }

        /// <summary>
        /// Puts pagepathpostparams in the query string and sends itemidpostparams as a form-encoded
        /// POST body, then reads the reply the same way as the other overload.
        /// </summary>
        public string DOWNLOAD(string pagepath, string filepath, List<PostParam> pagepathpostparams, List<PostParam> itemidpostparams)
        {
            HttpWebRequest webreq = null;

            CreateWebMenuRequest(out webreq, pagepath, pagepathpostparams);

            webreq.Method = ACCESS_METHOD.POST.ToString();
            webreq.ContentType = CONTENTS_FORMDATA;

            webreq.ReadWriteTimeout = 600000;
            webreq.Timeout = 600000;

            string poststring = PostParam2String(itemidpostparams);

            WriteRequest(ref webreq, itemidpostparams);

            string strRet = AttachMentContents2File(ref webreq, filepath);

            return strRet;
        }


        /// <summary>
        /// Decides by the Content-Disposition header. When it contains 'attachment', the body is
        /// written to filepath and an empty string is returned. Otherwise the body is read as UTF-8
        /// text and returned, and filepath is left untouched.
        /// </summary>
        public string AttachMentContents2File(ref HttpWebRequest webreq, string filepath)
        {
            string strRet = string.Empty;

            byte[] buff = new byte[1024];
            using (HttpWebResponse webres = (HttpWebResponse)webreq.GetResponse())
            {
                using (Stream webstream = webres.GetResponseStream())
                {
                    string contentdisposition = webres.Headers["Content-Disposition"];
                    // A missing header counts as no attachment. FileMode.Create below replaces any
                    // existing file, such as the empty one made by Path.GetTempFileName.
                    if (contentdisposition != null && contentdisposition.Contains("attachment"))
                    {
                        // file download
                        using (FileStream outputstream = new FileStream(filepath, FileMode.Create, FileAccess.Write))
                        {
                            int nread = 0;
                            // Copies in 1024-byte reads until Read returns 0; the final Write then
                            // writes zero bytes.
                            do
                            {
                                nread = webstream.Read(buff, 0, buff.Length);
                                outputstream.Write(buff, 0, nread);
                            } while (nread != 0);
                        }

                    }
                    else
                    {
                        // The text reply goes back to the caller, which treats a non-empty string
                        // as a page to analyse.
                        using (StreamReader sr = new StreamReader(webstream, Encoding.UTF8))
                        {
                            strRet = sr.ReadToEnd();
                        }
                    }
                }
            }
            return strRet;
        }



        /// <summary>
        /// Gives subclasses the shared cookie object. InitCookie overwrites its values before each
        /// request.
        /// </summary>
        protected WebMenuCookie WebCookie
        {
            get { return _WebCookie; }
        }

        /// <summary>
        /// Changing these properties affects the next request, because CreateUri reads them
        /// directly and InitCookie copies them into the cookie.
        /// </summary>
        public WebMenuAccessMode AccessMode
        {
            get { return _AccessMode; }
            set { _AccessMode = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        public string HostName
        {
            get { return _HostName; }
            set { _HostName = value; }
        }

        public WebMenuAuthMode AuthMode
        {
            get { return _AuthMode; }
            set { _AuthMode = value; }
        }

        public WebMenuLoginMode LoginMode
        {
            get { return _LoginMode; }
            set { _LoginMode = value; }
        }

        public int Lang
        {
            get { return _Lang; }
            set { _Lang = value; }
        }
        #endregion
    }
    /// <summary>
    /// Holds the values sent as cookies to the web menu and builds them in GetWebMenuCookies.
    /// WebMenuClient.InitCookie sets every property before each use.
    /// </summary>
    public class WebMenuCookie
    {
        //GPU2用
        public const string COOKIENAME_UID = "uid";
        public const string COOKIENAME_PW = "pw";
        public const string COOKIENAME_CM = "cm";
        public const string COOKIENAME_LM = "lm";
        //GPU3以降用
        public const string COOKIENAME_L = "l";    //ログイン画面からのログイン：管理者＝０、一般ユーザー＝１

        // 多言語化
        public const string COOKIENAME_LANG = "lang";

        //ScanFront400
        public const string COOKIENAME_SSID = "sicissid";

        /// <summary>
        /// Defaults that stay in place until InitCookie overwrites them.
        /// </summary>
        protected WebMenuAuthMode _AuthMode = WebMenuAuthMode.Login_Mode_SentBy_MD5;
        protected string _HostName = string.Empty;
        protected string _UserName = string.Empty;
        protected string _Password = string.Empty;
        protected string _SSID = string.Empty;

        protected WebMenuLoginMode _LoginMode = WebMenuLoginMode.Login_As_Admin;

        // 多言語化
        protected int _Lang = 1033;

        public WebMenuCookie(string hostname, string username, string password, string ssid, WebMenuAuthMode auth, WebMenuLoginMode login, int lang)
        {
        }

        public string HostName
        {
            get { return _HostName; }
            set { _HostName = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string SSID
        {
            get { return _SSID; }
            set { _SSID = value; }
        }

        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }

        public WebMenuAuthMode AuthMode
        {
            get { return _AuthMode; }
            set { _AuthMode = value; }
        }

        public WebMenuLoginMode LoginMode
        {
            get { return _LoginMode; }
            set { _LoginMode = value; }
        }

        public int Lang
        {
            get { return _Lang; }
            set { _Lang = value; }
        }
        /// <summary>
        /// Builds a new collection on each call, every cookie with an empty path and HostName as
        /// its domain. LoginMode goes out twice, as lm and as l, both as its integer value.
        /// </summary>
        public CookieCollection GetWebMenuCookies()
        {
            CookieCollection cokies = new CookieCollection();
            cokies.Add(new Cookie(WebMenuCookie.COOKIENAME_UID, UserName, string.Empty, HostName));
            cokies.Add(new Cookie(WebMenuCookie.COOKIENAME_LM, ((int)LoginMode).ToString(), string.Empty, HostName));
            cokies.Add(new Cookie(WebMenuCookie.COOKIENAME_L, ((int)LoginMode).ToString(), string.Empty, HostName));
            cokies.Add(new Cookie(WebMenuCookie.COOKIENAME_CM, ((int)AuthMode).ToString(), string.Empty, HostName));
            cokies.Add(new Cookie(WebMenuCookie.COOKIENAME_LANG, Lang.ToString(), string.Empty, HostName));
            cokies.Add(new Cookie(WebMenuCookie.COOKIENAME_SSID, SSID, string.Empty, HostName));

            string passwordforcookie = string.Empty;

            // In MD5 mode the pw cookie is MD5.ToMD5String of Password followed by SSID, so a
            // changed SSID changes the value.
            if (AuthMode == WebMenuAuthMode.Login_Mode_SentBy_MD5)
            {
                passwordforcookie = MD5.ToMD5String(Password + SSID);
            }
            else
            {
                // In any other mode it is Base64 of the ASCII bytes of SSID + Password + SSID.
                // SSID 's' and Password 'p' give Base64 of 'sps', which is 'c3Bz'.
                passwordforcookie = Convert.ToBase64String(Encoding.ASCII.GetBytes(SSID + Password + SSID));
            }

            cokies.Add(new Cookie(WebMenuCookie.COOKIENAME_PW, passwordforcookie, string.Empty, HostName));
            return cokies;
        }
    }

    /// <summary>
    /// Path of the login page, which GetCookiesFromLoginPage requests to obtain the session id.
    /// </summary>
    public class WebPath
    {
        public const string LOGIN = "/login";
    }
}
