/*
 * Describes one queued post: its creation date as text, product id, source, content, goods type
 * and an integer type.
 */
using System;
using System.Linq;

namespace jaldemex.entity
{
    public class GengfaItem
    {
        public String create_date_str;
        public String num_iid;
        public String from;
        public String content;
        public String goods_type;
        /// <summary>
        /// Has no initialiser, so it starts at 0.
        /// </summary>
        public int type;

        public GengfaItem()
        {
            this.create_date_str = "";
            this.num_iid = "";
            this.from = "";
            this.content = "";
            this.goods_type = "";
        }
    }
}
