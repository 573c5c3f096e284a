/*
 * Pastes the clipboard into the focused window.
 */
using System.Windows.Forms;

namespace jaldemex.util
{
    public class MouseUtil
    {
        public static void paste()
        {
            SendKeys.SendWait("^v");
        }
    }
}
