/*
 * The affiliate platform: session check, product link conversion and tokens.
 */
using System;
using System.Web;
using com.jaldemex;
using jaldemex.entity;
using jaldemex.util.http;
using LitJson;

namespace jaldemex.util
{
    /// <summary>
    /// Every request goes to Constants.alimama_url with the affiliate cookie. No method lets an
    /// exception escape: callers get false, an error item or "" instead.
    /// </summary>
    public class AlimamaUtil
    {
        public static bool check_login(string cookie)
        {
            try
            {
                // The reply must carry a boolean "ok". A missing key, a value that is not boolean
                // or a failed request all end in the catch and count as not signed in.
                return (bool)JsonMapper.ToObject(HttpUtil.get(Constants.alimama_url + "login/check", cookie))["ok"];
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static TaokeItem convert(CmsForm form, string num_iid, string pid, out CouponBean coupon)
        {
            // The coupon is set before the try, so the out parameter still holds an empty coupon
            // when the request or the parsing fails.
            coupon = new CouponBean();
            try
            {
                string json = HttpUtil.get(Constants.alimama_url + "item/convert?num_iid=" + HttpUtility.UrlEncode(num_iid) + "&pid=" + HttpUtility.UrlEncode(pid), form.appBean.taoke_cookie);
                // The same reply is parsed twice: its "coupon" node becomes the coupon and the
                // whole body becomes the item.
                coupon = JsonMapper.ToObject<CouponBean>(JsonMapper.ToObject(json)["coupon"].ToJson());
                return JsonMapper.ToObject<TaokeItem>(json);
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "商品" + num_iid + "转链失败：" + ex.Message);
                // The error item keeps num_iid and carries the message in taoke_status_err, so
                // update_cms still adds an entry for the failed product.
                TaokeItem item = new TaokeItem();
                item.num_iid = num_iid;
                item.taoke_status_err = ex.Message;
                return item;
            }
        }

        public static string kouling(CmsForm form, string url)
        {
            try
            {
                return (string)JsonMapper.ToObject(HttpUtil.get(Constants.alimama_url + "kouling?url=" + HttpUtility.UrlEncode(url), form.appBean.taoke_cookie))["kouling"];
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "生成口令失败：" + ex.Message);
                // An empty string, not null, tells the caller that no token was made.
                return "";
            }
        }
    }
}
