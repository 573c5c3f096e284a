/*
 * Reads and writes whole text files.
 */
using System.IO;
using System.Text;

namespace jaldemex.util
{
    public class UtilFile
    {
        public static string read_str(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : "";
        }

        public static void write(string path, string content, Encoding encoding)
        {
            File.WriteAllText(path, content, encoding);
        }
    }
}
