// Stand-in for the affiliate platform's web API (login, sites and ad slots, link conversion, tokens,
// income and orders), for running and testing the desktop program here; not the real service.
// Served under /alimama/. Every GET needs a valid alimama cookie, except login/check (answers
// {"ok":false} instead).
using System;
using System.Globalization;
using System.Linq;
using LitJson;

namespace StubServer
{
    static class Alimama
    {
        public static Reply Handle(Ctx c)
        {
            if (c.Method == "POST" && c.Path == "login") return Sessions.Login(c, "alimama", "alimama_accounts.json");
            if (c.Method != "GET") throw Server.NotFound(c);
            switch (c.Path)
            {
                case "login/check": return LoginCheck(c);
                case "site/list": return SiteList(Member(c));
                case "adzone/list": return AdzoneList(Member(c), c.Q("site_id"));
                case "item/convert": return Convert(c, Member(c));
                case "kouling": return Kouling(c, Member(c));
                case "income": return Income(Member(c));
                case "orders": return J.Arr(MemberOrders(Member(c)));
            }
            throw Server.NotFound(c);
        }

        static string MemberOf(string user)
        {
            var a = J.Items(Data.List("alimama_accounts.json")).FirstOrDefault(x => J.Str(x, "user_name") == user);
            return a == null ? null : J.Str(a, "member_id");
        }

        // The member id of the request's session; 401 when the cookie is not a valid alimama session.
        static string Member(Ctx c)
        {
            string m = MemberOf(Sessions.Require(c, "alimama"));
            if (m == null) throw new HttpError(401, "the session's account no longer exists");
            return m;
        }

        static JsonData LoginCheck(Ctx c)
        {
            string user = Sessions.User(c, "alimama");
            string m = user == null ? null : MemberOf(user);
            return m == null ? J.Obj("ok", false) : J.Obj("ok", true, "member_id", m);
        }

        static JsonData IdName(JsonData x) { return J.Obj("id", J.Str(x, "id"), "name", J.Str(x, "name")); }

        static JsonData FindSite(string member, string siteId)
        {
            return J.Items(Data.List("sites.json")).FirstOrDefault(s => J.Str(s, "member_id") == member && J.Str(s, "id") == siteId);
        }

        static JsonData SiteList(string member)
        {
            var sites = J.Items(Data.List("sites.json")).Where(s => J.Str(s, "member_id") == member).Select(IdName);
            return J.Obj("member_id", member, "sites", J.Arr(sites));
        }

        static JsonData AdzoneList(string member, string siteId)
        {
            if (siteId == "") throw new HttpError(400, "site_id is required");
            var site = FindSite(member, siteId);
            if (site == null) throw new HttpError(404, "member " + member + " has no site " + siteId);
            return J.Arr(J.Items(J.Get(site, "adzones")).Select(IdName));
        }

        static JsonData Product(string numIid)
        {
            return J.Items(Data.List("products.json")).FirstOrDefault(p => J.Str(p, "num_iid") == numIid);
        }

        // pid = mm_<member>_<site id>_<adzone id>, all of the session's member.
        static JsonData Convert(Ctx c, string member)
        {
            string numIid = c.Q("num_iid"), pid = c.Q("pid");
            if (numIid == "") throw new HttpError(400, "num_iid is required");
            var parts = pid.Split('_');
            if (parts.Length != 4 || parts[0] != "mm" || parts[1] != member)
                throw new HttpError(400, "pid '" + pid + "' is not of the form mm_" + member + "_<site>_<adzone>");
            var site = FindSite(member, parts[2]);
            if (site == null) throw new HttpError(400, "member " + member + " has no site " + parts[2]);
            if (!J.Items(J.Get(site, "adzones")).Any(a => J.Str(a, "id") == parts[3]))
                throw new HttpError(400, "site " + parts[2] + " has no adzone " + parts[3]);
            var p = Product(numIid);
            if (p == null) throw new HttpError(404, "no product " + numIid);

            string click = "http://" + c.Authority + "/alimama/click?pid=" + Uri.EscapeDataString(pid) + "&id=" + Uri.EscapeDataString(numIid);
            string code = Rand.Alnum(8);
            Data.Append("short_urls.jsonl", "code", code, "url", click, "member_id", member);
            var cp = J.Get(p, "coupon");
            var coupon = J.Obj("content", J.Str(cp, "content"), "string_1", J.Str(cp, "string_1"), "string_2", J.Str(cp, "string_2"),
                "string_3", J.Str(cp, "string_3"), "uland_url", J.Str(cp, "uland_url"));
            return J.Obj("num_iid", numIid, "title", J.Str(p, "title"), "pic_url", J.Str(p, "pic_url"),
                "price", J.Get(p, "price") ?? new JsonData(0), "tkRate", J.Get(p, "tkRate") ?? new JsonData(0),
                "click_url", click, "short_url", "http://" + c.Authority + "/alimama/s/" + code,
                "taoke_status", 1, "taoke_status_err", "", "coupon", coupon);
        }

        static JsonData Kouling(Ctx c, string member)
        {
            string url = c.Q("url");
            if (url == "") throw new HttpError(400, "url is required");
            string k = "\uFFE5" + Rand.Alnum(8) + "\uFFE5";
            Data.Append("koulings.jsonl", "kouling", k, "url", url, "member_id", member);
            return J.Obj("kouling", k);
        }

        static System.Collections.Generic.IEnumerable<JsonData> MemberOrders(string member)
        {
            return J.Items(Data.List("orders.json")).Where(o => J.Str(o, "member_id") == member);
        }

        // Sum of the member's order commissions; a commission that is not a number counts as 0.
        static JsonData Income(string member)
        {
            var orders = MemberOrders(member).ToList();
            decimal sum = 0, v;
            foreach (var o in orders)
                if (decimal.TryParse(J.Str(o, "commission"), NumberStyles.Number, CultureInfo.InvariantCulture, out v)) sum += v;
            return J.Obj("member_id", member, "count", orders.Count, "income", Math.Round(sum, 2, MidpointRounding.AwayFromZero));
        }
    }
}
