/*
 * The main window's controls: the top bar with the drawn buttons, the side menu, the log box and
 * the four pages (promotion slots, group send, tools, settings), each control wired to its
 * handler.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using jaldemex.Properties;

namespace jaldemex
{
    partial class CmsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static T add<T>(Control parent, T control, int x, int y, int width, int height, string text = null) where T : Control
        {
            control.Location = new Point(x, y);
            control.Size = new Size(width, height);
            if (text != null)
            {
                control.Text = text;
            }
            parent.Controls.Add(control);
            return control;
        }

        private static DataGridView grid(Control parent, int x, int y, int width, int height, params string[] columns)
        {
            DataGridView view = add(parent, new DataGridView(), x, y, width, height);
            view.AllowUserToAddRows = false;
            view.ReadOnly = true;
            view.RowHeadersWidth = 45;
            view.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            view.BackgroundColor = Color.White;
            foreach (string column in columns)
            {
                view.Columns.Add(column, column);
            }
            view.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            return view;
        }

        private static ComboBox combo(Control parent, int x, int y, int width, EventHandler changed, params object[] items)
        {
            ComboBox box = add(parent, new ComboBox(), x, y, width, 21);
            box.DropDownStyle = ComboBoxStyle.DropDownList;
            box.Items.AddRange(items);
            if (changed != null)
            {
                box.SelectedIndexChanged += changed;
            }
            return box;
        }

        private static object[] numbers(int from, int to)
        {
            object[] items = new object[to - from + 1];
            for (int i = from; i <= to; i++)
            {
                items[i - from] = i.ToString();
            }
            return items;
        }

        private static Button tag(Control parent, int index, string text, EventHandler click)
        {
            Button button = add(parent, new Button(), 5 + (index % 3) * 96, 315 + (index / 3) * 29, 92, 25, text);
            button.Click += click;
            return button;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.ClientSize = new Size(1100, 760);
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.BackColor = Color.White;
            this.Text = "采集助手";
            this.Name = "CmsForm";
            this.Load += new EventHandler(this.FormEx_Load);
            this.Resize += new EventHandler(this.FormEx_Resize);
            this.FormClosing += new FormClosingEventHandler(this.FormEx_FormClosing);

            // Context menus, tray icon and timer.
            this.contextMenuStripTask = new ContextMenuStrip(this.components);
            this.contextMenuStripCtEdit = new ContextMenuStrip(this.components);
            this.contextMenuStripFwSnd = new ContextMenuStrip(this.components);
            this.contextMenuStripTool = new ContextMenuStrip(this.components);
            this.contextMenuStrip_weibo = new ContextMenuStrip(this.components);
            this.contextMenuStrip_pid_qq = new ContextMenuStrip(this.components);
            this.contextMenuStrip_pid_weixin = new ContextMenuStrip(this.components);
            this.notifyIcon_task = new NotifyIcon(this.components);
            this.notifyIcon_task.Icon = SystemIcons.Application;
            this.notifyIcon_task.Text = "采集助手";
            this.notifyIcon_task.Visible = true;
            this.notifyIcon_task.ContextMenuStrip = this.contextMenuStripTask;
            this.notifyIcon_task.MouseClick += new MouseEventHandler(this.notifyIcon1_MouseClick);
            this.timer_caiji = new Timer(this.components);
            this.timer_caiji.Interval = 60000;
            this.timer_caiji.Enabled = true;
            this.timer_caiji.Tick += new EventHandler(this.timer_caiji_Tick);

            // Main page area, log, side menu and top bar, added in docking order.
            this.tabControlMain = new TabControl();
            this.tabControlMain.Dock = DockStyle.Fill;
            this.Controls.Add(this.tabControlMain);
            this.textBox_log = new TextBox();
            this.textBox_log.Multiline = true;
            this.textBox_log.ReadOnly = true;
            this.textBox_log.ScrollBars = ScrollBars.Vertical;
            this.textBox_log.Dock = DockStyle.Bottom;
            this.textBox_log.Height = 120;
            this.Controls.Add(this.textBox_log);
            Panel panelMenu = new Panel();
            panelMenu.Dock = DockStyle.Left;
            panelMenu.Width = 90;
            panelMenu.BackColor = Color.WhiteSmoke;
            this.Controls.Add(panelMenu);
            this.panelTop = new Panel();
            this.panelTop.Dock = DockStyle.Top;
            this.panelTop.Height = 60;
            this.panelTop.BackColor = Color.SteelBlue;
            this.panelTop.Paint += new PaintEventHandler(this.panel1_Paint);
            this.panelTop.MouseDown += new MouseEventHandler(this.plan_OnMouseDown);
            this.panelTop.MouseMove += new MouseEventHandler(this.panelTop_MouseMove);
            this.panelTop.MouseUp += new MouseEventHandler(this.panelTop_MouseUp);
            this.panelTop.MouseLeave += new EventHandler(this.panelTop_MouseLeave);
            this.panelTop.MouseDoubleClick += new MouseEventHandler(this.panelTop_MouseDoubleClick);
            this.Controls.Add(this.panelTop);
            this.label_banben = add(this.panelTop, new Label(), 10, 8, 250, 20);
            this.label_welcome = add(this.panelTop, new Label(), 10, 32, 250, 20);
            this.label_user_type_name = add(this.panelTop, new Label(), 270, 32, 400, 20);
            this.label_banben.ForeColor = this.label_welcome.ForeColor = this.label_user_type_name.ForeColor = Color.White;

            this.label_cms = add(panelMenu, new Label(), 0, 10, 90, 70, "推广位");
            this.label_cms.Click += new EventHandler(this.label8_Click);
            this.label_qunfa = add(panelMenu, new Label(), 0, 90, 90, 70, "群发");
            this.label_qunfa.Click += new EventHandler(this.label9_Click);
            this.label_tools = add(panelMenu, new Label(), 0, 170, 90, 70, "工具");
            this.label_tools.Click += new EventHandler(this.label10_Click);
            this.label_setting = add(panelMenu, new Label(), 0, 250, 90, 70, "设置");
            this.label_setting.Click += new EventHandler(this.label11_Click);
            this.label_cms.Image = Resources.cms1;
            this.label_qunfa.Image = Resources.qunfa;
            this.label_tools.Image = Resources.tools;
            this.label_setting.Image = Resources.setting;
            foreach (Label label in new Label[] { this.label_cms, this.label_qunfa, this.label_tools, this.label_setting })
            {
                label.ImageAlign = ContentAlignment.TopCenter;
                label.TextAlign = ContentAlignment.BottomCenter;
                label.Cursor = Cursors.Hand;
            }

            this.tabPage1 = new TabPage("推广位");
            this.tabPage2 = new TabPage("群发");
            this.tabPage3 = new TabPage("工具");
            this.tabPage4 = new TabPage("设置");
            this.tabControlMain.TabPages.AddRange(new TabPage[] { this.tabPage1, this.tabPage2, this.tabPage3, this.tabPage4 });

            // Page 1: promotion slots, sign-in and the CMS, cookie, binding and order switches.
            TabPage p = this.tabPage1;
            this.linkLabelGetPromot = add(p, new LinkLabel(), 10, 12, 150, 20, "获取手Q推广位");
            this.linkLabelGetPromot.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabelGetPromot_LinkClicked);
            this.comboBoxCmPUnit = combo(p, 170, 10, 200, new EventHandler(this.comboBoxCmPUnit_SelectedIndexChanged));
            this.comboBoxCmPPos = combo(p, 380, 10, 200, null);
            this.linkLabel1 = add(p, new LinkLabel(), 10, 47, 150, 20, "获取通用推广位");
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.comboBox_qq_tongyong_danyuan = combo(p, 170, 45, 200, new EventHandler(this.comboBox_qq_tongyong_danyuan_SelectedIndexChanged));
            this.comboBox_qq_tongyong_weizhi = combo(p, 380, 45, 200, null);
            this.linkLabel_get_qq_guangg_queqiao = add(p, new LinkLabel(), 10, 82, 150, 20, "获取雀桥推广位");
            this.linkLabel_get_qq_guangg_queqiao.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_get_qq_guangg_queqiao_LinkClicked);
            this.comboBox_qq_queqiao_danyuan = combo(p, 170, 80, 200, new EventHandler(this.comboBox_qq_queqiao_danyuan_SelectedIndexChanged));
            this.comboBox_qq_queqiao_weizhi = combo(p, 380, 80, 200, null);
            this.linkLabel_get_weixin_guanggao = add(p, new LinkLabel(), 10, 117, 150, 20, "获取微信推广位");
            this.linkLabel_get_weixin_guanggao.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_get_weixin_guanggao_LinkClicked);
            this.comboBox_weixin_tongyong_danyuan = combo(p, 170, 115, 200, new EventHandler(this.comboBox_weixin_tongyong_danyuan_SelectedIndexChanged));
            this.comboBox_weixin_tongyong_weizhi = combo(p, 380, 115, 200, null);
            this.linkLabel_get_weibo_guanggao = add(p, new LinkLabel(), 10, 152, 150, 20, "获取微博推广位");
            this.linkLabel_get_weibo_guanggao.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_get_weibo_guanggao_LinkClicked);
            this.comboBox_weibo_tongyong_danyuan = combo(p, 170, 150, 200, new EventHandler(this.comboBox_weibo_tongyong_danyuan_SelectedIndexChanged));
            this.comboBox_weibo_tongyong_weizhi = combo(p, 380, 150, 200, null);
            this.buttonLoginAlimama2 = add(p, new Button(), 10, 195, 150, 28, "登录联盟");
            this.buttonLoginAlimama2.Click += new EventHandler(this.buttonLoginAlimama2_Click);
            this.checkBoxAutoLogin = add(p, new CheckBox(), 170, 198, 150, 22, "启动时自动登录");
            this.trackBarAlimama = add(p, new TrackBar(), 10, 240, 300, 45);
            this.trackBarAlimama.Minimum = 1;
            this.trackBarAlimama.Maximum = 30;
            this.trackBarAlimama.Value = 5;
            this.trackBarAlimama.ValueChanged += new EventHandler(this.trackBarAlimama_ValueChanged);
            this.label6 = add(p, new Label(), 320, 245, 200, 20, "请求联盟间隔:5");
            this.button_cms_click_apply = add(p, new Button(), 10, 300, 200, 28, "开启CMS转链");
            this.button_cms_click_apply.Click += new EventHandler(this.button_cms_click_apply_Click);
            this.checkBox_cmslist_jihua = add(p, new CheckBox(), 220, 303, 150, 22, "CMS计划转链");
            this.checkBox_cmslist_jihua.CheckedChanged += new EventHandler(this.checkBox_cmslist_jihua_CheckedChanged);
            this.button_tools_test_get_cookie = add(p, new Button(), 10, 340, 200, 28, "上传获取推广位链接功能");
            this.button_tools_test_get_cookie.Click += new EventHandler(this.button_tools_test_get_cookie_Click);
            Button buttonBinding = add(p, new Button(), 10, 380, 200, 28, "绑定联盟账号");
            buttonBinding.Click += new EventHandler(this.button2_Click_3);
            add(p, new Label(), 10, 424, 90, 20, "订单上传");
            this.button46 = add(p, new Button(), 100, 420, 110, 28, "开启");
            this.button46.Click += new EventHandler(this.button46_Click);

            // Page 2: group send, with its three inner pages.
            p = this.tabPage2;
            this.button_qunfa_fa = add(p, new Button(), 5, 3, 100, 26, "发送");
            this.button_qunfa_fa.Click += new EventHandler(this.button7_Click);
            this.button_qunfa_setting = add(p, new Button(), 110, 3, 100, 26, "群发设置");
            this.button_qunfa_setting.Click += new EventHandler(this.button8_Click);
            this.button_qunfa_template = add(p, new Button(), 215, 3, 100, 26, "模板");
            this.button_qunfa_template.Click += new EventHandler(this.button2_Click_2);
            this.tabControl_qunfa = add(p, new TabControl(), 0, 32, 1000, 520);
            this.tabControl_qunfa.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            this.tabPage5 = new TabPage("发送");
            this.tabPage6 = new TabPage("设置");
            this.tabPage16 = new TabPage("模板");
            this.tabControl_qunfa.TabPages.AddRange(new TabPage[] { this.tabPage5, this.tabPage6, this.tabPage16 });

            p = this.tabPage5;
            Panel panelSend = add(p, new Panel(), 5, 5, 440, 300);
            panelSend.BorderStyle = BorderStyle.FixedSingle;
            panelSend.ContextMenuStrip = this.contextMenuStripCtEdit;
            this.webBrowser_send_content = new WebBrowser();
            this.webBrowser_send_content.Dock = DockStyle.Fill;
            panelSend.Controls.Add(this.webBrowser_send_content);
            this.button_qunfa_shoudong_fasong = add(p, new Button(), 5, 310, 100, 26, "立即发送");
            this.button_qunfa_shoudong_fasong.Click += new EventHandler(this.button_qunfa_shoudong_fasong_Click);
            this.button_qunfa_shoudong_gengfa = add(p, new Button(), 110, 310, 100, 26, "加入队列");
            this.button_qunfa_shoudong_gengfa.Click += new EventHandler(this.button_qunfa_shoudong_gengfa_Click);
            this.button_qunfa_shoudong_qingkong = add(p, new Button(), 215, 310, 100, 26, "清空");
            this.button_qunfa_shoudong_qingkong.Click += new EventHandler(this.button_qunfa_shoudong_qingkong_Click);
            this.dataGridViewFollowSnd = grid(p, 455, 5, 520, 300, "时间", "来源", "内容");
            this.dataGridViewFollowSnd.ContextMenuStrip = this.contextMenuStripFwSnd;
            this.buttonFollowSndStart = add(p, new Button(), 455, 310, 110, 26, "开始跟发");
            this.buttonFollowSndStart.Click += new EventHandler(this.buttonFollowSndStart_Click);
            this.checkBox_gengfa_qq = add(p, new CheckBox(), 575, 312, 110, 22, "QQ群监控");
            this.checkBox_gengfa_qq.MouseClick += new MouseEventHandler(this.checkBox_gengfa_qq_MouseClick);
            this.checkBox_qunfa_top = add(p, new CheckBox(), 690, 312, 110, 22, "置顶商品");
            this.button_qunfa_start = add(p, new Button(), 5, 350, 100, 28, "开始");
            this.button_qunfa_start.BackColor = Color.DodgerBlue;
            this.button_qunfa_start.ForeColor = Color.White;
            this.button_qunfa_start.Click += new EventHandler(this.button_qunfa_start_Click);
            this.button_save_config_qunfa = add(p, new Button(), 110, 350, 100, 28, "保存设置");
            this.button_save_config_qunfa.Click += new EventHandler(this.button_save_config_qunfa_Click);
            this.checkBox_qunfa_qq_boolean = add(p, new CheckBox(), 5, 390, 80, 22, "QQ群");
            this.checkBox_qunfa_weixin_boolean = add(p, new CheckBox(), 90, 390, 80, 22, "微信");
            this.checkBox_qunfa_weibo_boolean = add(p, new CheckBox(), 175, 390, 80, 22, "微博");
            this.checkBox_qunfa_pid = add(p, new CheckBox(), 260, 390, 110, 22, "替换推广位");
            this.checkBox_qunfa_link = add(p, new CheckBox(), 375, 390, 120, 22, "无链接不发送");
            add(p, new Label(), 5, 428, 80, 20, "优惠券≥");
            this.textBox_qunfa_coupon = add(p, new TextBox(), 85, 425, 50, 21, "10");
            add(p, new Label(), 145, 428, 80, 20, "佣金≥");
            this.textBox_qunfa_commission = add(p, new TextBox(), 225, 425, 50, 21, "10");
            add(p, new Label(), 285, 428, 110, 20, "不重复(小时)");
            this.textBox_qunfa_times = add(p, new TextBox(), 395, 425, 50, 21, "1");
            this.textBox_qunfa_times.TextChanged += new EventHandler(this.textBox_qunfa_times_TextChanged);
            add(p, new Label(), 455, 428, 100, 20, "间隔(秒)");
            this.textBox_qunfa_times_jiange = add(p, new TextBox(), 555, 425, 50, 21, "600");

            p = this.tabPage6;
            this.dataGridView_qunfa_qq_list = grid(p, 5, 5, 300, 190, "QQ群", "状态");
            this.button_qunfa_qq_shuaxin = add(p, new Button(), 5, 200, 95, 26, "刷新");
            this.button_qunfa_qq_shuaxin.Click += new EventHandler(this.button_qunfa_qq_shuaxin_Click);
            this.button_qunfa_open_qun = add(p, new Button(), 105, 200, 95, 26, "打开群");
            this.button_qunfa_open_qun.Click += new EventHandler(this.button_qunfa_open_qun_Click);
            this.button_qunfa_open_mulu = add(p, new Button(), 205, 200, 95, 26, "打开目录");
            this.button_qunfa_open_mulu.Click += new EventHandler(this.button_qunfa_open_mulu_Click);
            this.dataGridView_qunfa_weixin_list = grid(p, 5, 235, 300, 150, "微信窗口");
            this.button_qunfa_weixin_huoqu = add(p, new Button(), 5, 390, 95, 26, "获取窗口");
            this.button_qunfa_weixin_huoqu.Click += new EventHandler(this.button_qunfa_weixin_huoqu_Click);
            this.radioButton_fasong_weixin_fashi_qiantai = add(p, new RadioButton(), 105, 392, 90, 22, "前台发送");
            this.radioButton_fasong_weixin_fashi_qiantai.Checked = true;
            this.radioButton_fasong_weixin_fashi_houtai = add(p, new RadioButton(), 200, 392, 90, 22, "后台发送");
            this.radioButton_fasong_weixin_fashi_houtai.CheckedChanged += new EventHandler(this.radioButton_fasong_weixin_fashi_houtai_CheckedChanged);

            add(p, new Label(), 315, 8, 90, 20, "采集频率(分)");
            this.comboBox_cj_pinlv = combo(p, 410, 5, 60, new EventHandler(this.comboBox_cj_pinlv_SelectedIndexChanged), "1", "5", "10", "30", "60");
            add(p, new Label(), 315, 38, 90, 20, "发送时间");
            this.comboBox_qunfa_ds_s1 = combo(p, 410, 35, 45, new EventHandler(this.comboBox_qunfa_ds_s1_SelectedIndexChanged), numbers(0, 23));
            this.comboBox_qunfa_ds_f1 = combo(p, 458, 35, 45, new EventHandler(this.comboBox_qunfa_ds_f1_SelectedIndexChanged), numbers(0, 59));
            add(p, new Label(), 506, 38, 15, 20, "-");
            this.comboBox_qunfa_ds_s2 = combo(p, 522, 35, 45, new EventHandler(this.comboBox_qunfa_ds_s2_SelectedIndexChanged), numbers(0, 23));
            this.comboBox_qunfa_ds_f2 = combo(p, 570, 35, 45, new EventHandler(this.comboBox_qunfa_ds_f2_SelectedIndexChanged), numbers(0, 59));
            add(p, new Label(), 315, 68, 140, 20, "过滤词");
            this.textBox_qun_guolv = add(p, new TextBox(), 315, 88, 145, 120);
            this.textBox_qun_guolv.Leave += new EventHandler(this.textBox_qun_guolv_Leave);
            add(p, new Label(), 465, 68, 140, 20, "删除词");
            this.textBox_qun_del = add(p, new TextBox(), 465, 88, 145, 120);
            this.textBox_qun_del.Leave += new EventHandler(this.textBox_qun_del_Leave);
            this.linkLabel8 = add(p, new LinkLabel(), 315, 212, 140, 20, "默认过滤词");
            this.linkLabel8.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel8_LinkClicked);
            this.linkLabel9 = add(p, new LinkLabel(), 465, 212, 140, 20, "默认删除词");
            this.linkLabel9.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel9_LinkClicked);
            add(p, new Label(), 315, 238, 200, 20, "监控的QQ群");
            this.textBox_qun_list = add(p, new TextBox(), 315, 258, 295, 160);
            this.textBox_qun_list.Leave += new EventHandler(this.textBox_qun_list_Leave);
            foreach (TextBox box in new TextBox[] { this.textBox_qun_guolv, this.textBox_qun_del, this.textBox_qun_list })
            {
                box.Multiline = true;
                box.ScrollBars = ScrollBars.Vertical;
            }

            this.textBox_weibo_name = add(p, new TextBox(), 620, 5, 110, 21);
            this.textBox_weibo_pwd = add(p, new TextBox(), 735, 5, 110, 21);
            this.textBox_weibo_pwd.PasswordChar = '*';
            Button buttonWeibo = add(p, new Button(), 850, 3, 110, 25, "添加微博");
            buttonWeibo.Click += new EventHandler(this.button_weibo_Click);
            this.dataGridView_weibo = grid(p, 620, 32, 340, 100, "微博账号", "状态");
            this.dataGridView_weibo.ContextMenuStrip = this.contextMenuStrip_weibo;
            this.textBox_fenqun_qq_name = add(p, new TextBox(), 620, 140, 90, 21);
            this.textBox_fenqun_qq_pid = add(p, new TextBox(), 713, 140, 110, 21);
            this.textBox_fenqun_qq_weiba = add(p, new TextBox(), 826, 140, 60, 21);
            Button buttonPidQq = add(p, new Button(), 889, 139, 35, 24, "+");
            buttonPidQq.Click += new EventHandler(this.button2_Click_5);
            Button buttonPickQq = add(p, new Button(), 926, 139, 35, 24, "...");
            buttonPickQq.Click += new EventHandler(this.button31_Click);
            this.dataGridView_fenqun_qq = grid(p, 620, 167, 340, 110, "QQ群", "推广位", "尾巴");
            this.dataGridView_fenqun_qq.ContextMenuStrip = this.contextMenuStrip_pid_qq;
            this.textBox_fenqun_weixin_name = add(p, new TextBox(), 620, 285, 90, 21);
            this.textBox_fenqun_weixin_pid = add(p, new TextBox(), 713, 285, 110, 21);
            this.textBox_fenqun_weixin_weiba = add(p, new TextBox(), 826, 285, 60, 21);
            Button buttonPidWeixin = add(p, new Button(), 889, 284, 35, 24, "+");
            buttonPidWeixin.Click += new EventHandler(this.button30_Click_1);
            Button buttonPickWeixin = add(p, new Button(), 926, 284, 35, 24, "...");
            buttonPickWeixin.Click += new EventHandler(this.button32_Click);
            this.dataGridView_fenqun_weixin = grid(p, 620, 312, 340, 110, "微信群", "推广位", "尾巴");
            this.dataGridView_fenqun_weixin.ContextMenuStrip = this.contextMenuStrip_pid_weixin;

            // Template page: a box and its tag buttons for each platform, the default-template link
            // below the last row of buttons (five rows on the microblog panel).
            p = this.tabPage16;
            Panel qq = add(p, new Panel(), 0, 0, 300, 485);
            Panel weixin = add(p, new Panel(), 300, 0, 300, 485);
            Panel weibo = add(p, new Panel(), 600, 0, 300, 485);
            this.textBox_qq_template = add(qq, new TextBox(), 5, 5, 285, 300);
            this.textBox_weixin_template = add(weixin, new TextBox(), 5, 5, 285, 300);
            this.textBox_weibo_template = add(weibo, new TextBox(), 5, 5, 285, 300);
            foreach (TextBox box in new TextBox[] { this.textBox_qq_template, this.textBox_weixin_template, this.textBox_weibo_template })
            {
                box.Multiline = true;
                box.ScrollBars = ScrollBars.Vertical;
            }
            EventHandler[] qqTags = { this.button3_Click, this.button4_Click_1, this.button5_Click_1, this.button6_Click_1, this.button7_Click_2,
                this.button8_Click_2, this.button9_Click_1, this.button10_Click_1, this.button11_Click_1, this.button12_Click_1 };
            string[] qqTexts = { "{文案}", "{标题}", "{商品ID}", "{价格}", "{佣金比例}", "{图片}", "{推广链接}", "{短链接}", "{优惠券}", "{券链接}" };
            for (int i = 0; i < qqTags.Length; i++)
            {
                tag(qq, i, qqTexts[i], qqTags[i]);
            }
            EventHandler[] weixinTags = { this.button4_Click, this.button5_Click, this.button6_Click, this.button7_Click_1, this.button8_Click_1,
                this.button9_Click, this.button10_Click, this.button11_Click, this.button12_Click, this.button22_Click };
            string[] weixinTexts = { "{文案}", "{标题}", "{价格}", "{佣金比例}", "{图片}", "{推广链接}", "{短链接}", "{优惠券}", "{券链接}", "{口令}" };
            for (int i = 0; i < weixinTags.Length; i++)
            {
                tag(weixin, i, weixinTexts[i], weixinTags[i]);
            }
            EventHandler[] weiboTags = { this.button33_Click, this.button34_Click, this.button35_Click, this.button37_Click, this.button38_Click,
                this.button39_Click, this.button41_Click, this.button42_Click, this.button45_Click,
                this.button36_Click, this.button40_Click, this.button43_Click, this.button44_Click };
            string[] weiboTexts = { "{文案}", "{标题}", "{商品ID}", "{价格}", "{佣金比例}", "{图片}", "{推广链接}", "{短链接}", "{优惠券}",
                "券链接", "口令", "标题", "文案" };
            for (int i = 0; i < weiboTags.Length; i++)
            {
                tag(weibo, i, weiboTexts[i], weiboTags[i]);
            }
            this.linkLabel4 = add(qq, new LinkLabel(), 5, 460, 120, 20, "默认模板");
            this.linkLabel4.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel4_LinkClicked);
            this.linkLabel5 = add(weixin, new LinkLabel(), 5, 460, 120, 20, "默认模板");
            this.linkLabel5.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel5_LinkClicked);
            this.linkLabel7 = add(weibo, new LinkLabel(), 5, 460, 120, 20, "默认模板");
            this.linkLabel7.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel7_LinkClicked);
            Button button23 = add(p, new Button(), 905, 5, 80, 28, "保存模板");
            button23.Click += new EventHandler(this.button23_Click);

            // Page 3: the conversion tool.
            this.tabControl_tools = add(this.tabPage3, new TabControl(), 0, 0, 1000, 560);
            this.tabPage11 = new TabPage("转链");
            this.tabControl_tools.TabPages.Add(this.tabPage11);
            this.tabControl_tools_common = add(this.tabPage11, new TabControl(), 0, 0, 990, 540);
            TabPage tabPage12 = new TabPage("转链工具");
            this.tabControl_tools_common.TabPages.Add(tabPage12);
            Panel panelTool = add(tabPage12, new Panel(), 5, 5, 600, 400);
            panelTool.BorderStyle = BorderStyle.FixedSingle;
            panelTool.ContextMenuStrip = this.contextMenuStripTool;
            this.webBrowser_zhuanhua = new WebBrowser();
            this.webBrowser_zhuanhua.Dock = DockStyle.Fill;
            panelTool.Controls.Add(this.webBrowser_zhuanhua);
            this.button_tools_zhuanhua_copy = add(tabPage12, new Button(), 5, 410, 110, 28, "转链并复制");
            this.button_tools_zhuanhua_copy.Click += new EventHandler(this.button_tools_zhuanhua_copy_Click);
            this.button1 = add(tabPage12, new Button(), 120, 410, 110, 28, "转口令并复制");
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button_tools_zhuanhua_tianjia_zhushou = add(tabPage12, new Button(), 235, 410, 110, 28, "加入发送队列");
            this.button_tools_zhuanhua_tianjia_zhushou.Click += new EventHandler(this.button_tools_zhuanhua_tianjia_zhushou_Click);
            this.button_tools_qingkong = add(tabPage12, new Button(), 350, 410, 110, 28, "清空");
            this.button_tools_qingkong.Click += new EventHandler(this.button_tools_qingkong_Click);

            // Page 4: settings and links.
            p = this.tabPage4;
            this.buttonSaveConfig = add(p, new Button(), 10, 10, 120, 28, "保存设置");
            this.buttonSaveConfig.Click += new EventHandler(this.buttonSaveConfig_Click);
            this.linkLabel10 = add(p, new LinkLabel(), 10, 55, 150, 20, "购买授权");
            this.linkLabel10.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked_1);
            this.linkLabel2 = add(p, new LinkLabel(), 10, 80, 150, 20, "使用教程");
            this.linkLabel2.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            this.linkLabel3 = add(p, new LinkLabel(), 10, 105, 150, 20, "联系客服");
            this.linkLabel3.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            this.linkLabel6 = add(p, new LinkLabel(), 10, 130, 150, 20, "更新说明");
            this.linkLabel6.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel6_LinkClicked);
            this.buttonOpenUUHP = add(p, new Button(), 10, 160, 120, 28, "打开官网");
            this.buttonOpenUUHP.Click += new EventHandler(this.buttonOpenUUHP_Click);

            this.ResumeLayout(false);
        }

        public Panel panelTop;
        public Label label_banben;
        public Label label_welcome;
        public Label label_user_type_name;
        public Label label_cms;
        public Label label_qunfa;
        public Label label_tools;
        public Label label_setting;
        public TextBox textBox_log;
        public NotifyIcon notifyIcon_task;
        public Timer timer_caiji;
        public ContextMenuStrip contextMenuStripTask;
        public ContextMenuStrip contextMenuStripCtEdit;
        public ContextMenuStrip contextMenuStripFwSnd;
        public ContextMenuStrip contextMenuStripTool;
        public ContextMenuStrip contextMenuStrip_weibo;
        public ContextMenuStrip contextMenuStrip_pid_qq;
        public ContextMenuStrip contextMenuStrip_pid_weixin;
        public TabControl tabControlMain;
        public TabPage tabPage1;
        public TabPage tabPage2;
        public TabPage tabPage3;
        public TabPage tabPage4;
        public LinkLabel linkLabelGetPromot;
        public ComboBox comboBoxCmPUnit;
        public ComboBox comboBoxCmPPos;
        public LinkLabel linkLabel1;
        public ComboBox comboBox_qq_tongyong_danyuan;
        public ComboBox comboBox_qq_tongyong_weizhi;
        public LinkLabel linkLabel_get_qq_guangg_queqiao;
        public ComboBox comboBox_qq_queqiao_danyuan;
        public ComboBox comboBox_qq_queqiao_weizhi;
        public LinkLabel linkLabel_get_weixin_guanggao;
        public ComboBox comboBox_weixin_tongyong_danyuan;
        public ComboBox comboBox_weixin_tongyong_weizhi;
        public LinkLabel linkLabel_get_weibo_guanggao;
        public ComboBox comboBox_weibo_tongyong_danyuan;
        public ComboBox comboBox_weibo_tongyong_weizhi;
        public Button buttonLoginAlimama2;
        public CheckBox checkBoxAutoLogin;
        public TrackBar trackBarAlimama;
        public Label label6;
        public Button button_cms_click_apply;
        public CheckBox checkBox_cmslist_jihua;
        public Button button_tools_test_get_cookie;
        public Button button46;
        public Button button_qunfa_fa;
        public Button button_qunfa_setting;
        public Button button_qunfa_template;
        public TabControl tabControl_qunfa;
        public TabPage tabPage5;
        public TabPage tabPage6;
        public TabPage tabPage16;
        public WebBrowser webBrowser_send_content;
        public Button button_qunfa_shoudong_fasong;
        public Button button_qunfa_shoudong_qingkong;
        public Button button_qunfa_shoudong_gengfa;
        public DataGridView dataGridViewFollowSnd;
        public Button buttonFollowSndStart;
        public CheckBox checkBox_gengfa_qq;
        public CheckBox checkBox_qunfa_top;
        public Button button_qunfa_start;
        public Button button_save_config_qunfa;
        public CheckBox checkBox_qunfa_qq_boolean;
        public CheckBox checkBox_qunfa_weixin_boolean;
        public CheckBox checkBox_qunfa_weibo_boolean;
        public CheckBox checkBox_qunfa_pid;
        public CheckBox checkBox_qunfa_link;
        public TextBox textBox_qunfa_coupon;
        public TextBox textBox_qunfa_commission;
        public TextBox textBox_qunfa_times;
        public TextBox textBox_qunfa_times_jiange;
        public DataGridView dataGridView_qunfa_qq_list;
        public Button button_qunfa_qq_shuaxin;
        public Button button_qunfa_open_qun;
        public Button button_qunfa_open_mulu;
        public DataGridView dataGridView_qunfa_weixin_list;
        public Button button_qunfa_weixin_huoqu;
        public RadioButton radioButton_fasong_weixin_fashi_qiantai;
        public RadioButton radioButton_fasong_weixin_fashi_houtai;
        public ComboBox comboBox_cj_pinlv;
        public ComboBox comboBox_qunfa_ds_s1;
        public ComboBox comboBox_qunfa_ds_f1;
        public ComboBox comboBox_qunfa_ds_s2;
        public ComboBox comboBox_qunfa_ds_f2;
        public TextBox textBox_qun_guolv;
        public TextBox textBox_qun_del;
        public TextBox textBox_qun_list;
        public LinkLabel linkLabel8;
        public LinkLabel linkLabel9;
        public TextBox textBox_weibo_name;
        public TextBox textBox_weibo_pwd;
        public DataGridView dataGridView_weibo;
        public TextBox textBox_fenqun_qq_name;
        public TextBox textBox_fenqun_qq_pid;
        public TextBox textBox_fenqun_qq_weiba;
        public DataGridView dataGridView_fenqun_qq;
        public TextBox textBox_fenqun_weixin_name;
        public TextBox textBox_fenqun_weixin_pid;
        public TextBox textBox_fenqun_weixin_weiba;
        public DataGridView dataGridView_fenqun_weixin;
        public TextBox textBox_qq_template;
        public TextBox textBox_weixin_template;
        public TextBox textBox_weibo_template;
        public LinkLabel linkLabel4;
        public LinkLabel linkLabel5;
        public LinkLabel linkLabel7;
        public TabControl tabControl_tools;
        public TabPage tabPage11;
        public TabControl tabControl_tools_common;
        public WebBrowser webBrowser_zhuanhua;
        public Button button_tools_zhuanhua_copy;
        public Button button1;
        public Button button_tools_zhuanhua_tianjia_zhushou;
        public Button button_tools_qingkong;
        public Button buttonSaveConfig;
        public LinkLabel linkLabel10;
        public LinkLabel linkLabel2;
        public LinkLabel linkLabel3;
        public LinkLabel linkLabel6;
        public Button buttonOpenUUHP;
    }
}
