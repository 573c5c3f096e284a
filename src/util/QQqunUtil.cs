/*
 * Runs the QQ group monitor for the watched groups and puts each group message it hands back
 * into the send queue, unless the group is not watched, a filter word is in it or its product is
 * already queued.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Linq;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class QQqunUtil
    {
        public static void sendGroup(CmsForm form, string message)
        {
            try
            {
                int n = message.IndexOf('\n');
                string group = (n < 0 ? message : message.Substring(0, n)).Trim();
                string text = n < 0 ? "" : message.Substring(n + 1);
                char[] split = { '\r', '\n' };
                string[] groups = qun_list(form);
                if (groups.Length > 0 && Array.IndexOf(groups, group) < 0)
                {
                    LogUtil.log_call(form, "非监控群消息，不加入：" + group);
                    return;
                }
                foreach (string word in form.textBox_qun_guolv.Text.Split(split, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (text.Contains(word))
                    {
                        LogUtil.log_call(form, "含过滤词“" + word + "”，不加入：" + group);
                        return;
                    }
                }
                string num_iid = UrlUtil.parseContent(form, text, null, false, false, 0).num_iid;
                string msg;
                if (num_iid != "" && form.sendSqlUtil.query_send(num_iid, "qq", out msg).Count > 0)
                {
                    LogUtil.log_call(form, "商品已在发送队列，不重复加入：" + num_iid);
                    return;
                }
                QunfaUtil.queue(form, text, group, "qq", num_iid);
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "群消息处理出错：" + ex.Message);
            }
        }

        /// <summary>The watched groups: the trimmed lines of textBox_qun_list.</summary>
        private static string[] qun_list(CmsForm form)
        {
            return form.textBox_qun_list.Text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(line => line.Trim()).Where(line => line != "").ToArray();
        }

        /// <summary>
        /// Runs the group monitor for the groups of textBox_qun_list until it ends; each group
        /// message comes back through message 1126 to sendGroup.
        /// </summary>
        public static void call_qq(CmsForm form)
        {
            try
            {
                StringBuilder args = new StringBuilder(form.Handle + " 1126");
                foreach (string group in qun_list(form))
                {
                    args.Append(" \"" + group + "\"");
                }
                LogUtil.log_call(form, "QQ群监控已启动");
                Process.Start(form.app_path + "plugin\\qq_jiankong.exe", args.ToString()).WaitForExit();
                LogUtil.log_call(form, "QQ群监控已结束");
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "QQ群监控出错：" + ex.Message);
            }
        }
    }
}
