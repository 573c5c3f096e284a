using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class QQqunUtil
    {
        public static void sendGroup(CmsForm form, string message) { }
        public static void call_qq(CmsForm form) { }
    }
}
