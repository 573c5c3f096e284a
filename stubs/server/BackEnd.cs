// Stand-in for the desktop program's own back end (licence check, follow items, CMS pages and items,
// account bindings and uploads), for running and testing the desktop program here; not the real service.
// Served under /server/; no cookie needed.
using System;
using System.IO;
using System.Linq;
using LitJson;

namespace StubServer
{
    static class BackEnd
    {
        public static Reply Handle(Ctx c)
        {
            if (c.Method == "GET" && c.Path.StartsWith("page/", StringComparison.Ordinal))
                return Page(Uri.UnescapeDataString(c.Path.Substring(5)));
            switch (c.Method + " " + c.Path)
            {
                case "GET user/info": return UserInfo(c);
                case "GET gengfa/list": return GengfaList(c.Q("since"));
                case "GET gengfa/top": return Data.List("gengfa_top.json");
                case "GET cms/post_urls": return PostUrls(c);
                case "GET cms/items": return CmsItems(c.Q("user_name"));
                case "POST cms/taoke": return PostTaoke(c);
                case "GET binding": return GetBinding(c.Q("user_name"));
                case "POST binding": return PostBinding(c);
                case "POST binding/income": return PostIncome(c);
                case "POST cookie": return PostCookie(c);
                case "POST orders": return PostOrders(c);
            }
            throw Server.NotFound(c);
        }

        // The real back end is a licence server. This stand-in never grants a licence, so it ALWAYS
        // refuses with status 0 (HTTP 200), whatever user is asked about.
        static JsonData UserInfo(Ctx c)
        {
            string user = c.Q("user_name");
            return J.Obj("status", 0, "msg", "no licence for user '" + user + "': the stand-in licence server always refuses");
        }

        static JsonData GengfaList(string since)
        {
            return J.Arr(J.Items(Data.List("gengfa.json"))
                .Where(i => since == "" || string.CompareOrdinal(J.Str(i, "create_date_str"), since) > 0)
                .OrderBy(i => J.Str(i, "create_date_str"), StringComparer.Ordinal));
        }

        static JsonData PostUrls(Ctx c)
        {
            string dir = Data.PathOf("pages");
            var names = Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Path.GetFileName).ToList() : new System.Collections.Generic.List<string>();
            names.Sort(StringComparer.Ordinal);
            return J.Arr(names.Select(n => new JsonData("http://" + c.Authority + "/server/page/" + Uri.EscapeDataString(n))));
        }

        static Reply Page(string name)
        {
            string p = Path.Combine(Data.PathOf("pages"), name);
            if (name == "" || name != Path.GetFileName(name) || name.Contains("..") || !File.Exists(p))
                throw new HttpError(404, "no such page: " + name);
            return Reply.Html(File.ReadAllText(p, System.Text.Encoding.UTF8));
        }

        static JsonData CmsItems(string user)
        {
            var e = J.Items(Data.List("cms_items.json")).FirstOrDefault(x => J.Str(x, "user_name") == user);
            if (e == null) return J.Obj("weizhi", 0, "user_id", "", "app_id", "", "items", J.Arr());
            var o = J.Obj();
            foreach (var k in e.Keys.Where(k => k != "user_name")) o[k] = e[k];
            return o;
        }

        static JsonData PostTaoke(Ctx c)
        {
            var items = c.JsonArrayBody();
            int all = items.Count, have = J.Items(items).Count(i => J.Str(i, "click_url") != "");
            Data.Append("posted_taoke.jsonl", "user_name", c.Q("user_name"), "all", all, "have", have, "items", items);
            return J.Obj("all", all, "have", have);
        }

        static JsonData GetBinding(string user)
        {
            var b = J.Items(Data.List("bindings.json")).LastOrDefault(x => J.Str(x, "user_name") == user);
            return J.Obj("member_id", b == null ? "" : J.Str(b, "member_id"));
        }

        static JsonData PostBinding(Ctx c)
        {
            string user = c.F("user_name"), member = c.F("member_id");
            if (user == "" || member == "") throw new HttpError(400, "user_name and member_id are required");
            var list = J.Arr(J.Items(Data.List("bindings.json")).Where(x => J.Str(x, "user_name") != user));
            list.Add(J.Obj("user_name", user, "member_id", member));
            Data.Save("bindings.json", list);
            return J.Obj("status", 1);
        }

        static JsonData PostIncome(Ctx c)
        {
            if (c.F("user_name") == "") throw new HttpError(400, "user_name is required");
            Data.Append("posted_income.jsonl", "user_name", c.F("user_name"), "member_id", c.F("member_id"), "income", c.F("income"));
            return J.Obj("status", 1);
        }

        static JsonData PostCookie(Ctx c)
        {
            if (c.F("user_name") == "" || c.F("cookie") == "") throw new HttpError(400, "user_name and cookie are required");
            Data.Append("posted_cookies.jsonl", "user_name", c.F("user_name"), "member_id", c.F("member_id"), "cookie", c.F("cookie"));
            return J.Obj("status", 1);
        }

        static JsonData PostOrders(Ctx c)
        {
            var orders = c.JsonArrayBody();
            Data.Append("posted_orders.jsonl", "user_name", c.Q("user_name"), "count", orders.Count, "orders", orders);
            return J.Obj("count", orders.Count);
        }
    }
}
