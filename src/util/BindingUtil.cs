using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class BindingUtil
    {
        public static void ini_(CmsForm form) { }
        public static void isBinding_call(CmsForm form) { }
        public static void binding_income(object form) { }
    }
}
