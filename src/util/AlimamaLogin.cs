/*
 * Opens the affiliate platform's sign-in helper and takes the cookie it sends back (message 1125).
 */
using System;
using System.Diagnostics;

namespace jaldemex.util
{
    public class AlimamaLogin
    {
        /// <summary>
        /// The helper starts only when the account is not already signed in. Its arguments are the
        /// window handle, 1125 and the mode, separated by spaces. For example, a handle of 6699 and
        /// mode 2 give "6699 1125 2".
        /// </summary>
        public static void login(CmsForm form, int mode)
        {
            if (!form.appBean.alimama_login_status)
            {
                start(form, "alimama_login.exe", form.Handle + " 1125 " + mode);
            }
        }

        public static void log_login(CmsForm form, int code, string text, int mode)
        {
            // Only code 1 counts as success. Any other code is logged, and both the stored cookie
            // and the sign-in flag are left unchanged.
            if (code != 1)
            {
                LogUtil.log_call(form, "联盟登录失败，代码：" + code);
                return;
            }
            // The cookie is stored before it is checked, so it stays in appBean even when
            // check_login fails. The configuration is saved only after a successful check.
            form.appBean.taoke_cookie = text;
            form.appBean.alimama_login_status = AlimamaUtil.check_login(text);
            if (form.appBean.alimama_login_status)
            {
                ConfigUtil.save_config(form);
                LogUtil.log_call(form, "联盟登录成功!");
            }
            else
            {
                LogUtil.log_call(form, "联盟Cookie验证失败");
            }
        }

        // Starts a helper of the plugin folder; a failed start is logged.
        internal static void start(CmsForm form, string exe, string args)
        {
            try
            {
                // The path is <program folder>plugin\<exe>, which relies on app_path ending with a
                // separator. If the file is missing or cannot start, Process.Start throws, and the
                // success message below is skipped.
                Process.Start(form.app_path + "plugin\\" + exe, args);
                LogUtil.log_call(form, "已打开登录窗口：" + exe);
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "打开登录窗口出错：" + ex.Message);
            }
        }
    }
}
