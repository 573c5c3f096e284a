using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class MouseUtil
    {
        public static void paste() { }
    }
}
