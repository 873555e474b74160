/*
 * Wraps HttpWebRequest for GET, POST (string, multipart or file) and PUT calls, and each of them
 * takes the same path. The request is created, its method and content type are set, caller headers
 * are applied through AddHeaders and cookies through AddCookies, the body is written if there is
 * one, the request is traced, and then it is handed to GetResponse. GetResponse copies the
 * HttpWebResponse into a TorvidexWebResponse holding the body bytes, content type, Location header
 * and the cookies for the request URI. AcceptAllCertificate and SetSecurityProtocol change
 * process-wide ServicePointManager settings, so they must run before the requests they should
 * affect. Protocol errors arrive as WebException, which GetResponseFromException turns into a
 * TorvidexWebResponse carrying the error body.
 */
using System;
using System.Net;
using System.Net.Security;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Security.Cryptography.X509Certificates;
using SFAdministrationTool;

//
// Webリクエスト、レスポンスの標準型
//
namespace Scan2GoogleDocs
{
    /// <summary>
    /// All members are static and keep no fields of their own; the only shared state is the
    /// process-wide ServicePointManager configuration.
    /// </summary>
    public class TorvidexWebClient
    {
        // WebサーバからのCertificationをすべて受け入れるコールバック
        static bool OnCertificationValidationCallback(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslpolicyerrors)
        {
            // Returning true for every certificate means no SslPolicyErrors value, such as a name
            // mismatch or an untrusted chain, stops the handshake once this callback is
            // registered.
            return true;
        }

        // WebサーバからのCertificationに対するコールバック登録
        public static void AcceptAllCertificate()
        {
            // Delegate equality compares target and method, so a delegate built from this same
            // static method matches one registered earlier, and repeated calls return without
            // reassigning.
            if (ServicePointManager.ServerCertificateValidationCallback == (RemoteCertificateValidationCallback)OnCertificationValidationCallback)
            {
                return;
            }
            // Replaces whatever callback was registered before, for all later requests in the
            // process.
            ServicePointManager.ServerCertificateValidationCallback = OnCertificationValidationCallback;
        }

        /// <summary>
        /// Assigns ServicePointManager.SecurityProtocol for the whole process; the flags are
        /// replaced rather than OR-ed in, so any protocol not in type is dropped.
        /// </summary>
        public static void SetSecurityProtocol(SecurityProtocolType type)
        {
            // XPは切り替えるとつながらなくなるので回避する
            // Win7は切り替えないと特定サイトへつながらない
            if (Environment.OSVersion.Version < new Version(6, 1))
            {
                // Below OS version 6.1, any type that contains Tls11 or Tls12 is ignored entirely
                // and the current setting is kept; for example, Tls | Tls12 on version 5.1 changes
                // nothing.
                if ((type & SecurityProtocolType.Tls11) == SecurityProtocolType.Tls11 || (type & SecurityProtocolType.Tls12) == SecurityProtocolType.Tls12)
                {
                    return;
                }
            }

            // Reached for every type on 6.1 and later, and below 6.1 only when type has neither
            // Tls11 nor Tls12.
            ServicePointManager.SecurityProtocol = type;
        }

        //
        // 秘密情報をトレースに出さない
        //
        protected static string MaskHeaderValue(String key, String val)
        {
            // The key match is case-insensitive, so "cookie" or "AUTHORIZATION" are masked too; a
            // null key, like any other header name, returns val unchanged.
            if (key != null && (key.Equals("Authorization", StringComparison.OrdinalIgnoreCase) || key.Equals("Cookie", StringComparison.OrdinalIgnoreCase) || key.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase)))
            {
                return "****";
            }
            return val;
        }

