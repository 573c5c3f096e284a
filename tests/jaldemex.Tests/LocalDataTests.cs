using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using jaldemex.entity;
using jaldemex.util;
using jaldemex.util.ado;
using Xunit;

namespace jaldemex.Tests
{
    public class LocalDataTests : IDisposable
    {
        // The form's app_path; the settings file found there is put back after each test.
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory, Config = Dir + "dat/config.json";
        readonly string config = File.Exists(Config) ? File.ReadAllText(Config) : null;

        public void Dispose()
        {
            if (config == null)
            {
                File.Delete(Config);
            }
            else
            {
                File.WriteAllText(Config, config);
            }
        }

        static SelectedItem Item(string id)
        {
            SelectedItem item = new SelectedItem();
            item.setId(id);
            item.setLabel("位" + id);
            return item;
        }

        static void Select(ComboBox box, string id)
        {
            box.Items.Add(Item(id));
            box.SelectedIndex = box.Items.Count - 1;
        }

        static string[] Column(DataGridView grid, int c = 0)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[c].Value).ToArray();
        }

        // Acts on the next dialog once its modal loop runs.
        static void OnDialog(Action<Form> act)
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is CmsForm) && f.Visible);
                if (dialog != null)
                {
                    timer.Stop();
                    act(dialog);
                }
            };
            timer.Start();
        }

        static void Pick(CmsForm form, string handler, int index)
        {
            OnDialog(d =>
            {
                d.Controls.OfType<ListBox>().First().SelectedIndex = index;
                d.Controls.OfType<Button>().First().PerformClick();
            });
            Ui.Call(form, handler, null, EventArgs.Empty);
        }

        // J3: saved settings come back in a restarted window; the slot combos keep their items; an empty template gets its default.
        [Fact]
        public void SettingsSaveAndRestart()
        {
            CmsForm form = Ui.NewForm();
            ConfigUtil.init_config(form);
            Assert.Contains("{短链接}", form.textBox_qq_template.Text);
            Assert.Equal(form.textBox_qq_template.Text, form.appBean.qq_template);
            form.checkBox_qunfa_pid.Checked = true;
            form.checkBox_cmslist_jihua.Checked = true;
            form.textBox_qunfa_coupon.Text = "25";
            form.textBox_weixin_template.Text = "{标题}{口令}";
            form.trackBarAlimama.Value = 12;
            form.comboBox_qunfa_ds_s1.SelectedIndex = 8;
            Select(form.comboBox_weibo_tongyong_danyuan, "201");
            Select(form.comboBox_weibo_tongyong_weizhi, "301");
            Select(form.comboBox_weibo_tongyong_weizhi, "302");
            form.textBox_weibo_name.Text = "not saved";
            form.appBean.member_id = "1001";
            com.jaldemex.Constants.alimama_url = "http://127.0.0.1:8123/alimama/";
            Ui.Click(form.buttonSaveConfig);
            com.jaldemex.Constants.alimama_url = "";

            CmsForm again = Ui.NewForm();
            ConfigUtil.init_config(again);
            Assert.True(again.checkBox_qunfa_pid.Checked);
            Assert.Contains("\"textBox_qunfa_coupon\":\"25\"", File.ReadAllText(Config));
            Assert.Equal("25", again.textBox_qunfa_coupon.Text);
            Assert.Equal("{标题}{口令}", again.appBean.weixin_template);
            Assert.Equal(12, again.appBean.alimama_request_url_time);
            Assert.Equal(8, again.appBean.qunfa_ds_s1);
            Assert.Equal(2, again.comboBox_weibo_tongyong_weizhi.Items.Count);
            Assert.Equal("位302", again.comboBox_weibo_tongyong_weizhi.Text);
            Assert.Equal("mm_1001_201_302", PidUtil.get_weibo_pid_call(again, null));
            Assert.Equal("", again.textBox_weibo_name.Text);
            Assert.Equal("http://127.0.0.1:8123/alimama/", com.jaldemex.Constants.alimama_url);

            again.textBox_weixin_template.Text = "";
            Ui.Raise(again.linkLabel5, "LinkClicked", new LinkLabelLinkClickedEventArgs(null));
            Assert.Contains("{口令}", again.appBean.weixin_template);
        }

        // J8: queued items listed, one shown and deleted, then all cleared: grid, database and folders agree.
        [Fact]
        public void SendQueueShowDeleteClear()
        {
            CmsForm form = Ui.NewForm();
            string msg, shown = null;
            form.sendSqlUtil.create_send_table(out msg);
            form.sendSqlUtil.delete_send_all(out msg);
            foreach (string id in new[] { "20260101000000001", "20260101000000002" })
            {
                Directory.CreateDirectory(form.appBean.follow_path + "/" + id);
                File.WriteAllText(form.appBean.follow_path + "/" + id + "/content_send.txt", "内容" + id);
                form.sendSqlUtil.insert(new SendItem { create_date_str = id, from = "手动", memo = "内容" + id }, out msg);
            }
            form.Show();
            Assert.Equal(new[] { "内容20260101000000001", "内容20260101000000002" }, Column(form.dataGridViewFollowSnd, 2));

            form.dataGridViewFollowSnd.CurrentCell = form.dataGridViewFollowSnd[0, 1];
            OnDialog(d =>
            {
                shown = d.Controls.OfType<TextBox>().First().Text;
                d.Close();
            });
            form.contextMenuStripFwSnd.Items[0].PerformClick();
            Assert.Equal("内容20260101000000002", shown);

            form.contextMenuStripFwSnd.Items[1].PerformClick();
            Assert.Equal(new[] { "20260101000000001" }, Column(form.dataGridViewFollowSnd));
            Assert.Single(form.sendSqlUtil.query_send_list(out msg));
            Assert.False(Directory.Exists(form.appBean.follow_path + "/20260101000000002"));

            form.contextMenuStripFwSnd.Items[3].PerformClick();
            Assert.Equal(0, form.dataGridViewFollowSnd.Rows.Count);
            Assert.Empty(form.sendSqlUtil.query_send_list(out msg));
            Assert.Empty(Directory.GetFileSystemEntries(form.appBean.follow_path));
            form.Dispose();
        }

        // J11, J12: the QQ list merges the launchers with the saved order and follows a refresh; the WeChat list comes from its file.
        [Fact]
        public void GroupListsFromLaunchersAndFiles()
        {
            string qq = Dir + "qqimages/", dat = Dir + "dat/群发/";
            Directory.CreateDirectory(qq);
            Directory.CreateDirectory(dat);
            foreach (string name in new[] { "甲群", "乙群", "丙群" })
            {
                File.WriteAllText(qq + name + ".exe", "");
            }
            File.WriteAllText(dat + "qq群顺序.dat", "丙群\n丁群\n\n甲群\n");
            File.WriteAllText(dat + "微信.dat", "微信一\n微信二\n");
            try
            {
                CmsForm form = Ui.NewForm();
                form.Show();
                Assert.Equal(new[] { "丙群", "甲群", "乙群" }, Column(form.dataGridView_qunfa_qq_list));
                Assert.Equal("请发送", form.dataGridView_qunfa_qq_list[1, 2].Value);
                Assert.Equal(new[] { "微信一", "微信二" }, Column(form.dataGridView_qunfa_weixin_list));

                File.Delete(qq + "甲群.exe");
                Ui.Click(form.button_qunfa_qq_shuaxin);
                Assert.Equal(new[] { "丙群", "乙群" }, Column(form.dataGridView_qunfa_qq_list));
                form.Dispose();
            }
            finally
            {
                Directory.Delete(qq, true);
                Directory.Delete(dat, true);
            }
        }

        // J13: accounts added, listed after a restart, one deleted, then all cleared.
        [Fact]
        public void WeiboAccounts()
        {
            CmsForm form = Ui.NewForm();
            form.Show();
            form.contextMenuStrip_weibo.Items[2].PerformClick();
            foreach (string name in new[] { "a@x", "b@x", "c@x" })
            {
                form.textBox_weibo_name.Text = name;
                form.textBox_weibo_pwd.Text = name == "c@x" ? "" : "pw";
                Ui.Call(form, "button_weibo_Click", null, EventArgs.Empty);
            }
            Assert.Equal(new[] { "a@x", "b@x" }, Column(form.dataGridView_weibo));
            form.dataGridView_weibo.CurrentCell = form.dataGridView_weibo[0, 0];
            form.contextMenuStrip_weibo.Items[0].PerformClick();
            form.Dispose();

            form = Ui.NewForm();
            form.Show();
            Assert.Equal(new[] { "b@x" }, Column(form.dataGridView_weibo));
            Assert.Equal("未登录", form.dataGridView_weibo[1, 0].Value);
            Assert.Equal("pw", ((WeiboBean)form.appBean.weibo_list[0]).pwd);
            form.contextMenuStrip_weibo.Items[2].PerformClick();
            string msg;
            Assert.Empty(form.sendSqlUtil.query_weibo_list(out msg));
            Assert.Equal(0, form.dataGridView_weibo.Rows.Count);
            form.Dispose();
        }

        // J14: QQ and WeChat group pids added, listed, one deleted; the two pickers fill the name box.
        [Fact]
        public void GroupPids()
        {
            CmsForm form = Ui.NewForm();
            string msg;
            form.sendSqlUtil.create_send_table(out msg);
            foreach (int type in new[] { 1, 2 })
            {
                foreach (PidBean bean in form.sendSqlUtil.query_pid_list(type, out msg))
                {
                    form.sendSqlUtil.delete_pid(bean.pid_id, out msg);
                }
            }
            form.Show();
            form.appBean.qqqun_list = new ArrayList { "甲群", "乙群" };
            form.appBean.weixin_list = new ArrayList { "微信一", "微信二" };
            Pick(form, "button31_Click", 1);
            Assert.Equal("乙群", form.textBox_fenqun_qq_name.Text);
            form.textBox_fenqun_qq_pid.Text = " mm_1_2_3 ";
            Ui.Call(form, "button2_Click_5", null, EventArgs.Empty);
            form.textBox_fenqun_qq_name.Text = "甲群";
            form.textBox_fenqun_qq_pid.Text = "mm_1_2_4";
            form.textBox_fenqun_qq_weiba.Text = "尾";
            Ui.Call(form, "button2_Click_5", null, EventArgs.Empty);
            Pick(form, "button32_Click", 0);
            form.textBox_fenqun_weixin_pid.Text = "mm_1_2_5";
            Ui.Call(form, "button30_Click_1", null, EventArgs.Empty);

            Assert.Equal(new[] { "mm_1_2_3", "mm_1_2_4" }, Column(form.dataGridView_fenqun_qq, 1));
            Assert.Equal(new[] { "微信一" }, Column(form.dataGridView_fenqun_weixin));
            Assert.Equal("", form.textBox_fenqun_qq_name.Text);

            form.dataGridView_fenqun_qq.CurrentCell = form.dataGridView_fenqun_qq[0, 0];
            form.contextMenuStrip_pid_qq.Items[0].PerformClick();
            Assert.Equal(new[] { "甲群" }, Column(form.dataGridView_fenqun_qq));
            Assert.Equal("尾", ((PidBean)form.sendSqlUtil.query_pid_list(1, out msg)[0]).weiba);
            Assert.Single(form.sendSqlUtil.query_pid_list(2, out msg));
            form.Dispose();
        }

        // The send window: inside, outside, over midnight, and equal ends meaning always.
        [Fact]
        public void SendWindow()
        {
            CmsForm form = Ui.NewForm();
            Func<int, int, bool> window = (from, to) =>
            {
                int now = DateTime.Now.Hour * 60 + DateTime.Now.Minute, s = (now + from + 1440) % 1440, e = (now + to + 1440) % 1440;
                form.appBean.qunfa_ds_s1 = s / 60;
                form.appBean.qunfa_ds_f1 = s % 60;
                form.appBean.qunfa_ds_s2 = e / 60;
                form.appBean.qunfa_ds_f2 = e % 60;
                return TimeUtil.is_fa(form);
            };
            Assert.True(window(-1, 1));
            Assert.False(window(1, 2));
            Assert.False(window(-2, -1));
            Assert.True(window(0, -1));
            Assert.False(window(1, 0));
            Assert.True(window(5, 5));
            form.appBean.qunfa_ds_s1 = 7;
            form.appBean.qunfa_ds_f1 = 5;
            Assert.Equal("07:05", TimeUtil.fa_time(form));
        }

        // query_send_item counts only the records of that id newer than the hours given.
        [Fact]
        public void SentRecordsWithinHours()
        {
            CmsForm form = Ui.NewForm();
            string msg;
            form.sendSqlUtil.create_send_table(out msg);
            SqliteHelper db = new SqliteHelper(Dir + "dat/send.db");
            db.execute("DELETE FROM send_item");
            db.execute("INSERT INTO send_item (num_iid, create_date) VALUES ('7', @p0)", DateTime.Now.AddHours(-3).ToString("yyyy-MM-dd HH:mm:ss"));
            form.sendSqlUtil.insert_item("8", out msg);
            Assert.Empty(form.sendSqlUtil.query_send_item("7", 2, out msg));
            Assert.Single(form.sendSqlUtil.query_send_item("7", 4, out msg));
            Assert.Single(form.sendSqlUtil.query_send_item("8", 1, out msg));
            Assert.Empty(form.sendSqlUtil.query_send_item("9", 24, out msg));
            db.execute("DELETE FROM send_item");
        }

        // A pid needs the member, the unit and the slot; it can be built off the UI thread.
        [Fact]
        public void PidNeedsEveryPart()
        {
            CmsForm form = Ui.NewForm();
            Select(form.comboBox_qq_queqiao_danyuan, "201");
            Assert.Equal("", PidUtil.get_qq_queqiao_pid_call(form, "1001"));
            Select(form.comboBox_qq_queqiao_weizhi, "301");
            Assert.Equal("", PidUtil.get_qq_queqiao_pid_call(form, null));
            Assert.Equal("mm_1001_201_301", PidUtil.get_qq_queqiao_pid_call(form, "1001"));
            Select(form.comboBox_weixin_tongyong_danyuan, "");
            Select(form.comboBox_weixin_tongyong_weizhi, "302");
            form.appBean.member_id = "1001";
            string off = null;
            new Thread(() => off = PidUtil.get_weixin_pid_call(form, null)).Start();
            Ui.Pump(() => off != null);
            Assert.Equal("", off);
            Assert.Equal("mm_1001_201_301", PidUtil.get_qq_queqiao_pid_call(form, null));
        }
    }
}
