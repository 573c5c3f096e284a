/*
 * Checks the form's local data against the files and the SQLite database under the test output
 * folder: settings saved and reloaded, the send queue, group lists, microblog accounts, group
 * pids, the send time window, send records and pid building. xUnit makes a new instance for each
 * test, so the field initializer reads the settings file before each test and Dispose puts it back
 * after. Sql runs raw statements on send.db, Select adds and selects a combo item, Column reads a
 * grid column, and Dialog answers the dialogs the handlers open.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using jaldemex.util;
using jaldemex.util.ado;
using Xunit;

namespace jaldemex.Tests
{
    public class LocalDataTests : IDisposable
    {
        // The form's app_path; the settings file there is put back after each test.
        static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory, Config = Dir + "dat/config.json";
        /// <summary>
        /// Null means there was no settings file before the test.
        /// </summary>
        readonly string config = File.Exists(Config) ? File.ReadAllText(Config) : null;
        string msg;

        public void Dispose()
        {
            // The file is deleted first, so when there was none before, none is left behind.
            File.Delete(Config);
            if (config != null)
            {
                File.WriteAllText(Config, config);
            }
        }

        static void Sql(string sql, params object[] args)
        {
            // Arguments bind in order to @p0, @p1 and so on, as the send_item insert below uses.
            new SqliteHelper(Dir + "dat/send.db").execute(sql, args);
        }

        static void Select(ComboBox box, string id)
        {
            SelectedItem item = new SelectedItem();
            item.setId(id);
            // Items.Add returns the new index, so each call adds an item and selects it; two calls
            // leave two items with the second one selected.
            box.SelectedIndex = box.Items.Add(item);
        }

        static string[] Column(DataGridView grid, int c = 0)
        {
            // Each cell is cast to string, so the column must hold strings or nulls.
            return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[c].Value).ToArray();
        }

        // Calls the handler; once its dialog is open, act runs on it (index >= 0: pick that name and OK).
        static void Dialog(CmsForm form, string handler, int index, Action<Form> act = null)
        {
            // The timer starts before the handler runs because the handler blocks while its dialog
            // is open; the ticks still run inside the dialog's message loop, and the timer is
            // stopped first so that a dialog is answered only once.
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50, Enabled = true };
            timer.Tick += (s, e) =>
            {
                // The only open BaseForm that is not a CmsForm is the handler's dialog; its first
                // control is the name list and its second the OK button.
                foreach (Form d in Application.OpenForms.OfType<BaseForm>().Where(f => !(f is CmsForm)).ToList())
                {
                    timer.Stop();
                    if (index >= 0)
                    {
                        ((ListBox)d.Controls[0]).SelectedIndex = index;
                        ((Button)d.Controls[1]).PerformClick();
                    }
                    act?.Invoke(d);
                }
            };
            Ui.Call(form, handler, null, EventArgs.Empty);
        }

        // Saved settings come back after a restart, slot combos with their items; empty templates get defaults.
        [Fact]
        public void SettingsSaveAndRestart()
        {
            CmsForm form = Ui.NewForm();
            // init_config fills empty templates with their defaults, and the QQ default contains
            // {短链接}.
            ConfigUtil.init_config(form);
            Assert.Contains("{短链接}", form.appBean.qq_template);
            form.checkBox_qunfa_pid.Checked = true;
            form.checkBox_cmslist_jihua.Checked = true;
            form.textBox_qunfa_coupon.Text = "25";
            // The track bar and the ds_s1 combo are read back into appBean on load: 12 becomes
            // alimama_request_url_time 12 and index 8 becomes qunfa_ds_s1 8.
            form.trackBarAlimama.Value = 12;
            form.comboBox_qunfa_ds_s1.SelectedIndex = 8;
            Select(form.comboBox_weibo_tongyong_danyuan, "201");
            Select(form.comboBox_weibo_tongyong_weizhi, "301");
            // Slot 302 is selected last, so after the restart both items are back and 302 is still
            // chosen, giving pid mm_1001_201_302 with the saved member 1001.
            Select(form.comboBox_weibo_tongyong_weizhi, "302");
            // The account name box is not among the saved fields, so it comes back empty.
            form.textBox_weibo_name.Text = "not saved";
            form.appBean.member_id = "1001";
            // The affiliate URL is saved with the settings and then cleared, so seeing it again
            // after init_config proves it came from the file.
            com.jaldemex.Constants.alimama_url = "http://127.0.0.1:8123/alimama/";
            Ui.Click(form.buttonSaveConfig);
            com.jaldemex.Constants.alimama_url = "";

            CmsForm again = Ui.NewForm();
            ConfigUtil.init_config(again);
            Assert.Contains("\"textBox_qunfa_coupon\":\"25\"", File.ReadAllText(Config));
            Assert.True(again.checkBox_qunfa_pid.Checked);
            Assert.Equal("25", again.textBox_qunfa_coupon.Text);
            Assert.Equal(12, again.appBean.alimama_request_url_time);
            Assert.Equal(8, again.appBean.qunfa_ds_s1);
            Assert.Equal(2, again.comboBox_weibo_tongyong_weizhi.Items.Count);
            Assert.Equal("mm_1001_201_302", PidUtil.get_weibo_pid_call(again, null));
            Assert.Equal("", again.textBox_weibo_name.Text);
            Assert.Equal("http://127.0.0.1:8123/alimama/", com.jaldemex.Constants.alimama_url);
            // Emptying the template and clicking the link restores the WeChat default, which
            // contains {口令}.
            again.textBox_weixin_template.Text = "";
            Ui.Raise(again.linkLabel5, "LinkClicked", new LinkLabelLinkClickedEventArgs(null));
            Assert.Contains("{口令}", again.appBean.weixin_template);
        }

        // Queued items listed, one shown and deleted, then all cleared: grid, database and folders agree.
        [Fact]
        public void SendQueueShowDeleteClear()
        {
            CmsForm form = Ui.NewForm();
            form.sendSqlUtil.create_send_table(out msg);
            Sql("DELETE FROM send");
            foreach (string id in new[] { "1", "2" })
            {
                Directory.CreateDirectory(form.appBean.follow_path + "/" + id);
                File.WriteAllText(form.appBean.follow_path + "/" + id + "/content_send.txt", "内容" + id);
                form.sendSqlUtil.insert(new SendItem { create_date_str = id, memo = "内容" + id }, out msg);
            }
            // Showing the form loads the queue grid from the database in insertion order.
            form.Show();
            Assert.Equal(new[] { "内容1", "内容2" }, Column(form.dataGridViewFollowSnd, 2));
            form.dataGridViewFollowSnd.CurrentCell = form.dataGridViewFollowSnd[0, 1];
            string shown = null;
            // With index -1 nothing is picked: the act reads the content the dialog shows for the
            // current row and closes it.
            Dialog(form, "send_item_show", -1, d =>
            {
                shown = d.Controls[0].Text;
                d.Close();
            });
            Assert.Equal("内容2", shown);

            // Item 1 deletes the current row from the grid, the database and the disk; item 3
            // clears everything the same way.
            form.contextMenuStripFwSnd.Items[1].PerformClick();
            Assert.Equal(new[] { "1" }, Column(form.dataGridViewFollowSnd));
            Assert.Single(form.sendSqlUtil.query_send_list(out msg));
            Assert.False(Directory.Exists(form.appBean.follow_path + "/2"));
            form.contextMenuStripFwSnd.Items[3].PerformClick();
            Assert.Equal(0, form.dataGridViewFollowSnd.Rows.Count);
            Assert.Empty(form.sendSqlUtil.query_send_list(out msg));
            Assert.Empty(Directory.GetFileSystemEntries(form.appBean.follow_path));
            form.Dispose();
        }

        // QQ groups merge the launchers with the saved order, also on refresh; WeChat names come from their file.
        [Fact]
        public void GroupListsFromLaunchersAndFiles()
        {
            string qq = Dir + "qqimages/", dat = Dir + "dat/群发/";
            Directory.CreateDirectory(qq);
            Directory.CreateDirectory(dat);
            foreach (string name in new[] { "甲", "乙", "丙" })
            {
                // Each empty .exe in qqimages counts as one QQ group, named by its file.
                File.WriteAllText(qq + name + ".exe", "");
            }
            // Saved order 丙, 丁, blank, 甲: listed groups that have a launcher come first in that
            // order (丁 has none and the blank line is skipped), and the unlisted 乙 follows, giving
            // 丙, 甲, 乙.
            File.WriteAllText(dat + "qq群顺序.dat", "丙\n丁\n\n甲\n");
            File.WriteAllText(dat + "微信.dat", "微信一\n微信二\n");
            try
            {
                CmsForm form = Ui.NewForm();
                form.Show();
                Assert.Equal(new[] { "丙", "甲", "乙" }, Column(form.dataGridView_qunfa_qq_list));
                Assert.Equal(new[] { "微信一", "微信二" }, Column(form.dataGridView_qunfa_weixin_list));
                File.Delete(qq + "甲.exe");
                // Once 甲's launcher is removed, the refresh drops it and keeps the saved order.
                Ui.Click(form.button_qunfa_qq_shuaxin);
                Assert.Equal(new[] { "丙", "乙" }, Column(form.dataGridView_qunfa_qq_list));
                form.Dispose();
            }
            finally
            {
                Directory.Delete(qq, true);
                Directory.Delete(dat, true);
            }
        }

        // Accounts added, one deleted, the rest listed after a restart, then all cleared.
        [Fact]
        public void WeiboAccounts()
        {
            CmsForm form = Ui.NewForm();
            form.Show();
            // Item 2 clears all accounts first, so the list holds only the two added here.
            form.contextMenuStrip_weibo.Items[2].PerformClick();
            foreach (string name in new[] { "a@x", "b@x" })
            {
                form.textBox_weibo_name.Text = name;
                form.textBox_weibo_pwd.Text = "pw";
                Ui.Call(form, "button_weibo_Click", null, EventArgs.Empty);
            }
            form.dataGridView_weibo.CurrentCell = form.dataGridView_weibo[0, 0];
            // Item 0 deletes the current row, a@x.
            form.contextMenuStrip_weibo.Items[0].PerformClick();
            form.Dispose();

            form = Ui.NewForm();
            form.Show();
            Assert.Equal(new[] { "b@x" }, Column(form.dataGridView_weibo));
            // A reloaded account shows 未登录 because none has signed in.
            Assert.Equal("未登录", form.dataGridView_weibo[1, 0].Value);
            form.contextMenuStrip_weibo.Items[2].PerformClick();
            Assert.Empty(form.sendSqlUtil.query_weibo_list(out msg));
            form.Dispose();
        }

        // Group names picked, QQ and WeChat pids added and listed, one deleted.
        [Fact]
        public void GroupPids()
        {
            CmsForm form = Ui.NewForm();
            form.Show();
            Sql("DELETE FROM pid");
            form.appBean.qqqun_list = new ArrayList { "甲", "乙" };
            form.appBean.weixin_list = new ArrayList { "微信一" };
            // Index 1 picks 乙 and index 0 picks 甲, so the rows follow the insertion order 乙, 甲;
            // the leading space in the pid text is trimmed before saving.
            foreach (int i in new[] { 1, 0 })
            {
                Dialog(form, "button31_Click", i);
                form.textBox_fenqun_qq_pid.Text = " mm_1_2_" + i;
                Ui.Call(form, "button2_Click_5", null, EventArgs.Empty);
            }
            Dialog(form, "button32_Click", 0);
            form.textBox_fenqun_weixin_pid.Text = "mm_1_2_3";
            Ui.Call(form, "button30_Click_1", null, EventArgs.Empty);
            Assert.Equal(new[] { "乙", "甲" }, Column(form.dataGridView_fenqun_qq));
            Assert.Equal("mm_1_2_1", form.dataGridView_fenqun_qq[1, 0].Value);
            Assert.Equal(new[] { "微信一" }, Column(form.dataGridView_fenqun_weixin));

            form.dataGridView_fenqun_qq.CurrentCell = form.dataGridView_fenqun_qq[0, 0];
            // Item 0 deletes the current row, 乙, from the grid and the database.
            form.contextMenuStrip_pid_qq.Items[0].PerformClick();
            Assert.Equal(new[] { "甲" }, Column(form.dataGridView_fenqun_qq));
            Assert.Single(form.sendSqlUtil.query_pid_list(1, out msg));
            form.Dispose();
        }

        // The send window: inside, outside, over midnight (either side), equal ends mean always.
        [Fact]
        public void SendWindow()
        {
            CmsForm form = Ui.NewForm();
            Func<int, int, bool> window = (from, to) =>
            {
                // The start and end are now plus the given minutes, wrapped by 1440 and split into
                // hour and minute; at 10:00, window(-1, 1) gives 9:59 to 10:01.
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
            // The start counts as inside and the end as outside: (0, -1) runs from now round
            // midnight to a minute ago and is true, while (1, 0) ends now and is false.
            Assert.True(window(0, -1));
            Assert.False(window(1, 0));
            Assert.True(window(5, 5));
            form.appBean.qunfa_ds_s1 = 7;
            form.appBean.qunfa_ds_f1 = 5;
            // fa_time pads the hour and the minute to two digits.
            Assert.Equal("07:05", TimeUtil.fa_time(form));
        }

        // query_send_item finds only the records of that id newer than the hours given.
        [Fact]
        public void SentRecordsWithinHours()
        {
            CmsForm form = Ui.NewForm();
            form.sendSqlUtil.create_send_table(out msg);
            Sql("DELETE FROM send_item");
            // This record is three hours old, so it falls outside a 2-hour window but inside a
            // 4-hour one; insert_item stamps the current time, so product 8 is found within 1
            // hour.
            Sql("INSERT INTO send_item VALUES ('7', @p0)", DateTime.Now.AddHours(-3).ToString("yyyy-MM-dd HH:mm:ss"));
            form.sendSqlUtil.insert_item("8", out msg);
            Assert.Empty(form.sendSqlUtil.query_send_item("7", 2, out msg));
            Assert.Single(form.sendSqlUtil.query_send_item("7", 4, out msg));
            Assert.Single(form.sendSqlUtil.query_send_item("8", 1, out msg));
            Sql("DELETE FROM send_item");
        }

        // A pid needs member, unit and slot; off the UI thread too. The tagged WeChat pid keeps each
        // part in its own tag.
        [Fact]
        public void PidNeedsEveryPart()
        {
            CmsForm form = Ui.NewForm();
            Select(form.comboBox_qq_queqiao_danyuan, "201");
            // A unit alone, with no slot, gives no pid.
            Assert.Equal("", PidUtil.get_qq_queqiao_pid_call(form, "1001"));
            Select(form.comboBox_qq_queqiao_weizhi, "301");
            // A null member falls back to appBean.member_id, which is not set yet, so there is
            // still no pid.
            Assert.Equal("", PidUtil.get_qq_queqiao_pid_call(form, null));
            // The WeChat unit has an empty id, so its pid stays empty even with a member and a
            // slot.
            Select(form.comboBox_weixin_tongyong_danyuan, "");
            Select(form.comboBox_weixin_tongyong_weizhi, "302");
            form.appBean.member_id = "1001";
            string queqiao = null, weixin = null;
            // Both pids are built on a worker thread, showing the combos can be read off the UI
            // thread; weixin is assigned last, so waiting for it covers both.
            new Thread(() => { queqiao = PidUtil.get_qq_queqiao_pid_call(form, null); weixin = PidUtil.get_weixin_pid_call(form, null); }).Start();
            Ui.Pump(() => weixin != null);
            Assert.Equal("mm_1001_201_301", queqiao);
            Assert.Equal("", weixin);
            Select(form.comboBox_weixin_tongyong_danyuan, "202");
            Assert.True((bool)Ui.Call(form, "check_weixin_pid"));
            // The tagged form puts the member in pid, the slot in sid and the unit in aid: 1001,
            // 302 and 202.
            Assert.Equal("<pid>1001</pid><sid>302</sid><aid>202</aid>", form.appBean.weixin_pid);
        }
    }
}
