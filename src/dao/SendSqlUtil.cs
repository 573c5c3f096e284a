using System.Collections;
using jaldemex.entity;

namespace jaldemex.dao
{
    public class SendSqlUtil
    {
        public SendSqlUtil(string dbPath) { }
        public void create_send_table(out string msg) { msg = ""; }
        public void insert(SendItem sendItem, out string msg) { msg = ""; }
        public ArrayList query_send(string num_iid, string goods_type, out string msg) { msg = ""; return new ArrayList(); }
        public void delete_send_create(string create_date_str, out string msg) { msg = ""; }
        public void delete_send_all(out string msg) { msg = ""; }
        public void insert_item(string num_iid, out string msg) { msg = ""; }
        public ArrayList query_send_item(string num_iid, int hours, out string msg) { msg = ""; return new ArrayList(); }
        public void insert_weibo(WeiboBean weiboBean, out string msg) { msg = ""; }
        public void delete_weibo(string user_name, out string msg) { msg = ""; }
        public void insert_pid(PidBean pidBean, out string msg) { msg = ""; }
        public void delete_pid(int pid_id, out string msg) { msg = ""; }
        public ArrayList query_send_list(out string msg) { msg = ""; return new ArrayList(); }
        public ArrayList query_weibo_list(out string msg) { msg = ""; return new ArrayList(); }
        public ArrayList query_pid_list(int qun_type, out string msg) { msg = ""; return new ArrayList(); }
    }
}
