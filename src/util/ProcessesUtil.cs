/*
 * Lists the titles of the desktop's windows of one class.
 */
using System.Collections;

namespace jaldemex.util
{
    public class ProcessesUtil
    {
        /// <summary>The non-empty titles of the desktop's windows whose class name is filter.</summary>
        public static ArrayList getWindows(CmsForm form, string filter)
        {
            ArrayList titles = new ArrayList();
            foreach (WindowInfo w in form.GetAllDesktopWindows())
            {
                if (w.szClassName == filter && !string.IsNullOrEmpty(w.szWindowName))
                {
                    titles.Add(w.szWindowName);
                }
            }
            return titles;
        }
    }
}
