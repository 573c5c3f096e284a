using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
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
            Ui.Pump(() => CmsForm.FindWindow(null, title) != IntPtr.Zero, 20);
            return process;
        }

        // J9/J12: QqUtil.send types into the open group's window and marks the missing one;
        // getWindows lists only the windows of the class asked for.
        [Fact]
        public void SendToGroupsAndListWindowsByClass()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Process open = chat("群甲", "GroupWin", dir);
            Process other = chat("窗口乙", "OtherWin", dir);
            try
            {
                CmsForm form = Ui.NewForm();
                form.appBean.qqqun_list = new ArrayList { "群甲", "群丙" };
                form.dataGridView_qunfa_qq_list.Rows.Add("群甲", "请发送");
                form.dataGridView_qunfa_qq_list.Rows.Add("群丙", "请发送");
                QqUtil.send(form, "hello 你好", "", 0);
                Assert.Equal("已发送", form.dataGridView_qunfa_qq_list[1, 0].Value);
                Assert.Equal("未打开", form.dataGridView_qunfa_qq_list[1, 1].Value);
                string file = Path.Combine(dir, "群甲.txt");
                Ui.Pump(() => File.Exists(file), 10);
                Assert.Equal("hello 你好", File.ReadAllText(file).Trim());

                Assert.Equal(new ArrayList { "窗口乙" }, ProcessesUtil.getWindows(form, "OtherWin"));
                form.Dispose();
            }
            finally
            {
                open.Kill();
                other.Kill();
                open.WaitForExit();
                other.WaitForExit();
                Directory.Delete(dir, true);
            }
        }
    }
}
