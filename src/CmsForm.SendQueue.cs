/*
 * Builds promotion-ID strings from the form's combo boxes and runs the send queue: it formats each
 * queued message, swaps in promotion IDs and posts it to QQ, WeChat and Weibo. Each queued item is
 * a folder named by its create_date_str under appBean.follow_path, plus a database row through
 * sendSqlUtil, plus a grid row whose first cell's Tag holds the SendItem. send_tag is the core
 * path. It reads the folder's content_send.txt, parses it into a ContentItem, applies the repeat,
 * blocked-link, blocked-seller and missing-link checks, sends to each enabled platform, records
 * the item ID, then calls remove_send. The remove_* methods keep three things in step: the grid,
 * the database and any files on disk. Each one marshals itself onto the UI thread when called from
 * a worker thread.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using LitJson;
using com.jaldemex;
using jaldemex.util;
using jaldemex.global;

namespace jaldemex
{
    public partial class CmsForm : BaseForm
    {
        /// <summary>
        /// Sets appBean.weixin_pid from the tagged string built by get_weixin_com_pid, cutting two
        /// values out of it with StringUtil.subString and tag delimiters. It returns false without
        /// changing weixin_pid when member_id or either cut value is null or empty, or when
        /// anything throws.
        /// </summary>
        private bool check_weixin_pid()
        {
            try
            {
                string sp = get_weixin_com_pid();
                appBean.weixin_sid = StringUtil.subString(sp, 0, "<sid>", "</sid>");
                appBean.weixin_aid = StringUtil.subString(sp, 0, "<aid>", "</aid>");

                if (!(appBean.member_id==null || appBean.member_id.Equals("")
                    || appBean.weixin_sid==null || appBean.weixin_sid.Equals("")
                    || appBean.weixin_aid==null || appBean.weixin_aid.Equals("")))
                {
                    // The pieces are joined with string.Concat, so the stored pid keeps the tag
                    // markup around member_id and the two cut values.
                    string[] strs = { "<pid>", appBean.member_id, "</pid><sid>", appBean.weixin_sid, "</sid><aid>", appBean.weixin_aid, "</aid>" };
                    appBean.weixin_pid = string.Concat(strs);

                    return true;
                }
                else
                {
                    LogUtil.log_call(this, "微信推广pid信息为空");

                    return false;
                }
                
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.get_weixin_pid_call()-" + exception.ToString());

                return false;
            }
        }

        /// <summary>
        /// Builds a tagged string from member_id and the ids and labels of the two WeChat
        /// general-unit combo boxes. An empty SelectedItem stands in for a combo box with no
        /// selection, so the method still returns tagged text with whatever getId and getLabel give
        /// for a new item. It returns an empty string only when an exception is caught.
        /// </summary>
        private string get_weixin_com_pid()
        {
            try
            {
                SelectedItem unit = (SelectedItem)comboBox_weixin_tongyong_danyuan.SelectedItem;
                if (unit == null)
                {
                    unit = new SelectedItem();
                }
                string str = "<aid>" + unit.getId() + "</aid><aid_name>" + unit.getLabel() + "</aid_name>";

                SelectedItem position = (SelectedItem)comboBox_weixin_tongyong_weizhi.SelectedItem;
                if (position == null)
                {
                    position = new SelectedItem();
                }
                string str2 = "<sid>" + position.getId() + "</sid><sid_name>" + position.getLabel() + "</aid_name>";
                string[] strs = { "<pid>", appBean.member_id, "</pid>", str, "</pid>", str2 };
                return string.Concat(strs);
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.get_weixin_com_pid()-" + exception.ToString());
                return "";
            }
        }

        /// <summary>
        /// Enables or disables buttonFollowSndStart from any thread, and only when button is 1;
        /// every other code does nothing. Off the UI thread it re-queues itself with BeginInvoke
        /// and returns at once, so the change happens later and asynchronously.
        /// </summary>
        public void set_button_enabled(int button, bool enabled)
        {
            try
            {
                switch (button)
                {
                    case 1:
                        if (buttonFollowSndStart.InvokeRequired)
                        {
                            ButtonEnabledDelegate method = new ButtonEnabledDelegate(set_button_enabled);
                            object[] args = { button, enabled };
                            BeginInvoke(method, args);
                            return;
                        }
                        buttonFollowSndStart.Enabled = enabled;
                        return;
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.method_260()-exception-" + exception.ToString());
            }

        }

        /// <summary>
        /// Builds the same kind of tagged pid string as get_weixin_com_pid, but from the
        /// comboBoxCmPUnit and comboBoxCmPPos selections. It also falls back to an empty
        /// SelectedItem when nothing is selected and returns an empty string only on an exception.
        /// </summary>
        private string get_qq_com_pid()
        {
            try
            {
                SelectedItem unit = (SelectedItem)comboBoxCmPUnit.SelectedItem;
                if (unit == null)
                {
                    unit = new SelectedItem();
                }
                string str = "<aid>" + unit.getId() + "</aid><aid_name>" + unit.getLabel() + "</aid_name>";

                SelectedItem position = (SelectedItem)comboBoxCmPPos.SelectedItem;
                if (position == null)
                {
                    position = new SelectedItem();
                }
                string str2 = "<sid>" + position.getId() + "</sid><sid_name>" + position.getLabel() + "</aid_name>";

                string[] strs = { "<pid>", appBean.member_id, "</pid>", str, "</pid>", str2 };
                return string.Concat(strs);
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "BrdgForm.get_qq_com_pid_call()-" + exception.ToString());
                return "";
            }
        }

        /// <summary>
        /// Opens the detail dialog for the selected send-queue row. The form config is saved first,
        /// and the row's SendItem is taken from the Tag of its first cell. ShowDialog is modal, so
        /// this handler blocks until the dialog closes.
        /// </summary>
        private void send_item_show(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewFollowSnd.CurrentCell != null)
                {
                    ConfigUtil.save_config(this);
                    SendItem sendItem = (SendItem)dataGridViewFollowSnd[0, dataGridViewFollowSnd.CurrentCell.RowIndex].Tag;

                    ShowFwSndForm showFwSndForm = new ShowFwSndForm(sendItem.create_date_str);
                    showFwSndForm.ShowDialog();
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.method_267()-" + exception.ToString());
            }
        }

        /// <summary>
        /// Starts a Weibo login for the account on the selected row. Any exception is swallowed
        /// without logging.
        /// </summary>
        private void weibo_login(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView_weibo.CurrentCell != null)
                {
                    jaldemex.entity.WeiboBean weiboBean = (jaldemex.entity.WeiboBean)dataGridView_weibo[0, dataGridView_weibo.CurrentCell.RowIndex].Tag;

                    jaldemex.util.WeiboLogin.login(this, weiboBean);
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Deletes the selected send-queue item after saving the config. remove_send removes the
        /// grid row, the database entry and the item's folder.
        /// </summary>
        private void send_item_del(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewFollowSnd.CurrentCell != null)
                {
                    ConfigUtil.save_config(this);
                    SendItem sendItem = (SendItem)dataGridViewFollowSnd[0, dataGridViewFollowSnd.CurrentCell.RowIndex].Tag;
                    remove_send(sendItem.create_date_str);
                    LogUtil.log_call(this, "手动删除-发送队列删除成功");
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.method_268()-exception-" + exception.ToString());
            }
        }

        /// <summary>
        /// Removes the selected QQ group pid row, and its database entry through remove_pid_qq. It
        /// then reloads with load_follow and discards the count text that load_follow returns.
        /// </summary>
        private void pid_qq_del_none(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView_fenqun_qq.CurrentCell != null)
                {
                    jaldemex.entity.PidBean pidBean = (jaldemex.entity.PidBean)dataGridView_fenqun_qq[0, dataGridView_fenqun_qq.CurrentCell.RowIndex].Tag;
                    remove_pid_qq(pidBean.pid_id);

                    string count_str = "";
                    this.load_follow(out count_str);

                    LogUtil.log_call(this, "手动删除-成功");
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.method_268()-exception-" + exception.ToString());
            }
        }

        /// <summary>
        /// Does the same as pid_qq_del_none for the WeChat pid grid, using remove_pid_weixin.
        /// </summary>
        private void pid_weixin_del_none(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView_fenqun_weixin.CurrentCell != null)
                {
                    jaldemex.entity.PidBean pidBean = (jaldemex.entity.PidBean)dataGridView_fenqun_weixin[0, dataGridView_fenqun_weixin.CurrentCell.RowIndex].Tag;
                    remove_pid_weixin(pidBean.pid_id);

                    string count_str = "";
                    this.load_follow(out count_str);

                    LogUtil.log_call(this, "手动删除-成功");
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.method_268()-exception-" + exception.ToString());
            }
        }

        /// <summary>
        /// Saves the config, then removes the selected Weibo account by user_name from the grid and
        /// the database.
        /// </summary>
        private void weibo_del_none(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView_weibo.CurrentCell != null)
                {
                    ConfigUtil.save_config(this);
                    jaldemex.entity.WeiboBean weiboBean = (jaldemex.entity.WeiboBean)dataGridView_weibo[0, dataGridView_weibo.CurrentCell.RowIndex].Tag;
                    this.remove_weibo(weiboBean.user_name);
                    LogUtil.log_call(this, "手动删除-微博队列删除成功");
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.method_268()-exception-" + exception.ToString());
            }
        }

        /// <summary>
        /// Sends the selected queue item right away through send_tag. The return value is ignored,
        /// and send_tag removes the item from the queue in every outcome it reaches.
        /// </summary>
        private void send_item_send(object sender, EventArgs e)
        {
            try
            {
                if (dataGridViewFollowSnd.CurrentCell != null)
                {
                    SendItem sendItem = (SendItem)dataGridViewFollowSnd[0, dataGridViewFollowSnd.CurrentCell.RowIndex].Tag;
                    send_tag(sendItem);
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.method_269()-exception-" + exception.ToString());
            }
        }

        /// <summary>
        /// Processes one queued item and always tries to remove it from the queue. It returns false
        /// when the item is skipped: empty content, no link while link-only sending is checked,
        /// already sent, a blocked link word or a blocked seller. Otherwise it returns true,
        /// including when an exception is swallowed, because the final remove_send still runs. A
        /// status below 1 means the content may be sent; statuses 1 to 4 name the reason for
        /// skipping.
        /// </summary>
        public bool send_tag(SendItem sendItem)
        {
            try
            {
                // The message text for a queued item lives at
                // follow_path\<create_date_str>\content_send.txt, so the folder name and
                // create_date_str must match.
                string text = UtilFile.read_str(this.appBean.follow_path + "\\" + sendItem.create_date_str + "\\content_send.txt");
                if (string.IsNullOrEmpty(text))
                {
                    LogUtil.log_call(this, "发送队列的顺序清单出现问题");
                    this.remove_send(sendItem.create_date_str);
                    return false;
                }
                // The text is formatted by parseContentWenan first, then copyImgContent resolves
                // images against this item's folder, and only then is it parsed into a
                // ContentItem. The later steps depend on the earlier ones.
                text = jaldemex.util.UrlUtil.parseContentWenan(this, text);
                text = jaldemex.util.UrlUtil.copyImgContent(this, text, sendItem.create_date_str);
                jaldemex.entity.ContentItem contentItem = jaldemex.util.UrlUtil.parseContent(this, text, null, this.checkBox_qunfa_pid.Checked, true, 0);
                // Only when checkBox_qunfa_link is checked, content whose parse found no URLs is
                // dropped. Example: plain text with no link is removed and false is returned.
                if ((contentItem.urlList == null || contentItem.urlList.Count == 0) && this.checkBox_qunfa_link.Checked)
                {
                    LogUtil.log_call(this, "没有链接不发送");
                    this.remove_send(sendItem.create_date_str);
                    return false;
                }
                if (contentItem.status < 1)
                {
                    if (!string.IsNullOrEmpty(contentItem.num_iid))
                    {
                        string msg = "";
                        // The repeat limit comes from textBox_qunfa_times. If the text is not an
                        // integer, int.Parse throws, the exception is ignored and the limit stays
                        // at 1.
                        int limit = 1;
                        try
                        {
                            limit = int.Parse(this.textBox_qunfa_times.Text.Trim());
                        }
                        catch (Exception) { }
                        // query_send_item looks up earlier sends of this num_iid with the limit.
                        // Any returned row means the item is skipped. Example: with the limit at 2
                        // and one matching row, the item is skipped.
                        ArrayList arrayList = this.sendSqlUtil.query_send_item(contentItem.num_iid, limit, out msg);
                        if (arrayList.Count > 0)
                        {
                            LogUtil.log_call(this, limit + "次,已经发送者，不重复发送");
                            this.remove_send(sendItem.create_date_str);
                            return false;
                        }
                    }
                    // QQ gets the text returned by template_qq, filled with the QQ pid from
                    // PidUtil and appBean.qq_template. The original text is passed along too.
                    if (this.checkBox_qunfa_qq_boolean.Checked)
                    {
                        LogUtil.log_call(this, "========qq替换pid");
                        string text_qq = jaldemex.util.UrlUtil.template_qq(this, contentItem, jaldemex.util.PidUtil.get_qq_com_pid_call(this, this.appBean.member_id), this.checkBox_qunfa_pid.Checked, this.appBean.qq_template);
                        LogUtil.log_call(this, "替换pid完成");
                        jaldemex.util.QqUtil.send(this, text_qq, text, contentItem.url_type);
                    }
                    // For WeChat, parseContent_weixin and template_qq work on contentItem, and
                    // send then reads content_weixin, content_weixin_img and imgList from it. The
                    // WeChat pid is fetched from PidUtil separately for each call.
                    if (this.checkBox_qunfa_weixin_boolean.Checked)
                    {
                        jaldemex.util.UrlUtil.parseContent_weixin(this, contentItem, jaldemex.util.PidUtil.get_weixin_pid_call(this, this.appBean.member_id), this.checkBox_qunfa_pid.Checked);
                        jaldemex.util.UrlUtil.template_qq(this, contentItem, jaldemex.util.PidUtil.get_weixin_pid_call(this, this.appBean.member_id), this.checkBox_qunfa_pid.Checked, this.appBean.weixin_template);
                        LogUtil.log_call(this, "开始发送信息");
                        jaldemex.util.WeixinUtil.send(this, contentItem.content_weixin, contentItem.content_weixin_img, contentItem.imgList, text, contentItem.url_type);
                    }
                    // Weibo goes through the same contentItem steps as WeChat, with the Weibo pid
                    // and weibo_template. It runs after the WeChat block, so the content_weixin
                    // fields are filled again before WeiboUtil.send reads them.
                    if (this.checkBox_qunfa_weibo_boolean.Checked)
                    {
                        jaldemex.util.UrlUtil.parseContent_weixin(this, contentItem, jaldemex.util.PidUtil.get_weibo_pid_call(this, this.appBean.member_id), this.checkBox_qunfa_pid.Checked);
                        jaldemex.util.UrlUtil.template_qq(this, contentItem, jaldemex.util.PidUtil.get_weibo_pid_call(this, this.appBean.member_id), this.checkBox_qunfa_pid.Checked, this.appBean.weibo_template);
                        LogUtil.log_call(this, "微博开始发送信息");
                        jaldemex.util.WeiboUtil.send(this, contentItem.content_weixin, contentItem.content_weixin_img, contentItem.imgList, text, contentItem.url_type);
                    }
                    // The num_iid is recorded only after the enabled platforms have been sent to,
                    // so the next query_send_item counts this send. Items with no num_iid are
                    // never recorded.
                    if (!string.IsNullOrEmpty(contentItem.num_iid))
                    {
                        // text is reused here only as the out target for the insert message. The
                        // message content is no longer needed at this point.
                        text = "";
                        this.sendSqlUtil.insert_item(contentItem.num_iid, out text);
                    }
                }
                else
                {
                    if (contentItem.status == 1)
                    {
                        LogUtil.log_call(this, "营销转链已经发送过，不重复发送");
                        this.remove_send(sendItem.create_date_str);
                        return false;
                    }
                    if (contentItem.status == 2)
                    {
                        LogUtil.log_call(this, "屏蔽链接词，不发送");
                        this.remove_send(sendItem.create_date_str);
                        return false;
                    }
                    if (contentItem.status == 3)
                    {
                        LogUtil.log_call(this, "屏蔽商家卖家，不发送");
                        this.remove_send(sendItem.create_date_str);
                        return false;
                    }
                    if (contentItem.status == 4)
                    {
                        // Status 4 rereads the limit only to put it in the log message, with the
                        // same fallback to 1.
                        int limit = 1;
                        try
                        {
                            limit = int.Parse(this.textBox_qunfa_times.Text.Trim());
                        }
                        catch (Exception) { }
                        LogUtil.log_call(this, limit + "次,已经发送者，不重复发送");
                        this.remove_send(sendItem.create_date_str);
                        return false;
                    }
                }
            }
            catch (Exception) { }
            // Every path that does not return early ends here. The item is removed in its own try
            // block, so a failure while sending still leaves it off the queue.
            try
            {
                this.remove_send(sendItem.create_date_str);
            }
            catch (Exception) { }
            return true;
        }

        /// <summary>
        /// Empties the whole send queue: the database rows, the grid, every subfolder of
        /// follow_path deleted recursively, then every file directly inside it. The follow_path
        /// folder itself is kept. If follow_path does not exist, only the database and grid are
        /// cleared.
        /// </summary>
        private void buttonFwSndDelAll_Click(object sender, EventArgs e)
        {
            try
            {
                string str;
                this.sendSqlUtil.delete_send_all(out str);
                this.dataGridViewFollowSnd.Rows.Clear();

                if (Directory.Exists(this.appBean.follow_path))
                {
                    var directories = Directory.GetDirectories(this.appBean.follow_path);
                    foreach (var dir in directories)
                    {
                        Directory.Delete(dir, true);
                    }

                    //删除文件
                    var files = Directory.GetFiles(this.appBean.follow_path);
                    foreach (var file in files)
                    {
                        File.Delete(file);
                    }
                }
                LogUtil.log_call(this, "发送队列清空成功");
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.buttonFwSndDelAll_Click()" + exception.ToString());
            }
        }

        /// <summary>
        /// Removes Weibo accounts by repeatedly taking the first grid row and calling remove_weibo
        /// on its user_name. The loop ends only when the grid has no rows.
        /// </summary>
        private void buttonWeiboDelAll_Click(object sender, EventArgs e)
        {
            try
            {
                while (dataGridView_weibo.Rows.Count > 0)
                {
                    jaldemex.entity.WeiboBean weiboBean = (jaldemex.entity.WeiboBean)dataGridView_weibo[0, 0].Tag;
                    this.remove_weibo(weiboBean.user_name);
                }
                LogUtil.log_call(this, "清空微博账号队列成功");
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "CmForm.buttonWeiboDelAll_Click()" + exception.ToString());
            }
        }

        /// <summary>
        /// Removes the first grid row whose SendItem has this create_date_str, deletes its database
        /// entry, then deletes its folder recursively. The folder is kept when create_date_str is
        /// empty, so the whole follow_path folder is never deleted. Called off the UI thread, it
        /// waits for the UI thread through Invoke.
        /// </summary>
        public void remove_send(string create_date_str)
        {
            try
            {
                if (!dataGridViewFollowSnd.InvokeRequired)
                {
                    // The i <= 0 condition makes the loop body run at least once, and the Count
                    // check inside breaks straight away on an empty grid.
                    for (int i = 0; i <= 0 || i < dataGridViewFollowSnd.Rows.Count; i++)
                    {
                        if (dataGridViewFollowSnd.Rows.Count == 0)
                        {
                            break;
                        }
                        if (create_date_str.Equals(((SendItem)dataGridViewFollowSnd[0, i].Tag).create_date_str))
                        {
                            SendItem sendItem = (SendItem)dataGridViewFollowSnd[0, i].Tag;
                            // The loop breaks after the first match, so only one row is removed
                            // even if several rows share a create_date_str.
                            dataGridViewFollowSnd.Rows.RemoveAt(i);

                            string text = "";
                            this.sendSqlUtil.delete_send_create(sendItem.create_date_str, out text);

                            if (string.IsNullOrEmpty(sendItem.create_date_str))
                            {
                                break;
                            }
                            Directory.Delete(this.appBean.follow_path + "\\" + sendItem.create_date_str, true);
                            break;
                        }
                    }
                    // Row headers are renumbered from 1 after a removal. Example: removing the
                    // second of three rows leaves headers 1 and 2.
                    for (int j = 0; j < dataGridViewFollowSnd.Rows.Count; j++)
                    {
                        dataGridViewFollowSnd.Rows[j].HeaderCell.Value = j + 1 + "";
                    }
                }
                else
                {
                    RemoveByNameDelegate method = new RemoveByNameDelegate(remove_send);
                    object[] args = { create_date_str };
                    Invoke(method, args);
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "RemoveSend()-" + exception.ToString());
            }
        }

        /// <summary>
        /// Removes the first Weibo grid row whose WeiboBean has this user_name, together with its
        /// database entry, and renumbers the headers from 1. It follows the same thread rule as
        /// remove_send. When no row matches, nothing is removed, but the headers are still
        /// renumbered.
        /// </summary>
        public void remove_weibo(string user_name)
        {
            try
            {
                if (!dataGridView_weibo.InvokeRequired)
                {
                    for (int i = 0; i <= 0 || i < dataGridView_weibo.Rows.Count; i++)
                    {
                        if (dataGridView_weibo.Rows.Count == 0)
                        {
                            break;
                        }
                        if (user_name.Equals(((jaldemex.entity.WeiboBean)dataGridView_weibo[0, i].Tag).user_name))
                        {
                            jaldemex.entity.WeiboBean weiboBean = (jaldemex.entity.WeiboBean)dataGridView_weibo[0, i].Tag;
                            dataGridView_weibo.Rows.RemoveAt(i);
                            string text = "";

                            this.sendSqlUtil.delete_weibo(weiboBean.user_name, out text);
                            break;
                        }
                    }
                    for (int j = 0; j < dataGridView_weibo.Rows.Count; j++)
                    {
                        dataGridView_weibo.Rows[j].HeaderCell.Value = j + 1 + "";
                    }
                }
                else
                {
                    RemoveByNameDelegate method = new RemoveByNameDelegate(remove_weibo);
                    object[] args = { user_name };
                    Invoke(method, args);
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "RemoveSend()-" + exception.ToString());
            }
        }

        /// <summary>
        /// Removes the first QQ pid row whose PidBean has this pid_id and deletes that pid from the
        /// database with delete_pid. It then renumbers the headers, and it runs through Invoke when
        /// called off the UI thread.
        /// </summary>
        public void remove_pid_qq(int pid_id)
        {
            try
            {
                if (!dataGridView_fenqun_qq.InvokeRequired)
                {
                    for (int i = 0; i <= 0 || i < dataGridView_fenqun_qq.Rows.Count; i++)
                    {
                        if (dataGridView_fenqun_qq.Rows.Count == 0)
                        {
                            break;
                        }
                        if (pid_id == ((jaldemex.entity.PidBean)dataGridView_fenqun_qq[0, i].Tag).pid_id)
                        {
                            jaldemex.entity.PidBean pidBean = (jaldemex.entity.PidBean)dataGridView_fenqun_qq[0, i].Tag;
                            dataGridView_fenqun_qq.Rows.RemoveAt(i);
                            string text = "";

                            this.sendSqlUtil.delete_pid(pidBean.pid_id, out text);
                            break;
                        }
                    }
                    for (int j = 0; j < dataGridView_fenqun_qq.Rows.Count; j++)
                    {
                        dataGridView_fenqun_qq.Rows[j].HeaderCell.Value = j + 1 + "";
                    }
                }
                else
                {
                    RemoveByIdDelegate method = new RemoveByIdDelegate(remove_pid_qq);
                    object[] args = { pid_id };
                    Invoke(method, args);
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "RemovePid()-" + exception.ToString());
            }
        }

        /// <summary>
        /// Does the same as remove_pid_qq for the WeChat pid grid. Both grids use the same
        /// delete_pid call, keyed by pid_id.
        /// </summary>
        public void remove_pid_weixin(int pid_id)
        {
            try
            {
                if (!dataGridView_fenqun_weixin.InvokeRequired)
                {
                    for (int i = 0; i <= 0 || i < dataGridView_fenqun_weixin.Rows.Count; i++)
                    {
                        if (dataGridView_fenqun_weixin.Rows.Count == 0)
                        {
                            break;
                        }
                        if (pid_id == ((jaldemex.entity.PidBean)dataGridView_fenqun_weixin[0, i].Tag).pid_id)
                        {
                            jaldemex.entity.PidBean pidBean = (jaldemex.entity.PidBean)dataGridView_fenqun_weixin[0, i].Tag;
                            dataGridView_fenqun_weixin.Rows.RemoveAt(i);
                            string text = "";

                            this.sendSqlUtil.delete_pid(pidBean.pid_id, out text);
                            break;
                        }
                    }
                    for (int j = 0; j < dataGridView_fenqun_weixin.Rows.Count; j++)
                    {
                        dataGridView_fenqun_weixin.Rows[j].HeaderCell.Value = j + 1 + "";
                    }
                }
                else
                {
                    RemoveByIdDelegate method = new RemoveByIdDelegate(remove_pid_weixin);
                    object[] args = { pid_id };
                    Invoke(method, args);
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "RemovePid()-" + exception.ToString());
            }
        }

        /// <summary>
        /// Creates an empty copy_content_send.txt in the item's folder under app_path plus the
        /// configured follow path. File.Create empties any existing file of that name. The folder
        /// must already exist, and no exception is caught here.
        /// </summary>
        private void create_copy_content_send(string create_date_str)
        {
            FileStream fileStream = File.Create(this.app_path + com.jaldemex.Constants.config_follow_path + "\\" + create_date_str + "\\copy_content_send.txt");
            fileStream.Close();
            fileStream.Dispose();
        }

        /// <summary>
        /// Always returns true. When the window's title contains the given text and its class name
        /// is exactly TTalkWindow, it stores the handle in appBean.weixin_win_id. Otherwise it
        /// changes nothing.
        /// </summary>
        public bool check_weixin_window(IntPtr hWnd, IntPtr lParam)
        {
            StringBuilder title = new StringBuilder(256);
            GetWindowText(hWnd, title, title.Capacity);
            if (title.ToString() != string.Empty && title.ToString().Contains("阿里旺旺"))
            {
                StringBuilder class_name = new StringBuilder(2000);
                GetClassName(hWnd, class_name, 2000);
                if (!"TTalkWindow".Equals(class_name.ToString()))
                {
                    return true;
                }
                appBean.weixin_win_id = hWnd;
                return true;
            }
            return true;
        }

        /// <summary>
        /// Each of these selection handlers passes its own fixed code, 2, 4, 5 or 3, to the shared
        /// CmsUtil handler.
        /// </summary>
        private void comboBox_qq_tongyong_danyuan_SelectedIndexChanged(object sender, EventArgs e)
        {
            CmsUtil.comboBoxBrdgPUnit_SelectedIndexChanged(this, 2);
        }

        private void comboBox_weixin_tongyong_danyuan_SelectedIndexChanged(object sender, EventArgs e)
        {
            CmsUtil.comboBoxBrdgPUnit_SelectedIndexChanged(this, 4);
        }

        private void comboBox_weibo_tongyong_danyuan_SelectedIndexChanged(object sender, EventArgs e)
        {
            CmsUtil.comboBoxBrdgPUnit_SelectedIndexChanged(this, 5);
        }

        private void comboBox_qq_queqiao_danyuan_SelectedIndexChanged(object sender, EventArgs e)
        {
            CmsUtil.comboBoxBrdgPUnit_SelectedIndexChanged(this, 3);
        }

        /// <summary>
        /// When the stored cookie fails the login check, this marks the login status false and
        /// starts a login with code 1. Otherwise it asks AlimamaAdUtil to update the pid, passing
        /// the form and code 3.
        /// </summary>
        private void linkLabel_get_qq_guangg_queqiao_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (!AlimamaUtil.check_login(this.appBean.taoke_cookie))
                {
                    LogUtil.log_call(this, "阿里妈妈没有登录，请先登录");
                    this.appBean.alimama_login_status = false;
                    AlimamaLogin.login(this, 1);
                }
                else
                {
                    LogUtil.log_call(this, "卷皮，一淘，百川转链，或没有选择活动时，只有自动推广位");
                    AlimamaAdUtil.updAliPid(new object[]
                    {
                        this,
                        3
                    });
                }
            }
            catch (Exception exception)
            {
                LogUtil.log_call(this, "AliSpecialActivityForm.alimama_login_Click()-" + exception.ToString());
            }
        }
    }
}
