/*
 * Turns the editors' HTML into plain text, and puts text on the clipboard.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace jaldemex.util
{
    public class CommonUtil
    {
        public static string toText(string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                return "";
            }
            // Line breaks and closing p and div tags become newlines before all other tags are
            // stripped, so blocks survive as lines. For example, "<p>a</p><p>b</p>" becomes
            // "a\nb\n", which is trimmed to "a\nb".
            string text = Regex.Replace(html, @"<br\s*/?>|</p>|</div>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, "<[^>]*>", "");
            // Entities are decoded after the tags are stripped, so a decoded &lt; is not removed
            // as if it were a tag.
            return HttpUtility.HtmlDecode(text).Trim();
        }

        public static bool clipboard(string text, out string msg)
        {
            string error = "";
            ThreadStart copy = () =>
            {
                try
                {
                    Clipboard.SetText(text);
                }
                catch (Exception ex)
                {
                    error = ex.Message;
                }
            };
            // Clipboard calls need an STA thread. From any other thread the copy runs on a new STA
            // thread, and Join makes error final before it is read.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {
                copy();
            }
            else
            {
                Thread thread = new Thread(copy);
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
                thread.Join();
            }
            msg = error;
            // Returns true exactly when SetText raised no exception; msg then is "".
            return error == "";
        }
    }
}
