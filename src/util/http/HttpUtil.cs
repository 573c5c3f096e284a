/*
 * Plain HTTP calls to the services, UTF-8 text both ways; an error status raises a WebException
 * that carries the service's answer.
 */
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Web;

namespace jaldemex.util.http
{
    public class HttpUtil
    {
        public static string get(string url, string cookie) { return send(url, cookie, null, null); }

        public static string post(string url, NameValueCollection fields, string cookie)
        {
            StringBuilder body = new StringBuilder();
            foreach (string key in fields)
            {
                body.Append(body.Length > 0 ? "&" : "").Append(HttpUtility.UrlEncode(key)).Append('=').Append(HttpUtility.UrlEncode(fields[key]));
            }
            return send(url, cookie, "application/x-www-form-urlencoded", body.ToString());
        }

        public static string post(string url, string json, string cookie) { return send(url, cookie, "application/json", json); }

        private static string send(string url, string cookie, string type, string body)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            if (!string.IsNullOrEmpty(cookie))
            {
                request.Headers[HttpRequestHeader.Cookie] = cookie;
            }
            if (body != null)
            {
                request.Method = "POST";
                request.ContentType = type + "; charset=utf-8";
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    return read(response);
                }
            }
            catch (WebException ex) when (ex.Response != null)
            {
                throw new WebException(ex.Message + " " + read(ex.Response), ex);
            }
        }

        private static string read(WebResponse response)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
