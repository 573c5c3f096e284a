using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class FollowUtil
    {
        public static void load_call(CmsForm form) { }
        public static void load_item(CmsForm form, SendItem sendItem) { }
        public static void load_pid_call(CmsForm form, int type) { }
        public static void load_weibo_call(CmsForm form) { }
    }
}
