/*
 * The program hides some of its own strings behind ids. They are not decoded here: Get returns
 * the id as text.
 */
namespace jaldemex.util
{
    public class StringResource
    {
        public static string Get(int id)
        {
            return id.ToString();
        }
    }
}
