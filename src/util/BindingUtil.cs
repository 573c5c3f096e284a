/*
 * Binds the user to the affiliate account at the back end, and uploads the account's income.
 */
using System;
using System.Collections.Specialized;
using System.Threading;
using System.Web;
using com.jaldemex;
using jaldemex.util.http;
using LitJson;

namespace jaldemex.util
{
    public class BindingUtil
    {
        public static void ini_(CmsForm form)
        {
            try
            {
                // The back end is asked by user name, with no cookie. An empty member_id means no
                // binding, and a reply without that key throws into the catch.
                string member = JsonMapper.ToObject(HttpUtil.get(Constants.server_url + "binding?user_name=" + HttpUtility.UrlEncode(form.appBean.user_name), ""))["member_id"].ToString();
                LogUtil.log_call(form, member == "" ? "尚未绑定联盟账号" : "已绑定联盟账号：" + member);
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "查询绑定出错：" + ex.Message);
            }
        }

        public static void isBinding_call(CmsForm form)
        {
            try
            {
                NameValueCollection fields = new NameValueCollection { { "user_name", form.appBean.user_name }, { "member_id", form.appBean.member_id } };
                // Posts the member_id already held in appBean. Only a status of "1" counts as
                // success; any other value is logged as a failure.
                JsonData data = JsonMapper.ToObject(HttpUtil.post(Constants.server_url + "binding", fields, ""));
                LogUtil.log_call(form, data["status"].ToString() == "1" ? "绑定联盟账号成功：" + form.appBean.member_id : "绑定联盟账号失败");
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "绑定联盟账号出错：" + ex.Message);
            }
        }

        /// <summary>
        /// This is a thread entry, so it takes an object and casts it to CmsForm. It loops forever
        /// and never returns.
        /// </summary>
        public static void binding_income(object form)
        {
            CmsForm f = (CmsForm)form;
            for (;;)
            {
                // Polls once a second until alimama_login_status is set, and only then uploads.
                if (!f.appBean.alimama_login_status)
                {
                    Thread.Sleep(1000);
                    continue;
                }
                try
                {
                    JsonData income = JsonMapper.ToObject(HttpUtil.get(Constants.alimama_url + "income", f.appBean.taoke_cookie));
                    // member_id comes from the income reply, not from appBean. income is sent as
                    // its JSON text, so a number or a nested value goes through unchanged.
                    NameValueCollection fields = new NameValueCollection { { "user_name", f.appBean.user_name }, { "member_id", income["member_id"].ToString() }, { "income", income["income"].ToJson() } };
                    HttpUtil.post(Constants.server_url + "binding/income", fields, "");
                    LogUtil.log_call(f, "联盟收入已上传：" + income["income"].ToJson());
                }
                catch (Exception ex)
                {
                    LogUtil.log_call(f, "上传联盟收入出错：" + ex.Message);
                }
                // Waits ten minutes (600000 ms) before the next upload, whether this one succeeded
                // or failed.
                Thread.Sleep(600000);
            }
        }
    }
}
