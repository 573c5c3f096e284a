/*
 * Runs the sending and monitoring jobs against real windows: chat starts plugin/chatwin.exe under
 * mono as a separate process whose window has the given title and class, and text typed into it
 * lands in <title>.txt under CHATWIN_DIR. The tests send to listed groups, list windows by class,
 * look up the background window, read the group monitor's message file through call_qq, and run
 * the sign-in helper against a local account. Processes and temp folders are removed in finally
 * blocks, and the settings file is put back afterwards.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using jaldemex.util;
using Xunit;

namespace jaldemex.Tests
{
    // The desktop jobs through the user32 and chat window stand-ins (stubs/user32, stubs/desktop).
    public class DesktopTests
    {
        private static Process chat(string title, string windowClass, string dir)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "plugin/chatwin.exe " + title + " " + windowClass) { UseShellExecute = false };
            info.EnvironmentVariables["CHATWIN_DIR"] = dir;
            Process process = Process.Start(info);
            // Returns only after FindWindow sees the title, waiting up to 20, so the caller can
            // look the window up straight away.
            Ui.Pump(() => CmsForm.FindWindow(null, title) != IntPtr.Zero, 20);
            return process;
        }

        // QqUtil.send types into the open group's window and marks the missing one;
        // getWindows lists only the windows of the class asked for; background sending finds its
        // window by a marker at the end of a long title.
        [Fact]
        public void SendToGroupsAndListWindowsByClass()
        {
            // A fresh folder per run keeps each run's typed files apart.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Process open = chat("群甲", "GroupWin", dir);
            Process other = chat("窗口乙", "OtherWin", dir);
            Process talk = chat("与买家小李的聊天窗口记录内容-阿里旺旺", "TTalkWindow", dir);
            try
            {
                CmsForm form = Ui.NewForm();
                form.appBean.qqqun_list = new ArrayList { "群甲", "群丙" };
                // The grid rows follow the order of qqqun_list, so row 0 is 群甲 and row 1 is 群丙,
                // which has no open window.
                form.dataGridView_qunfa_qq_list.Rows.Add("群甲", "请发送");
                form.dataGridView_qunfa_qq_list.Rows.Add("群丙", "请发送");
                QqUtil.send(form, "hello 你好", "", 0);
                Assert.Equal("已发送", form.dataGridView_qunfa_qq_list[1, 0].Value);
                Assert.Equal("未打开", form.dataGridView_qunfa_qq_list[1, 1].Value);
                string file = Path.Combine(dir, "群甲.txt");
                // The chat process writes its file on its own, so the test waits for the file
                // before reading it.
                Ui.Pump(() => File.Exists(file), 10);
                Assert.Equal("hello 你好", File.ReadAllText(file).Trim());

                Assert.Equal(new ArrayList { "窗口乙" }, ProcessesUtil.getWindows(form, "OtherWin"));
                // Checking the background option looks the window up by the marker, and the stored
                // id has to be the window with the full long title.
                form.radioButton_fasong_weixin_fashi_houtai.Checked = true;
                Assert.Equal(CmsForm.FindWindow(null, "与买家小李的聊天窗口记录内容-阿里旺旺"), form.appBean.weixin_win_id);
                form.Dispose();
            }
            finally
            {
                // The processes are killed and awaited before the folder is deleted, so no file in
                // it is still in use.
                open.Kill();
                other.Kill();
                talk.Kill();
                open.WaitForExit();
                other.WaitForExit();
                talk.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
    
        // The group monitor's messages come back through message 1126; only the watched
        // group's message lands in the queue.
        [Fact]
        public void MonitorMessagesReachTheQueue()
        {
            CmsForm form = Ui.NewForm();
            string msg;
            form.sendSqlUtil.create_send_table(out msg);
            Ui.Call(form, "buttonFwSndDelAll_Click", null, EventArgs.Empty);
            // Messages are blocks split by ---- with the group on the first line; only 群甲 is in
            // the list.
            File.WriteAllText(form.app_path + "plugin/qq_messages.txt",
                "群甲\n好物 https://item.example/item.htm?id=7001\n----\n群乙\n别的 https://item.example/item.htm?id=7002\n");
            form.textBox_qun_list.Text = "群甲";
            Thread monitor = new Thread(() => QQqunUtil.call_qq(form));
            monitor.Start();
            // Waits for the monitor thread to end with a row queued, then pumps one more second so
            // that a late second row would still appear before the count is checked.
            Ui.Pump(() => !monitor.IsAlive && form.dataGridViewFollowSnd.Rows.Count > 0, 30);
            Ui.Pump(() => false, 1);
            Assert.Equal(1, form.dataGridViewFollowSnd.Rows.Count);
            Assert.Equal("群甲", form.dataGridViewFollowSnd[1, 0].Value);
            Assert.Single(form.sendSqlUtil.query_send("7001", "qq", out msg));
            Ui.Call(form, "buttonFwSndDelAll_Click", null, EventArgs.Empty);
            form.Dispose();
        }

        // The sign-in helper signs in to the platform's stand-in and its cookie, sent back
        // through message 1125, is stored and confirmed.
        [Fact]
        public void SignInHelperCookieIsStored()
        {
            // The settings file is read first and written back at the end, because save_config
            // overwrites it.
            string config = AppDomain.CurrentDomain.BaseDirectory + "dat/config.json";
            string saved = File.ReadAllText(config);
            using (StandIn standIn = new StandIn())
            {
                standIn.Write("alimama_accounts.json", "[{\"user_name\":\"u1\",\"pwd\":\"p1\",\"member_id\":\"1001\"}]");
                CmsForm form = Ui.NewForm();
                // The account file holds user u1 and password p1, the same pair the local service
                // accepts.
                File.WriteAllText(form.app_path + "plugin/alimama_account.txt", "u1 p1\n");
                ConfigUtil.save_config(form);
                Ui.Click(form.buttonLoginAlimama2);
                Ui.Pump(() => form.appBean.alimama_login_status, 30);
                Assert.True(form.appBean.alimama_login_status);
                Assert.StartsWith("sid=", form.appBean.taoke_cookie);
                // The cookie appears in the service's session file, so it is a session that the
                // service issued.
                Assert.Contains(form.appBean.taoke_cookie, standIn.Read("sessions.json"));
                form.Dispose();
            }
            File.WriteAllText(config, saved);
        }
    }
}
