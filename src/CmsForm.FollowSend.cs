/*
 * Handles one part of the main form: checks login before ad positions are fetched, clears and
 * sends rich content from embedded browser controls, converts links on a background thread,
 * captures the chat window list and saves it to a file, runs the follow-send loops, and inserts
 * tags into message templates. Most handlers first call UserUtil.isQuanfa and return without a
 * message when it fails. Handlers share state through appBean (login and send flags, the window
 * list, file paths, the collection interval) and through sendSqlUtil. The follow loops use
 * sendSqlUtil to skip items already recorded and to store new ones. All feedback goes through
 * LogUtil.log_call, using texts from StringResource.
 */
using mshtml;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using jaldemex.entity;
using jaldemex.util;

namespace jaldemex
{
	public partial class CmsForm : BaseForm
	{
		/// <summary>
		/// Checks the stored taoke cookie with AlimamaUtil.check_login. If the check fails, it
		/// clears alimama_login_status and opens AlimamaLogin in mode 1. Otherwise it passes this
		/// form and the code 4 to AlimamaAdUtil.updAliPid. Any exception is logged and not
		/// rethrown, so a failed request never reaches the UI thread.
		/// </summary>
		private void linkLabel_get_weixin_guanggao_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				if (!AlimamaUtil.check_login(this.appBean.taoke_cookie))
				{
					LogUtil.log_call(this, StringResource.Get(17400));
					this.appBean.alimama_login_status = false;
					AlimamaLogin.login(this, 1);
				}
				else
				{
					LogUtil.log_call(this, StringResource.Get(20442));
					AlimamaAdUtil.updAliPid(new object[] { this, 4 });
				}
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, StringResource.Get(17460) + ex.ToString());
			}
		}

		/// <summary>
		/// Follows the same login-then-fetch path as the handler above. Only the log text and the
		/// code passed to updAliPid (5 instead of 4) differ.
		/// </summary>
		private void linkLabel_get_weibo_guanggao_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				if (!AlimamaUtil.check_login(this.appBean.taoke_cookie))
				{
					LogUtil.log_call(this, StringResource.Get(17400));
					this.appBean.alimama_login_status = false;
					AlimamaLogin.login(this, 1);
				}
				else
				{
					LogUtil.log_call(this, StringResource.Get(20464));
					AlimamaAdUtil.updAliPid(new object[] { this, 5 });
				}
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, StringResource.Get(17460) + ex.ToString());
			}
		}

		/// <summary>
		/// Writes the form's current settings through ConfigUtil. This handler runs no isQuanfa
		/// check.
		/// </summary>
		private void button_save_config_qunfa_Click(object sender, EventArgs e)
		{
			ConfigUtil.save_config(this);
		}

		/// <summary>
		/// Empties the manual-send browser only when isQuanfa passes. If the document is not an
		/// MSHTML document, the as-cast yields null and the body access throws. The catch below
		/// logs that throw.
		/// </summary>
		private void button_qunfa_shoudong_qingkong_Click(object sender, EventArgs e)
		{
			bool flag = !UserUtil.isQuanfa(this);
			if (!flag)
			{
				try
				{
					(this.webBrowser_send_content.Document.DomDocument as IHTMLDocument2).body.innerHTML = "";
					LogUtil.log_call(this, StringResource.Get(17184));
				}
				catch (Exception ex)
				{
					LogUtil.log_call(this, StringResource.Get(17198) + ex.ToString());
				}
			}
		}

		/// <summary>
		/// Runs the manual send. It stops at the first failed precondition: empty content, then
		/// each missing channel PID. Only when every check passes is the HTML handed to QunfaUtil.
		/// </summary>
		private void button_qunfa_shoudong_fasong_Click(object sender, EventArgs e)
		{
			bool flag = !UserUtil.isQuanfa(this);
			if (!flag)
			{
				// Set before any validation, so the flag stays true even when one of the checks
				// below stops the send.
				this.appBean.send_status = true;
				string innerHtml = this.webBrowser_send_content.Document.Body.InnerHtml;
				// If there is no content, the handler logs and resets the body to an empty string,
				// so leftover markup such as a lone empty tag does not linger.
				if (string.IsNullOrEmpty(innerHtml))
				{
					LogUtil.log_call(this, StringResource.Get(19742));
					(this.webBrowser_send_content.Document.DomDocument as IHTMLDocument2).body.innerHTML = "";
				}
				else
				{
					// The PID checks apply only while checkBox_qunfa_pid is ticked. They run in a
					// fixed order: QQ com PID, then QQ queqiao PID (both need the QQ box), then
					// the WeChat PID. Only the first missing one is logged.
					if (this.checkBox_qunfa_pid.Checked && this.checkBox_qunfa_qq_boolean.Checked && string.IsNullOrEmpty(PidUtil.get_qq_com_pid_call(this, null)))
					{
						LogUtil.log_call(this, StringResource.Get(20486));
					}
					else
					{
						if (this.checkBox_qunfa_pid.Checked && this.checkBox_qunfa_qq_boolean.Checked && string.IsNullOrEmpty(PidUtil.get_qq_queqiao_pid_call(this, null)))
						{
							LogUtil.log_call(this, StringResource.Get(20548));
						}
						else
						{
							if (this.checkBox_qunfa_pid.Checked && this.checkBox_qunfa_weixin_boolean.Checked && string.IsNullOrEmpty(PidUtil.get_weixin_pid_call(this, null)))
							{
								LogUtil.log_call(this, StringResource.Get(20610));
							}
							else
							{
								// Sends the raw HTML as it is. Conversion and splitting per group
								// are left to QunfaUtil.
								QunfaUtil.qunfa_shoudong_fasong_call(this, innerHtml);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Starts the follow-send through QunfaUtil with no extra argument. The handler is gated by
		/// isQuanfa like the others.
		/// </summary>
		private void button_qunfa_shoudong_gengfa_Click(object sender, EventArgs e)
		{
			bool flag = !UserUtil.isQuanfa(this);
			if (!flag)
			{
				QunfaUtil.qunfa_shoudong_gengfa_call(this, null);
			}
		}

		/// <summary>
		/// out_log is always left empty. The follow data loads first, then the PID settings for
		/// slots 1 and 2 in that order.
		/// </summary>
		private void load_follow(out string out_log)
		{
			out_log = "";
			FollowUtil.load_call(this);
			FollowUtil.load_pid_call(this, 1);
			FollowUtil.load_pid_call(this, 2);
		}

		private void buttonUUWiseLogin_Click(object sender, EventArgs e)
		{
		}

		private void buttonTestCode_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Unlike the other clear button, this one has no isQuanfa gate, so it always tries to
		/// empty the conversion browser.
		/// </summary>
		private void button_tools_qingkong_Click(object sender, EventArgs e)
		{
			try
			{
				(this.webBrowser_zhuanhua.Document.DomDocument as IHTMLDocument2).body.innerHTML = "";
				LogUtil.log_call(this, StringResource.Get(17184));
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, StringResource.Get(17198) + ex.ToString());
			}
		}

		/// <summary>
		/// Copy-convert needs non-empty HTML and at least one of the three PIDs. With both present,
		/// conversion runs on a background thread so the UI stays responsive.
		/// </summary>
		private void button_tools_zhuanhua_copy_Click(object sender, EventArgs e)
		{
			bool flag = !UserUtil.isQuanfa(this);
			if (!flag)
			{
				string innerHtml = this.webBrowser_zhuanhua.Document.Body.InnerHtml;
				if (string.IsNullOrEmpty(innerHtml))
				{
					LogUtil.log_call(this, StringResource.Get(20666));
				}
				else if (string.IsNullOrEmpty(PidUtil.get_qq_com_pid_call(this, null)) && string.IsNullOrEmpty(PidUtil.get_weixin_pid_call(this, null)) && string.IsNullOrEmpty(PidUtil.get_qq_queqiao_pid_call(this, null)))
				{
					LogUtil.log_call(this, StringResource.Get(20688));
				}
				else
				{
					try
					{
						// Any conversion still running is aborted first, so only one copy thread
						// runs at a time. Any exception from the abort is ignored.
						this.thread_zhuan_copy.Abort();
					}
					catch (Exception)
					{
					}
					// As a background thread, it won't keep the process alive after the form
					// closes.
					this.thread_zhuan_copy = new Thread(new ParameterizedThreadStart(this.zhuanhua_copy_Click_call));
					this.thread_zhuan_copy.IsBackground = true;
					// The form and the HTML go in as an object array, which
					// zhuanhua_copy_Click_call unpacks.
					this.thread_zhuan_copy.Start(new object[] { this, innerHtml });
				}
			}
		}

		/// <summary>
		/// Thread entry for copy-convert. It runs ToolsUtil's conversion for this form with the
		/// HTML text from slot 1 of the argument array built by the click handler.
		/// </summary>
		public void zhuanhua_copy_Click_call(object obj)
		{
			object[] array = (object[])obj;
			ToolsUtil.zhuanhua_copy_Click_call(this, (string)array[1]);
		}

		/// <summary>
		/// Adds the converted content to the assistant through ToolsUtil. Like the other send
		/// actions, it is gated by isQuanfa.
		/// </summary>
		private void button_tools_zhuanhua_tianjia_zhushou_Click(object sender, EventArgs e)
		{
			bool flag = !UserUtil.isQuanfa(this);
			if (!flag)
			{
				ToolsUtil.tools_zhuanhua_tianjia_zhushou_call(this, null);
			}
		}

		/// <summary>
		/// Collects matching top-level window titles from ProcessesUtil, using a filter text from
		/// StringResource. It then replaces appBean.weixin_list, rebuilds the grid, and saves the
		/// list to disk.
		/// </summary>
		private void button_qunfa_weixin_huoqu_Click(object sender, EventArgs e)
		{
			ArrayList windows = ProcessesUtil.getWindows(this, StringResource.Get(20854));
			try
			{
				// The shared list is replaced before the grid is filled. Other code reading
				// weixin_list therefore sees the new windows even if filling the grid fails
				// partway.
				this.appBean.weixin_list = windows;
				this.dataGridView_qunfa_weixin_list.Rows.Clear();
				int num = 0;
				foreach (string text in this.appBean.weixin_list)
				{
					DataGridViewRow dataGridViewRow = new DataGridViewRow();
					this.dataGridView_qunfa_weixin_list.Rows.Add(dataGridViewRow);
					// Row headers are 1-based. For example, the third window found goes in row
					// index 2 with the header "3".
					this.dataGridView_qunfa_weixin_list.Rows[num].HeaderCell.Value = checked(num + 1) + "";
					this.dataGridView_qunfa_weixin_list[0, num].Value = text;
					num = checked(num + 1);
				}
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, StringResource.Get(20872) + ex.ToString());
			}
			// This runs after the catch, so the file is rewritten even when filling the grid
			// failed. It holds whatever weixin_list now contains.
			this.save_weixin_list();
		}

		/// <summary>
		/// Rewrites the window-list file from scratch: it deletes any old file, creates a new one,
		/// and writes one title per line, using the encoding named by a resource string.
		/// </summary>
		private void save_weixin_list()
		{
			try
			{
				string weixin_path = this.appBean.weixin_path;
				if (File.Exists(weixin_path))
				{
					File.Delete(weixin_path);
				}
				FileStream stream = new FileStream(weixin_path, FileMode.Create);
				StreamWriter streamWriter = new StreamWriter(stream, Encoding.GetEncoding(StringResource.Get(18004)));
				foreach (string text in this.appBean.weixin_list)
				{
					streamWriter.WriteLine(text);
				}
				// Flushing before closing makes sure buffered lines reach the file before the
				// stream is released.
				streamWriter.Flush();
				streamWriter.Close();
				streamWriter.Dispose();
				stream.Close();
				stream.Dispose();
			}
			catch (Exception ex)
			{
				LogUtil.log_call(this, StringResource.Get(20914) + ex.ToString());
			}
		}

		/// <summary>
		/// EnumWindows is the Win32 call that visits every top-level window. It calls
		/// collector.OnWindowFound once for each window, and the collector appends what it finds to
		/// wndList. The 0 passed is the extra parameter handed to each callback.
		/// </summary>
		public WindowInfo[] GetAllDesktopWindows()
		{
			CmsForm.DesktopWindowCollector collector = new CmsForm.DesktopWindowCollector();
			collector.wndList = new List<WindowInfo>();
			CmsForm.EnumWindows(new CmsForm.WNDENUMPROC(collector.OnWindowFound), 0);
			return collector.wndList.ToArray();
		}

		/// <summary>
		/// A single button both starts and stops follow-send. appBean.qunfa_genfa_status is the
		/// running flag, and the button text and colours show which state it is in.
		/// </summary>
		private void buttonFollowSndStart_Click(object sender, EventArgs e)
		{
			bool flag = !UserUtil.isQuanfa(this);
			if (!flag)
			{
				// Start path: sets the flag, then launches the main gengfa loop. It also starts
				// the QQ monitor and the top-item loop, but only if their check boxes are ticked
				// when the button is pressed.
				if (!this.appBean.qunfa_genfa_status)
				{
					this.appBean.qunfa_genfa_status = true;
					this.thread_gengfa = new Thread(new ThreadStart(this.gengfa));
					this.thread_gengfa.IsBackground = true;
					this.thread_gengfa.Start();
					LogUtil.log_call(this, StringResource.Get(20972));
					this.buttonFollowSndStart.Text = StringResource.Get(20986);
					this.buttonFollowSndStart.BackColor = Color.Gray;
					this.buttonFollowSndStart.ForeColor = Color.Black;
					if (this.checkBox_gengfa_qq.Checked)
					{
						this.thread_gengfa_qq = new Thread(new ThreadStart(this.gengfa_qq_jiankong));
						this.thread_gengfa_qq.IsBackground = true;
						this.thread_gengfa_qq.Start();
					}
					if (this.checkBox_qunfa_top.Checked)
					{
						this.thread_gengfa_top = new Thread(new ThreadStart(this.gengfa_top));
						this.thread_gengfa_top.IsBackground = true;
						this.thread_gengfa_top.Start();
					}
				}
				else
				{
					try
					{
						// Stop path: clears the flag, then aborts the main loop. The abort
						// surfaces inside gengfa as an exception that ends its loop.
						this.appBean.qunfa_genfa_status = false;
						this.thread_gengfa.Abort();
						LogUtil.log_call(this, StringResource.Get(20998));
						this.buttonFollowSndStart.Text = StringResource.Get(21012);
						this.buttonFollowSndStart.BackColor = Color.DodgerBlue;
						this.buttonFollowSndStart.ForeColor = Color.White;
					}
					catch (Exception)
					{
					}
					// This is a separate try because thread_gengfa_top only exists if the top
					// check box was ticked at start. A failed abort here must not affect the stop
					// above.
					try
					{
						this.thread_gengfa_top.Abort();
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Runs QQqunUtil.call_qq on its own thread for the lifetime of that call.
		/// </summary>
		private void gengfa_qq_jiankong()
		{
			QQqunUtil.call_qq(this);
		}

		/// <summary>
		/// Main follow loop. About once a second it queries follow items from UserUtil and skips
		/// any whose num_iid and goods_type already have a record. For each new item that has
		/// content, it stores the text as memo, writes the content file, and records the item. The
		/// result of is_fa is ignored here, so this loop runs regardless of the sending window.
		/// </summary>
		private void gengfa()
		{
			try
			{
				for (;;)
				{
					TimeUtil.is_fa(this);
					Thread.Sleep(1000);
					try
					{
						string msg = "";
						ArrayList items = UserUtil.query_gengfa_item_list(this);
						foreach (GengfaItem gengfaItem in items)
						{
							if (gengfaItem != null)
							{
								SendItem sendItem = new SendItem();
								sendItem.from = gengfaItem.from;
								sendItem.create_date_str = gengfaItem.create_date_str;
								sendItem.num_iid = gengfaItem.num_iid;
								sendItem.goods_type = gengfaItem.goods_type;
								sendItem.type = gengfaItem.type;
								ArrayList sent = this.sendSqlUtil.query_send(sendItem.num_iid, sendItem.goods_type, out msg);
								// Items already in the send store are skipped, so each num_iid and
								// goods_type pair is processed once.
								if (sent.Count <= 0)
								{
									FollowUtil.load_item(this, sendItem);
									string content = gengfaItem.content;
									// Items without content get no record, so they are seen as new
									// again on the next pass.
									if (!string.IsNullOrEmpty(content))
									{
										sendItem.memo = CommonUtil.toText(content);
										// Content files are grouped into one folder per
										// create_date_str under follow_path. The folder is created
										// on first use.
										string dir = this.appBean.follow_path + StringResource.Get(17890) + sendItem.create_date_str;
										if (!Directory.Exists(dir))
										{
											Directory.CreateDirectory(dir);
										}
										UtilFile.write(dir + StringResource.Get(19712), content, Encoding.GetEncoding(StringResource.Get(18004)));
										// The record is inserted only after the file has been
										// written. If the write fails, the item stays unrecorded
										// and is retried.
										this.sendSqlUtil.insert(sendItem, out msg);
									}
								}
							}
						}
					}
					catch (Exception ex)
					{
						// Exceptions whose text contains the resource marker are dropped without
						// logging. Others are logged, and the loop keeps running either way.
						if (!ex.ToString().Contains(StringResource.Get(18710)))
						{
							LogUtil.log_call(this, StringResource.Get(18788) + ex.ToString());
						}
					}
				}
			}
			catch (Exception ex2)
			{
				// The outer catch is reached only when something escapes the loop, such as the
				// abort from the stop button. After that the thread ends.
				if (!ex2.ToString().Contains(StringResource.Get(18710)))
				{
					LogUtil.log_call(this, StringResource.Get(18870) + ex2.ToString());
				}
			}
		}

		/// <summary>
		/// Top-item loop. It has the same dedupe, file and record steps as gengfa, but runs only
		/// while TimeUtil.is_fa reports that sending is allowed. Outside that window it logs the
		/// allowed time and polls every second.
		/// </summary>
		private void gengfa_top()
		{
			try
			{
				for (;;)
				{
					if (TimeUtil.is_fa(this))
					{
						try
						{
							string msg = "";
							ArrayList items = UserUtil.query_gengfa_top_item_list(this);
							foreach (GengfaItem gengfaItem in items)
							{
								if (gengfaItem != null)
								{
									SendItem sendItem = new SendItem();
									sendItem.from = gengfaItem.from;
									sendItem.create_date_str = gengfaItem.create_date_str;
									sendItem.num_iid = gengfaItem.num_iid;
									sendItem.goods_type = gengfaItem.goods_type;
									sendItem.type = gengfaItem.type;
									ArrayList sent = this.sendSqlUtil.query_send(sendItem.num_iid, sendItem.goods_type, out msg);
									if (sent.Count <= 0)
									{
										FollowUtil.load_item(this, sendItem);
										string content = gengfaItem.content;
										if (!string.IsNullOrEmpty(content))
										{
											sendItem.memo = CommonUtil.toText(content);
											string dir = this.appBean.follow_path + StringResource.Get(17890) + sendItem.create_date_str;
											if (!Directory.Exists(dir))
											{
												Directory.CreateDirectory(dir);
											}
											UtilFile.write(dir + StringResource.Get(19712), content, Encoding.GetEncoding(StringResource.Get(18004)));
											this.sendSqlUtil.insert(sendItem, out msg);
										}
									}
								}
							}
						}
						catch (Exception ex)
						{
							if (!ex.ToString().Contains(StringResource.Get(18710)))
							{
								LogUtil.log_call(this, StringResource.Get(18788) + ex.ToString());
							}
						}
						// The interval is set in minutes. For example, 5 gives 5*60*1000 = 300000
						// ms. The checked arithmetic throws OverflowException above 35791 minutes,
						// which the outer catch turns into the end of the loop.
						Thread.Sleep(checked(this.appBean.qunfa_caiji_pinlv * 60 * 1000));
					}
					else
					{
						// The wait message uses the time reported by TimeUtil.fa_time. Polling
						// every second lets the loop resume soon after the window opens.
						LogUtil.log_call(this, StringResource.Get(21024) + TimeUtil.fa_time(this) + StringResource.Get(18864));
						Thread.Sleep(1000);
					}
				}
			}
			catch (Exception ex2)
			{
				if (!ex2.ToString().Contains(StringResource.Get(18710)))
				{
					LogUtil.log_call(this, StringResource.Get(18870) + ex2.ToString());
				}
			}
		}

		private void groupBox18_Enter(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Has the same preconditions as copy-convert. The kouling conversion runs synchronously on
		/// the UI thread rather than on a background thread.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			bool flag = !UserUtil.isQuanfa(this);
			if (!flag)
			{
				string innerHtml = this.webBrowser_zhuanhua.Document.Body.InnerHtml;
				if (string.IsNullOrEmpty(innerHtml))
				{
					LogUtil.log_call(this, StringResource.Get(21078));
				}
				else if (string.IsNullOrEmpty(PidUtil.get_qq_com_pid_call(this, null)) && string.IsNullOrEmpty(PidUtil.get_weixin_pid_call(this, null)) && string.IsNullOrEmpty(PidUtil.get_qq_queqiao_pid_call(this, null)))
				{
					LogUtil.log_call(this, StringResource.Get(20688));
				}
				else
				{
					ToolsUtil.zhuanhua_copy_Click_kouling_call(this, innerHtml);
				}
			}
		}

		/// <summary>
		/// Inserts the clicked button's text at the caret of the QQ template, wrapped on both sides
		/// in the marker string. It then moves the caret past the insertion. For example, with the
		/// caret at 4, a marker of length m and a button text of 2 characters, the caret ends at 4
		/// + 2m + 2.
		/// </summary>
		private void button3_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string text = this.textBox_qq_template.Text;
			int selectionStart = this.textBox_qq_template.SelectionStart;
			text = text.Insert(selectionStart, StringResource.Get(21096) + button.Text + StringResource.Get(21096));
			this.textBox_qq_template.Text = text;
			this.textBox_qq_template.SelectionStart = selectionStart + (StringResource.Get(21096) + button.Text + StringResource.Get(21096)).Length;
			this.textBox_qq_template.Focus();
		}

		/// <summary>
		/// Makes the same caret insertion as the QQ handler, but into the WeChat template.
		/// </summary>
		private void button4_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string text = this.textBox_weixin_template.Text;
			int selectionStart = this.textBox_weixin_template.SelectionStart;
			text = text.Insert(selectionStart, StringResource.Get(21096) + button.Text + StringResource.Get(21096));
			this.textBox_weixin_template.Text = text;
			this.textBox_weixin_template.SelectionStart = selectionStart + (StringResource.Get(21096) + button.Text + StringResource.Get(21096)).Length;
			this.textBox_weixin_template.Focus();
		}

		/// <summary>
		/// Identical to button4_Click. The inserted tag comes only from this button's own Text, so
		/// these handlers differ only by the control that fires them.
		/// </summary>
		private void button5_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string text = this.textBox_weixin_template.Text;
			int selectionStart = this.textBox_weixin_template.SelectionStart;
			text = text.Insert(selectionStart, StringResource.Get(21096) + button.Text + StringResource.Get(21096));
			this.textBox_weixin_template.Text = text;
			this.textBox_weixin_template.SelectionStart = selectionStart + (StringResource.Get(21096) + button.Text + StringResource.Get(21096)).Length;
			this.textBox_weixin_template.Focus();
		}

		/// <summary>
		/// Same WeChat template insertion. Selecting text does not replace it: Insert keeps the
		/// selection and inserts at its start.
		/// </summary>
		private void button6_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string text = this.textBox_weixin_template.Text;
			int selectionStart = this.textBox_weixin_template.SelectionStart;
			text = text.Insert(selectionStart, StringResource.Get(21096) + button.Text + StringResource.Get(21096));
			this.textBox_weixin_template.Text = text;
			this.textBox_weixin_template.SelectionStart = selectionStart + (StringResource.Get(21096) + button.Text + StringResource.Get(21096)).Length;
			this.textBox_weixin_template.Focus();
		}

		/// <summary>
		/// Same WeChat template insertion, keyed to this button's Text.
		/// </summary>
		private void button7_Click_1(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string text = this.textBox_weixin_template.Text;
			int selectionStart = this.textBox_weixin_template.SelectionStart;
			text = text.Insert(selectionStart, StringResource.Get(21096) + button.Text + StringResource.Get(21096));
			this.textBox_weixin_template.Text = text;
			this.textBox_weixin_template.SelectionStart = selectionStart + (StringResource.Get(21096) + button.Text + StringResource.Get(21096)).Length;
			this.textBox_weixin_template.Focus();
		}

		/// <summary>
		/// Same WeChat template insertion. Focus returns to the template so typing continues at the
		/// new caret.
		/// </summary>
		private void button8_Click_1(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string text = this.textBox_weixin_template.Text;
			int selectionStart = this.textBox_weixin_template.SelectionStart;
			text = text.Insert(selectionStart, StringResource.Get(21096) + button.Text + StringResource.Get(21096));
			this.textBox_weixin_template.Text = text;
			this.textBox_weixin_template.SelectionStart = selectionStart + (StringResource.Get(21096) + button.Text + StringResource.Get(21096)).Length;
			this.textBox_weixin_template.Focus();
		}

		/// <summary>
		/// Same WeChat template insertion, keyed to this button's Text.
		/// </summary>
		private void button9_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string text = this.textBox_weixin_template.Text;
			int selectionStart = this.textBox_weixin_template.SelectionStart;
			text = text.Insert(selectionStart, StringResource.Get(21096) + button.Text + StringResource.Get(21096));
			this.textBox_weixin_template.Text = text;
			this.textBox_weixin_template.SelectionStart = selectionStart + (StringResource.Get(21096) + button.Text + StringResource.Get(21096)).Length;
			this.textBox_weixin_template.Focus();
		}

		/// <summary>
		/// Same WeChat template insertion, keyed to this button's Text.
		/// </summary>
		private void button10_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string text = this.textBox_weixin_template.Text;
			int selectionStart = this.textBox_weixin_template.SelectionStart;
			text = text.Insert(selectionStart, StringResource.Get(21096) + button.Text + StringResource.Get(21096));
			this.textBox_weixin_template.Text = text;
			this.textBox_weixin_template.SelectionStart = selectionStart + (StringResource.Get(21096) + button.Text + StringResource.Get(21096)).Length;
			this.textBox_weixin_template.Focus();
		}

		/// <summary>
		/// Same WeChat template insertion, keyed to this button's Text.
		/// </summary>
		private void button11_Click(object sender, EventArgs e)
		{
			Button button = (Button)sender;
			string text = this.textBox_weixin_template.Text;
			int selectionStart = this.textBox_weixin_template.SelectionStart;
			text = text.Insert(selectionStart, StringResource.Get(21096) + button.Text + StringResource.Get(21096));
			this.textBox_weixin_template.Text = text;
			this.textBox_weixin_template.SelectionStart = selectionStart + (StringResource.Get(21096) + button.Text + StringResource.Get(21096)).Length;
			this.textBox_weixin_template.Focus();
		}
	}
}
