using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class AlimamaAdUtil
    {
        public static void updAliPid(object arg) { }
    }
}
