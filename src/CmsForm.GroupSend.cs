/*
 * Runs the main window of the promoter tool. It rebuilds sign-in and group-send text from
 * characters that arrive one per window message, toggles background jobs from buttons, loads the
 * QQ group and WeChat lists from disk, and runs the timed group-send loop. Messages 1125 and 1135
 * both append to char_message and hand the finished text to a login callback, while 1126 collects
 * into char_message_qq and sends it to a group. The start button checks the promotion slots,
 * copies textbox settings into appBean and starts gengfa_qunfa on a background thread, which the
 * same button later aborts. appBean is the shared state that every handler reads and writes.
 */
using jaldemex.dao;
using jaldemex.model;
using jaldemex.util;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace jaldemex
{
	public partial class CmsForm : BaseForm
	{
		/// <summary>
		/// Text arrives one character per message. A zero LParam means WParam holds the next char,
		/// and a non-zero LParam ends the string and carries a result code. Example: messages with
		/// WParam 'a' and 'b', then LParam 5, call the handler with code 5 and text "ab". The index
		/// is reset after dispatch so the next string starts at 0. Any exception is only logged, so
		/// message handling keeps going.
		/// </summary>
		protected override void DefWndProc(ref Message message)
		{
			try
			{
				// 1125 and 1135 write to the same char_message buffer and index, so their strings
				// must not arrive interleaved.
				if (message.Msg == 1125)
				{
					if (message.LParam == IntPtr.Zero)
					{
						this.char_message[this.char_message_int] = (char)(int)message.WParam;
						this.char_message_int++;
					}
					else
					{
						int loginCode = message.LParam.ToInt32();
						// Encoding the first char_message_int chars to UTF-16 bytes and decoding
						// them again yields exactly those characters as a string.
						AlimamaLogin.log_login(this, loginCode, this.unicodeEncoding.GetString(this.unicodeEncoding.GetBytes(this.char_message, 0, this.char_message_int)), 1);
						this.char_message_int = 0;
					}
				}
				else if (message.Msg != 1135)
				{
					if (message.Msg == 1126)
					{
						if (message.LParam == IntPtr.Zero)
						{
							this.char_message_qq[this.char_message_int_qq] = (char)(int)message.WParam;
							this.char_message_int_qq++;
						}
						else
						{
							string groupMessage = this.unicodeEncoding.GetString(this.unicodeEncoding.GetBytes(this.char_message_qq, 0, this.char_message_int_qq));
							this.char_message_int_qq = 0;
							// The group text is handed to QQqunUtil.sendGroup only once the
							// terminating message arrives, and its counter is reset first so the
							// next message starts fresh.
							QQqunUtil.sendGroup(this, groupMessage);
						}
					}
					else
					{
						// Every other message goes to the default handler, so normal window
						// behaviour is kept.
						base.DefWndProc(ref message);
					}
				}
				else if (message.LParam == IntPtr.Zero)
				{
					this.char_message[this.char_message_int] = (char)(int)message.WParam;
					this.char_message_int++;
				}
				else
				{
					// 1135 completes through WeiboLogin instead of AlimamaLogin and otherwise
					// mirrors the 1125 branch.
					int weiboCode = message.LParam.ToInt32();
					jaldemex.util.WeiboLogin.log_login(this, weiboCode, this.unicodeEncoding.GetString(this.unicodeEncoding.GetBytes(this.char_message, 0, this.char_message_int)), 1);
					this.char_message_int = 0;
				}
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, "窗口发来消息出错:" + ex.ToString());
			}
		}

		private void TabPageRefresh()
		{
			// Repaints every page of the four tab controls. Resize calls this so the pages redraw
			// at the new size.
			foreach (TabPage tabPage in this.tabControlMain.TabPages)
			{
				tabPage.Refresh();
			}
			foreach (TabPage tabPage2 in this.tabControl_qunfa.TabPages)
			{
				tabPage2.Refresh();
			}
			foreach (TabPage tabPage3 in this.tabControl_tools.TabPages)
			{
				tabPage3.Refresh();
			}
			foreach (TabPage tabPage4 in this.tabControl_tools_common.TabPages)
			{
				tabPage4.Refresh();
			}
		}

		private void FormEx_Resize(object sender, EventArgs e)
		{
			this.TabPageRefresh();
		}

		private void panel2_Paint(object sender, PaintEventArgs e)
		{
		}

		private void button2_Click_1(object sender, EventArgs e)
		{
		}

		private void panelTop_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// A double-click on the top panel toggles between maximized and normal size.
			if (base.WindowState == FormWindowState.Maximized)
			{
				base.WindowState = FormWindowState.Normal;
				return;
			}
			base.WindowState = FormWindowState.Maximized;
		}

		private void panelTop_MouseMove(object sender, MouseEventArgs e)
		{
			// The form's own mouse handling runs first, then the cursor position goes to
			// SystemButtonManager with the matching operation.
			base.OnMouseMove(e);
			this.SystemButtonManager.ProcessMouseOperate(e.Location, MouseOperate.Move);
		}

		private void panelTop_MouseUp(object sender, MouseEventArgs e)
		{
			base.OnMouseUp(e);
			this.SystemButtonManager.ProcessMouseOperate(e.Location, MouseOperate.Up);
		}

		private void panelTop_MouseLeave(object sender, EventArgs e)
		{
			base.OnMouseLeave(e);
			// Leave carries no position, so Point.Empty is passed.
			this.SystemButtonManager.ProcessMouseOperate(Point.Empty, MouseOperate.Leave);
		}

		private void panelTop_MouseHover(object sender, EventArgs e)
		{
		}

		private void panelTop_MouseEnter(object sender, EventArgs e)
		{
		}

		private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
		}

		private void FormEx_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing only hides the window and cancels the close, so the process keeps running
			// with its tray icon. The exit handler below is what ends the process.
			base.Hide();
			e.Cancel = true;
		}

		private void notifyIcon1_MouseClick(object sender, MouseEventArgs e)
		{
			try
			{
				if (e.Button == MouseButtons.Left)
				{
					// Only a left click restores and shows the hidden window.
					base.Activate();
					this.Visible = true;
					base.WindowState = FormWindowState.Normal;
				}
			}
			catch (Exception)
			{
			}
		}

		private void contextMenuStripTask_Opening(object sender, CancelEventArgs e)
		{
		}

		private void exit(object sender, EventArgs e)
		{
			// Configuration is saved and the tray icon hidden before Environment.Exit, because the
			// exit skips the FormClosing handler's hide-and-cancel path.
			ConfigUtil.save_config(this);
			this.notifyIcon_task.Visible = false;
			Environment.Exit(0);
		}

		private void linkLabel1_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("https://shop.example");
		}

		private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("https://shop.example");
		}

		private void button_tools_test_get_cookie_Click(object sender, EventArgs e)
		{
			// alimama_cookie_put_url_status both records the state and picks the branch. When
			// false, it starts TestUtil.put_alimama_cookie_url on a background thread with this
			// form as argument. When true, it only resets the button look and clears the flag.
			if (!this.appBean.alimama_cookie_put_url_status)
			{
				this.button_tools_test_get_cookie.Text = "上传获取推广位链接程序中";
				this.button_tools_test_get_cookie.BackColor = Color.Gray;
				this.button_tools_test_get_cookie.ForeColor = Color.Black;
				this.appBean.alimama_cookie_put_url_status = true;
				new Thread(new ParameterizedThreadStart(TestUtil.put_alimama_cookie_url))
				{
					IsBackground = true
				}.Start(this);
				return;
			}
			this.button_tools_test_get_cookie.Text = "上传获取推广位链接功能";
			this.button_tools_test_get_cookie.UseVisualStyleBackColor = true;
			this.button_tools_test_get_cookie.BackColor = Color.Green;
			this.button_tools_test_get_cookie.ForeColor = Color.White;
			this.appBean.alimama_cookie_put_url_status = false;
		}

		private void button_cms_click_apply_Click(object sender, EventArgs e)
		{
			// Passes 1 to CmsUtil when apply_taoke_url_status is off and 0 when it is on.
			if (!this.appBean.apply_taoke_url_status)
			{
				CmsUtil.cms_apply_taoke_url(this, 1);
				return;
			}
			CmsUtil.cms_apply_taoke_url(this, 0);
		}

		private void linkLabelGetPromot_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The stored cookie is checked first. An invalid cookie clears
				// alimama_login_status and starts the login flow instead of updating slots.
				if (!AlimamaUtil.check_login(this.appBean.taoke_cookie))
				{
					LogUtil.log_call(this, "需要联盟Cookie授权!");
					this.appBean.alimama_login_status = false;
					AlimamaLogin.login(this, 1);
				}
				else
				{
					LogUtil.log_call(this, "更新联盟推广位(较耗时,请耐心等待3-6分钟)!");
					// updAliPid takes the form and mode packed into one object array.
					AlimamaAdUtil.updAliPid(new object[]
					{
						this,
						1
					});
				}
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, "联盟推广位更新出错:" + ex.ToString());
			}
		}

		private void trackBarAlimama_ValueChanged(object sender, EventArgs e)
		{
			// The value is written straight into appBean, so it takes effect without saving the
			// configuration.
			this.label6.Text = "请求联盟间隔:" + this.trackBarAlimama.Value;
			this.appBean.alimama_request_url_time = this.trackBarAlimama.Value;
		}

		private void trackBarAlimama_Scroll(object sender, EventArgs e)
		{
		}

		private void comboBoxCmPUnit_SelectedIndexChanged(object sender, EventArgs e)
		{
			CmsUtil.comboBoxBrdgPUnit_SelectedIndexChanged(this, 1);
		}

		private void buttonLoginAlimama2_Click(object sender, EventArgs e)
		{
			try
			{
				if (AlimamaUtil.check_login(this.appBean.taoke_cookie))
				{
					LogUtil.log_call(this, "联盟已成功登陆!");
				}
				else
				{
					this.appBean.alimama_login_status = false;
					AlimamaLogin.login(this, 1);
				}
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, "联盟登陆授权出错:" + ex.ToString());
			}
		}

		private void buttonSaveConfig_Click(object sender, EventArgs e)
		{
			ConfigUtil.save_config(this);
		}

		private void timer_kouling_Tick(object sender, EventArgs e)
		{
		}

		private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start("https://shop.example");
		}

		private void button_qunfa_open_mulu_Click(object sender, EventArgs e)
		{
			// Opens the folder that holds the group launchers.
			System.Diagnostics.Process.Start(this.appBean.qqquan_path);
		}

		private void buttonOpenUUHP_Click(object sender, EventArgs e)
		{
			System.Diagnostics.Process.Start("https://shop.example");
		}

		private void open_qq_qun_list()
		{
			try
			{
				// Goes through the groups in list order and looks for a window whose title exactly
				// equals the group name. If none exists, it launches qqquan_path\<name>.exe, waits
				// 800 ms and brings the window forward if it has appeared. A failed launch is
				// swallowed, so the remaining groups are still tried.
				foreach (string qun_name in this.appBean.qqqun_list)
				{
					IntPtr intPtr = CmsForm.FindWindow(null, qun_name);
					int num = 0;
					if (intPtr == IntPtr.Zero)
					{
						try
						{
							System.Diagnostics.Process.Start(this.appBean.qqquan_path + "\\" + qun_name + ".exe");
						}
						catch
						{
						}
						Thread.Sleep(800);
						intPtr = CmsForm.FindWindow(null, qun_name);
						if (intPtr != IntPtr.Zero)
						{
							CmsForm.SetForegroundWindow(intPtr);
						}
						if (num > 2)
						{
							break;
						}
					}
					// Pauses 800 ms between groups, whether or not a launch was needed.
					Thread.Sleep(800);
				}
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, "群发打开出错：" + ex.ToString());
			}
		}

		private void button_qunfa_open_qun_Click(object sender, EventArgs e)
		{
			// Runs on its own thread so the 800 ms sleeps per group do not block the UI.
			new Thread(new ThreadStart(this.open_qq_qun_list)).Start();
		}

		private void load_weixin_qun_list()
		{
			try
			{
				// Reloads weixin_list from file, then rebuilds the grid with one row per entry.
				// Indexing by num works because the rows were just cleared, so the new rows start
				// at 0. Header numbers are 1-based.
				this.load_weixin_list();
				this.dataGridView_qunfa_weixin_list.Rows.Clear();
				int num = 0;
				foreach (string text in this.appBean.weixin_list)
				{
					DataGridViewRow dataGridViewRow = new DataGridViewRow();
					this.dataGridView_qunfa_weixin_list.Rows.Add(dataGridViewRow);
					this.dataGridView_qunfa_weixin_list.Rows[num].HeaderCell.Value = num + 1 + "";
					this.dataGridView_qunfa_weixin_list[0, num].Value = text;
					num++;
				}
			}
			catch (Exception)
			{
			}
		}

		private void load_qq_qun_list()
		{
			try
			{
				// Merges the saved order with the .exe files found in qqquan_path. Saved names
				// with no matching file are dropped, and new file names are appended at the end.
				// Example: saved order B, A, C with files A.exe, B.exe and D.exe gives B, A, D.
				this.appBean.qqqun_list = new ArrayList();
				this.load_qq_qun_shunxu();
				this.dataGridView_qunfa_qq_list.Rows.Clear();
				// GetFiles returns full paths, so the folder part is cut off below.
				string[] files = System.IO.Directory.GetFiles(this.appBean.qqquan_path);
				ArrayList arrayList = new ArrayList();
				string text = null;
				for (int i = 0; i < files.Length; i++)
				{
					string file = files[i];
					if (file.EndsWith(".exe"))
					{
						string file_name = System.IO.Path.GetFileName(file);
						// Keeps the text before the first ".exe", so "Group1.exe" becomes
						// "Group1".
						text = file_name.Substring(0, file_name.IndexOf(".exe"));
						arrayList.Add(text);
					}
				}
				// Walking backwards lets RemoveAt run without skipping the entry that shifts into
				// the removed slot.
				for (int i = this.appBean.qqqun_list.Count - 1; i >= 0; i--)
				{
					string str = (string)this.appBean.qqqun_list[i];
					bool found = false;
					foreach (string a in arrayList)
					{
						if (str.Equals(a))
						{
							found = true;
						}
					}
					if (!found)
					{
						this.appBean.qqqun_list.RemoveAt(i);
					}
				}
				foreach (string name in arrayList)
				{
					bool found = false;
					foreach (string a in this.appBean.qqqun_list)
					{
						if (name.Equals(a))
						{
							found = true;
						}
					}
					if (!found)
					{
						this.appBean.qqqun_list.Add(name);
					}
				}
				int num = 0;
				foreach (string qun_name in this.appBean.qqqun_list)
				{
					DataGridViewRow dataGridViewRow = new DataGridViewRow();
					this.dataGridView_qunfa_qq_list.Rows.Add(dataGridViewRow);
					this.dataGridView_qunfa_qq_list.Rows[num].HeaderCell.Value = num + 1 + "";
					this.dataGridView_qunfa_qq_list[0, num].Value = qun_name;
					// Every group starts with the same status text in the second column.
					this.dataGridView_qunfa_qq_list[1, num].Value = "请发送";
					num++;
				}
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, "载入本机qq群出错：" + ex.ToString());
			}
		}

		private void load_qq_qun_shunxu()
		{
			try
			{
				// Reads one group name per line from a UTF-8 file, trimmed, with blank lines
				// skipped. A missing file leaves the list empty, so every group is then ordered as
				// the files were found.
				this.appBean.qqquan_shunxun_path = this.app_path + "dat\\群发\\qq群顺序.dat";
				this.appBean.qqqun_list = new ArrayList();
				if (System.IO.File.Exists(this.appBean.qqquan_shunxun_path))
				{
					System.IO.StreamReader streamReader = new System.IO.StreamReader(this.appBean.qqquan_shunxun_path, System.Text.Encoding.GetEncoding("utf-8"));
					string text = null;
					while ((text = streamReader.ReadLine()) != null)
					{
						if (!text.Trim().Equals(""))
						{
							this.appBean.qqqun_list.Add(text.Trim());
						}
					}
					streamReader.Close();
					streamReader.Dispose();
				}
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, "载入本机qq群顺序出错：" + ex.ToString());
			}
		}

		private void load_weixin_list()
		{
			try
			{
				// Reads the WeChat list in the same line format. A missing file leaves weixin_list
				// empty.
				this.appBean.weixin_path = this.app_path + "dat\\群发\\微信.dat";
				this.appBean.weixin_list = new ArrayList();
				if (System.IO.File.Exists(this.appBean.weixin_path))
				{
					System.IO.StreamReader streamReader = new System.IO.StreamReader(this.appBean.weixin_path, System.Text.Encoding.GetEncoding("utf-8"));
					string text = null;
					while ((text = streamReader.ReadLine()) != null)
					{
						if (!text.Trim().Equals(""))
						{
							this.appBean.weixin_list.Add(text.Trim());
						}
					}
					streamReader.Close();
					streamReader.Dispose();
				}
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, "载入本机qq群顺序出错：" + ex.ToString());
			}
		}

		private void button_qunfa_qq_shuaxin_Click(object sender, EventArgs e)
		{
			this.load_qq_qun_list();
		}

		private void button_qunfa_start_Click(object sender, EventArgs e)
		{
			// UserUtil.isQuanfa must approve before either starting or stopping.
			bool flag = UserUtil.isQuanfa(this);
			if (!flag)
			{
				return;
			}
			if (!this.appBean.qunfa_genfa_qunfa_status)
			{
				// Each check applies only when checkBox_qunfa_pid is ticked and that channel's
				// checkbox is on. An empty slot for the channel logs a hint and returns before any
				// state changes.
				if (this.checkBox_qunfa_pid.Checked && string.IsNullOrEmpty(PidUtil.get_qq_com_pid_call(this, null)) && this.checkBox_qunfa_qq_boolean.Checked)
				{
					LogUtil.log_call(this, "提示:手Q易购没有设置好渠道推广位!!!!");
					return;
				}
				if (this.checkBox_qunfa_pid.Checked && string.IsNullOrEmpty(PidUtil.get_qq_queqiao_pid_call(this, null)) && this.checkBox_qunfa_qq_boolean.Checked)
				{
					LogUtil.log_call(this, "提示:手Q雀桥没有设置好渠道推广位,大额无门槛优惠券无法领到,请添加手Q渠道推广位!!!!(推广->渠道推广,我的渠道推广位)");
					return;
				}
				if (this.checkBox_qunfa_pid.Checked && string.IsNullOrEmpty(PidUtil.get_weixin_pid_call(this, null)) && this.checkBox_qunfa_weixin_boolean.Checked)
				{
					LogUtil.log_call(this, "提示:微信口令没有设置好有效的推广位!!!");
					return;
				}
				if (this.checkBox_qunfa_pid.Checked && string.IsNullOrEmpty(PidUtil.get_weibo_pid_call(this, null)) && this.checkBox_qunfa_weibo_boolean.Checked)
				{
					LogUtil.log_call(this, "提示:微博口令没有设置好有效的推广位!!!");
					return;
				}
				// The running flag is set before the thread starts, so the next click takes the
				// stop branch.
				this.appBean.qunfa_genfa_qunfa_status = true;
				try
				{
					ConfigUtil.save_config(this);
					try
					{
						// Each unparsable field falls back to a default, which is also written
						// back to its textbox. Example: an interval of "abc" becomes 600000 ms and
						// the textbox shows "600". Valid entries are in seconds and multiplied by
						// 1000.
						this.appBean.send_coupon_num = int.Parse(this.textBox_qunfa_coupon.Text.Trim());
					}
					catch
					{
						this.appBean.send_coupon_num = 10;
						this.textBox_qunfa_coupon.Text = "10";
					}
					try
					{
						this.appBean.send_commission = float.Parse(this.textBox_qunfa_commission.Text.Trim());
					}
					catch
					{
						this.appBean.send_commission = 10f;
						this.textBox_qunfa_commission.Text = "10";
					}
					try
					{
						this.appBean.send_qunfa_times_jiange = int.Parse(this.textBox_qunfa_times_jiange.Text) * 1000;
					}
					catch
					{
						this.appBean.send_qunfa_times_jiange = 600000;
						this.textBox_qunfa_times_jiange.Text = "600";
					}
					try
					{
						this.appBean.send_qunfa_times = int.Parse(this.textBox_qunfa_times.Text);
					}
					catch
					{
						this.appBean.send_qunfa_times = 1;
						this.textBox_qunfa_times.Text = "1";
					}
					// The send loop runs on a background thread, so it cannot keep the process
					// alive at exit.
					this.thread_send = new Thread(new ThreadStart(this.gengfa_qunfa));
					this.thread_send.SetApartmentState(ApartmentState.MTA);
					this.thread_send.IsBackground = true;
					this.thread_send.Start();
					LogUtil.log_call(this, "群发发送开始!");
					this.button_qunfa_start.Text = "停止";
					this.button_qunfa_start.BackColor = Color.Gray;
					this.button_qunfa_start.ForeColor = Color.Black;
					return;
				}
				catch (Exception exception)
				{
					this.appBean.qunfa_genfa_qunfa_status = false;
					LogUtil.log_call(this, "CmForm.button_qunfa_start_Click()-" + exception.ToString());
					return;
				}
			}
			try
			{
				// The flag is cleared, then the thread is aborted. The abort ends gengfa_qunfa
				// with a ThreadAbortException.
				this.appBean.qunfa_genfa_qunfa_status = false;
				this.thread_send.Abort();
				LogUtil.log_call(this, "群发群发已停止!");
				this.button_qunfa_start.Text = "开始";
				this.button_qunfa_start.BackColor = Color.DodgerBlue;
				this.button_qunfa_start.ForeColor = Color.White;
			}
			catch (Exception)
			{
			}
		}

		private void gengfa_qunfa()
		{
			try
			{
				// Loops until aborted. Inside the allowed hours reported by TimeUtil.is_fa, it
				// sends the SendItem tagged on the first cell of the first row of
				// dataGridViewFollowSnd. After a successful send it waits for the textbox
				// interval, and when the queue is empty it polls every second. Outside the allowed
				// hours it logs the next allowed time once a second.
				while (true)
				{
					if (TimeUtil.is_fa(this))
					{
						try
						{
							if (this.dataGridViewFollowSnd.Rows.Count > 0)
							{
								SendItem sendItem = (SendItem)this.dataGridViewFollowSnd[0, 0].Tag;
								if (this.send_tag(sendItem))
								{
									try
									{
										// The interval textbox is read again on every cycle, so
										// edits apply without restarting. A value that cannot be
										// parsed waits 5 s instead.
										int millisecondsTimeout = int.Parse(this.textBox_qunfa_times_jiange.Text.Trim());
										Thread.Sleep(1000 * millisecondsTimeout);
									}
									catch (Exception)
									{
										Thread.Sleep(5000);
									}
								}
							}
							else
							{
								Thread.Sleep(1000);
							}
							continue;
						}
						catch (Exception ex)
						{
							// Exceptions whose text contains the thread-abort message are not
							// logged, so stopping through Abort stays quiet.
							if (!ex.ToString().Contains("线程正在被中止"))
							{
								LogUtil.log_call(this, "发送消息出错：" + ex.ToString());
							}
							continue;
						}
					}
					LogUtil.log_call(this, "当前禁止时间群发消息，请在" + TimeUtil.fa_time(this) + "时间后发送(时间控制页面可修改。)");
					Thread.Sleep(1000);
				}
			}
			catch (Exception ex2)
			{
				if (!ex2.ToString().Contains("线程正在被中止"))
				{
					LogUtil.log_call(this, "发送消息线程出错：" + ex2.ToString());
				}
			}
		}

		private bool check_qq_com_pid()
		{
            bool result;
            try
            {
                // Takes the values that StringUtil.subString finds after the t_sid":" and a_aid":"
                // markers in the get_qq_com_pid text.
                string item = this.get_qq_com_pid();
                this.appBean.qq_com_sid = StringUtil.subString(item, 0, "t_sid\":\"", "\"");
                this.appBean.qq_com_aid = StringUtil.subString(item, 0, "a_aid\":\"", "\"");
                // Any missing member_id, sid or aid returns false without touching qq_com_pid.
                if (this.appBean.member_id == null || this.appBean.member_id.Equals("") || this.appBean.qq_com_sid == null || this.appBean.qq_com_sid.Equals("") || this.appBean.qq_com_aid == null || this.appBean.qq_com_aid.Equals(""))
                {
                    LogUtil.log_call(this, "EID、SID、AID不能为空，请重置、或联系客服!");
                    result = false;
                }
                else
                {
                    // Builds the slot id as mm_<member_id>_<sid>_<aid>. For example, member 11,
                    // sid 22 and aid 33 give mm_11_22_33.
                    this.appBean.qq_com_pid = string.Concat(new string[]
			        {
			            "mm_",
			            this.appBean.member_id,
			            "_",
			            this.appBean.qq_com_sid,
			            "_",
			            this.appBean.qq_com_aid
			        });
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and reported as false.
                LogUtil.log_call(this, "检查手Q推广位出错:" + ex.ToString());
                result = false;
            }
            return result;
		}
	}
}
