using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class QunfaUtil
    {
        public static void qunfa_shoudong_fasong_call(CmsForm form, string html) { }
        public static void qunfa_shoudong_gengfa_call(CmsForm form, object unused) { }
    }
}
