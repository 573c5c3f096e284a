using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class TestUtil
    {
        public static void put_alimama_cookie_url(object form) { }
    }
}
