using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class ConfigUtil
    {
        public static void save_config(CmsForm form) { }
        public static void init_config(CmsForm form) { }
        public static void ini_qq_template_default(CmsForm form) { }
        public static void ini_weixin_template_default(CmsForm form) { }
        public static void ini_weibo_template_default(CmsForm form) { }
        public static void ini_qq_jiankong_guolv_template_default(CmsForm form) { }
        public static void ini_qq_jiankong_del_template_default(CmsForm form) { }
        public static void sys_times(CmsForm form) { }
    }
}
