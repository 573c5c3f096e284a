/*
 * Stores an app_id, user_id and title, each initialised to an empty string.
 */
using System;

namespace jaldemex
{
    public class UserCms
    {
        public String app_id;
        public String user_id;
        public String title;
        public UserCms(){
            this.app_id = "";
            this.user_id = "";
            this.title = "";
        }
    }
}
