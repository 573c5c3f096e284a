/*
 * Turns a queued post into a ContentItem and fills the platforms' templates from it.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using jaldemex.entity;

namespace jaldemex.util
{
    public class UrlUtil
    {
        private const string img_src = "(<img[^>]*?src\\s*=\\s*[\"']?)([^\"'\\s>]+)";

        private static string[] words(string text)
        {
            return text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string id_of(string url)
        {
            return Regex.Match(url, "[?&]id=(\\d+)").Groups[1].Value;
        }

        public static string parseContentWenan(CmsForm form, string text)
        {
            foreach (string word in words(form.textBox_qun_del.Text))
            {
                text = text.Replace(word, "");
            }
            return text;
        }

        public static string copyImgContent(CmsForm form, string text, string create_date_str)
        {
            try
            {
                return Regex.Replace(text, img_src, m =>
                {
                    string file = form.appBean.follow_path + "\\" + create_date_str + "\\" + m.Groups[2].Value;
                    if (!File.Exists(file))
                    {
                        return m.Value;
                    }
                    string copy = form.appBean.weixin_path_img + "\\" + create_date_str + "_" + Path.GetFileName(file);
                    File.Copy(file, copy, true);
                    return m.Groups[1].Value + copy;
                }, RegexOptions.IgnoreCase);
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "复制图片出错：" + ex.Message);
                return text;
            }
        }

        public static ContentItem parseContent(CmsForm form, string text, object unused, bool replacePid, bool checkSent, int type)
        {
            ContentItem item = new ContentItem();
            item.text = CommonUtil.toText(text);
            item.url_type = type;
            foreach (Match m in Regex.Matches(text, img_src, RegexOptions.IgnoreCase))
            {
                item.imgList.Add(m.Groups[2].Value);
            }
            string body = HttpUtility.HtmlDecode(Regex.Replace(text, "<img[^>]*>", "", RegexOptions.IgnoreCase));
            foreach (Match m in Regex.Matches(body, "https?://[A-Za-z0-9\\-._~:/?#\\[\\]@!$&*+,;=%]+"))
            {
                if (!item.urlList.Contains(m.Value))
                {
                    item.urlList.Add(m.Value);
                }
                if (item.num_iid == "")
                {
                    item.num_iid = id_of(m.Value);
                }
            }
            string[] guolv = words(form.textBox_qun_guolv.Text);
            foreach (string url in item.urlList)
            {
                if (Array.Exists(guolv, w => url.Contains(w)))
                {
                    item.status = 2;
                    return item;
                }
            }
            string msg;
            if (checkSent && item.num_iid != "" && form.sendSqlUtil.query_send_item(item.num_iid, form.appBean.qunfa_hours, out msg).Count > 0)
            {
                item.status = 4;
            }
            return item;
        }

        public static string template_qq(CmsForm form, ContentItem item, string pid, bool replacePid, string template)
        {
            if (string.IsNullOrEmpty(template))
            {
                return item.text;
            }
            TaokeItem taoke = new TaokeItem();
            CouponBean coupon = new CouponBean();
            taoke.num_iid = item.num_iid;
            taoke.click_url = taoke.short_url = item.urlList.Count > 0 ? (string)item.urlList[0] : "";
            bool converted = replacePid && !string.IsNullOrEmpty(pid) && item.num_iid != "";
            if (converted)
            {
                taoke = AlimamaUtil.convert(form, item.num_iid, pid, out coupon);
            }
            string text = template.Replace("{文案}", item.text).Replace("{标题}", taoke.title).Replace("{商品ID}", taoke.num_iid)
                .Replace("{价格}", converted ? taoke.price + "" : "").Replace("{佣金比例}", converted ? taoke.tkRate + "" : "")
                .Replace("{图片}", taoke.pic_url).Replace("{推广链接}", taoke.click_url).Replace("{短链接}", taoke.short_url)
                .Replace("{优惠券}", coupon.content).Replace("{券链接}", coupon.uland_url);
            if (text.Contains("{口令}"))
            {
                text = text.Replace("{口令}", AlimamaUtil.kouling(form, taoke.click_url));
            }
            item.content_weixin = text;
            return text;
        }

        public static void parseContent_weixin(CmsForm form, ContentItem item, string pid, bool replacePid)
        {
            string text = item.text;
            foreach (string url in item.urlList)
            {
                string link = url;
                CouponBean coupon;
                if (replacePid && !string.IsNullOrEmpty(pid) && id_of(url) != "")
                {
                    link = AlimamaUtil.convert(form, id_of(url), pid, out coupon).click_url;
                }
                string kouling = AlimamaUtil.kouling(form, link);
                if (!string.IsNullOrEmpty(kouling))
                {
                    text = text.Replace(url, kouling);
                }
            }
            item.content_weixin = text;
            item.content_weixin_img = item.imgList.Count > 0 ? (string)item.imgList[0] : "";
        }
    }
}
