/*
 * The editor's manual send and manual queue, and the queueing of a post that both share with the
 * tools and the group monitor.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace jaldemex.util
{
    public class QunfaUtil
    {
        public static void qunfa_shoudong_fasong_call(CmsForm form, string html)
        {
            SendItem item = queue(form, html, "手动", "", "");
            if (item != null)
            {
                Thread thread = new Thread(o => ((CmsForm)o).send_tag(item));
                thread.IsBackground = true;
                thread.Start(form);
            }
        }

        public static void qunfa_shoudong_gengfa_call(CmsForm form, object unused)
        {
            queue(form, form.webBrowser_send_content, "手动", "", "");
        }

        // source: the HTML, or the WebBrowser whose body holds it.
        internal static SendItem queue(CmsForm form, object source, string from, string goods_type, string num_iid)
        {
            try
            {
                string html = source as string ?? ((WebBrowser)source).Document.Body.InnerHtml;
                SendItem item = new SendItem();
                item.create_date_str = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                item.from = from;
                item.goods_type = goods_type;
                item.num_iid = num_iid;
                item.memo = CommonUtil.toText(html);
                string dir = form.appBean.follow_path + "\\" + item.create_date_str;
                Directory.CreateDirectory(dir);
                UtilFile.write(dir + "\\content_send.txt", html, Encoding.UTF8);
                string msg;
                form.sendSqlUtil.insert(item, out msg);
                FollowUtil.load_item(form, item);
                LogUtil.log_call(form, "已加入发送队列：" + from);
                return item;
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "加入发送队列出错：" + ex.Message);
                return null;
            }
        }
    }
}
