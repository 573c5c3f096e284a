using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class StringUtil
    {
        public static string subString(string str, int start, string begin, string end) { return ""; }
    }
}
