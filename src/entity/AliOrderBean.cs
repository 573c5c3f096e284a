/*
 * Holds one commission order as a flat record of public fields. Every value is stored as text,
 * including counts, rates, prices and money amounts, so any arithmetic needs parsing first. The
 * constructor sets each field to an empty string, so a fresh instance has no null fields until
 * something assigns one.
 */
using System;

namespace jaldemex.entity
{
    public class AliOrderBean
    {
        public String order_time;
        public String click_time;
        public String title;
        public String num_iid;
        public String nick;
        public String shop_title;
        /// <summary>
        /// Counts and prices like this are text. An empty string means nothing was set, and parsing
        /// it as a number fails.
        /// </summary>
        public String product_num;
        public String product_price;
        public String status;
        public String order_type;
        public String commission_rate;
        public String fen_rate;
        public String price;
        public String commission;
        public String settlement_price;
        public String settlement_money;
        public String settlement_date;
        public String product_rate;
        public String product_money;
        public String benefit_rate;
        public String benefit_money;
        public String benefit_type;
        public String order_platform;
        public String third_party_service;
        public String order_no;
        public String cate_name;
        public String site_id;
        public String site_name;
        public String zone_id;
        public String zone_name;

        /// <summary>
        /// Every field is listed here. A field added to the class but not listed starts as null,
        /// and string calls on it would throw.
        /// </summary>
        public AliOrderBean()
        {
            this.order_time = "";
            this.click_time = "";
            this.title = "";
            this.num_iid = "";
            this.nick = "";
            this.shop_title = "";
            this.product_num = "";
            this.product_price = "";
            this.status = "";
            this.order_type = "";
            this.commission_rate = "";
            this.fen_rate = "";
            this.price = "";
            this.commission = "";
            this.settlement_price = "";
            this.settlement_money = "";
            this.settlement_date = "";
            this.product_rate = "";
            this.product_money = "";
            this.benefit_rate = "";
            this.benefit_money = "";
            this.benefit_type = "";
            this.order_platform = "";
            this.third_party_service = "";
            this.order_no = "";
            this.cate_name = "";
            this.site_id = "";
            this.site_name = "";
            this.zone_id = "";
            this.zone_name = "";
        }
    }
}
