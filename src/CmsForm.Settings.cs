/*
 * Handles the form's UI events. A family of buttons splice their own caption into the QQ, WeChat
 * or Weibo template box at the caret through insert_template_tag. Other handlers persist edits
 * through ConfigUtil.save_config or reschedule through ConfigUtil.sys_times. Two add forms build a
 * WeiboBean or PidBean, store it through sendSqlUtil and then refresh the visible list. The form
 * itself is passed to every helper, so the helpers read its controls and share fields such as
 * appBean and caijiUrlList with it; a timer replaces caijiUrlList on each tick.
 */
using System;
using System.Diagnostics;
using System.Web;
using System.Windows.Forms;
using jaldemex.entity;
using jaldemex.util;
using jaldemex.util.ado;
using jaldemex.util.http;

namespace jaldemex {
	public partial class CmsForm : BaseForm {
        /// <summary>
        /// Inserts the tag, built from the clicked button's caption, at the caret of textBox and
        /// moves the caret to just after it, so repeated clicks lay tags down in click order.
        /// Example: a 4-character tag inserted at caret 2 of a 5-character text gives 9 characters
        /// with the caret at 6. sender must be a Button, or the cast throws InvalidCastException.
        /// </summary>
        private void insert_template_tag(TextBox textBox, object sender) {
            Button button = (Button)sender;
            string mark = "";
            string tag = mark + button.Text + mark;
            string text = textBox.Text;
            // The caret is read before Text is replaced, because assigning Text resets
            // SelectionStart, so the saved value is needed to place the new caret.
            int start = textBox.SelectionStart;
            text = text.Insert(start, tag);
            textBox.Text = text;
            textBox.SelectionStart = start + tag.Length;
            // Focus goes back from the clicked button to the box so the user can keep typing at
            // the new caret.
            textBox.Focus();
        }

