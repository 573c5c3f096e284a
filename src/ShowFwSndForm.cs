/*
 * Shows the text of one queued item.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using com.jaldemex;
using jaldemex.util;

namespace jaldemex
{
    public class ShowFwSndForm : BaseForm
    {
        /// <summary>
        /// The text comes from dat\follow\&lt;create_date_str&gt;\content_send.txt under the
        /// program folder. For example, create_date_str "X" reads dat\follow\X\content_send.txt.
        /// The box fills the window and is read-only.
        /// </summary>
        public ShowFwSndForm(string create_date_str)
        {
            TextBox box = new TextBox();
            box.Multiline = true;
            box.ReadOnly = true;
            box.ScrollBars = ScrollBars.Vertical;
            box.Dock = DockStyle.Fill;
            box.Text = UtilFile.read_str(AppDomain.CurrentDomain.BaseDirectory + Constants.config_follow_path + "\\" + create_date_str + "\\content_send.txt");
            Controls.Add(box);
            Text = "推送内容 " + create_date_str;
            ClientSize = new Size(520, 400);
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
