/*
 * Part of the main window: its constructor, the fields the utilities share with it, the window
 * procedure overrides for the drawn chrome, and the user32 functions it calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using com.jaldemex;
using jaldemex.dao;
using jaldemex.model;
using jaldemex.util;

namespace jaldemex
{
    /// <summary>
    /// One entry per top-level window that DesktopWindowCollector records: the window handle, its
    /// title text and its class name, each read into a 256-character buffer.
    /// </summary>
    public struct WindowInfo
    {
        public IntPtr hWnd;
        public string szWindowName;
        public string szClassName;
    }

    public partial class CmsForm : BaseForm
    {
        public AppBean appBean;
        public string app_path;
        public SendSqlUtil sendSqlUtil;
        public ArrayList caijiUrlList = new ArrayList();
        public Thread thread_user_info;
        public Thread thread_caiji;
        public Thread thread_alimama_income;
        public Thread thread_send;
        public Thread thread_zhuan_copy;
        public Thread thread_gengfa;
        public Thread thread_gengfa_qq;
        public Thread thread_gengfa_top;
        public Thread thread_order_ali;
        public char[] char_message = new char[8192];
        public int char_message_int;
        public char[] char_message_qq = new char[8192];
        public int char_message_int_qq;
        public UnicodeEncoding unicodeEncoding = new UnicodeEncoding();
        // WmNcHitTest offers the edge resize zones only while this is true.
        public bool CanResize = true;

        public SystemButtonManager SystemButtonManager { get; set; }

        /// <summary>
        /// The steps run in a fixed order: appBean must exist before follow_path is set on it, and
        /// SystemButtonManager must be created before UpdateMaxButton and UpdateSystemButtonRect
        /// use it. app_path comes from BaseDirectory, which normally ends with a backslash, so
        /// relative paths such as "dat\\send.db" can be appended directly.
        /// </summary>
        public CmsForm()
        {
            InitializeComponent();
            appBean = new AppBean();
            app_path = AppDomain.CurrentDomain.BaseDirectory;
            appBean.follow_path = app_path + Constants.config_follow_path;
            sendSqlUtil = new SendSqlUtil(app_path + "dat\\send.db");
            // Until this assignment runs, OnSizeChanged returns early. So the resize handling only
            // starts once the buttons exist.
            SystemButtonManager = new SystemButtonManager(this);
            FormExIni();
            UpdateMaxButton();
            UpdateSystemButtonRect();
        }

        protected override void WndProc(ref Message m)
        {
            // 0x84 is WM_NCHITTEST. The message never reaches base.WndProc, so the hit-test result
            // for the drawn chrome comes only from WmNcHitTest.
            if (m.Msg == 0x84)
            {
                WmNcHitTest(ref m);
                return;
            }
            base.WndProc(ref m);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // InitializeComponent sizes the window before the constructor creates the buttons.
            if (SystemButtonManager == null)
            {
                return;
            }
            // After each resize, the maximize button state and the button rectangles are
            // recomputed before panelTop is repainted, so the repaint uses the new layout.
            UpdateMaxButton();
            UpdateSystemButtonRect();
            panelTop.Invalidate();
        }

        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int GetWindowText(IntPtr hWnd, StringBuilder lpString, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern int GetClassName(IntPtr hWnd, StringBuilder lpClassName, int nMaxCount);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// EnumWindows calls the callback once for each top-level window and keeps going while the
        /// callback returns true.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool EnumWindows(WNDENUMPROC lpEnumFunc, int lParam);

        /// <summary>
        /// OnWindowFound is meant to be the EnumWindows callback. wndList is never created in this
        /// class, so it must be assigned before enumeration; otherwise the first callback throws
        /// NullReferenceException.
        /// </summary>
        public class DesktopWindowCollector
        {
            public List<WindowInfo> wndList;

            public bool OnWindowFound(IntPtr hWnd, int lParam)
            {
                StringBuilder title = new StringBuilder(256);
                // nMaxCount includes the terminating null, so a title longer than 255 characters
                // comes back truncated to 255. The class name is handled the same way.
                GetWindowText(hWnd, title, title.Capacity);
                StringBuilder className = new StringBuilder(256);
                GetClassName(hWnd, className, className.Capacity);
                WindowInfo info = new WindowInfo();
                info.hWnd = hWnd;
                info.szWindowName = title.ToString();
                info.szClassName = className.ToString();
                wndList.Add(info);
                // Returning true for every window makes EnumWindows visit all top-level windows.
                return true;
            }
        }
    }
}
