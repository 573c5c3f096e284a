using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class CommonUtil
    {
        public static string toText(string html) { return ""; }
        public static bool clipboard(string text, out string msg) { msg = ""; return false; }
    }
}
