using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class UserUtil
    {
        public static bool isQuanfa(CmsForm form) { return false; }
        public static void updata_user_info(object form) { }
        public static ArrayList query_gengfa_item_list(CmsForm form) { return new ArrayList(); }
        public static ArrayList query_gengfa_top_item_list(CmsForm form) { return new ArrayList(); }
    }
}
