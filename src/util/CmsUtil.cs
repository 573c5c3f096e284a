/*
 * CMS items converted and uploaded, post pages collected into the queue, and the slot combos.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using com.jaldemex;
using jaldemex.entity;
using jaldemex.util.http;
using LitJson;

namespace jaldemex.util
{
    public class CmsUtil
    {
        public static ArrayList query_post_url_list(CmsForm form)
        {
            try
            {
                // The reply must be a JSON array of strings; anything else throws into the catch.
                return new ArrayList(JsonMapper.ToObject<string[]>(HttpUtil.get(Constants.server_url + "cms/post_urls", "")));
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "获取采集页面出错：" + ex.Message);
                // On failure the form's current list is returned as is, so the caller keeps the
                // pages it already had.
                return form.caijiUrlList;
            }
        }

        public static void query_post_url_list_content(object form)
        {
            CmsForm f = (CmsForm)form;
            for (;;)
            {
                // Loops over an array copy, so a change to caijiUrlList during a pass does not
                // break the loop.
                foreach (string url in f.caijiUrlList.ToArray())
                {
                    try
                    {
                        // Each page gets its own try, so one failing page does not stop the rest
                        // of the pass.
                        caiji(f, url);
                    }
                    catch (Exception ex)
                    {
                        LogUtil.log_call(f, "采集" + url + "出错：" + ex.Message);
                    }
                }
                // The wait is in minutes, e.g. qunfa_caiji_pinlv 5 gives 300000 ms. A value of 0
                // starts the next pass at once.
                Thread.Sleep(f.appBean.qunfa_caiji_pinlv * 60000);
            }
        }

        private static void caiji(CmsForm form, string url)
        {
            string msg;
            // A url that query_send already finds under type "caiji" is skipped, so the page is
            // not fetched again.
            if (form.sendSqlUtil.query_send(url, "caiji", out msg).Count > 0)
            {
                return;
            }
            string html = HttpUtil.get(url, "");
            // When the slice between the body tags comes back empty, the whole html is queued
            // instead.
            string content = StringUtil.subString(html, 0, "<body>", "</body>");
            // The url serves as the source and as the key. A non-null result from queue means a
            // new entry was queued.
            if (QunfaUtil.queue(form, content == "" ? html : content, url, "caiji", url) != null)
            {
                LogUtil.log_call(form, "采集到新内容：" + url);
            }
        }

        public static void update_cms_list_call(object form)
        {
            CmsForm f = (CmsForm)form;
            for (;;)
            {
                // Waits in one-second steps while apply_taoke_url_status is off;
                // cms_apply_taoke_url turns it on and off.
                if (!f.appBean.apply_taoke_url_status)
                {
                    Thread.Sleep(1000);
                    continue;
                }
                try
                {
                    update_cms(f);
                }
                catch (Exception ex)
                {
                    LogUtil.log_call(f, "CMS转链出错：" + ex.Message);
                }
                // A full pass runs every ten minutes, after success or failure alike.
                Thread.Sleep(600000);
            }
        }

        private static void update_cms(CmsForm form)
        {
            string user = HttpUtility.UrlEncode(form.appBean.user_name);
            string json = HttpUtil.get(Constants.server_url + "cms/items?user_name=" + user, "");
            UserCmsBean cms = JsonMapper.ToObject<UserCmsBean>(json);
            // The "items" node is mapped on its own into UserCmsItemBean objects. That list
            // replaces whatever the bean mapping put in items.
            cms.items = new ArrayList(JsonMapper.ToObject<UserCmsItemBean[]>(JsonMapper.ToObject(json)["items"].ToJson()));
            cms.itemsTaoke = new ArrayList();
            // One pid serves the whole batch, built from the CmP combos and appBean.member_id. It
            // is "" when a part is missing.
            string pid = PidUtil.get_qq_com_pid_call(form, null);
            foreach (UserCmsItemBean item in cms.items)
            {
                CouponBean coupon;
                // convert does not throw, so a failed product still adds an item with
                // taoke_status_err. Every CMS item gets an entry in itemsTaoke.
                TaokeItem taoke = AlimamaUtil.convert(form, item.num_iid, pid, out coupon);
                taoke.user_id = item.user_id;
                taoke.app_id = item.app_id;
                cms.itemsTaoke.Add(taoke);
                // Pauses alimama_request_url_time seconds after each item, the last one included.
                // A value of 2, for example, waits 2000 ms.
                Thread.Sleep(form.appBean.alimama_request_url_time * 1000);
            }
            // The whole converted list is posted as the JSON body. The reply gives the totals all
            // and have for the log.
            UserCmsTongji tongji = JsonMapper.ToObject<UserCmsTongji>(HttpUtil.post(Constants.server_url + "cms/taoke?user_name=" + user, JsonMapper.ToJson(cms.itemsTaoke), ""));
            LogUtil.log_call(form, "CMS转链完成：共" + tongji.all + "个，成功" + tongji.have + "个");
        }

        public static void cms_apply_taoke_url(CmsForm form, int on)
        {
            // Only 1 turns CMS conversion on; any other value turns it off.
            bool status = on == 1;
            form.appBean.apply_taoke_url_status = status;
            // The button offers the next action: gray with the close label while on, green with
            // the open label while off.
            form.button_cms_click_apply.Text = status ? "关闭CMS转链" : "开启CMS转链";
            form.button_cms_click_apply.BackColor = status ? Color.Gray : Color.Green;
            form.button_cms_click_apply.ForeColor = status ? Color.Black : Color.White;
            LogUtil.log_call(form, status ? "CMS转链已开启" : "CMS转链已关闭");
        }

        public static void comboBoxBrdgPUnit_SelectedIndexChanged(CmsForm form, int code)
        {
            // code picks one of the five modes through combo. When no unit is chosen, nothing is
            // fetched.
            SelectedItem unit = combo(form, code, true).SelectedItem as SelectedItem;
            if (unit == null)
            {
                return;
            }
            try
            {
                // Fetches the slots of the chosen unit and refills the matching slot combo.
                // fill_combo keeps the old slot when it is still in the list.
                fill_combo(combo(form, code, false), JsonMapper.ToObject(HttpUtil.get(Constants.alimama_url + "adzone/list?site_id=" + HttpUtility.UrlEncode(unit.getId() + ""), form.appBean.taoke_cookie)));
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "获取推广位出错：" + ex.Message);
            }
        }

        // The unit (or slot) combo of a mode: 1 CmP, 2 qq_tongyong, 3 qq_queqiao, 4 weixin, 5 weibo.
        internal static ComboBox combo(CmsForm form, int code, bool unit)
        {
            ComboBox[] boxes = unit
                ? new[] { form.comboBoxCmPUnit, form.comboBox_qq_tongyong_danyuan, form.comboBox_qq_queqiao_danyuan, form.comboBox_weixin_tongyong_danyuan, form.comboBox_weibo_tongyong_danyuan }
                : new[] { form.comboBoxCmPPos, form.comboBox_qq_tongyong_weizhi, form.comboBox_qq_queqiao_weizhi, form.comboBox_weixin_tongyong_weizhi, form.comboBox_weibo_tongyong_weizhi };
            // code is 1-based, so 1 gives index 0. A value outside 1 to 5 throws an
            // IndexOutOfRangeException.
            return boxes[code - 1];
        }

        // Puts [{"id","name"}] into the combo, keeping the chosen id when it is still there.
        internal static void fill_combo(ComboBox box, JsonData list)
        {
            // The old item is taken before Clear, because Clear drops the selection.
            SelectedItem old = box.SelectedItem as SelectedItem;
            box.Items.Clear();
            int index = 0;
            for (int i = 0; i < list.Count; i++)
            {
                SelectedItem item = new SelectedItem();
                item.setId(list[i]["id"].ToString());
                item.setLabel(list[i]["name"].ToString());
                // The old id is turned into a string before the comparison with the new item's id.
                if (old != null && Equals(old.getId() + "", item.getId()))
                {
                    index = i;
                }
                box.Items.Add(item);
            }
            // With an empty list the combo is left with no items and no selection. Otherwise it
            // selects the old id's row, or row 0 when that id is gone.
            if (list.Count > 0)
            {
                box.SelectedIndex = index;
            }
        }
    }
}