        //
        // WebHeaderCollection を持ったHttpWebRequestの拡張メソッド
        //
        protected static void AddHeaders(ref HttpWebRequest request, WebHeaderCollection headers)
        {
            // A null collection adds nothing, and the request keeps only what WebRequest.Create
            // gave it.
            if (headers == null)
            {
                return;
            }
            for (int i = 0; i < headers.Count; i++)
            {
                String key = headers.GetKey(i);
                // Get(key) on a header collection returns all values for that key joined by
                // commas, so repeated headers are added as one combined value.
                String val = headers.Get(key);
                // Accept, Host and Referer are restricted headers that HttpWebRequest takes only
                // through properties. CompareTo is case-sensitive, so only these exact spellings
                // ("host" lower-case) take the property path, and any other spelling goes to
                // Headers.Add.
                if (key.CompareTo("Accept") == 0)
                {
                    request.Accept = val;
                }
                else if (key.CompareTo("host") == 0)
                {
                    request.Host = val;
                }
                else if (key.CompareTo("Referer") == 0)
                {
                    request.Referer = val;
                }
                else
                {
                    request.Headers.Add(key, val);
                }
            }
        }

        //
        // クッキー設定
        //
        protected static void AddCookies(ref HttpWebRequest request, CookieCollection cookies)
        {
            // Callers set request.CookieContainer before calling; a null collection leaves the
            // container empty.
            if (cookies == null)
            {
                return;
            }
            request.CookieContainer.Add(cookies);
        }

        //
        // strからTorvidexWebResponseのResponseDataを読み込む
        //
        protected static void ReadResponseStream(Stream st, TorvidexWebResponse webres)
        {
            // Reads in 1024-byte chunks until Read returns 0 and appends each chunk to
            // ResponseData, which must be non-null on entry; both callers start it as an empty
            // array. For example, a 2500-byte body read as 1024, 1024 and 452 bytes ends with
            // ResponseData of length 2500.
            byte[] buf = new byte[1024];
            int readsize = 0;
            while ((readsize = st.Read(buf, 0, 1024)) > 0)
            {
                // 簡易的に後ろから足してしまう
                byte[] readbuf = new byte[readsize];
                // Copies only readsize bytes, so a short final read does not append stale bytes
                // left in buf from the previous chunk.
                Array.Copy(buf, readbuf, readsize);
                webres.ResponseData = webres.ResponseData.Concat(readbuf).ToArray();
            }
        }

        //
        // HttpWebResponseのトレース
        //
        protected static void TraceWebResponse(HttpWebResponse response)
        {
            // Writes status, content metadata and every header through TraceLog.GetTrace().Trace,
            // passing each value through MaskHeaderValue so values such as Set-Cookie appear as
            // ****.
            TraceLog.GetTrace().Trace("---HttpWebResponse---");

            TraceLog.GetTrace().Trace(string.Format("Server : {0}", response.Server));
            TraceLog.GetTrace().Trace(string.Format("ResponseUri : {0}", response.ResponseUri));
            TraceLog.GetTrace().Trace(string.Format("StatusCode : {0}", response.StatusCode));
            TraceLog.GetTrace().Trace(string.Format("ProtocolVersion : {0}", response.ProtocolVersion));
            TraceLog.GetTrace().Trace(string.Format("StatusDescription : {0}", response.StatusDescription));
            TraceLog.GetTrace().Trace(string.Format("ContentType : {0}", response.ContentType));
            TraceLog.GetTrace().Trace(string.Format("ContentLength : {0}", response.ContentLength));
            TraceLog.GetTrace().Trace(string.Format("CharacterSet : {0}", response.CharacterSet));
            TraceLog.GetTrace().Trace(string.Format("ContentEncoding : {0}", response.ContentEncoding));
            TraceLog.GetTrace().Trace(string.Format("IsFromCache : {0}", response.IsFromCache));
            for (int i = 0; i < response.Headers.Count; i++)
            {
                String key = response.Headers.GetKey(i);
                String val = response.Headers.Get(key);
                TraceLog.GetTrace().Trace(string.Format("Header<{0}> : {1}", key, MaskHeaderValue(key, val)));
            }
        }

