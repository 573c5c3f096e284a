/*
 * Holds a product's promotion data: ids, title, picture, commission rate, price, links, and a
 * status code with error text.
 */
using System;

namespace jaldemex
{
    public class TaokeItem
    {
        public String num_iid;
        public String user_id;
        public String app_id;
        public String title;
        public String activity_id;
        public String user_num_id;
        public String pic_url;
        /// <summary>
        /// tkRate, price and taoke_status start at 0. A fresh item therefore looks the same as one
        /// whose values were set to 0.
        /// </summary>
        public double tkRate;
        public int taoke_status;
        public String taoke_status_err;
        public String click_url;
        public String short_url;
        public double price;
        public String userType;
        public TaokeItem()
        {
            this.num_iid = "";
            this.user_id = "";
            this.app_id = "";
            this.title = "";
            this.activity_id = "";
            this.user_num_id = "";
            this.pic_url = "";
            this.taoke_status_err = "";
            this.click_url = "";
            this.short_url = "";
            this.userType = "";
        }
    }
}
