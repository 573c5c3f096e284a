/*
 * Holds two counters, all and have, both starting at 0.
 */
namespace jaldemex
{
    public class UserCmsTongji
    {
        public int all;
        public int have;

        public UserCmsTongji()
        {
        }
    }
}
