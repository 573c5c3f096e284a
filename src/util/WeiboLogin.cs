/*
 * Opens the microblog sign-in helper for one account and stores the cookie it sends back
 * (message 1135).
 */
using System;
using jaldemex.entity;

namespace jaldemex.util
{
    public class WeiboLogin
    {
        // The account being signed in.
        private static WeiboBean weiboBean;

        public static void login(CmsForm form, WeiboBean weiboBean)
        {
            WeiboLogin.weiboBean = weiboBean;
            AlimamaLogin.start(form, "weibo_login.exe", form.Handle + " 1135 " + weiboBean.user_name + " " + weiboBean.pwd);
        }

        public static void log_login(CmsForm form, int code, string text, int mode)
        {
            if (code != 1)
            {
                LogUtil.log_call(form, "微博登录失败，代码：" + code);
                return;
            }
            weiboBean.cookie = text;
            weiboBean.status = 1;
            string msg;
            form.sendSqlUtil.insert_weibo(weiboBean, out msg);
            FollowUtil.load_weibo_call(form);
            LogUtil.log_call(form, "微博登录成功：" + weiboBean.user_name);
        }
    }
}
