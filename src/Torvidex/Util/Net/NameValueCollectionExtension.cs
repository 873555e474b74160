/*
 * Adds an extension method that turns a NameValueCollection into an
 * application/x-www-form-urlencoded string for request bodies.
 */
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace Torvidex.Util.Net
{
    public static class NameValueCollectionExtension
    {
        /// <summary>
        /// "name=value&amp;..." の形にし、名前と値を URL エンコードする
        /// </summary>
        public static string UrlEncode(this NameValueCollection nvc)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string key in nvc.AllKeys)
            {
                if (sb.Length > 0)
                {
                    sb.Append("&");
                }
                // A key with several values is read through nvc[key], which joins them with
                // commas. Example: user "a b" gives user=a+b, and an empty collection gives an
                // empty string.
                sb.Append(HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(nvc[key]));
            }
            return sb.ToString();
        }
    }
}
