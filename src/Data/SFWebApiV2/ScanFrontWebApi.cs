/*
 * Talks to a device's HTTP web API under /api/v2. Every operation builds its URL with ApiUrl, then
 * either posts form data or sends a GET or a multipart POST, and deserializes the JSON reply.
 * Operations that need a session first connect to get a connection id and pass it as the id field.
 * They then disconnect in a finally block, so the session is closed even when the request or
 * parsing throws. PrepareRequest applies the static TorvidexWebClient's certificate and protocol
 * settings before each request. Callers get either the reply object or, from Upload, a small
 * integer code.
 */
using System.Collections.Specialized;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using Scan2GoogleDocs;
using Torvidex.Util.Json;
using Torvidex.Util.Net;

namespace SFAdministrationTool.Data.SFWebApiV2
{
    /// <summary>
    /// Reply of the web API; result is numbered as WebApiResult.
    /// </summary>
    [DataContract]
    public class ResWebApi
    {
        [DataMember]
        public int result;

        /// <summary>
        /// True only when result equals WebApiResult.SUCCESS; any other code, including one
        /// WebApiResult does not define, counts as failure.
        /// </summary>
        public bool IsSuccess()
        {
            return (WebApiResult)result == WebApiResult.SUCCESS;
        }
    }

    /// <summary>
    /// Reply of connect.
    /// </summary>
    [DataContract]
    public class ResConnect : ResWebApi
    {
        [DataMember]
        public string connectionid;
    }

    /// <summary>
    /// Client of the SF400 web API ({server}/api/v2). A reply that is not JSON surfaces as
    /// JsonSerializerException and an HTTP error as WebException.
    /// </summary>
    public static class ScanFrontWebApi
    {
        /// <summary>
        /// A general user's connection (empty user and password).
        /// </summary>
        public static ResConnect ConnectAsUser(ScanFront sf)
        {
            // Empty strings still go out as fields, giving the body user=&password=, because
            // UrlEncode writes every key.
            return Connect(sf, string.Empty, string.Empty);
        }

        /// <summary>
        /// The administrator's connection.
        /// </summary>
        public static ResConnect Connect(ScanFront sf)
        {
            return Connect(sf, sf.Administrator.Name, sf.Administrator.Password);
        }

        public static ResWebApi Disconnect(ScanFront sf, string connectionid)
        {
            string postData = new NameValueCollection { { "id", connectionid } }.UrlEncode();
            return Post<ResWebApi>(sf, "disconnect", postData);
        }

        /// <summary>
        /// Connects, reads the controller information and disconnects; a failed connect returns
        /// its own reply.
        /// </summary>
        public static ResWebApi GetControllerInformation(ScanFront sf)
        {
            // A failed connect returns before the try, so no disconnect is sent for a session that
            // was never opened.
            ResConnect resConnect = Connect(sf);
            if (!resConnect.IsSuccess())
            {
                return resConnect;
            }
            try
            {
                PrepareRequest();
                TorvidexWebResponse response = TorvidexWebClient.GET(
                    ApiUrl(sf, "controller?id=" + WebUtility.UrlEncode(resConnect.connectionid)), string.Empty, null);
                // Only the result code is read, so the reply is deserialized as the base
                // ResWebApi.
                return JsonSerializer.Deserialize<ResWebApi>(response.ResponseData);
            }
            finally
            {
                // Runs after the return value is computed; the disconnect reply is ignored.
                Disconnect(sf, resConnect.connectionid);
            }
        }

        /// <summary>
        /// Uploads a module (tar) with the device password.
        /// Returns 0 applied, 1 connection refused or lost, 2 device password refused, 3 otherwise.
        /// </summary>
        public static int Upload(ScanFront sf, string tarPath)
        {
            ResConnect resConnect = Connect(sf);
            if (!resConnect.IsSuccess())
            {
                // Code 1 covers a refused connect and also, below, an invalid connection id
                // reported by the upload itself.
                return 1;
            }
            try
            {
                Multipart multi = new Multipart();
                multi.Boundary = "------SFAdministrationToolForStella";
                multi.Content = "multipart/form-data";
                multi.Add(new MultipartDataExFile(tarPath));

                PrepareRequest();
                // The connection id and device password go as URL-encoded query parameters, and
                // the tar file is the multipart body.
                string url = ApiUrl(sf, "upload?id=" + WebUtility.UrlEncode(resConnect.connectionid)
                    + "&password=" + WebUtility.UrlEncode(sf.DevicePassword));
                TorvidexWebResponse response = TorvidexWebClient.POST(url, multi, null, Encoding.UTF8);
                ResWebApi res = JsonSerializer.Deserialize<ResWebApi>(response.ResponseData);

                // Example: a reply whose result is ERROR_ACCESS_DENIED gives 2, and any code other
                // than the three named gives 3.
                switch ((WebApiResult)res.result)
                {
                    case WebApiResult.SUCCESS:
                        return 0;
                    case WebApiResult.ERROR_INVALID_CONNECTIONID:
                        return 1;
                    case WebApiResult.ERROR_ACCESS_DENIED:
                        return 2;
                    default:
                        return 3;
                }
            }
            finally
            {
                Disconnect(sf, resConnect.connectionid);
            }
        }

        /// <summary>
        /// Shared by the user and administrator connects. Example: name admin and password p@ss
        /// give the body user=admin&amp;password=p%40ss.
        /// </summary>
        private static ResConnect Connect(ScanFront sf, string user, string password)
        {
            string postData = new NameValueCollection { { "user", user }, { "password", password } }.UrlEncode();
            return Post<ResConnect>(sf, "connect", postData);
        }

        private static T Post<T>(ScanFront sf, string api, string postData)
        {
            // Applied again on every request, so the settings hold whatever order the public
            // methods are called in.
            PrepareRequest();
            TorvidexWebResponse response = TorvidexWebClient.POST(
                ApiUrl(sf, api), postData, Encoding.UTF8, "application/x-www-form-urlencoded", null);
            return JsonSerializer.Deserialize<T>(response.ResponseData);
        }

        private static void PrepareRequest()
        {
            TorvidexWebClient.AcceptAllCertificate();
            TorvidexWebClient.SetSecurityProtocol(SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12);
        }

        private static string ApiUrl(ScanFront sf, string api)
        {
            return sf.UrlScheme + sf.IpAddress + ":" + sf.WebAppPortIndirect + "/api/v2/" + api;
        }
    }
}
