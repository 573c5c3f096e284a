/*
 * Sends a text to each QQ group's chat window: the window is found by the group's name, brought
 * forward, and gets the text as typed characters and Enter.
 */
using System;
using System.Windows.Forms;

namespace jaldemex.util
{
    public class QqUtil
    {
        public static void send(CmsForm form, string text, string original, int url_type)
        {
            foreach (string name in form.appBean.qqqun_list.ToArray())
            {
                IntPtr hWnd = CmsForm.FindWindow(null, name);
                if (hWnd != IntPtr.Zero)
                {
                    CmsForm.SetForegroundWindow(hWnd);
                    type_text(hWnd, text);
                }
                string status = hWnd == IntPtr.Zero ? "未打开" : "已发送";
                form.Invoke(new Action(() =>
                {
                    foreach (DataGridViewRow row in form.dataGridView_qunfa_qq_list.Rows)
                    {
                        if (name.Equals(row.Cells[0].Value))
                        {
                            row.Cells[1].Value = status;
                        }
                    }
                }));
            }
        }

        /// <summary>Each char as WM_CHAR, then Enter as WM_KEYDOWN.</summary>
        internal static void type_text(IntPtr hWnd, string text)
        {
            foreach (char ch in text)
            {
                CmsForm.SendMessage(hWnd, 0x102, ch, 0);
            }
            CmsForm.SendMessage(hWnd, 0x100, 13, 0);
        }
    }
}
