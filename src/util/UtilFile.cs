using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class UtilFile
    {
        public static string read_str(string path) { return ""; }
        public static void write(string path, string content, Encoding encoding) { }
    }
}
