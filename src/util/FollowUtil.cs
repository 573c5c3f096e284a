/*
 * Fills the window's grids from the database: the send queue, the group pids and the microblog
 * accounts.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using jaldemex.entity;

namespace jaldemex.util
{
    public class FollowUtil
    {
        public static void load_call(CmsForm form)
        {
            try
            {
                string msg;
                ArrayList list = form.sendSqlUtil.query_send_list(out msg);
                // The rows are cleared directly, not marshaled like load_item.
                form.dataGridViewFollowSnd.Rows.Clear();
                foreach (SendItem sendItem in list)
                {
                    load_item(form, sendItem);
                }
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "载入发送队列出错：" + ex.Message);
            }
        }

        /// <summary>Adds one queued item as a row; the SendItem rides on the first cell's Tag.</summary>
        public static void load_item(CmsForm form, SendItem sendItem)
        {
            // Marshals the call onto the grid's thread, so workers can add rows.
            if (form.dataGridViewFollowSnd.InvokeRequired)
            {
                form.dataGridViewFollowSnd.Invoke(new Action(() => load_item(form, sendItem)));
                return;
            }
            DataGridView grid = form.dataGridViewFollowSnd;
            // The row shows the creation date, the source and the memo.
            int row = grid.Rows.Add(sendItem.create_date_str, sendItem.from, sendItem.memo);
            // The row header shows a 1-based number, e.g. row 0 shows "1".
            grid.Rows[row].HeaderCell.Value = (row + 1) + "";
            // The bean is kept in the first cell's Tag, so a row handler can get the SendItem
            // back.
            grid[0, row].Tag = sendItem;
        }

        public static void load_pid_call(CmsForm form, int type)
        {
            try
            {
                string msg;
                // type 1 fills the QQ grid; any other value fills the WeChat grid. The same type
                // is passed to query_pid_list.
                DataGridView grid = type == 1 ? form.dataGridView_fenqun_qq : form.dataGridView_fenqun_weixin;
                grid.Rows.Clear();
                foreach (PidBean pidBean in form.sendSqlUtil.query_pid_list(type, out msg))
                {
                    int row = grid.Rows.Add(pidBean.qun_name, pidBean.qun_pid, pidBean.weiba);
                    grid.Rows[row].HeaderCell.Value = (row + 1) + "";
                    grid[0, row].Tag = pidBean;
                }
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "载入分群推广位出错：" + ex.Message);
            }
        }

        public static void load_weibo_call(CmsForm form)
        {
            // The whole method reruns on the grid's thread, because it rebuilds the grid.
            if (form.dataGridView_weibo.InvokeRequired)
            {
                form.dataGridView_weibo.Invoke(new Action(() => load_weibo_call(form)));
                return;
            }
            try
            {
                string msg;
                // appBean.weibo_list is replaced before the grid is drawn, so the list in the bean
                // and the rows hold the same accounts.
                form.appBean.weibo_list = form.sendSqlUtil.query_weibo_list(out msg);
                DataGridView grid = form.dataGridView_weibo;
                grid.Rows.Clear();
                foreach (WeiboBean weiboBean in form.appBean.weibo_list)
                {
                    // Status 1 shows as signed in; any other status shows as not signed in.
                    int row = grid.Rows.Add(weiboBean.user_name, weiboBean.status == 1 ? "已登录" : "未登录");
                    grid.Rows[row].HeaderCell.Value = (row + 1) + "";
                    grid[0, row].Tag = weiboBean;
                }
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "载入微博账号出错：" + ex.Message);
            }
        }
    }
}
