using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class WeixinUtil
    {
        public static void send(CmsForm form, string text, string img, ArrayList imgList, string original, int url_type) { }
        public static void login(CmsForm form) { }
    }
}
