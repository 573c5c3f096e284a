/*
 * Records one group entry: pid_id, qun_name, qun_pid, weiba and qun_type. The strings start empty
 * and the ints start at 0.
 */
using System;

namespace jaldemex.entity
{
    public class PidBean
    {
        public int pid_id;
        public String qun_name;
        public String qun_pid;
        public String weiba;
        public int qun_type;

        public PidBean()
        {
            this.qun_name = "";
            this.qun_pid = "";
            this.weiba = "";
        }
    }
}
