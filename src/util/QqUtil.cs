using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class QqUtil
    {
        public static void send(CmsForm form, string text, string original, int url_type) { }
    }
}
