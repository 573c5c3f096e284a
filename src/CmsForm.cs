/*
 * Part of the main window class, this code gives the form its own chrome and starts the
 * application. FormExIni and SetStyles set up flicker-free custom painting, WmNcHitTest turns
 * cursor positions near the border into resize zones, and UpdateSystemButtonRect and
 * UpdateMaxButton place and skin the three drawn title-bar buttons held in
 * SystemButtonManager.SystemButtonArray. init_ and FormEx_Load prepare the two editable browser
 * panes, right-click menus, image folders, group lists and the background worker threads that
 * collect content and update income and user info. The label and button click handlers switch
 * between tab pages whose header strips are clipped away, and highlight the chosen menu icon to
 * match.
 */
using jaldemex.Properties;
using jaldemex.util;
using LitJson;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading;
using System.Web;
using System.Windows.Forms;
namespace jaldemex
{
    public partial class CmsForm : BaseForm
    {
        /// <summary>
        /// Caps the window size at the primary screen's working area, which leaves out the taskbar,
        /// so a maximized window stops above it; the cap comes from the primary screen even when
        /// the window is on another monitor. It then applies the paint styles.
        /// </summary>
        private void FormExIni()
        {
            MaximumSize = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Size;
            SetStyles();
        }

        /// <summary>
        /// UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer makes the form paint
        /// itself into an off-screen buffer in one pass, without a separate background erase.
        /// ResizeRedraw repaints the whole form on every resize so the drawn buttons and borders
        /// move with the edges, and SupportsTransparentBackColor lets BackColor carry an alpha
        /// value.
        /// </summary>
        private void SetStyles()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);

