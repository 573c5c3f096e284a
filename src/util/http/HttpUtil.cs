using System.Collections.Specialized;

namespace jaldemex.util.http
{
    public class HttpUtil
    {
        public static string get(string url, string cookie) { return ""; }
        public static string post(string url, NameValueCollection fields, string cookie) { return ""; }
        public static string post(string url, string json, string cookie) { return ""; }
    }
}
