using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class AliOrderUtil
    {
        public static void putOrder(CmsForm form) { }
    }
}
