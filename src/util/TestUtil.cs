/*
 * Uploads the affiliate cookie to the back end, again and again while the toggle is on.
 */
using System;
using System.Collections.Specialized;
using System.Threading;
using com.jaldemex;
using jaldemex.util.http;

namespace jaldemex.util
{
    public class TestUtil
    {
        public static void put_alimama_cookie_url(object form)
        {
            CmsForm f = (CmsForm)form;
            while (f.appBean.alimama_cookie_put_url_status)
            {
                try
                {
                    NameValueCollection fields = new NameValueCollection { { "user_name", f.appBean.user_name }, { "member_id", f.appBean.member_id }, { "cookie", f.appBean.taoke_cookie } };
                    HttpUtil.post(Constants.server_url + "cookie", fields, "");
                    LogUtil.log_call(f, "联盟Cookie已上传");
                }
                catch (Exception ex)
                {
                    LogUtil.log_call(f, "上传联盟Cookie出错：" + ex.Message);
                }
                Thread.Sleep(f.appBean.alimama_request_url_time * 1000);
            }
        }
    }
}
