using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class WeiboUtil
    {
        public static void send(CmsForm form, string text, string img, ArrayList imgList, string original, int url_type) { }
    }
}
