/*
 * Extension helpers that read the HTTP status code and status text from a WebException by casting
 * its Response to HttpWebResponse; a null Response makes StatusCode and Description throw.
 */
using System.Net;

namespace Torvidex.Util.Net
{
    public static class WebExceptionExtension
    {
        public static HttpWebResponse HttpResponse(this WebException we)
        {
            return (HttpWebResponse)we.Response;
        }
        public static HttpStatusCode StatusCode(this WebException we)
        {
            return we.HttpResponse().StatusCode;
        }
        public static string Description(this WebException we)
        {
            return we.HttpResponse().StatusDescription;
        }
    }
}
