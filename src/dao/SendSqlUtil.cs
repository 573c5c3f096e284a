/*
 * The send queue database: queued items, the record of sent product ids, microblog accounts and
 * group pids. Every method reports its error in msg ("" on success) instead of throwing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using jaldemex.entity;
using jaldemex.util.ado;

namespace jaldemex.dao
{
    public class SendSqlUtil
    {
        /// <summary>
        /// create_date is stored as text in this format. The fields run from year down to second
        /// and are zero-padded, so comparing the strings gives the same order as comparing the
        /// times. query_send_item relies on this for its "&gt;" test.
        /// </summary>
        private const string time_format = "yyyy-MM-dd HH:mm:ss";
        private readonly SqliteHelper sqliteHelper;

        public SendSqlUtil(string dbPath)
        {
            sqliteHelper = new SqliteHelper(dbPath);
        }

        /// <summary>
        /// run turns any exception into msg and a false result, so no public method here throws.
        /// Success sets msg to "". The public methods ignore the bool and report only through msg.
        /// A list filled inside the action keeps the rows added before a failure, so callers can
        /// get a partial list together with an error message.
        /// </summary>
        private bool run(Action action, out string msg)
        {
            try
            {
                action();
                msg = "";
                return true;
            }
            catch (Exception ex)
            {
                msg = ex.Message;
                return false;
            }
        }

        public void create_send_table(out string msg)
        {
            run(() =>
            {
                sqliteHelper.execute("CREATE TABLE IF NOT EXISTS send (send_id INTEGER PRIMARY KEY AUTOINCREMENT, num_iid TEXT, create_date TEXT, create_date_str TEXT, from_name TEXT, content TEXT, memo TEXT, status INTEGER, sort INTEGER, goods_type TEXT, type INTEGER)");
                // send_item has no key or unique constraint. Each insert_item adds a new row, even
                // for a num_iid already recorded.
                sqliteHelper.execute("CREATE TABLE IF NOT EXISTS send_item (num_iid TEXT, create_date TEXT)");
                // The UNIQUE constraint on user_name is what lets the INSERT OR REPLACE in
                // insert_weibo overwrite an existing account instead of adding a duplicate.
                sqliteHelper.execute("CREATE TABLE IF NOT EXISTS weibo (user_name TEXT UNIQUE, pwd TEXT, status INTEGER, memo TEXT, cookie TEXT)");
                sqliteHelper.execute("CREATE TABLE IF NOT EXISTS pid (pid_id INTEGER PRIMARY KEY AUTOINCREMENT, qun_name TEXT, qun_pid TEXT, weiba TEXT, qun_type INTEGER)");
            }, out msg);
        }

        public void insert(SendItem sendItem, out string msg)
        {
            // create_date is always the current local time, not a value taken from sendItem. The
            // from field is stored in the from_name column.
            run(() => sqliteHelper.execute("INSERT INTO send (num_iid, create_date, create_date_str, from_name, content, memo, status, sort, goods_type, type) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                sendItem.num_iid, DateTime.Now.ToString(time_format), sendItem.create_date_str, sendItem.from, sendItem.content, sendItem.memo,
                sendItem.status, sendItem.sort, sendItem.goods_type, sendItem.type), out msg);
        }

        private ArrayList sends(string where, object[] args, out string msg)
        {
            ArrayList list = new ArrayList();
            run(() =>
            {
                foreach (Dictionary<string, object> row in sqliteHelper.query("SELECT * FROM send" + where + " ORDER BY send_id", args))
                {
                    SendItem item = new SendItem();
                    item.send_id = Convert.ToInt32(row["send_id"]);
                    // A null or non-string column value becomes "" rather than null.
                    item.num_iid = row["num_iid"] as string ?? "";
                    // A create_date that is null or not in time_format makes this line throw. That
                    // stops the loop, and run returns the rows read so far with msg set.
                    item.create_date = DateTime.ParseExact((string)row["create_date"], time_format, null);
                    item.create_date_str = row["create_date_str"] as string ?? "";
                    item.from = row["from_name"] as string ?? "";
                    item.content = row["content"] as string ?? "";
                    item.memo = row["memo"] as string ?? "";
                    item.status = Convert.ToInt32(row["status"]);
                    item.sort = Convert.ToInt32(row["sort"]);
                    item.goods_type = row["goods_type"] as string ?? "";
                    item.type = Convert.ToInt32(row["type"]);
                    list.Add(item);
                }
            }, out msg);
            return list;
        }

        public ArrayList query_send(string num_iid, string goods_type, out string msg)
        {
            return sends(" WHERE num_iid = @p0 AND goods_type = @p1", new object[] { num_iid, goods_type }, out msg);
        }

        public ArrayList query_send_list(out string msg)
        {
            return sends("", new object[0], out msg);
        }

        public void delete_send_create(string create_date_str, out string msg)
        {
            // This removes every row with that create_date_str. If no row matches, nothing changes
            // and msg is "".
            run(() => sqliteHelper.execute("DELETE FROM send WHERE create_date_str = @p0", create_date_str), out msg);
        }

        public void delete_send_all(out string msg)
        {
            run(() => sqliteHelper.execute("DELETE FROM send"), out msg);
        }

        public void insert_item(string num_iid, out string msg)
        {
            // Each call records one send of num_iid, stamped with the current local time.
            run(() => sqliteHelper.execute("INSERT INTO send_item (num_iid, create_date) VALUES (@p0, @p1)", num_iid, DateTime.Now.ToString(time_format)), out msg);
        }

        /// <summary>The send records of num_iid made within the last hours.</summary>
        public ArrayList query_send_item(string num_iid, int hours, out string msg)
        {
            ArrayList list = new ArrayList();
            run(() =>
            {
                // The cutoff is now minus hours, and only rows strictly after it match. For
                // example, with hours 3, sends from the last three hours are returned. With hours
                // 0, only rows stamped later than now are returned.
                foreach (Dictionary<string, object> row in sqliteHelper.query("SELECT create_date FROM send_item WHERE num_iid = @p0 AND create_date > @p1",
                    num_iid, DateTime.Now.AddHours(-hours).ToString(time_format)))
                {
                    // The list holds the raw create_date values, unparsed.
                    list.Add(row["create_date"]);
                }
            }, out msg);
            return list;
        }

        public void insert_weibo(WeiboBean weiboBean, out string msg)
        {
            run(() => sqliteHelper.execute("INSERT OR REPLACE INTO weibo (user_name, pwd, status, memo, cookie) VALUES (@p0, @p1, @p2, @p3, @p4)",
                weiboBean.user_name, weiboBean.pwd, weiboBean.status, weiboBean.memo, weiboBean.cookie), out msg);
        }

        public void delete_weibo(string user_name, out string msg)
        {
            run(() => sqliteHelper.execute("DELETE FROM weibo WHERE user_name = @p0", user_name), out msg);
        }

        public ArrayList query_weibo_list(out string msg)
        {
            ArrayList list = new ArrayList();
            run(() =>
            {
                // With rowid order, the list follows insertion order. INSERT OR REPLACE deletes
                // the old row and inserts a new one with a new rowid, so a re-saved account moves
                // to the end.
                foreach (Dictionary<string, object> row in sqliteHelper.query("SELECT * FROM weibo ORDER BY rowid"))
                {
                    WeiboBean bean = new WeiboBean();
                    bean.user_name = (string)row["user_name"];
                    bean.pwd = row["pwd"] as string ?? "";
                    bean.status = Convert.ToInt32(row["status"]);
                    bean.memo = row["memo"] as string ?? "";
                    bean.cookie = row["cookie"] as string ?? "";
                    list.Add(bean);
                }
            }, out msg);
            return list;
        }

        public void insert_pid(PidBean pidBean, out string msg)
        {
            run(() => sqliteHelper.execute("INSERT INTO pid (qun_name, qun_pid, weiba, qun_type) VALUES (@p0, @p1, @p2, @p3)",
                pidBean.qun_name, pidBean.qun_pid, pidBean.weiba, pidBean.qun_type), out msg);
        }

        public void delete_pid(int pid_id, out string msg)
        {
            // If no row has this pid_id, nothing is deleted and msg is "".
            run(() => sqliteHelper.execute("DELETE FROM pid WHERE pid_id = @p0", pid_id), out msg);
        }

        public ArrayList query_pid_list(int qun_type, out string msg)
        {
            ArrayList list = new ArrayList();
            run(() =>
            {
                foreach (Dictionary<string, object> row in sqliteHelper.query("SELECT * FROM pid WHERE qun_type = @p0 ORDER BY pid_id", qun_type))
                {
                    PidBean bean = new PidBean();
                    bean.pid_id = Convert.ToInt32(row["pid_id"]);
                    bean.qun_name = row["qun_name"] as string ?? "";
                    bean.qun_pid = row["qun_pid"] as string ?? "";
                    bean.weiba = row["weiba"] as string ?? "";
                    // qun_type comes from the argument, not the row. The WHERE clause guarantees
                    // the two are equal.
                    bean.qun_type = qun_type;
                    list.Add(bean);
                }
            }, out msg);
            return list;
        }
    }
}
