using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class CmsUtil
    {
        public static ArrayList query_post_url_list(CmsForm form) { return new ArrayList(); }
        public static void query_post_url_list_content(object form) { }
        public static void update_cms_list_call(object form) { }
        public static void cms_apply_taoke_url(CmsForm form, int on) { }
        public static void comboBoxBrdgPUnit_SelectedIndexChanged(CmsForm form, int code) { }
    }
}
