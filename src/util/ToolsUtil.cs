using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class ToolsUtil
    {
        public static void zhuanhua_copy_Click_call(CmsForm form, string html) { }
        public static void zhuanhua_copy_Click_kouling_call(CmsForm form, string html) { }
        public static void tools_zhuanhua_tianjia_zhushou_call(CmsForm form, object unused) { }
    }
}
