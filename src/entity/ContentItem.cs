/*
 * One queued post parsed for sending: the WeChat text fields it inherits, plus its links, status,
 * product id, link type and plain text.
 */
using System;
using System.Collections;

namespace jaldemex.entity
{
    public class ContentItem : ContentWeixin
    {
        public ArrayList urlList;
        // 0 may be sent; 2 a link holds a filtered word; 4 sent within the hours.
        public int status;
        public String num_iid;
        public int url_type;
        public String text;

        public ContentItem()
        {
            this.urlList = new ArrayList();
            this.imgList = new ArrayList();
            this.num_iid = "";
            this.text = "";
        }
    }
}
