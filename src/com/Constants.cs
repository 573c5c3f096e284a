/*
 * Program-wide constants, and the three service addresses that ConfigUtil reads from dat/config.json.
 */
namespace com.jaldemex
{
    public class Constants
    {
        public const string version = "1.0.0";
        public const string config_follow_path = "dat\\follow";
        public static string server_url = "";
        public static string alimama_url = "";
        public static string weibo_url = "";
    }
}
