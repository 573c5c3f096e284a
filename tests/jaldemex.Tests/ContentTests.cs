/*
 * Drives CmsForm's content flow against local HTTP services and the form's own SQLite database:
 * queueing from the back end, timed and manual sending, clipboard tools, window messages, content
 * parsing, templates and group filtering. Form<T> builds each form in the test output folder, then
 * Clean empties the send tables, the queue grid and the follow folder, so tests share no queue
 * rows. Services seeds the accounts, site and product that SignIn and the asserted pids, titles
 * and prices rely on. Queue puts an item in all three places the sender reads: folder, database
 * row and grid row. KeepConfig wraps any step that saves the settings file, so the file ends as it
 * began.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using com.jaldemex;
using jaldemex.entity;
using jaldemex.util;
using jaldemex.util.ado;
using LitJson;
using Xunit;

namespace jaldemex.Tests
{
    public class ContentTests
    {
        // Delivers text one char per message, then the code, as the helpers do.
        class Host : CmsForm
        {
            /// <summary>
            /// Each character goes as its own message, with the character as wParam and zero as
            /// lParam, and a closing NUL carries the code as lParam; for text "ab" and code 1 the
            /// form gets (msg,'a',0), (msg,'b',0), (msg,0,1).
            /// </summary>
            public void Send(int msg, string text, int code)
            {
                foreach (char ch in text + "\0")
                {
                    Message m = Message.Create(Handle, msg, (IntPtr)ch, (IntPtr)(ch == 0 ? code : 0));
                    DefWndProc(ref m);
                }
            }
        }

        static T Form<T>() where T : CmsForm, new()
        {
            // The current directory is set to the test output folder so the form's relative paths
            // resolve there; CreateControl then gives the form the window handle that Host.Send
            // posts to.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            T form = new T();
            form.CreateControl();
            string msg;
            // The tables must exist before Clean runs its DELETE statements on them.
            form.sendSqlUtil.create_send_table(out msg);
            Clean(form);
            form.appBean.weixin_path_img = form.app_path + "weiximages";
            Directory.CreateDirectory(form.appBean.weixin_path_img);
            return form;
        }

        static void Clean(CmsForm form)
        {
            // One execute call clears all three tables, and the queue grid and the whole follow
            // folder go too, so the database, the grid and the disk start empty together.
            new SqliteHelper(form.app_path + "dat\\send.db").execute("DELETE FROM send; DELETE FROM send_item; DELETE FROM weibo");
            form.dataGridViewFollowSnd.Rows.Clear();
            if (Directory.Exists(form.appBean.follow_path)) Directory.Delete(form.appBean.follow_path, true);
        }

        static StandIn Services()
        {
            StandIn s = new StandIn();
            s.Write("alimama_accounts.json", "[{\"user_name\":\"u1\",\"pwd\":\"p1\",\"member_id\":\"1001\"}]");
            s.Write("weibo_accounts.json", "[{\"user_name\":\"u1\",\"pwd\":\"p1\"}]");
            // Site 201 with zones 301 and 302 supplies the unit and the slots that SignIn selects,
            // giving pids such as mm_1001_201_301.
            s.Write("sites.json", "[{\"member_id\":\"1001\",\"id\":\"201\",\"adzones\":[{\"id\":\"301\"},{\"id\":\"302\"}]}]");
            // Product 5001, with title 保温杯, price 19.9, rate 20.5 and coupon 10元券, holds the
            // values the template and post assertions expect.
            s.Write("products.json", "[{\"num_iid\":\"5001\",\"title\":\"保温杯\",\"price\":19.9,\"tkRate\":20.5,\"coupon\":{\"content\":\"10元券\"}}]");
            return s;
        }

        // Signs in to the affiliate stand-in; the QQ, WeChat and microblog pids: mm_1001_201_<slot>.
        static void SignIn(CmsForm form, string slot)
        {
            // The cookie comes from a real login to the local affiliate service, and member 1001
            // matches the seeded account.
            form.appBean.taoke_cookie = StandIn.Login(Constants.alimama_url, "u1");
            form.appBean.member_id = "1001";
            ComboBox[] boxes = { form.comboBoxCmPUnit, form.comboBoxCmPPos, form.comboBox_weixin_tongyong_danyuan, form.comboBox_weixin_tongyong_weizhi,
                form.comboBox_weibo_tongyong_danyuan, form.comboBox_weibo_tongyong_weizhi };
            // The six boxes are unit/slot pairs for QQ, WeChat and the microblog, so even indexes
            // get unit 201 and odd ones the slot; with slot 301, index 0 gets 201 and index 1 gets
            // 301.
            for (int i = 0; i < boxes.Length; i++)
            {
                SelectedItem item = new SelectedItem();
                item.setId(i % 2 == 0 ? "201" : slot);
                boxes[i].Items.Add(item);
                boxes[i].SelectedItem = item;
            }
        }

        static void Queue(CmsForm form, string cds, string html)
        {
            // The folder, the content file's parent, the database key and the grid row all use the
            // same cds, which is how the sender finds an item's text and images.
            Directory.CreateDirectory(form.appBean.follow_path + "\\" + cds);
            File.WriteAllText(form.appBean.follow_path + "\\" + cds + "\\content_send.txt", html);
            SendItem item = new SendItem { create_date_str = cds };
            string msg;
            form.sendSqlUtil.insert(item, out msg);
            FollowUtil.load_item(form, item);
        }

        // save_config writes the settings file: put back what was there.
        static void KeepConfig(CmsForm form, Action act)
        {
            string path = form.app_path + "dat\\config.json", config = UtilFile.read_str(path);
            act();
            // An empty read counts as no file, so a file that act created is deleted again instead
            // of being written back empty.
            if (config == "") File.Delete(path);
            else File.WriteAllText(path, config);
        }

        static int Sent(CmsForm form, string num_iid)
        {
            string msg;
            // Counts the send records of this product id from the last hour; the second argument
            // is the number of hours.
            return form.sendSqlUtil.query_send_item(num_iid, 1, out msg).Count;
        }

        // The follow button fills the queue from the back end's follow and top items.
        [Fact]
        public void FollowButtonFillsQueue()
        {
            using StandIn s = Services();
            // These two files feed the follow list and, with checkBox_qunfa_top on, the top list;
            // each entry becomes one queue row.
            s.Write("gengfa.json", "[{\"create_date_str\":\"20261216093000000\",\"num_iid\":\"5001\",\"from\":\"demo\",\"content\":\"<p>a</p>\"}]");
            s.Write("gengfa_top.json", "[{\"create_date_str\":\"20261215120000000\",\"num_iid\":\"5002\",\"from\":\"demo\",\"content\":\"<p>b</p>\"}]");
            CmsForm form = Form<CmsForm>();
            form.appBean.qunfa = "1";
            form.checkBox_qunfa_top.Checked = true;
            // The first click starts the follow loop and the second stops it once both rows are
            // in, so it does not keep polling after the test.
            Ui.Click(form.buttonFollowSndStart);
            Ui.Pump(() => form.dataGridViewFollowSnd.Rows.Count >= 2);
            Ui.Click(form.buttonFollowSndStart);
            // The rows are sorted before comparing because the two lists can arrive in either
            // order.
            var dates = form.dataGridViewFollowSnd.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value).OrderBy(v => v);
            Assert.Equal(new object[] { "20261215120000000", "20261216093000000" }, dates);
            // The run leaves follow* folders under dat, and Clean only deletes the current
            // follow_path, so they are removed here.
            foreach (string dir in Directory.GetDirectories(form.app_path + "dat", "follow*")) Directory.Delete(dir, true);
            form.Dispose();
        }

        // The first item goes to the microblog, filled and recorded; its twin is skipped.
        [Fact]
        public void TimedSendPostsThenSkipsWithinHours()
        {
            using StandIn s = Services();
            CmsForm form = Form<CmsForm>();
            SignIn(form, "301");
            form.appBean.qunfa = "1";
            string msg;
            // A signed-in account (status 1, with a cookie from the local microblog login) has to
            // be in the grid for the microblog channel to post.
            form.sendSqlUtil.insert_weibo(new WeiboBean { user_name = "u1", status = 1, cookie = StandIn.Login(Constants.weibo_url, "u1") }, out msg);
            FollowUtil.load_weibo_call(form);
            // Only the microblog channel is on, with pid conversion, so the QQ and WeChat paths do
            // not run.
            form.checkBox_qunfa_qq_boolean.Checked = form.checkBox_qunfa_weixin_boolean.Checked = false;
            form.checkBox_qunfa_weibo_boolean.Checked = form.checkBox_qunfa_pid.Checked = true;
            form.textBox_qun_del.Text = "删掉";
            form.textBox_weibo_template.Text = "{文案} {价格} {推广链接}";
            // One send per product within one hour: the twin queued second has product 5001 as
            // well, so it is logged and skipped instead of posted.
            form.textBox_qunfa_times.Text = "1";
            form.textBox_qunfa_times_jiange.Text = "1";
            string html = "<p>保温杯删掉 https://item.example/item.htm?id=5001</p><img src=\"a.png\">";
            Queue(form, "20260101000000001", html);
            // The three-byte picture sits only in the first item's folder; the post's pic_len of 3
            // shows it was sent as base64 and decoded back to three bytes.
            File.WriteAllBytes(form.appBean.follow_path + "\\20260101000000001\\a.png", new byte[] { 1, 2, 3 });
            Queue(form, "20260101000000002", html);

            // Starting the timed send saves the settings, hence KeepConfig.
            KeepConfig(form, () =>
            {
                Ui.Click(form.button_qunfa_start);
                // The item is gone from the grid before its folder: stop only when both are gone.
                Ui.Pump(() => form.dataGridViewFollowSnd.Rows.Count == 0 && Directory.GetDirectories(form.appBean.follow_path).Length == 0, 20);
                Ui.Click(form.button_qunfa_start);
            });

            // The server keeps one JSON line per post, so a single line proves the twin never
            // reached the microblog.
            string[] posts = s.Read("weibo_posts.jsonl").Trim().Split('\n');
            Assert.Single(posts);
            JsonData post = JsonMapper.ToObject(posts[0]);
            Assert.StartsWith("保温杯 https://item.example/item.htm?id=5001 19.9 http://", (string)post["text"]);
            Assert.Contains("click?pid=mm_1001_201_301&id=5001", (string)post["text"]);
            Assert.Equal(3, (int)post["pic_len"]);
            Assert.Equal(1, Sent(form, "5001"));
            Assert.Contains("1次,已经发送者，不重复发送", form.textBox_log.Text);
            Assert.Empty(form.sendSqlUtil.query_send_list(out msg));
            Assert.Empty(Directory.GetDirectories(form.appBean.follow_path));
            form.Dispose();
        }

        // The manual send queues and sends; the manual queue cannot read the editor here (no engine).
        [Fact]
        public void ManualSendQueuesAndSends()
        {
            CmsForm form = Form<CmsForm>();
            form.appBean.qunfa = "1";
            form.checkBox_qunfa_qq_boolean.Checked = form.checkBox_qunfa_weixin_boolean.Checked = form.checkBox_qunfa_weibo_boolean.Checked = false;
            // With every channel off, the manual send only queues the text under the group name
            // 手动, and the send loop then drops the row and records product 7001.
            QunfaUtil.qunfa_shoudong_fasong_call(form, "<p>好物 https://item.example/item.htm?id=7001</p>");
            Assert.Equal("手动", form.dataGridViewFollowSnd[1, 0].Value);
            Ui.Pump(() => form.dataGridViewFollowSnd.Rows.Count == 0);
            Assert.Equal(1, Sent(form, "7001"));

            Ui.Call(form, "button_qunfa_shoudong_gengfa_Click", null, EventArgs.Empty);
            Assert.Contains("加入发送队列出错", form.textBox_log.Text);
            Assert.Equal(0, form.dataGridViewFollowSnd.Rows.Count);
            form.Dispose();
        }

        // The user's link / token lands on the clipboard.
        [Fact]
        public void ToolsConvertAndCopy()
        {
            using StandIn s = Services();
            CmsForm form = Form<CmsForm>();
            form.appBean.qunfa = "1";
            SignIn(form, "302");
            // {标题} takes the product title from the product service, so the copied text starts
            // with 保温杯 rather than the post's 杯子.
            form.appBean.qq_template = "{标题} {推广链接}";
            string html = "<p>杯子 https://item.example/item.htm?id=5001</p>";
            // Ui.Call passes one argument here, an array holding the form and the html.
            Ui.Call(form, "zhuanhua_copy_Click_call", new object[] { new object[] { form, html } });
            Assert.StartsWith("保温杯 http://", Clipboard());
            // Slot 302 from SignIn ends the converted link.
            Assert.EndsWith("click?pid=mm_1001_201_302&id=5001", Clipboard());

            // The token call keeps the post's own text (杯子) and appends the token the service
            // recorded in koulings.jsonl, whose url is the converted link.
            ToolsUtil.zhuanhua_copy_Click_kouling_call(form, html);
            JsonData token = JsonMapper.ToObject(s.Read("koulings.jsonl").Trim());
            Assert.Equal("杯子 " + token["kouling"], Clipboard());
            Assert.EndsWith("click?pid=mm_1001_201_302&id=5001", (string)token["url"]);
            form.Dispose();
        }

        static string Clipboard()
        {
            string text = null;
            // The clipboard can only be read from a single-threaded apartment thread, so the read
            // runs on its own STA thread and the test waits for it with Join.
            Thread t = new Thread(() => text = System.Windows.Forms.Clipboard.GetText());
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            t.Join();
            return text;
        }

        // Messages 1125, 1135, 1126: cookie stored and confirmed, account signed in, group message queued.
        [Fact]
        public void HostMessages()
        {
            using StandIn s = Services();
            Host form = Form<Host>();
            string cookie = StandIn.Login(Constants.alimama_url, "u1");
            // Storing the cookie writes the settings file, hence KeepConfig.
            KeepConfig(form, () => form.Send(1125, cookie, 1));
            Assert.Equal(cookie, form.appBean.taoke_cookie);
            Assert.True(form.appBean.alimama_login_status);

            string msg;
            // An account without a cookie is added and made current, so weibo_login knows which
            // row the later 1135 cookie belongs to.
            form.sendSqlUtil.insert_weibo(new WeiboBean { user_name = "w1", pwd = "p1" }, out msg);
            FollowUtil.load_weibo_call(form);
            form.dataGridView_weibo.CurrentCell = form.dataGridView_weibo[0, 0];
            Ui.Call(form, "weibo_login", null, EventArgs.Empty);
            // Message 1135 carries the cookie for the current account: it is saved to that
            // database row and the grid shows 已登录.
            form.Send(1135, "sid=w", 1);
            WeiboBean bean = (WeiboBean)form.sendSqlUtil.query_weibo_list(out msg)[0];
            Assert.Equal("sid=w", bean.cookie);
            Assert.Equal("已登录", form.dataGridView_weibo[1, 0].Value);

            // For 1126 the first line is the group and the rest is the message; it queues one qq
            // entry for product 5001 under 群A.
            form.Send(1126, "群A\n好物 https://item.example/item.htm?id=5001", 1);
            Assert.Single(form.sendSqlUtil.query_send("5001", "qq", out msg));
            Assert.Equal("群A", form.dataGridViewFollowSnd[1, 0].Value);
            // Clean removes the queued row so that later tests start with an empty queue.
            Clean(form);
            form.Dispose();
        }

        // parseContent: links (not images), first product id, status 2 (filtered link), 4 (sent within the hours).
        [Fact]
        public void ParseContentRules()
        {
            CmsForm form = Form<CmsForm>();
            // The text has a plain link with an escaped &amp;, an anchor link and an image;
            // urlList gets both links in order with &amp; decoded, the image goes only to imgList,
            // and num_iid is the id from the product link.
            string html = "<p>a https://x.example/p?q=1&amp;r=2 b <a href=\"https://item.example/i.htm?id=8001\">买</a></p><img src=\"http://img.example/1.jpg\">";
            ContentItem item = UrlUtil.parseContent(form, html, null, false, true, 0);
            Assert.Equal(new object[] { "https://x.example/p?q=1&r=2", "https://item.example/i.htm?id=8001" }, item.urlList.ToArray());
            Assert.Equal("8001", item.num_iid);
            Assert.Equal(new object[] { "http://img.example/1.jpg" }, item.imgList.ToArray());
            Assert.Equal(0, item.status);

            // Each line of the filter box is a word; x.example occurs in the first link, so the
            // status is 2, while zz matches nothing.
            form.textBox_qun_guolv.Text = "zz\r\nx.example";
            Assert.Equal(2, UrlUtil.parseContent(form, html, null, false, true, 0).status);
            form.textBox_qun_guolv.Text = "";
            string msg;
            // A send record for 8001 made now: with the fifth argument true the item counts as
            // sent within the hours and gets status 4, and with it false that check is skipped and
            // the status is 0.
            form.sendSqlUtil.insert_item("8001", out msg);
            Assert.Equal(4, UrlUtil.parseContent(form, html, null, false, true, 0).status);
            Assert.Equal(0, UrlUtil.parseContent(form, html, null, false, false, 0).status);
            Clean(form);
            form.Dispose();
        }

        // template_qq: converted product with a pid, own link without; empty template gives the text.
        [Fact]
        public void TemplateWithAndWithoutPid()
        {
            using StandIn s = Services();
            CmsForm form = Form<CmsForm>();
            SignIn(form, "301");
            ContentItem item = UrlUtil.parseContent(form, "杯 https://item.example/item.htm?id=5001", null, true, false, 0);
            // Placeholders in order: text, title, price, commission rate, coupon, product id and
            // link.
            string template = "{文案}|{标题}|{价格}|{佣金比例}|{优惠券}|{商品ID}|{推广链接}";
            // With a pid, the product fields come from the product service and the link is the one
            // converted by the local server; the result is also kept in item.content_weixin.
            string text = UrlUtil.template_qq(form, item, "mm_1001_201_301", true, template);
            Assert.StartsWith("杯 https://item.example/item.htm?id=5001|保温杯|19.9|20.5|10元券|5001|http://127.0.0.1:", text);
            Assert.Equal(text, item.content_weixin);
            // With no pid, the product fields stay empty and the link is the original product URL.
            Assert.Equal("杯 https://item.example/item.htm?id=5001|||||5001|https://item.example/item.htm?id=5001", UrlUtil.template_qq(form, item, "", true, template));
            // An empty template returns the parsed text unchanged.
            Assert.Equal(item.text, UrlUtil.template_qq(form, item, "mm_1001_201_301", true, ""));
            form.Dispose();
        }

        // sendGroup: only listed groups (a line's spaces aside), no filter words, one queue entry per product.
        [Fact]
        public void SendGroupListAndFilterWords()
        {
            CmsForm form = Form<CmsForm>();
            // The trailing space after 群B does not stop a match.
            form.textBox_qun_list.Text = "群A\r\n群B ";
            form.textBox_qun_guolv.Text = "广告";
            // 群C is not listed, and the 群A message holds the filter word 广告, so neither is queued.
            QQqunUtil.sendGroup(form, "群C\nhttps://item.example/item.htm?id=9001");
            QQqunUtil.sendGroup(form, "群A\n广告 https://item.example/item.htm?id=9001");
            Assert.Equal(0, form.dataGridViewFollowSnd.Rows.Count);
            // A \r\n after the group name still parses as 群B.
            QQqunUtil.sendGroup(form, "群B\r\nhttps://item.example/item.htm?id=9001");
            // 群A is listed, but product 9001 is already queued for 群B, so this entry is dropped.
            QQqunUtil.sendGroup(form, "群A\nhttps://item.example/item.htm?id=9001");
            // An empty list lets any group through, and text with no product link is still queued,
            // as the 群C row shows.
            form.textBox_qun_list.Text = "";
            QQqunUtil.sendGroup(form, "群C\n只有文字");
            Assert.Equal(2, form.dataGridViewFollowSnd.Rows.Count);
            Assert.Equal("群B", form.dataGridViewFollowSnd[1, 0].Value);
            Assert.Equal("群C", form.dataGridViewFollowSnd[1, 1].Value);
            Clean(form);
            form.Dispose();
        }
    }
}
