/*
 * Holds the state that the main window and the utilities share: settings, paths, lists, sign-in
 * and worker flags. Strings start empty and lists start as new ArrayLists.
 */
using System;
using System.Collections;

namespace jaldemex.model
{
    public class AppBean
    {
        public String user_name = "";
        public String user_type_name = "";
        public String qunfa = "0";
        public String qunfa_date = "";
        public String member_id = "";
        public String taoke_cookie = "";
        public bool alimama_login_status;
        public bool alimama_cookie_put_url_status;
        public bool apply_taoke_url_status;
        public bool ali_order_status;
        public int ali_order_pinlv = 5;
        public int alimama_request_url_time = 5;
        public String follow_path = "";
        public String qq_com_pid = "";
        public String qq_com_sid = "";
        public String qq_com_aid = "";
        public String weixin_pid = "";
        public String weixin_sid = "";
        public String weixin_aid = "";
        public String qq_template = "";
        public String weixin_template = "";
        public String weibo_template = "";
        public String qqquan_path = "";
        public String qqquan_shunxun_path = "";
        public String weixin_path = "";
        public String weixin_path_img = "";
        public ArrayList qqqun_list = new ArrayList();
        public ArrayList weixin_list = new ArrayList();
        public ArrayList weibo_list = new ArrayList();
        public IntPtr weixin_win_id = IntPtr.Zero;
        public bool qunfa_genfa_status;
        public bool qunfa_genfa_qunfa_status;
        public bool send_status;
        public int qunfa_caiji_pinlv = 5;
        public int qunfa_hours = 1;
        public int send_coupon_num;
        public float send_commission;
        public int send_qunfa_times;
        public int send_qunfa_times_jiange;
        // The send window: start hour and minute, end hour and minute (set by ConfigUtil.sys_times).
        public int qunfa_ds_s1;
        public int qunfa_ds_f1;
        public int qunfa_ds_s2;
        public int qunfa_ds_f2;
        // create_date_str of the newest follow item fetched from the back end.
        public String gengfa_since = "";
    }
}
