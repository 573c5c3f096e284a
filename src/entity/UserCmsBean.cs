/*
 * Groups weizhi, user and app ids and two lists. The constructor leaves the lists and ids null and
 * weizhi at 0.
 */
using System;
using System.Collections;

namespace jaldemex.entity
{
    public class UserCmsBean
    {
        public int weizhi;
        public String user_id;
        public String app_id;
        public ArrayList items;
        public ArrayList itemsTaoke;
        public UserCmsBean()
        {
        }
    }
}
