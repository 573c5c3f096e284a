/*
 * Reads the affiliate account's orders and uploads them to the back end.
 */
using System;
using System.Web;
using com.jaldemex;
using jaldemex.entity;
using jaldemex.util.http;
using LitJson;

namespace jaldemex.util
{
    public class AliOrderUtil
    {
        public static void putOrder(CmsForm form)
        {
            try
            {
                // Orders are fetched using the stored affiliate cookie, mapped to AliOrderBean[],
                // then serialized back to JSON for the upload. A failed request, failed parse or
                // missing "count" field all end in the catch block, so nothing escapes this
                // method.
                AliOrderBean[] orders = JsonMapper.ToObject<AliOrderBean[]>(HttpUtil.get(Constants.alimama_url + "orders", form.appBean.taoke_cookie));
                // user_name is URL-encoded so that spaces or non-ASCII characters survive in the
                // query string.
                JsonData data = JsonMapper.ToObject(HttpUtil.post(Constants.server_url + "orders?user_name=" + HttpUtility.UrlEncode(form.appBean.user_name), JsonMapper.ToJson(orders), ""));
                LogUtil.log_call(form, "订单已上传：" + data["count"] + "条");
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "上传订单出错：" + ex.Message);
            }
        }
    }
}
