using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class TimeUtil
    {
        public static bool is_fa(CmsForm form) { return false; }
        public static string fa_time(CmsForm form) { return ""; }
    }
}
