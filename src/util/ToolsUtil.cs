/*
 * The tools page: converts the pasted post to the user's links or tokens and copies it, or queues it.
 */
using System;
using jaldemex.entity;

namespace jaldemex.util
{
    public class ToolsUtil
    {
        public static void zhuanhua_copy_Click_call(CmsForm form, string html)
        {
            copy(form, () =>
            {
                string pid = PidUtil.get_qq_com_pid_call(form, null);
                if (pid == "")
                {
                    pid = PidUtil.get_weixin_pid_call(form, null);
                }
                if (pid == "")
                {
                    pid = PidUtil.get_qq_queqiao_pid_call(form, null);
                }
                return UrlUtil.template_qq(form, UrlUtil.parseContent(form, html, null, true, false, 0), pid, true, form.appBean.qq_template);
            });
        }

        public static void zhuanhua_copy_Click_kouling_call(CmsForm form, string html)
        {
            copy(form, () =>
            {
                ContentItem item = UrlUtil.parseContent(form, html, null, true, false, 0);
                string pid = PidUtil.get_weixin_pid_call(form, null);
                UrlUtil.parseContent_weixin(form, item, pid, true);
                UrlUtil.template_qq(form, item, pid, true, form.appBean.weixin_template);
                return item.content_weixin;
            });
        }

        public static void tools_zhuanhua_tianjia_zhushou_call(CmsForm form, object unused)
        {
            QunfaUtil.queue(form, form.webBrowser_zhuanhua, "工具", "", "");
        }

        private static void copy(CmsForm form, Func<string> convert)
        {
            try
            {
                string text = convert();
                string msg;
                if (CommonUtil.clipboard(text, out msg))
                {
                    LogUtil.log_call(form, "转换完成，已复制：" + text);
                }
                else
                {
                    LogUtil.log_call(form, "复制出错：" + msg);
                }
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "转换出错：" + ex.Message);
            }
        }
    }
}
