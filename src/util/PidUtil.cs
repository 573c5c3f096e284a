/*
 * Builds the promotion pids mm_<member>_<unit>_<slot> from the unit and slot combos of the
 * promotion-slot page.
 */
using System;
using System.Windows.Forms;

namespace jaldemex.util
{
    public class PidUtil
    {
        /// <summary>
        /// A null member_id means appBean.member_id is used; each of the four callers works the
        /// same way.
        /// </summary>
        public static string get_qq_com_pid_call(CmsForm form, string member_id)
        {
            return pid(form, member_id, form.comboBoxCmPUnit, form.comboBoxCmPPos);
        }

        public static string get_qq_queqiao_pid_call(CmsForm form, string member_id)
        {
            return pid(form, member_id, form.comboBox_qq_queqiao_danyuan, form.comboBox_qq_queqiao_weizhi);
        }

        public static string get_weixin_pid_call(CmsForm form, string member_id)
        {
            return pid(form, member_id, form.comboBox_weixin_tongyong_danyuan, form.comboBox_weixin_tongyong_weizhi);
        }

        public static string get_weibo_pid_call(CmsForm form, string member_id)
        {
            return pid(form, member_id, form.comboBox_weibo_tongyong_danyuan, form.comboBox_weibo_tongyong_weizhi);
        }

        // mm_<member>_<unit id>_<slot id>, or "" when a part is missing.
        private static string pid(CmsForm form, string member_id, ComboBox unit, ComboBox slot)
        {
            // Only null falls back to appBean.member_id; an empty string passed in makes the pid
            // "".
            string member = member_id ?? form.appBean.member_id, unitId = id(form, unit), slotId = id(form, slot);
            if (string.IsNullOrEmpty(member) || unitId == "" || slotId == "")
            {
                return "";
            }
            // For example, member "123", unit "45" and slot "678" give "mm_123_45_678".
            return "mm_" + member + "_" + unitId + "_" + slotId;
        }

        private static string id(CmsForm form, ComboBox box)
        {
            if (form.InvokeRequired)
            {
                // Combos may only be read on the UI thread, so a call from a worker thread runs
                // again there and waits for the result.
                return (string)form.Invoke(new Func<CmsForm, ComboBox, string>(id), form, box);
            }
            SelectedItem item = box.SelectedItem as SelectedItem;
            // A combo with no selected SelectedItem gives "", which makes pid return "".
            return item == null ? "" : Convert.ToString(item.getId());
        }
    }
}