        /// <summary>
        /// All template buttons share insert_template_tag and differ only in the target box; this
        /// handler and button22 feed the WeChat template.
        /// </summary>
        private void button12_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weixin_template, sender);
        }

        private void linkLabel4_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ConfigUtil.ini_qq_template_default(this);
        }

        private void linkLabel5_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ConfigUtil.ini_weixin_template_default(this);
        }

        /// <summary>
        /// Saves at once from the current control values, since ConfigUtil is handed the whole
        /// form.
        /// </summary>
        private void button23_Click(object sender, EventArgs e) {
            ConfigUtil.save_config(this);
        }

        private void button22_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weixin_template, sender);
        }

        /// <summary>
        /// This run of handlers, through button11, all target the QQ template box.
        /// </summary>
        private void button4_Click_1(object sender, EventArgs e) {
            insert_template_tag(textBox_qq_template, sender);
        }

        private void button5_Click_1(object sender, EventArgs e) {
            insert_template_tag(textBox_qq_template, sender);
        }

        private void button6_Click_1(object sender, EventArgs e) {
            insert_template_tag(textBox_qq_template, sender);
        }

        private void button8_Click_2(object sender, EventArgs e) {
            insert_template_tag(textBox_qq_template, sender);
        }

        private void button9_Click_1(object sender, EventArgs e) {
            insert_template_tag(textBox_qq_template, sender);
        }

        private void button10_Click_1(object sender, EventArgs e) {
            insert_template_tag(textBox_qq_template, sender);
        }

        private void button12_Click_1(object sender, EventArgs e) {
            insert_template_tag(textBox_qq_template, sender);
        }

        private void button7_Click_2(object sender, EventArgs e) {
            insert_template_tag(textBox_qq_template, sender);
        }

        private void button11_Click_1(object sender, EventArgs e) {
            insert_template_tag(textBox_qq_template, sender);
        }

        private void button2_Click_2(object sender, EventArgs e) {
            tabControl_qunfa.SelectedTab = tabPage16;
            update_qunfa_icon(3);
        }

        private void linkLabel6_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            Process.Start("");
        }

        /// <summary>
        /// Each tick replaces caijiUrlList with a fresh list from CmsUtil. Any exception is
        /// discarded before the assignment, so a failed query keeps the previous list and the timer
        /// keeps ticking.
        /// </summary>
        private void timer_caiji_Tick(object sender, EventArgs e) {
            try {
                caijiUrlList = CmsUtil.query_post_url_list(this);
            } catch (Exception) {
            }
        }

        private void button2_Click_3(object sender, EventArgs e) {
            BindingUtil.isBinding_call(this);
        }

        /// <summary>
        /// The front-end radio is checked first and returns early, so WeixinUtil.login runs only
        /// when houtai is checked and qiantai is not. The handler can fire when a radio is cleared
        /// as well as when one is set.
        /// </summary>
        private void radioButton_fasong_weixin_fashi_houtai_CheckedChanged(object sender, EventArgs e) {
            if (radioButton_fasong_weixin_fashi_qiantai.Checked) {
                LogUtil.log_call(this, "");
                return;
            }
            if (radioButton_fasong_weixin_fashi_houtai.Checked) {
                LogUtil.log_call(this, "");
                WeixinUtil.login(this);
            }
        }

        private void radioButton_fasong_weixin_fashi_qiantai_CheckedChanged(object sender, EventArgs e) {
        }

        private void weixin_houtai() {
        }

        /// <summary>
        /// The group boxes persist on Leave, so an edit is saved once focus moves away rather than
        /// on each keystroke.
        /// </summary>
        private void textBox_qun_guolv_Leave(object sender, EventArgs e) {
            ConfigUtil.save_config(this);
        }

        private void textBox_qun_del_Leave(object sender, EventArgs e) {
            ConfigUtil.save_config(this);
        }

        private void textBox_qun_list_Leave(object sender, EventArgs e) {
            ConfigUtil.save_config(this);
        }

        /// <summary>
        /// Adds an account only when both name and password are non-empty; otherwise nothing
        /// happens and both fields keep their text. The bean is stored through sendSqlUtil, then
        /// appended to the end of both the grid and appBean.weibo_list.
        /// </summary>
        private void button_weibo_Click(object sender, EventArgs e) {
            string userName = textBox_weibo_name.Text;
            string pwd = textBox_weibo_pwd.Text;
            if (!string.IsNullOrEmpty(userName) && !string.IsNullOrEmpty(pwd)) {
                WeiboBean weibo = new WeiboBean();
                weibo.user_name = userName;
                weibo.pwd = pwd;
                string message;
                sendSqlUtil.insert_weibo(weibo, out message);
                // row holds Rows.Count read before Add and is used as the added row's index and,
                // plus one, as its header. Example: with 2 existing rows the code writes to index
                // 2 and labels it 3.
                int row = dataGridView_weibo.Rows.Count;
                DataGridViewRow newRow = new DataGridViewRow();
                dataGridView_weibo.Rows.Add(newRow);
                dataGridView_weibo.Rows[row].HeaderCell.Value = (row + 1) + "";
                dataGridView_weibo[0, row].Value = weibo.user_name;
                dataGridView_weibo[1, row].Value = weibo.status == 0 ? "" : "";
                // The first cell's Tag keeps the bean itself, so a grid row carries its WeiboBean
                // along with the displayed name.
                dataGridView_weibo[0, row].Tag = weibo;
                appBean.weibo_list.Add(weibo);
                textBox_weibo_name.Text = "";
                textBox_weibo_pwd.Text = "";
            }
        }

        private void checkBox_gengfa_qq_MouseClick(object sender, MouseEventArgs e) {
            ConfigUtil.save_config(this);
        }

        private void linkLabel8_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ConfigUtil.ini_qq_jiankong_guolv_template_default(this);
        }

        private void linkLabel9_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            ConfigUtil.ini_qq_jiankong_del_template_default(this);
        }

        private void checkBox_cmslist_jihua_CheckedChanged(object sender, EventArgs e) {
            ConfigUtil.save_config(this);
        }

        /// <summary>
        /// Adds a group entry with qun_type 1 for the QQ list. Only pid is trimmed; name and weiba
        /// are stored as typed. After the insert, FollowUtil.load_pid_call reloads type 1 instead
        /// of adding a grid row here, and the inputs are cleared only on this path.
        /// </summary>
        private void button2_Click_5(object sender, EventArgs e) {
            string name = textBox_fenqun_qq_name.Text;
            string pid = textBox_fenqun_qq_pid.Text;
            string weiba = textBox_fenqun_qq_weiba.Text;
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(pid)) {
                PidBean pidBean = new PidBean();
                pidBean.qun_name = name;
                pidBean.qun_pid = pid.Trim();
                pidBean.qun_type = 1;
                pidBean.weiba = weiba;
                string message;
                sendSqlUtil.insert_pid(pidBean, out message);
                FollowUtil.load_pid_call(this, 1);
                textBox_fenqun_qq_name.Text = "";
                textBox_fenqun_qq_pid.Text = "";
                textBox_fenqun_qq_weiba.Text = "";
            }
        }

        /// <summary>
        /// Mirrors the QQ handler with qun_type 2 and the WeChat fields; the type passed to the
        /// bean and to load_pid_call must match, or the new entry lands in one list while the other
        /// is reloaded.
        /// </summary>
        private void button30_Click_1(object sender, EventArgs e) {
            string name = textBox_fenqun_weixin_name.Text;
            string pid = textBox_fenqun_weixin_pid.Text;
            string weiba = textBox_fenqun_weixin_weiba.Text;
            if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(pid)) {
                PidBean pidBean = new PidBean();
                pidBean.qun_name = name;
                pidBean.qun_pid = pid.Trim();
                pidBean.qun_type = 2;
                pidBean.weiba = weiba;
                string message;
                sendSqlUtil.insert_pid(pidBean, out message);
                FollowUtil.load_pid_call(this, 2);
                textBox_fenqun_weixin_name.Text = "";
                textBox_fenqun_weixin_pid.Text = "";
                textBox_fenqun_weixin_weiba.Text = "";
            }
        }

        /// <summary>
        /// Opens the WeChat group picker modally, passing this form. Exceptions from building or
        /// showing it are discarded, so a failure leaves the main form as it was.
        /// </summary>
        private void button32_Click(object sender, EventArgs e) {
            try {
                new ShowWeixinForm(this).ShowDialog();
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Same pattern as the WeChat picker, for the QQ groups.
        /// </summary>
        private void button31_Click(object sender, EventArgs e) {
            try {
                new ShowQqForm(this).ShowDialog();
            } catch (Exception) {
            }
        }

        /// <summary>
        /// Every frequency and time combo box routes here to ConfigUtil.sys_times with the whole
        /// form, so a change to any one of them goes through the same recomputation.
        /// </summary>
        private void comboBox_cj_pinlv_SelectedIndexChanged(object sender, EventArgs e) {
            ConfigUtil.sys_times(this);
        }

        private void comboBox_qunfa_ds_s1_SelectedIndexChanged(object sender, EventArgs e) {
            ConfigUtil.sys_times(this);
        }

        private void comboBox_qunfa_ds_f1_SelectedIndexChanged(object sender, EventArgs e) {
            ConfigUtil.sys_times(this);
        }

        private void comboBox_qunfa_ds_s2_SelectedIndexChanged(object sender, EventArgs e) {
            ConfigUtil.sys_times(this);
        }

        private void comboBox_qunfa_ds_f2_SelectedIndexChanged(object sender, EventArgs e) {
            ConfigUtil.sys_times(this);
        }

        /// <summary>
        /// This final run of buttons all targets the Weibo template box through the same helper.
        /// </summary>
        private void button45_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weibo_template, sender);
        }

        private void button34_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weibo_template, sender);
        }

        private void button35_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weibo_template, sender);
        }

        private void button41_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weibo_template, sender);
        }

        private void button37_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weibo_template, sender);
        }

        private void button42_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weibo_template, sender);
        }

        private void button38_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weibo_template, sender);
        }

        private void button39_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weibo_template, sender);
        }

        private void button33_Click(object sender, EventArgs e) {
            insert_template_tag(textBox_weibo_template, sender);
        }
}
}
