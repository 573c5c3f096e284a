using System;
using System.Collections.Specialized;
using System.IO;
using com.jaldemex;
using jaldemex.entity;
using jaldemex.util;
using jaldemex.util.http;
using LitJson;
using Xunit;

namespace jaldemex.Tests
{
    // The services against the stand-in, filled with stubs/server/example.
    public class ServiceTests
    {
        static StandIn Serve()
        {
            StandIn s = new StandIn();
            string example = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/server/example"));
            foreach (string file in Directory.GetFiles(example, "*", SearchOption.AllDirectories))
                s.Write(file.Substring(example.Length + 1), File.ReadAllText(file));
            return s;
        }

        static string Login(string url, string user)
        {
            return (string)JsonMapper.ToObject(HttpUtil.post(url + "login", new NameValueCollection { { "user_name", user }, { "pwd", "p1" } }, ""))["cookie"];
        }

        static string Log(CmsForm form)
        {
            return File.ReadAllText(form.app_path + "log\\" + DateTime.Now.ToString("yyyyMMdd") + ".log");
        }

        // An error answer of a service is logged and not thrown.
        [Fact]
        public void ServiceErrorsAreLogged()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                form.appBean.taoke_cookie = Login(Constants.alimama_url, "u1");
                CouponBean coupon;
                TaokeItem item = AlimamaUtil.convert(form, "5001", "mm_1001_201_301", out coupon);
                Assert.Equal("保温杯 500ml", item.title);
                Assert.Equal("10元券", coupon.content);
                Assert.Contains("/alimama/s/", item.short_url);
                Assert.StartsWith("￥", AlimamaUtil.kouling(form, item.click_url));
                item = AlimamaUtil.convert(form, "9999", "mm_1001_201_301", out coupon);
                Assert.Equal("", item.click_url);
                Assert.Contains("no product 9999", Log(form));
                form.appBean.taoke_cookie = "sid=bogus";
                Assert.Equal("", AlimamaUtil.kouling(form, "http://x"));
                Assert.Contains("unknown or expired alimama cookie", Log(form));
                form.Dispose();
            }
        }

        // Only signed-in microblog accounts post, each with its own cookie; the image goes as base64.
        [Fact]
        public void WeiboPostsFromSignedInAccounts()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                form.appBean.weibo_list.Add(new WeiboBean { user_name = "w1", status = 1, cookie = Login(Constants.weibo_url, "w1") });
                form.appBean.weibo_list.Add(new WeiboBean { user_name = "w2", status = 0, cookie = "sid=none" });
                WeiboUtil.send(form, "好物 +1", "common_close_normal.png", null, "", 0);
                JsonData post = JsonMapper.ToObject(Assert.Single(s.Read("weibo_posts.jsonl").Trim().Split('\n')));
                Assert.Equal("w1", (string)post["user_name"]);
                Assert.Equal("好物 +1", (string)post["text"]);
                Assert.Equal((int)new FileInfo("common_close_normal.png").Length, (int)post["pic_len"]);
                form.Dispose();
            }
        }
    }
}
