/*
 * Lets the user pick one of the QQ groups; the name goes into the QQ group pid field.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace jaldemex
{
    public class ShowQqForm : BaseForm
    {
        public ShowQqForm(CmsForm form)
        {
            build(this, "选择QQ群", form.appBean.qqqun_list, form.textBox_fenqun_qq_name);
        }

        // A list of the names and an OK button that puts the chosen name into target.
        internal static void build(BaseForm dialog, string title, ArrayList names, TextBox target)
        {
            ListBox list = new ListBox();
            list.Dock = DockStyle.Fill;
            list.Items.AddRange(names.ToArray());
            Button ok = new Button();
            ok.Text = "确定";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            ok.Click += (sender, e) =>
            {
                if (list.SelectedItem != null)
                {
                    target.Text = list.SelectedItem.ToString();
                }
            };
            dialog.Controls.Add(list);
            dialog.Controls.Add(ok);
            dialog.AcceptButton = ok;
            dialog.Text = title;
            dialog.ClientSize = new Size(260, 320);
            dialog.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
