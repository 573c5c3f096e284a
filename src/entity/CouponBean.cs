/*
 * Holds a coupon's content, three unnamed string slots and a uland_url. All five start as empty
 * strings.
 */
using System;

namespace jaldemex.entity
{
    public class CouponBean
    {
        public String content;
        public String string_1;
        public String string_2;
        public String string_3;
        public String uland_url;

        public CouponBean()
        {
            this.content = "";
            this.string_1 = "";
            this.string_2 = "";
            this.string_3 = "";
            this.uland_url = "";
        }
    }
}
