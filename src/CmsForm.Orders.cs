/*
 * Part of CmsForm: it lets the user edit a reply template by inserting brace-wrapped tags at the
 * caret or restoring the default, reads the group-send interval in hours, and starts or stops a
 * background worker that places orders. Clicking button46 switches between two states, tracked by
 * appBean.ali_order_status: starting a new thread_order_ali, or aborting it. While running, the
 * worker calls AliOrderUtil.putOrder and then sleeps ali_order_pinlv minutes before the next call.
 */
using System;
using System.Drawing;
using System.Media;
using System.Runtime.InteropServices;
using System.Threading;
using System.Web;
using System.Web.Security;
using System.Windows.Forms;
using LitJson;
using Microsoft.Win32;
using mshtml;
using jaldemex;
using System.Runtime.InteropServices.ComTypes;
using jaldemex.model;
using jaldemex.util;
using System.Security.Policy;
using jaldemex.Properties;

namespace jaldemex
{
    public partial class CmsForm : BaseForm
    {

        #region 窗口管理
        /// <summary>
        /// Matches the Win32 COPYDATASTRUCT layout, and MarshalAs passes lpData as a pointer to an
        /// ANSI null-terminated string.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public String lpData;
        }
        public struct My_lParam
        {
            public int i;
            public string s;
        }
        delegate bool WNDENUMPROC(IntPtr hWnd, int lParam);

        #endregion

        #region 配置回复模板

        /// <summary>
        /// Wraps the button's caption in braces and inserts it at the caret. For example, with the
        /// caret at 3 in "abcdef" and caption "price", the text becomes "abc{price}def" and the
        /// caret moves to 10. Any selected text is kept, not replaced. Three other handlers repeat
        /// this logic unchanged.
        /// </summary>
        private void button40_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            String content = textBox_weibo_template.Text;
            int pos = textBox_weibo_template.SelectionStart;
            content = content.Insert(pos, "{" + btn.Text + "}");
            // Assigning Text resets the caret, so the caret is set again from the saved position.
            textBox_weibo_template.Text = content;
            textBox_weibo_template.SelectionStart = pos + ("{" + btn.Text + "}").Length;
            // Focus goes back to the box, so the next tag lands at the new caret.
            textBox_weibo_template.Focus();
        }

        private void button43_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            String content = textBox_weibo_template.Text;
            int pos = textBox_weibo_template.SelectionStart;
            content = content.Insert(pos, "{" + btn.Text + "}");
            textBox_weibo_template.Text = content;
            textBox_weibo_template.SelectionStart = pos + ("{" + btn.Text + "}").Length;
            textBox_weibo_template.Focus();
        }

        private void button44_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            String content = textBox_weibo_template.Text;
            int pos = textBox_weibo_template.SelectionStart;
            content = content.Insert(pos, "{" + btn.Text + "}");
            textBox_weibo_template.Text = content;
            textBox_weibo_template.SelectionStart = pos + ("{" + btn.Text + "}").Length;
            textBox_weibo_template.Focus();
        }

        private void button36_Click(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            String content = textBox_weibo_template.Text;
            int pos = textBox_weibo_template.SelectionStart;
            content = content.Insert(pos, "{" + btn.Text + "}");
            textBox_weibo_template.Text = content;
            textBox_weibo_template.SelectionStart = pos + ("{" + btn.Text + "}").Length;
            textBox_weibo_template.Focus();
        }

        private void linkLabel7_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // ConfigUtil resets the template box on this form to its default.
            ConfigUtil.ini_weibo_template_default(this);
        }

        private void textBox_qunfa_times_TextChanged(object sender, EventArgs e)
        {
            try
            {
                // Empty or non-numeric input throws and is ignored, so qunfa_hours keeps its last
                // valid value. For example, "12 " trims to 12.
                appBean.qunfa_hours = Int32.Parse(textBox_qunfa_times.Text.Trim());
            }
            catch (Exception err)
            {

            }
        }

        #endregion

        #region 阿里拍单

        private void button46_Click(object sender, EventArgs e)
        {
            if (!appBean.ali_order_status)
            {
                appBean.ali_order_status = true;
                // A new thread is made on each start, because an aborted thread cannot be
                // restarted.
                thread_order_ali = new Thread(order_ali);
                button46.BackColor = Color.Gray;
                button46.ForeColor = Color.Black;
                thread_order_ali.IsBackground = true;
                thread_order_ali.Start();
                button46.Text = "关闭";
            }
            else
            {
                try
                {
                    appBean.ali_order_status = false;
                    // The abort reaches order_ali as a ThreadAbortException, whose text is
                    // filtered by the "线程" check so that stopping is not logged.
                    thread_order_ali.Abort();
                    button46.Text = "开启";
                    button46.BackColor = Color.DodgerBlue;
                    button46.ForeColor = Color.White;
                }
                catch (Exception err) { }
                finally
                {
                    try
                    {
                        // This runs even if the block above threw, so the worker gets a second
                        // abort attempt.
                        thread_order_ali.Abort();
                    }
                    catch (Exception err) { }
                }
            }
        }

        /// <summary>
        /// The loop has no exit condition and ends only when the thread is aborted.
        /// </summary>
        void order_ali()
        {
            try
            {
                while (true)
                {
                    LogUtil.log_call(this, "");
                    try
                    {
                        LogUtil.log_call(this, "start putorder");
                        AliOrderUtil.putOrder(this);
                    }
                    catch (Exception err)
                    {
                        // This catch keeps the loop running after a failed order. An abort is
                        // rethrown when this block ends, so it still leaves the loop.
                        if (!err.ToString().Contains("线程"))
                        {
                            LogUtil.log_call(this, "关闭线程：异常 1 " + err.ToString());
                        }
                    }
                    // The interval is in minutes. For example, ali_order_pinlv = 5 sleeps 300000
                    // ms.
                    Thread.Sleep(appBean.ali_order_pinlv * 1000 * 60);
                }
            }
            catch (Exception err)
            {
                // This is reached when an abort escapes the inner catch, and the thread then
                // finishes.
                if (!err.ToString().Contains("线程"))
                {
                    LogUtil.log_call(this, "关闭线程：" + err.ToString());
                }
            }
        }
        #endregion

         

    }
}
