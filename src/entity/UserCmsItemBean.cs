/*
 * Links a user_id and app_id to one num_iid. All three start null.
 */
using System;

namespace jaldemex.entity
{
    public class UserCmsItemBean
    {
        public String user_id;
        public String app_id;
        public String num_iid;
        public UserCmsItemBean()
        {
        }
    }
}
