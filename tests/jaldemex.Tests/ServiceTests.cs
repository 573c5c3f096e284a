using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.jaldemex;
using jaldemex.entity;
using jaldemex.util;
using LitJson;
using Xunit;

namespace jaldemex.Tests
{
    // The services against the stand-in filled with stubs/server/example; the settings file that
    // updAliPid saves is put back after each test.
    public class ServiceTests : IDisposable
    {
        static readonly string Config = AppDomain.CurrentDomain.BaseDirectory + "dat/config.json";
        readonly string config = File.Exists(Config) ? File.ReadAllText(Config) : null;

        public void Dispose()
        {
            if (config == null) File.Delete(Config); else File.WriteAllText(Config, config);
        }

        static StandIn Serve()
        {
            StandIn s = new StandIn();
            string example = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/server/example"));
            foreach (string file in Directory.GetFiles(example, "*", SearchOption.AllDirectories))
                s.Write(file.Substring(example.Length + 1), File.ReadAllText(file));
            return s;
        }

        static void Logged(CmsForm form, string text)
        {
            Ui.Pump(() => form.textBox_log.Text.Contains(text));
            Assert.Contains(text, form.textBox_log.Text);
        }

        static void Run(ParameterizedThreadStart worker, CmsForm form)
        {
            new Thread(worker) { IsBackground = true }.Start(form);
        }

        static JsonData Posted(StandIn s, string file)
        {
            Ui.Pump(() => s.Read(file) != "");
            return JsonMapper.ToObject(s.Read(file).Split('\n')[0]);
        }

