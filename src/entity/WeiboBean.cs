/*
 * Holds one microblog account's login name, password, status, memo and cookie. The strings start
 * empty and status starts at 0.
 */
using System;

namespace jaldemex.entity
{
    public class WeiboBean
    {
        public String user_name;
        public String pwd;
        public int status;
        public String memo;
        public String cookie;

        public WeiboBean()
        {
            this.user_name = "";
            this.pwd = "";
            this.memo = "";
            this.cookie = "";
        }
    }
}
