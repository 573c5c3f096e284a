/*
 * The user's licence (checked locally, refreshed from the back end) and the follow items.
 */
using System;
using System.Collections;
using System.Threading;
using System.Web;
using com.jaldemex;
using jaldemex.entity;
using jaldemex.util.http;
using LitJson;

namespace jaldemex.util
{
    public class UserUtil
    {
        public static bool isQuanfa(CmsForm form)
        {
            int qunfa;
            DateTime date;
            string until = form.appBean.qunfa_date;
            if (int.TryParse(form.appBean.qunfa, out qunfa) && qunfa > 0 && (string.IsNullOrEmpty(until) || DateTime.TryParse(until, out date) && date.Date >= DateTime.Today))
            {
                return true;
            }
            LogUtil.log_call(form, "群发功能未开通或已过期，请联系客服开通后使用");
            return false;
        }

        public static void updata_user_info(object form)
        {
            CmsForm f = (CmsForm)form;
            for (;;)
            {
                try
                {
                    JsonData data = JsonMapper.ToObject(HttpUtil.get(Constants.server_url + "user/info?user_name=" + HttpUtility.UrlEncode(f.appBean.user_name), ""));
                    if (data["status"].ToString() == "1")
                    {
                        f.appBean.user_type_name = data["user_type_name"].ToString();
                        f.appBean.qunfa = data["qunfa"].ToString();
                        f.appBean.qunfa_date = data["qunfa_date"].ToString();
                        LogUtil.log_call(f, "用户信息已更新");
                    }
                    else
                    {
                        f.appBean.qunfa = "0";
                        LogUtil.log_call(f, "用户未授权：" + data["msg"]);
                    }
                    string date = f.appBean.qunfa_date;
                    string text = "当前级别 " + f.appBean.user_type_name + (string.IsNullOrEmpty(date) ? "" : "    有效期至" + date);
                    Action show = () => f.label_user_type_name.Text = text;
                    if (f.InvokeRequired)
                    {
                        f.BeginInvoke(show);
                    }
                    else
                    {
                        show();
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.log_call(f, "获取用户信息出错：" + ex.Message);
                }
                Thread.Sleep(600000);
            }
        }

        public static ArrayList query_gengfa_item_list(CmsForm form)
        {
            ArrayList list = gengfa(form, "gengfa/list?since=" + HttpUtility.UrlEncode(form.appBean.gengfa_since));
            foreach (GengfaItem item in list)
            {
                if (string.CompareOrdinal(item.create_date_str, form.appBean.gengfa_since) > 0)
                {
                    form.appBean.gengfa_since = item.create_date_str;
                }
            }
            return list;
        }

        public static ArrayList query_gengfa_top_item_list(CmsForm form)
        {
            return gengfa(form, "gengfa/top");
        }

        private static ArrayList gengfa(CmsForm form, string path)
        {
            try
            {
                ArrayList list = new ArrayList(JsonMapper.ToObject<GengfaItem[]>(HttpUtil.get(Constants.server_url + path, "")));
                if (list.Count > 0)
                {
                    LogUtil.log_call(form, "获取跟发内容" + list.Count + "条");
                }
                return list;
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "获取跟发内容出错：" + ex.Message);
                return new ArrayList();
            }
        }
    }
}
