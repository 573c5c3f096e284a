/*
 * Sends a text to the WeChat windows: to the captured background window without bringing it
 * forward, or else to each listed window by its title, as QqUtil does for the groups.
 */
using System;
using System.Collections;

namespace jaldemex.util
{
    public class WeixinUtil
    {
        public static void send(CmsForm form, string text, string img, ArrayList imgList, string original, int url_type)
        {
            if (form.radioButton_fasong_weixin_fashi_houtai.Checked)
            {
                if (form.appBean.weixin_win_id != IntPtr.Zero)
                {
                    QqUtil.type_text(form.appBean.weixin_win_id, text);
                    LogUtil.log_call(form, "微信后台窗口已发送");
                }
                return;
            }
            foreach (string name in form.appBean.weixin_list.ToArray())
            {
                IntPtr hWnd = CmsForm.FindWindow(null, name);
                if (hWnd == IntPtr.Zero)
                {
                    LogUtil.log_call(form, "微信窗口未打开：" + name);
                    continue;
                }
                CmsForm.SetForegroundWindow(hWnd);
                QqUtil.type_text(hWnd, text);
                LogUtil.log_call(form, "微信窗口已发送：" + name);
            }
        }

        /// <summary>Finds the background window among the desktop's windows.</summary>
        public static void login(CmsForm form)
        {
            form.appBean.weixin_win_id = IntPtr.Zero;
            foreach (WindowInfo w in form.GetAllDesktopWindows())
            {
                form.check_weixin_window(w.hWnd, IntPtr.Zero);
            }
            LogUtil.log_call(form, form.appBean.weixin_win_id == IntPtr.Zero ? "没有找到后台发送窗口" : "已找到后台发送窗口");
        }
    }
}