        //
        // HTTPレスポンスをTorvidexWebResponse型へ読み込む
        //
        protected static TorvidexWebResponse GetResponse(ref HttpWebRequest request)
        {
            TorvidexWebResponse webres = new TorvidexWebResponse();
            // Starting empty lets ReadResponseStream concatenate onto it and makes a body with no
            // bytes a zero-length array rather than null.
            webres.ResponseData = new byte[0];   // 最初から空にしておく
            // GetResponse sends the request, or completes it after a written body, and throws
            // WebException on protocol errors such as 404; nothing below then runs, and the caller
            // can use GetResponseFromException.
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                // 内容解析は一応かっこ付で残しておくが、関数タイトルがトレースなので不要
                TraceWebResponse(response);

                // メンバ読み込み
                webres.ContentType = response.ContentType;

                for (int i = 0; i < response.Headers.Count; i++)
                {
                    String key = response.Headers.GetKey(i);
                    String val = response.Headers.Get(key);

                    // Header names are compared upper-cased so any casing of Location is captured;
                    // without that header Location keeps its default empty string.
                    if (key.ToUpperInvariant().Equals("LOCATION"))
                    {
                        webres.Location = val;
                    }
                }

                // HttpWebRequest stores cookies the server sets into the request's container, so
                // reading it back for the request URI yields the cookies sent plus any the server
                // set for that URI.
                CookieCollection cookies = request.CookieContainer.GetCookies(request.RequestUri);
                if (cookies != null)
                {
                    webres.Cookies = new CookieCollection();
                    webres.Cookies.Add(cookies);
                }

                // レスポンス読み込み
                using (Stream st = response.GetResponseStream())
                {
                    // The body is read inside both using blocks, so the stream and the response
                    // are released right after the bytes are copied.
                    ReadResponseStream(st, webres);
                }
            }
            return webres;
        }

        //
        // WebGetPost
        //
        public static TorvidexWebResponse GET(String url, String contenttype, WebHeaderCollection headers)
        {
            // Passes null cookies, which AddCookies treats as none.
            return GET(url, contenttype, headers, null);
        }

        public static TorvidexWebResponse GET(String url, String contenttype, WebHeaderCollection headers, CookieCollection cookies)
        {
            TraceLog.GetTrace().Trace("TorvidexWebClient GET start");
            // WebRequest.Create chooses the request type from the URL scheme; the cast to
            // HttpWebRequest requires an http or https URL.
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = contenttype;
            request.Method = "GET";

            // ヘッダー情報をGet文字列へ付加する
            AddHeaders(ref request, headers);

            // Cookie
            request.CookieContainer = new CookieContainer();
            // Each call gets a fresh, empty CookieContainer, so cookies carry over between calls
            // only if the caller passes TorvidexWebResponse.Cookies back in.
            AddCookies(ref request, cookies);

            // Tracing happens before GetResponse, so the request appears in the trace even when
            // sending fails.
            TraceWebRequest(ref request);

            return GetResponse(ref request);
        }

        //
        // streamにbyte[]を1MB単位で書き込む
        //
        protected static void PostData(Stream st, byte[] data)
        {
            // Writes data in slices of at most 1048576 bytes; data.Length - len is the offset of
            // the unsent tail. For 2500000 bytes it writes 1048576 at offset 0, 1048576 at 1048576
            // and 402848 at 2097152. An empty array writes nothing.
            int len = data.Length;
            int readsize = 0;

            while (len > 0)
            {
                if (len < 1048576)
                {
                    readsize = len;
                }
                else
                {
                    readsize = 1048576;
                }
                st.Write(data, data.Length - len, readsize);
                len -= readsize;
            }
        }

        //
        // byte[]を1MB単位でPOST
        //
        protected static void PostData(ref HttpWebRequest request, byte[] data)
        {
            // ContentLength and headers must be final before GetRequestStream opens the stream,
            // and disposing the stream completes the body before GetResponse is called.
            using (Stream st = request.GetRequestStream())
            {
                PostData(st, data);
            }
        }

        // HttpWebRequestのトレース
        public static void TraceWebRequest(ref HttpWebRequest request)
        {
            // Logs address, method, length, content type and headers masked by MaskHeaderValue;
            // ContentLength shows -1 when it was never set. Cookie names are listed, but their
            // values are always written as ****.
            TraceLog.GetTrace().Trace("---HttpWebRequest---");

            TraceLog.GetTrace().Trace(string.Format("Address : {0}", request.Address));
            TraceLog.GetTrace().Trace(string.Format("Method : {0}", request.Method));
            TraceLog.GetTrace().Trace(string.Format("Content Length : {0}", request.ContentLength));
            TraceLog.GetTrace().Trace(string.Format("Content Type : {0}", request.ContentType));
            TraceLog.GetTrace().Trace(string.Format("Connection : {0}", request.Connection));
            TraceLog.GetTrace().Trace(string.Format("ProtocolVersion : {0}", request.ProtocolVersion));

            for (int i = 0; i < request.Headers.Count; i++)
            {
                String key = request.Headers.GetKey(i);
                String val = request.Headers.Get(key);
                TraceLog.GetTrace().Trace(string.Format("Header<{0}> : {1}", key, MaskHeaderValue(key, val)));
            }

            // POSTFILE without cookies leaves CookieContainer null, so the container is checked
            // before reading it.
            if (request.CookieContainer != null)
            {
                System.Net.CookieCollection cookies = request.CookieContainer.GetCookies(request.RequestUri);
                if (cookies != null)
                {
                    foreach (System.Net.Cookie c in cookies)
                    {
                        TraceLog.GetTrace().Trace(string.Format("Cookie<{0}> : {1}", c.Name, "****"));
                    }
                }
            }
        }

        public static TorvidexWebResponse POST(String url, String poststring, Encoding enc, String contenttype, WebHeaderCollection headers)
        {
            return POST(url, poststring, enc, contenttype, headers, null);
        }

        public static TorvidexWebResponse POST(String url, String poststring, Encoding enc, String contenttype, WebHeaderCollection headers, CookieCollection cookies)
        {
            TraceLog.GetTrace().Trace("TorvidexWebClient POST start");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = contenttype;
            request.Method = "POST";

            AddHeaders(ref request, headers);

            // Cookie
            request.CookieContainer = new CookieContainer();
            AddCookies(ref request, cookies);

            // byte配列POST
            byte[] postData = enc.GetBytes(poststring);
            // ContentLength is the encoded byte count, not the character count; for example, "あ"
            // in UTF-8 counts as 3. It must be set before PostData opens the request stream.
            request.ContentLength = postData.Length;

            // The trace runs before the body is written, so the request is logged even if the
            // write fails.
            TraceWebRequest(ref request);
            PostData(ref request, postData);

            return GetResponse(ref request);
        }

        //
        // Multipartデータ post, get
        //
        public static TorvidexWebResponse POST(String url, Torvidex.Util.Net.Multipart multipart, WebHeaderCollection headers, Encoding enc)
        {
            // A timeout of 0 stands for "not given" in these overloads.
            return POST(url, multipart, headers, enc, null, 0);
        }

        public static TorvidexWebResponse POST(String url, Torvidex.Util.Net.Multipart multipart, WebHeaderCollection headers, Encoding enc, int timeout)
        {
            return POST(url, multipart, headers, enc, null, timeout);
        }

        public static TorvidexWebResponse POST(String url, Torvidex.Util.Net.Multipart multipart, WebHeaderCollection headers, Encoding enc, CookieCollection cookies)
        {
            return POST(url, multipart, headers, enc, cookies, 0);
        }

        public static TorvidexWebResponse POST(String url, Torvidex.Util.Net.Multipart multipart, WebHeaderCollection headers, Encoding enc, CookieCollection cookies, int timeout)
        {
            TraceLog.GetTrace().Trace("TorvidexWebClient POST start");
            // Http Request/Response
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);

            // KeepAlive allows the connection to be reused. Turning off Expect100Continue makes
            // the body go out at once without waiting for a 100 Continue reply; this setting lives
            // on the ServicePoint shared by requests to the same host.
            request.KeepAlive = true;
            request.ServicePoint.Expect100Continue = false;
            // When timeout is 0, HttpWebRequest's default Timeout of 100000 milliseconds stays in
            // force; any other value is taken as milliseconds.
            if (timeout != 0)
            {
                request.Timeout = timeout;
            }

            request.Method = "POST";

            AddHeaders(ref request, headers);

            // Cookie
            request.CookieContainer = new CookieContainer();
            AddCookies(ref request, cookies);

            // Unlike the string POST, the content type comes from multipart rather than from a
            // parameter.
            POST_MultipartPostProc(ref request, multipart, enc);

            return GetResponse(ref request);
        }

        //
        // マルチパートポストの保有
        //
        public static void POST_MultipartPostProc(ref HttpWebRequest request, Torvidex.Util.Net.Multipart multipart, Encoding enc)
        {
            // ContentType has to be set before GetRequestStream opens the stream.
            request.ContentType = multipart.ContentType;
            using (Stream s = request.GetRequestStream())
            {
            	// multipart.Write emits the whole body with enc, and disposing the stream
            	// completes it.
            	multipart.Write(s, enc);
            }
            // Traced after the body is written, unlike the other senders.
            TraceWebRequest(ref request);
        }

        //
        // content-type が application/octed-streamのPUT対応
        //
        public static TorvidexWebResponse PUT(String url, byte[] data, String contenttype, WebHeaderCollection headers)
        {
            // The bytes are sent unchanged, with ContentLength equal to data.Length.
            return PUT(url, data, contenttype, headers, null);
        }

        public static TorvidexWebResponse PUT(String url, byte[] data, String contenttype, WebHeaderCollection headers, CookieCollection cookies)
        {
            TraceLog.GetTrace().Trace("TorvidexWebClient PUT start");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = contenttype;
            request.Method = "PUT";

            AddHeaders(ref request, headers);

            // Cookie
            request.CookieContainer = new CookieContainer();
            AddCookies(ref request, cookies);

            // byte配列POST
            request.ContentLength = data.Length;

            TraceWebRequest(ref request);
            // Writes data in 1 MB slices through PostData after ContentLength has been set.
            PostData(ref request, data);

            return GetResponse(ref request);
        }

        //
        // content-type が text/xmlのPUT対応
        //
        public static TorvidexWebResponse PUT(String url, String putstring, Encoding enc, String contenttype, WebHeaderCollection headers)
        {
            return PUT(url, putstring, enc, contenttype, headers, null);
        }

        public static TorvidexWebResponse PUT(String url, String putstring, Encoding enc, String contenttype, WebHeaderCollection headers, CookieCollection cookies)
        {
            TraceLog.GetTrace().Trace("TorvidexWebClient PUT start");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = contenttype;
            request.Method = "PUT";

            AddHeaders(ref request, headers);

            // Cookie
            request.CookieContainer = new CookieContainer();
            AddCookies(ref request, cookies);

            // byte配列POST
            byte[] postData = enc.GetBytes(putstring);
            // The encoded byte length goes into ContentLength, as in the string POST.
            request.ContentLength = postData.Length;

            TraceWebRequest(ref request);
            PostData(ref request, postData);
            return GetResponse(ref request);
        }

        //
        // ファイルをPOST
        //
        protected static void POSTFILE_ReadAndPostProc(ref HttpWebRequest request, string filepath)
        {
            // Opened read-only; FileMode.Open throws if the file is missing, before any request
            // stream is opened.
            using (FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read))
            {
                // The file size becomes ContentLength and is set before GetRequestStream.
                request.ContentLength = fs.Length;
                TraceWebRequest(ref request);

                // 1MBずつアップロードする
                long overSize = fs.Length;
                // overSize counts the bytes still to send, and each pass reads at most readSize. A
                // 3000000-byte file is read as 1048576, 1048576 and 902848.
                int readSize = 1048576; // 一気に送信する分量
                int readSizeTemp = 0;

                using (Stream st = request.GetRequestStream())
                {
                    while (overSize > 0)
                    {
                        if (overSize < readSize)
                        {
                            readSizeTemp = (int)overSize;
                        }
                        else
                        {
                            readSizeTemp = readSize;
                        }
                        byte[] readBytes = new byte[readSizeTemp];
                        fs.Read(readBytes, 0, readBytes.Length); // ファイルの空きエリアを避けるため、バイト数を合わせる

                        // 読み込んだファイルを入れれるだけ入れる
                        PostData(st, readBytes);
                        // The loop ends when overSize reaches 0, so an empty file sends no body
                        // bytes.
                        overSize -= readSizeTemp;
                    }
                }
            }
        }

        //
        // ファイルのPOST対応
        //
        public static TorvidexWebResponse POSTFILE(String url, string filepath, String contenttype, WebHeaderCollection headers)
        {
            return POSTFILE(url, filepath, contenttype, headers, null);
        }

        public static TorvidexWebResponse POSTFILE(String url, string filepath, String contenttype, WebHeaderCollection headers, CookieCollection cookies)
        {
            TraceLog.GetTrace().Trace("TorvidexWebClient POSTFILE start");
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = contenttype;
            request.Method = "POST";

            AddHeaders(ref request, headers);

            // Cookie
            if (cookies != null)
            {
                // Only POSTFILE creates the container conditionally; without cookies,
                // request.CookieContainer stays null.
                request.CookieContainer = new CookieContainer();
                AddCookies(ref request, cookies);
            }

            POSTFILE_ReadAndPostProc(ref request, filepath);

            return GetResponse(ref request);
        }

        //
        // WebException受け皿
        //
        public static void TraceWebException(System.Net.WebException excp)
        {
            // Logs the message and, when the server answered, its URI, type, length and masked
            // headers, writing "(null)" for missing values.
            TraceLog.GetTrace().Trace("---WebException Response---");
            TraceLog.GetTrace().Trace(excp.Message);
            if (excp.Response != null)
            {
                TraceLog.GetTrace().Trace(string.Format("ResponseUri : {0}", excp.Response.ResponseUri != null ? excp.Response.ResponseUri.ToString() : "(null)"));
                TraceLog.GetTrace().Trace(string.Format("ContentType : {0}", excp.Response.ContentType != null ? excp.Response.ContentType : "(null)"));
                TraceLog.GetTrace().Trace(string.Format("ContentLength : {0}", excp.Response.ContentLength));

                if (excp.Response.Headers != null)
                {
                    for (int i = 0; i < excp.Response.Headers.Count; i++)
                    {
                        String key = excp.Response.Headers.GetKey(i);
                        String val = excp.Response.Headers.Get(key);
                        TraceLog.GetTrace().Trace(string.Format("Header<{0}> : {1}", key, MaskHeaderValue(key, val)));
                    }
                }
            }
            else
            {
                TraceLog.GetTrace().Trace("excp.Response == null");
            }
        }

        //
        // WebExceptionをTorvidexWebResponseとみなして抽出
        //
        public static TorvidexWebResponse GetResponseFromException(System.Net.WebException excp)
        {
            // Expects excp.Response to be present, as it is for a protocol error such as a 404
            // with an HTML body; that body ends up in ResponseData. Location and Cookies are not
            // filled here and keep their defaults.
            TraceWebException(excp);

            // エラーで返したものが頼むので
            // TorvidexWebResposeで簡略化して返す
            TorvidexWebResponse webres = new TorvidexWebResponse();
            webres.ContentType = excp.Response.ContentType;
            webres.ResponseData = new byte[0];   // 最初から空にしておく
            // レスポンス読み込み
            using (Stream st = excp.Response.GetResponseStream())
            {
                ReadResponseStream(st, webres);
            }

            return webres;
        }
    }

    //
    // TorvidexWebResponse
    //
    public class TorvidexWebResponse
    {
        /// <summary>
        /// Null until GetResponse or GetResponseFromException sets it; both start it as an empty
        /// array before reading the body.
        /// </summary>
        public byte[] ResponseData
        {
            set
            {
                _ResponseData = value;
            }
            get
            {
                return _ResponseData;
            }
        }
        protected byte[] _ResponseData = null;

        // ContentType
        public string ContentType
        {
            set
            {
                _ContentType = value;
            }
            get
            {
                return _ContentType;
            }
        }
        /// <summary>
        /// Empty string until a response sets it.
        /// </summary>
        protected String _ContentType = String.Empty;

        /// Locationヘッダ
        public string Location
        {
            set
            {
                _Location = value;
            }
            get
            {
                return _Location;
            }
        }
        /// <summary>
        /// Stays empty when the response had no Location header.
        /// </summary>
        protected String _Location = String.Empty;

        /// Cookie
        public System.Net.CookieCollection Cookies
        {
            set
            {
                _Cookies = value;
            }
            get
            {
                return _Cookies;
            }
        }
        /// <summary>
        /// Null unless GetResponse copied cookies from the container.
        /// </summary>
        protected System.Net.CookieCollection _Cookies = null;

        //
        // ファイルへレスポンスを書き込む
        //
        public void WriteResponse(String filePath)
        {
            // WriteAllBytes creates or overwrites filePath with the bytes in ResponseData.
            File.WriteAllBytes(filePath, this.ResponseData);
        }
    }
}