        // The affiliate cookie is checked; a stale one starts the sign-in again.
        [Fact]
        public void AlimamaLoginButtonChecksCookie()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                form.appBean.alimama_login_status = true;
                form.appBean.taoke_cookie = "sid=bogus";
                Ui.Click(form.buttonLoginAlimama2);
                Assert.False(form.appBean.alimama_login_status);
                form.appBean.taoke_cookie = StandIn.Login(Constants.alimama_url, "u1");
                Ui.Click(form.buttonLoginAlimama2);
                Logged(form, "联盟已成功登陆!");
                form.Dispose();
            }
        }

        // Each slot link puts the account's units into its unit combo and the first unit's slots
        // into its slot combo; choosing another unit loads its slots.
        [Fact]
        public void SlotLinksFillUnitsAndSlots()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                form.appBean.taoke_cookie = StandIn.Login(Constants.alimama_url, "u1");
                string[] links = { "linkLabelGetPromot_LinkClicked", "linkLabel1_LinkClicked", "linkLabel_get_qq_guangg_queqiao_LinkClicked", "linkLabel_get_weixin_guanggao_LinkClicked", "linkLabel_get_weibo_guanggao_LinkClicked" };
                ComboBox[] units = { form.comboBoxCmPUnit, form.comboBox_qq_tongyong_danyuan, form.comboBox_qq_queqiao_danyuan, form.comboBox_weixin_tongyong_danyuan, form.comboBox_weibo_tongyong_danyuan };
                ComboBox[] slots = { form.comboBoxCmPPos, form.comboBox_qq_tongyong_weizhi, form.comboBox_qq_queqiao_weizhi, form.comboBox_weixin_tongyong_weizhi, form.comboBox_weibo_tongyong_weizhi };
                for (int i = 0; i < 5; i++)
                {
                    Ui.Call(form, links[i], null, null);
                    Assert.Equal("site A|site B", string.Join("|", units[i].Items.Cast<object>()));
                    Assert.Equal("slot 1|slot 2", string.Join("|", slots[i].Items.Cast<object>()));
                }
                Assert.Equal("1001", form.appBean.member_id);
                form.comboBoxCmPUnit.SelectedIndex = 1;
                Assert.Equal("slot 3|slot 4", string.Join("|", form.comboBoxCmPPos.Items.Cast<object>()));
                Assert.Equal("mm_1001_202_303", PidUtil.get_qq_com_pid_call(form, null));
                form.Dispose();
            }
        }

        // The apply toggle lets the CMS worker convert and upload the items with counts; the
        // timer lists the post pages and the collector queues each one once.
        [Fact]
        public void CmsConvertsItemsAndCollectsPages()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                string msg;
                form.sendSqlUtil.create_send_table(out msg);
                form.appBean.user_name = "demo";
                form.appBean.alimama_request_url_time = 0;
                form.appBean.taoke_cookie = StandIn.Login(Constants.alimama_url, "u1");
                Ui.Call(form, "linkLabelGetPromot_LinkClicked", null, null);
                Ui.Click(form.button_cms_click_apply);
                Assert.True(form.appBean.apply_taoke_url_status);
                Run(CmsUtil.update_cms_list_call, form);
                JsonData taoke = Posted(s, "posted_taoke.jsonl");
                Assert.Equal("5002", (string)taoke["items"][1]["num_iid"]);
                Assert.Equal("a100", (string)taoke["items"][1]["app_id"]);
                Logged(form, "CMS转链完成：共2个，成功2个");

                Ui.Call(form, "timer_caiji_Tick", null, EventArgs.Empty);
                Assert.Equal(2, form.caijiUrlList.Count);
                int rows = form.dataGridViewFollowSnd.Rows.Count;
                Run(CmsUtil.query_post_url_list_content, form);
                Ui.Pump(() => form.dataGridViewFollowSnd.Rows.Count == rows + 2);
                foreach (string url in form.caijiUrlList)
                {
                    SendItem item = (SendItem)Assert.Single(form.sendSqlUtil.query_send(url, "caiji", out msg));
                    string text = File.ReadAllText(form.appBean.follow_path + "\\" + item.create_date_str + "\\content_send.txt");
                    Assert.Contains("item.htm?id=500", text);
                    Assert.DoesNotContain("<title>", text);
                    form.sendSqlUtil.delete_send_create(item.create_date_str, out msg);
                    Directory.Delete(form.appBean.follow_path + "\\" + item.create_date_str, true);
                }
                form.Dispose();
            }
        }

        // The binding button binds the user to the member, ini_ reports it, and the income
        // worker uploads the summed income.
        [Fact]
        public void BindingAndIncome()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                form.appBean.user_name = "demo";
                form.appBean.member_id = "1001";
                Ui.Call(form, "button2_Click_3", null, EventArgs.Empty);
                Assert.Equal("1001", (string)JsonMapper.ToObject(s.Read("bindings.json"))[0]["member_id"]);
                BindingUtil.ini_(form);
                Logged(form, "已绑定联盟账号：1001");
                form.appBean.taoke_cookie = StandIn.Login(Constants.alimama_url, "u1");
                form.appBean.alimama_login_status = true;
                Run(BindingUtil.binding_income, form);
                Assert.Equal("6.93", (string)Posted(s, "posted_income.jsonl")["income"]);
                form.Dispose();
            }
        }

        // The cookie is uploaded on a loop until the button is clicked again.
        [Fact]
        public void CookieUploadToggle()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                form.appBean.user_name = "demo";
                form.appBean.alimama_request_url_time = 0;
                form.appBean.taoke_cookie = "sid=abc";
                Ui.Click(form.button_tools_test_get_cookie);
                Ui.Pump(() => s.Read("posted_cookies.jsonl").Split('\n').Length > 2);
                Assert.Equal("sid=abc", (string)Posted(s, "posted_cookies.jsonl")["cookie"]);
                Ui.Click(form.button_tools_test_get_cookie);
                Assert.False(form.appBean.alimama_cookie_put_url_status);
                form.Dispose();
            }
        }

        // The order toggle reads the account's orders and uploads them.
        [Fact]
        public void OrderUploadToggle()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                form.appBean.taoke_cookie = StandIn.Login(Constants.alimama_url, "u1");
                Ui.Click(form.button46);
                JsonData posted = Posted(s, "posted_orders.jsonl");
                Assert.Equal(2, (int)posted["count"]);
                Assert.Equal("900002", (string)posted["orders"][1]["order_no"]);
                Logged(form, "订单已上传：2条");
                Ui.Click(form.button46);
                Assert.False(form.appBean.ali_order_status);
                form.Dispose();
            }
        }

        // Without a licence a gated handler refuses; the user-info worker takes the licence
        // server's refusal and updates the label.
        [Fact]
        public void LicenceGateAndUserInfo()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                Ui.Click(form.button_qunfa_start);
                Assert.False(form.appBean.qunfa_genfa_qunfa_status);
                Logged(form, "群发功能未开通或已过期");
                form.appBean.qunfa = "1";
                form.appBean.user_type_name = "VIP";
                Run(UserUtil.updata_user_info, form);
                Logged(form, "always refuses");
                Assert.Equal("0", form.appBean.qunfa);
                Ui.Pump(() => form.label_user_type_name.Text != "");
                Assert.Equal("当前级别 VIP", form.label_user_type_name.Text);
                form.Dispose();
            }
        }

        // The licence needs a positive count and a date that is not past.
        [Fact]
        public void LicenceDateRule()
        {
            CmsForm form = Ui.NewForm();
            form.appBean.qunfa = "1";
            Assert.True(UserUtil.isQuanfa(form));
            form.appBean.qunfa_date = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.True(UserUtil.isQuanfa(form));
            form.appBean.qunfa_date = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
            Assert.False(UserUtil.isQuanfa(form));
            form.appBean.qunfa_date = "";
            form.appBean.qunfa = "0";
            Assert.False(UserUtil.isQuanfa(form));
            form.Dispose();
        }

        // A cookie the platform never issued for itself is refused, and a refused call changes nothing.
        [Fact]
        public void UnknownCookiesAreRefused()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                Assert.False(AlimamaUtil.check_login(""));
                form.appBean.taoke_cookie = StandIn.Login(Constants.weibo_url, "w1");
                Assert.False(AlimamaUtil.check_login(form.appBean.taoke_cookie));
                AlimamaAdUtil.updAliPid(new object[] { form, 1 });
                Logged(form, "unknown or expired alimama cookie");
                Assert.Equal("", form.appBean.member_id);
                Assert.Empty(form.comboBoxCmPUnit.Items);
                form.Dispose();
            }
        }

        // Follow items are fetched once: the next query asks only for newer ones.
        [Fact]
        public void FollowItemsMoveSince()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                Assert.Equal(2, UserUtil.query_gengfa_item_list(form).Count);
                Assert.Equal("20261216101500000", form.appBean.gengfa_since);
                Assert.Empty(UserUtil.query_gengfa_item_list(form));
                Assert.Equal("5002", ((GengfaItem)Assert.Single(UserUtil.query_gengfa_top_item_list(form))).num_iid);
                form.Dispose();
            }
        }

        // An error answer of a service is logged and not thrown.
        [Fact]
        public void ServiceErrorsAreLogged()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                form.appBean.taoke_cookie = StandIn.Login(Constants.alimama_url, "u1");
                CouponBean coupon;
                TaokeItem item = AlimamaUtil.convert(form, "5001", "mm_1001_201_301", out coupon);
                Assert.Equal("保温杯 500ml", item.title);
                Assert.Equal("10元券", coupon.content);
                Assert.Contains("/alimama/s/", item.short_url);
                Assert.StartsWith("￥", AlimamaUtil.kouling(form, item.click_url));
                item = AlimamaUtil.convert(form, "9999", "mm_1001_201_301", out coupon);
                Assert.Equal("", item.click_url);
                Logged(form, "no product 9999");
                form.appBean.taoke_cookie = "sid=bogus";
                Assert.Equal("", AlimamaUtil.kouling(form, "http://x"));
                Logged(form, "unknown or expired alimama cookie");
                form.Dispose();
            }
        }

        // Only signed-in microblog accounts post, each with its own cookie; the image goes as base64.
        // A signed-in account deleted from the list posts no more.
        [Fact]
        public void WeiboPostsFromSignedInAccounts()
        {
            using (StandIn s = Serve())
            {
                CmsForm form = Ui.NewForm();
                form.Show();
                form.contextMenuStrip_weibo.Items[2].PerformClick();
                string msg;
                form.sendSqlUtil.insert_weibo(new WeiboBean { user_name = "w1", status = 1, cookie = StandIn.Login(Constants.weibo_url, "w1") }, out msg);
                form.sendSqlUtil.insert_weibo(new WeiboBean { user_name = "w2", status = 0, cookie = "sid=none" }, out msg);
                form.sendSqlUtil.insert_weibo(new WeiboBean { user_name = "w3", status = 1, cookie = StandIn.Login(Constants.weibo_url, "w1") }, out msg);
                FollowUtil.load_weibo_call(form);
                form.dataGridView_weibo.CurrentCell = form.dataGridView_weibo[0, 2];
                form.contextMenuStrip_weibo.Items[0].PerformClick();
                WeiboUtil.send(form, "好物 +1", "common_close_normal.png", null, "", 0);
                JsonData post = JsonMapper.ToObject(Assert.Single(s.Read("weibo_posts.jsonl").Trim().Split('\n')));
                Assert.Equal("w1", (string)post["user_name"]);
                Assert.Equal("好物 +1", (string)post["text"]);
                Assert.Equal((int)new FileInfo("common_close_normal.png").Length, (int)post["pic_len"]);
                form.contextMenuStrip_weibo.Items[2].PerformClick();
                form.Dispose();
            }
        }
    }
}
