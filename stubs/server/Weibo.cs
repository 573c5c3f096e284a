// Stand-in for the microblog's web API (login and posting a status with a picture), for running and
// testing the desktop program here; not the real service. Served under /weibo/.
using System;
using LitJson;

namespace StubServer
{
    static class Weibo
    {
        public static Reply Handle(Ctx c)
        {
            switch (c.Method + " " + c.Path)
            {
                case "POST login": return Sessions.Login(c, "weibo", "weibo_accounts.json");
                case "POST statuses/update": return Update(c);
            }
            throw Server.NotFound(c);
        }

        static JsonData Update(Ctx c)
        {
            string user = Sessions.Require(c, "weibo");
            string text = c.F("text"), pic = c.F("pic");
            if (text.Trim() == "") throw new HttpError(400, "text is empty");
            int picLen = 0;
            if (pic != "")
            {
                // A '+' that was not URL-encoded arrives as a space.
                try { picLen = Convert.FromBase64String(pic.Replace(' ', '+')).Length; }
                catch (FormatException) { throw new HttpError(400, "pic is not base64"); }
            }
            string id = (Data.Lines("weibo_posts.jsonl").Count + 1).ToString();
            Data.Append("weibo_posts.jsonl", "id", id, "user_name", user, "text", text, "pic_len", picLen);
            return J.Obj("id", id);
        }
    }
}
