using System;
using System.Collections;
using System.Text;
using jaldemex.entity;

namespace jaldemex.util
{
    public class ProcessesUtil
    {
        public static ArrayList getWindows(CmsForm form, string filter) { return new ArrayList(); }
    }
}
