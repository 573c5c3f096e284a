/*
 * Holds one send-queue entry: ids, source, content, memo, status, sort order and type.
 */
using System;
using System.Linq;

namespace jaldemex
{
    public class SendItem
    {
        public int send_id;
        public String num_iid;
        /// <summary>
        /// Nothing here keeps create_date and create_date_str in step.
        /// </summary>
        public DateTime create_date;
        public String create_date_str;
        public String from;
        public String content;
        public String memo;
        public int status;
        public int sort;
        public String goods_type = "";
        public int type;
        /// <summary>
        /// create_date starts at DateTime.MinValue and the ints start at 0.
        /// </summary>
        public SendItem()
        {
            this.num_iid = "";
            this.from = "";
            this.content = "";
            this.memo = "";
        }
    }
}
