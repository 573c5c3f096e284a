/*
 * The affiliate account's promotion units, into the unit combo of a mode.
 */
using System;
using com.jaldemex;
using jaldemex.util.http;
using LitJson;

namespace jaldemex.util
{
    public class AlimamaAdUtil
    {
        /// <summary>
        /// The object parameter carries an object[] holding the form at index 0 and the mode number
        /// at index 1. The casts on arg and args[0] sit outside the try block, so a wrong argument
        /// throws out of this method instead of being logged.
        /// </summary>
        public static void updAliPid(object arg)
        {
            object[] args = (object[])arg;
            CmsForm form = (CmsForm)args[0];
            try
            {
                JsonData data = JsonMapper.ToObject(HttpUtil.get(Constants.alimama_url + "site/list", form.appBean.taoke_cookie));
                // save_config runs only after member_id and the combo box have both been set. A
                // failed request or parse skips it and logs the error instead.
                form.appBean.member_id = data["member_id"].ToString();
                CmsUtil.fill_combo(CmsUtil.combo(form, (int)args[1], true), data["sites"]);
                ConfigUtil.save_config(form);
                LogUtil.log_call(form, "推广单元已更新：" + data["sites"].Count + "个");
            }
            catch (Exception ex)
            {
                LogUtil.log_call(form, "更新推广单元出错：" + ex.Message);
            }
        }
    }
}
