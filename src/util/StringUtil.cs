/*
 * Cuts a piece of text out between two markers.
 */
namespace jaldemex.util
{
    public class StringUtil
    {
        /// <summary>
        /// The text between the first begin at or after start and the next end; "" when either is
        /// missing.
        /// </summary>
        public static string subString(string str, int start, string begin, string end)
        {
            if (string.IsNullOrEmpty(str) || start < 0 || start > str.Length)
            {
                return "";
            }
            int from = str.IndexOf(begin, start, System.StringComparison.Ordinal);
            if (from < 0)
            {
                return "";
            }
            from += begin.Length;
            int to = str.IndexOf(end, from, System.StringComparison.Ordinal);
            return to < 0 ? "" : str.Substring(from, to - from);
        }
    }
}
