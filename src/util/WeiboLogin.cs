using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class WeiboLogin
    {
        public static void login(CmsForm form, WeiboBean weiboBean) { }
        public static void log_login(CmsForm form, int code, string text, int mode) { }
    }
}
