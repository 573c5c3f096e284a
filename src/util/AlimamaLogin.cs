using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class AlimamaLogin
    {
        public static void login(CmsForm form, int mode) { }
        public static void log_login(CmsForm form, int code, string text, int mode) { }
    }
}