            // Pushes the flags just set to the form's window so they take effect immediately.
            UpdateStyles();
        }

        /// <summary>
        /// Answers a non-client hit-test message by writing a code to m.Result: a separate code for
        /// each corner and each edge so the window can be resized by dragging there, or the plain
        /// client-area code 1 everywhere else.
        /// </summary>
        private void WmNcHitTest(ref Message m)
        {
            // The low and high words of LParam carry the cursor's x and y in screen coordinates;
            // PointToClient converts them into form coordinates before they are compared with
            // Width and Height.
            int l = m.LParam.ToInt32();
            Point point = new Point(RenderHelper.LOWORD(l), RenderHelper.HIWORD(l));
            point = PointToClient(point);

            // A maximized window, or one for which CanResize is false, skips all zones and always
            // reports 1, so it can't be dragged larger or smaller.
            if (WindowState != FormWindowState.Maximized && CanResize)
            {
                // Corners are tested first with a 5-pixel band, so they win over the narrower
                // 3-pixel edge bands. Example with Width 800 and Height 600: (2, 2) hits the
                // top-left corner branch, and (798, 598) hits the bottom-right one.
                if (point.X < 5 && point.Y < 5)    m.Result = new IntPtr(13);
                else if (point.X > Width - 5 && point.Y < 5)    m.Result = new IntPtr(14);
                else if (point.X < 5 && point.Y > Height - 5)    m.Result = new IntPtr(16);
                else if (point.X > Width - 5 && point.Y > Height - 5)    m.Result = new IntPtr(17);
                else
                {
                    // Edges use a 3-pixel band, with top and bottom checked before left and right.
                    // Example with Width 800: (400, 1) is the top edge, (798, 300) is the right
                    // edge, and (400, 4) falls through to 1.
                    if (point.Y < 3)    m.Result = new IntPtr(12);
                    else if (point.Y > Height - 3)  m.Result = new IntPtr(15);
                    else if (point.X < 3)   m.Result = new IntPtr(10);
                    else if (point.X > Width - 3) m.Result = new IntPtr(11);
                    else m.Result = new IntPtr(1);
                }
            }
            else
            {
                // Reported when the window is maximized or not resizable.
                m.Result = new IntPtr(1);
            }
        }

        /// <summary>
        /// Swaps the images and tooltip of button slot 1, the one UpdateSystemButtonRect places
        /// only when MaximizeBox is set, to match the current WindowState. A maximized window gets
        /// the max image set and the tooltip "restore", and any other state gets the restore image
        /// set and the tooltip "maximize".
        /// </summary>
        private void UpdateMaxButton()
        {
            bool isMaxWindow = (WindowState == FormWindowState.Maximized);
            // Every call loads fresh images, so the last call's are released first.
            SystemButtonManager.SystemButtonArray[1].NormalImg?.Dispose();
            SystemButtonManager.SystemButtonArray[1].HighLightImg?.Dispose();
            SystemButtonManager.SystemButtonArray[1].PressedImg?.Dispose();
            if (isMaxWindow)
            {
                // Image.FromFile resolves these bare names against the process's current directory
                // and throws if a file is missing.
                SystemButtonManager.SystemButtonArray[1].NormalImg = System.Drawing.Image.FromFile("common_max_normal.png");
                SystemButtonManager.SystemButtonArray[1].HighLightImg = System.Drawing.Image.FromFile("common_max_highlight.png");
                SystemButtonManager.SystemButtonArray[1].PressedImg = System.Drawing.Image.FromFile("common_max_press.png");
                SystemButtonManager.SystemButtonArray[1].ToolTip = "还原";
            }
            else
            {
                SystemButtonManager.SystemButtonArray[1].NormalImg = System.Drawing.Image.FromFile("common_restore_normal.png");
                SystemButtonManager.SystemButtonArray[1].HighLightImg = System.Drawing.Image.FromFile("common_restore_highlight.png");
                SystemButtonManager.SystemButtonArray[1].PressedImg = System.Drawing.Image.FromFile("common_restore_press.png");
                SystemButtonManager.SystemButtonArray[1].ToolTip = "最大化";
            }
        }

        /// <summary>
        /// Lays out the drawn buttons from the right edge leftwards. Slot 0 always sits flush
        /// right, slot 1 sits to its left only when MaximizeBox is set, and slot 2 goes left of
        /// whichever is rightmost only when MinimizeBox is set. Example with Width 800 and images
        /// 39, 28 and 28 pixels wide: slot 0 lands at X 761, slot 1 at 733 and slot 2 at 705.
        /// </summary>
        protected void UpdateSystemButtonRect()
        {
            bool maxBox = MaximizeBox;
            bool miniBox = MinimizeBox;

            // The close button's width and height come from its normal image, so changing that
            // image resizes the button; Y of -1 draws it one pixel over the top border.
            Rectangle closeButtonRect = new Rectangle(this.Width - SystemButtonManager.SystemButtonArray[0].NormalImg.Width, -1,
                SystemButtonManager.SystemButtonArray[0].NormalImg.Width, SystemButtonManager.SystemButtonArray[0].NormalImg.Height);
            SystemButtonManager.SystemButtonArray[0].LocationRect = closeButtonRect;

            if (maxBox)
            {
                SystemButtonManager.SystemButtonArray[1].LocationRect = new Rectangle(
                    closeButtonRect.X - SystemButtonManager.SystemButtonArray[1].NormalImg.Width, -1,
                    SystemButtonManager.SystemButtonArray[1].NormalImg.Width,
                    SystemButtonManager.SystemButtonArray[1].NormalImg.Height);
            }
            else
            {
                // A hidden maximize button gets a zero-size rectangle rather than keeping its old
                // position.
                SystemButtonManager.SystemButtonArray[1].LocationRect = Rectangle.Empty;
            }

            if (miniBox)
            {
                // With both boxes on, the minimize button is placed relative to the maximize
                // button's new rectangle, so that rectangle has to be assigned first, as above.
                if (maxBox)
                {
                    SystemButtonManager.SystemButtonArray[2].LocationRect = new Rectangle(
                    SystemButtonManager.SystemButtonArray[1].LocationRect.X - SystemButtonManager.SystemButtonArray[2].NormalImg.Width,
                    -1, SystemButtonManager.SystemButtonArray[2].NormalImg.Width,
                    SystemButtonManager.SystemButtonArray[2].NormalImg.Height);
                }
                else
                {
                    // With no maximize button, minimize moves up next to close.
                    SystemButtonManager.SystemButtonArray[2].LocationRect = new Rectangle(
                        closeButtonRect.X - SystemButtonManager.SystemButtonArray[2].NormalImg.Width, -1,
                        SystemButtonManager.SystemButtonArray[2].NormalImg.Width,
                        SystemButtonManager.SystemButtonArray[2].NormalImg.Height);
                }
            }
            else
            {
                SystemButtonManager.SystemButtonArray[2].LocationRect = Rectangle.Empty;
            }
        }

        /// <summary>
        /// Turns both browser panes into blank editable documents, loads settings, optionally signs
        /// in, starts list updating and sets up bindings, with any failure in that block logged
        /// rather than thrown. It then starts the user-info worker separately, so a failure in the
        /// first part doesn't stop it.
        /// </summary>
        public void init_()
        {
            try
            {
                webBrowser_send_content.ScriptErrorsSuppressed = true;
                webBrowser_send_content.Navigate("about:blank");
                webBrowser_send_content.IsWebBrowserContextMenuEnabled = false;
                // EditMode makes the blank page editable in place, and 2D-Position lets absolutely
                // positioned elements in it be dragged.
                webBrowser_send_content.Document?.ExecCommand("EditMode", false, null);
                webBrowser_send_content.Document?.ExecCommand("2D-Position", false, null);


                webBrowser_zhuanhua.ScriptErrorsSuppressed = true;
                webBrowser_zhuanhua.Navigate("about:blank");
                webBrowser_zhuanhua.IsWebBrowserContextMenuEnabled = false;
                webBrowser_zhuanhua.Document?.ExecCommand("EditMode", false, null);
                webBrowser_zhuanhua.Document?.ExecCommand("2D-Position", false, null);

                // Settings are loaded before checkBoxAutoLogin is read, so whatever init_config
                // applies is in place when the auto-login choice is made.
                ConfigUtil.init_config(this);

                // Blocks the calling thread for two seconds before the login step.
                Thread.Sleep(2000);
                if (checkBoxAutoLogin.Checked)
                {
                    AlimamaLogin.login(this, 1);
                }
                // Unlike the other workers, this thread is not marked IsBackground, so it keeps
                // the process alive until it finishes; it receives the form as its state object.
                new Thread(CmsUtil.update_cms_list_call).Start(this);

                BindingUtil.ini_(this);

            }
            catch (Exception ex)
            {
                LogUtil.log_call(this, "程序出现异常：" + ex.ToString());
            }
            try
            {
                // The worker starts only when qunfa parses as a positive integer. A non-numeric
                // value makes int.Parse throw, the empty catch swallows it, and no thread starts.
                if (!string.IsNullOrEmpty(appBean.qunfa) && int.Parse(appBean.qunfa) > 0) {
                    thread_user_info = new Thread(UserUtil.updata_user_info);
                    // Background, so this thread never keeps the process running after the window
                    // closes.
                    thread_user_info.IsBackground = true;
                    thread_user_info.Start(this);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Load handler that hides the tab headers, fills the status labels, prepares image folders
        /// and menus, loads the send table and follow, microblog and group lists, and then starts
        /// the collection and income worker threads.
        /// </summary>
        private void FormEx_Load(object sender, System.EventArgs e)
        {
            // Region is set in tab control coordinates, and each page's rectangle begins below the
            // header strip, so clipping the control to its page cuts the headers off. From then on
            // the side labels and buttons are the only way to change pages.
            tabControlMain.Region = new Region(new RectangleF(tabPage1.Left, tabPage1.Top, tabPage1.Width, tabPage1.Height));//tabControl去掉标签
            tabControl_qunfa.Region = new Region(new RectangleF(tabPage5.Left, tabPage5.Top, tabPage5.Width, tabPage5.Height));//tabControl去掉标签
            tabControl_tools.Region = new Region(new RectangleF(tabPage11.Left, tabPage11.Top, tabPage11.Width, tabPage11.Height));//tabControl去掉标签

            label_banben.Text = "当前版本：" + com.jaldemex.Constants.version;
            label_welcome.Text =  "亲爱的 " + appBean.user_name;
            label_user_type_name.Text =  "当前级别 " + appBean.user_type_name;
            // The expiry date is appended only when one is present; otherwise the label shows just
            // the level.
            if (!string.IsNullOrEmpty(appBean.qunfa_date))
            {
                label_user_type_name.Text = label_user_type_name.Text + "    有效期至" + appBean.qunfa_date;
            }
            
            // Handlers are wired by index right after Add, which assumes the strip held no items
            // before; a designer-added item would shift the indexes.
            contextMenuStripTask.Items.Add("退出采集助手");
            contextMenuStripTask.Items[0].Click += exit;
            // The folder names are appended straight to app_path, so app_path must already end
            // with a directory separator.
            appBean.qqquan_path = app_path + "qqimages";
            appBean.weixin_path_img = app_path + "weiximages";
            if (!Directory.Exists(appBean.qqquan_path))
            {
                Directory.CreateDirectory(appBean.qqquan_path);
            }
            // The recursive delete throws away anything left from an earlier run, so the folder
            // always starts empty, while the qqimages folder is kept between runs.
            if (Directory.Exists(appBean.weixin_path_img))
            {
                Directory.Delete(appBean.weixin_path_img,true);
            }
            if (!Directory.Exists(appBean.weixin_path_img))
            {
                Directory.CreateDirectory(appBean.weixin_path_img);
            }
            


            // The group list is reset to an empty list before the group lists are loaded.
            appBean.qqqun_list = new ArrayList();
            init_brower();
            init_followsnd();
            string msg;
            // The msg outputs of both calls are overwritten and never read, so their errors are
            // not shown here.
            sendSqlUtil.create_send_table(out msg);
            load_follow(out msg);
            jaldemex.util.FollowUtil.load_weibo_call(this);
            load_qq_qun_list();
            load_weixin_qun_list();

            // Both workers get the form as state and run as background threads, so closing the
            // window ends them.
            thread_caiji = new Thread(CmsUtil.query_post_url_list_content);
            thread_caiji.IsBackground = true;
            thread_caiji.Start(this);
            thread_alimama_income = new Thread(BindingUtil.binding_income);
            thread_alimama_income.IsBackground = true;
            thread_alimama_income.Start(this);
        }
        /// <summary>
        /// Has an empty body, so the call from FormEx_Load has no effect.
        /// </summary>
        private void init_followsnd()
        {
        }
        /// <summary>
        /// Fills the right-click menus. Each menu sits in its own try block, so one failing menu is
        /// logged and the rest are still built; inside each block, items are appended and wired by
        /// index.
        /// </summary>
        private void init_brower()
        {
            try
            {
                contextMenuStripCtEdit.Items.Add("粘贴");
                contextMenuStripCtEdit.Items[0].Click += send_content_paste;
                contextMenuStripCtEdit.Items.Add("复制");
                contextMenuStripCtEdit.Items[1].Click += send_content_copy;
                contextMenuStripCtEdit.Items.Add("清空");
                contextMenuStripCtEdit.Items[2].Click += send_content_clear;
            }
            catch (Exception ex)
            {
               
                LogUtil.log_call(this, "初始化图文菜单失败" + ex.ToString());
            }

            try
            {


                contextMenuStripFwSnd.Items.Add("从剪切板粘贴推送的内容");
                contextMenuStripFwSnd.Items[0].Click += send_item_show;

                contextMenuStripFwSnd.Items.Add("读取推送模板");
                contextMenuStripFwSnd.Items[1].Click += send_item_del;

                contextMenuStripFwSnd.Items.Add("保存为推送模板");
                contextMenuStripFwSnd.Items[2].Click += send_item_send;

                contextMenuStripFwSnd.Items.Add("清空所有推送信息");
                contextMenuStripFwSnd.Items[3].Click += buttonFwSndDelAll_Click;


            }
            catch (Exception ex)
            {
               
                LogUtil.log_call(this, "初始化右键菜单出错：" + ex.ToString());
            }
            try
            {
                contextMenuStripTool.Items.Add("粘贴");
                contextMenuStripTool.Items[0].Click += zhuanhua_paste;
                contextMenuStripTool.Items.Add("复制");
                contextMenuStripTool.Items[1].Click += zhuanhua_copy;
                contextMenuStripTool.Items.Add("清空");
                contextMenuStripTool.Items[2].Click += zhuanhua_clear;
            }
            catch (Exception ex)
            {
               
                LogUtil.log_call(this, "初始化图文菜单失败" + ex.ToString());
            }
            try
            {
                contextMenuStrip_weibo.Items.Add("关闭新浪微博登录");
                contextMenuStrip_weibo.Items[0].Click += weibo_del_none;
                contextMenuStrip_weibo.Items.Add("打开新浪微博登录");
                contextMenuStrip_weibo.Items[1].Click += weibo_login;
                contextMenuStrip_weibo.Items.Add("清空所有推送信息");
                contextMenuStrip_weibo.Items[2].Click += buttonWeiboDelAll_Click;
            }
            catch (Exception ex)
            {
            
                LogUtil.log_call(this, "初始化图文菜单失败" + ex.ToString());
            }
            try
            {
                contextMenuStrip_pid_qq.Items.Add("关闭新浪微博登录");
                contextMenuStrip_pid_qq.Items[0].Click += pid_qq_del_none;
            }
            catch (Exception ex)
            {
              
                LogUtil.log_call(this, "初始化图文菜单失败" + ex.ToString());
            }
            try
            {
                contextMenuStrip_pid_weixin.Items.Add("关闭新浪微博登录");
                contextMenuStrip_pid_weixin.Items[0].Click += pid_weixin_del_none;
            }
            catch (Exception ex)
            {
               
                LogUtil.log_call(this, "初始化图文菜单失败" + ex.ToString());
            }
        }

        /// <summary>
        /// Empties the send-content editor by setting its body's innerHTML to an empty string
        /// through the mshtml interface, then logs it; any failure, such as a document that isn't
        /// loaded, is caught and logged.
        /// </summary>
        private void send_content_clear(object sender, System.EventArgs e)
        {
            try
            {
                ((mshtml.IHTMLDocument2)webBrowser_send_content.Document.DomDocument).body.innerHTML = "";
                LogUtil.log_call(this, "清空推送模板要推送的内容");
            }
            catch (Exception ex)
            {
                LogUtil.log_call(this, "清空菜单失败：" + ex.ToString());
            }

        }

        /// <summary>
        /// Gives the send-content browser focus before MouseUtil.paste runs, then logs the result.
        /// </summary>
        private void send_content_paste(object sender, System.EventArgs e)
        {
            try
            {
                webBrowser_send_content.Select();
                MouseUtil.paste();
                LogUtil.log_call(this, "已粘贴");
            }
            catch (Exception ex)
            {
               
                LogUtil.log_call(this, "粘贴菜单失败：" + ex.ToString());
            }
        }
        /// <summary>
        /// Copies the editor's body InnerHtml, which is markup rather than plain text, through
        /// CommonUtil.clipboard. A false return is logged with the message it gives back, and
        /// exceptions are logged separately.
        /// </summary>
        private void send_content_copy(object sender, System.EventArgs e)
        {
            try
            {
                string msg = "";
                if (CommonUtil.clipboard(webBrowser_send_content.Document.Body.InnerHtml, out msg))
                {
                    LogUtil.log_call(this, "已复制到剪切板");
                }
                else
                {
                    LogUtil.log_call(this, "复制菜单时出错：" + msg);
                }
            }
            catch (Exception ex)
            {
                LogUtil.log_call(this, "复制菜单失败:" + ex.ToString());
            }
        }
        /// <summary>
        /// Same as send_content_paste, but for the conversion browser webBrowser_zhuanhua.
        /// </summary>
        private void zhuanhua_paste(object sender, System.EventArgs e)
        {
            try
            {
                webBrowser_zhuanhua.Select();
                MouseUtil.paste();
                LogUtil.log_call(this, "已粘贴");
            }
            catch (Exception ex)
            {
                
                LogUtil.log_call(this, "粘贴菜单失败：" + ex.ToString());
            }
        }
        /// <summary>
        /// Clears the conversion browser's body the same way send_content_clear clears the
        /// send-content editor.
        /// </summary>
        private void zhuanhua_clear(object sender, System.EventArgs e)
        {
            try
            {
                ((mshtml.IHTMLDocument2)webBrowser_zhuanhua.Document.DomDocument).body.innerHTML = "";
                LogUtil.log_call(this, "清空推送模板要推送的内容");
            }
            catch (Exception ex)
            {
                LogUtil.log_call(this, "清空菜单失败：" + ex.ToString());
            }
        }
        /// <summary>
        /// Copies the conversion browser's body markup the same way send_content_copy does.
        /// </summary>
        private void zhuanhua_copy(object sender, System.EventArgs e)
        {
            try
            {
                string msg = "";
                if (CommonUtil.clipboard(webBrowser_zhuanhua.Document.Body.InnerHtml, out msg))
                {
                    LogUtil.log_call(this, "已复制到剪切板");
                }
                else
                {
                    LogUtil.log_call(this, "复制菜单时出错：" + msg);
                }
            }
            catch (Exception ex)
            {
                LogUtil.log_call(this, "复制菜单失败:" + ex.ToString());
            }
        }

        private void flowLayoutPanel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        /// <summary>
        /// All drawn title-bar buttons are painted from SystemButtonManager onto this panel's
        /// surface.
        /// </summary>
        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            SystemButtonManager.DrawSystemButtons(e.Graphics);
        }

        private void button2_Click(object sender, EventArgs e)
        {

        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void panel4_Paint(object sender, PaintEventArgs e)
        {

        }


        /// <summary>
        /// Raises the form's own mouse-down with the panel's event data, then forwards only
        /// left-button presses to the button manager as a Down. The location passed on is relative
        /// to the panel that raised the event.
        /// </summary>
        private void plan_OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
                SystemButtonManager.ProcessMouseOperate(e.Location, MouseOperate.Down);
        }

        private void label1_Click(object sender, EventArgs e)
        {

        }

        private void label1_Click_1(object sender, EventArgs e)
        {

        }

        private void tableLayoutPanel1_Paint(object sender, PaintEventArgs e)
        {

        }

        private void layout_menu_Paint(object sender, PaintEventArgs e)
        {

        }

        private void label2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Each side label selects its page and highlights its icon with the matching number:
        /// label8 is 1, label9 is 2, label10 is 3 and label11 is 4.
        /// </summary>
        private void label11_Click(object sender, EventArgs e)
        {
            tabControlMain.SelectedTab = tabPage4;
            update_icon(4);
        }

        private void label10_Click(object sender, EventArgs e)
        {
            tabControlMain.SelectedTab = tabPage3;
            update_icon(3);
        }

        /// <summary>
        /// Swallows one key combination before any control sees it, and passes everything else on.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            Keys key = keyData;

            // LButton (0x01) combined with Back (0x08) gives 0x09, the value of Keys.Tab, so this
            // matches Ctrl+Tab; returning true marks it as handled, so it never reaches the
            // focused control.
            if (key == (Keys.LButton | Keys.Back | Keys.Control))
            {
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void label8_Click(object sender, EventArgs e)
        {
            tabControlMain.SelectedTab = tabPage1;
            update_icon(1);
        }

        private void label9_Click(object sender, EventArgs e)
        {
            tabControlMain.SelectedTab = tabPage2;
            update_icon(2);
        }
        /// <summary>
        /// Resets all four menu labels to their normal images, then gives only the chosen one its
        /// highlighted image. An index outside 1 to 4 leaves all four normal.
        /// </summary>
        private void update_icon(int icon_index)
        {
            label_cms.Image = Resources.cms;
            label_qunfa.Image = Resources.qunfa;
            label_tools.Image = Resources.tools;
            label_setting.Image = Resources.setting;
            switch (icon_index)
            {
                case 1:
                    label_cms.Image = Resources.cms1;
                    break;
                case 2:
                    label_qunfa.Image = Resources.qunfa1;
                    break;
                case 3:
                    label_tools.Image = Resources.tools1;
                    break;
                case 4:
                    label_setting.Image = Resources.setting1;
                    break;
            }
        }
        /// <summary>
        /// Same reset-then-highlight pattern for the three send-section buttons, using background
        /// colour instead of images: all turn white, then the chosen one turns dark grey.
        /// </summary>
        private void update_qunfa_icon(int icon_index)
        {

            button_qunfa_fa.BackColor = System.Drawing.Color.White;
            button_qunfa_setting.BackColor = System.Drawing.Color.White;
            button_qunfa_template.BackColor = System.Drawing.Color.White;

            switch (icon_index)
            {
                case 1:
                    button_qunfa_fa.BackColor = System.Drawing.Color.DarkGray;
                    break;
                case 2:
                    button_qunfa_setting.BackColor = System.Drawing.Color.DarkGray;
                    break;
                case 3:
                    button_qunfa_template.BackColor = System.Drawing.Color.DarkGray;
                    break;
            }
        }

        private void on_panel_doubleclick(object sender, EventArgs e)
        {
          
        }

        private void panel3_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Shows the sending page and marks button 1; button8 does the same for the settings page
        /// with index 2.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            tabControl_qunfa.SelectedTab = tabPage5;
            update_qunfa_icon(1);
        }

        private void button8_Click(object sender, EventArgs e)
        {

            tabControl_qunfa.SelectedTab = tabPage6;
            update_qunfa_icon(2);
        }

        /// <summary>
        /// Checks whether the stored affiliate cookie still signs in. If it does not, it marks the
        /// login status false and runs the login flow again; if it does, it goes straight to
        /// updating the promotion IDs. Any exception is caught and logged.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The cookie check runs on the UI thread, so the window waits for it to finish.
                if (!AlimamaUtil.check_login(appBean.taoke_cookie))
                {
                    LogUtil.log_call(this, "由于淘客商家把所有的阿里巴巴帐号都通过客户端被封，导致采集助手需要频繁登录，有非常大的风险，请用主要的联盟帐号登录，切记！");
                    appBean.alimama_login_status = false;
                    AlimamaLogin.login(this, 1);
                }
                else
                {
                    LogUtil.log_call(this, "原有登录联盟状态有效，无需重新登录了~");
                    // The form and mode 2 are passed in one object array, while the login call
                    // above uses mode 1.
                    AlimamaAdUtil.updAliPid(new object[] { this, 2 });
                }
            }
            catch (Exception ex)
            {
                LogUtil.log_call(this, "利用聚米联盟后台创建推广位/渠道位/会员推广位 时出错。如失败加客服：10000000" + ex.ToString());
            }

        }
        private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {

        }

        private void tabPage13_Click(object sender, EventArgs e)
        {

        }

        private void FormEx_SizeChanged(object sender, EventArgs e)
        {

        }
    }
}
