using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class AlimamaUtil
    {
        public static bool check_login(string cookie) { return false; }
        public static TaokeItem convert(CmsForm form, string num_iid, string pid, out CouponBean coupon) { coupon = new CouponBean(); return new TaokeItem(); }
        public static string kouling(CmsForm form, string url) { return ""; }
    }
}
