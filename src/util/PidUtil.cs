using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class PidUtil
    {
        public static string get_qq_com_pid_call(CmsForm form, string member_id) { return ""; }
        public static string get_qq_queqiao_pid_call(CmsForm form, string member_id) { return ""; }
        public static string get_weixin_pid_call(CmsForm form, string member_id) { return ""; }
        public static string get_weibo_pid_call(CmsForm form, string member_id) { return ""; }
    }
}
