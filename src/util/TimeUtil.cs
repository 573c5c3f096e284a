/*
 * Tells whether now lies in the daily send window, and the window's start time.
 */
using System;

namespace jaldemex.util
{
    public class TimeUtil
    {
        public static bool is_fa(CmsForm form)
        {
            int now = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
            int start = form.appBean.qunfa_ds_s1 * 60 + form.appBean.qunfa_ds_f1;
            int end = form.appBean.qunfa_ds_s2 * 60 + form.appBean.qunfa_ds_f2;
            if (start == end)
            {
                return true;
            }
            // A window whose end comes before its start runs over midnight.
            return start < end ? now >= start && now < end : now >= start || now < end;
        }

        public static string fa_time(CmsForm form)
        {
            return form.appBean.qunfa_ds_s1.ToString("00") + ":" + form.appBean.qunfa_ds_f1.ToString("00");
        }
    }
}
