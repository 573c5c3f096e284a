/*
 * Posts a status, with the first image as a picture, from every signed-in microblog account.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using com.jaldemex;
using jaldemex.entity;
using jaldemex.util.http;
using LitJson;

namespace jaldemex.util
{
    public class WeiboUtil
    {
        public static void send(CmsForm form, string text, string img, ArrayList imgList, string original, int url_type)
        {
            string pic = File.Exists(img) ? Convert.ToBase64String(File.ReadAllBytes(img)) : "";
            string msg;
            // The accounts as the database holds them, where remove_weibo deletes.
            foreach (WeiboBean weibo in form.sendSqlUtil.query_weibo_list(out msg))
            {
                if (weibo.status != 1)
                {
                    continue;
                }
                try
                {
                    NameValueCollection fields = new NameValueCollection { { "text", text }, { "pic", pic } };
                    JsonData data = JsonMapper.ToObject(HttpUtil.post(Constants.weibo_url + "statuses/update", fields, weibo.cookie));
                    LogUtil.log_call(form, "微博" + weibo.user_name + "发送成功：" + data["id"]);
                }
                catch (Exception ex)
                {
                    LogUtil.log_call(form, "微博" + weibo.user_name + "发送失败：" + ex.Message);
                }
            }
        }
    }
}
