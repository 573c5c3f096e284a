/*
 * Holds one post's text, an image string and an image list.
 */
using System;
using System.Collections;

namespace jaldemex.entity
{
    public class ContentWeixin
    {
        public String content_weixin;
        public String content_weixin_img;
        public ArrayList imgList; //列表

        /// <summary>
        /// Only the two strings start empty; imgList stays null until assigned.
        /// </summary>
        public ContentWeixin()
        {
            this.content_weixin = "";
            this.content_weixin_img = "";
        }
    }
}
