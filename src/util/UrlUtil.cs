using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class UrlUtil
    {
        public static string parseContentWenan(CmsForm form, string text) { return text; }
        public static string copyImgContent(CmsForm form, string text, string create_date_str) { return text; }
        public static ContentItem parseContent(CmsForm form, string text, object unused, bool replacePid, bool checkSent, int type) { return new ContentItem(); }
        public static string template_qq(CmsForm form, ContentItem item, string pid, bool replacePid, string template) { return ""; }
        public static void parseContent_weixin(CmsForm form, ContentItem item, string pid, bool replacePid) { }
    }
}
