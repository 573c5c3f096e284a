using System.Drawing;
using System.Windows.Forms;
using jaldemex.util;
using Xunit;

namespace jaldemex.Tests
{
    public class WindowTests
    {
        // The drawn buttons are laid out from the right edge and act on release; the side
        // labels and the three group-send buttons switch pages.
        [Fact]
        public void ChromeButtonsAndPageSwitching()
        {
            CmsForm form = Ui.NewForm();
            form.Show();
            SystemButton[] buttons = form.SystemButtonManager.SystemButtonArray;
            Assert.Equal(form.Width - buttons[0].NormalImg.Width, buttons[0].LocationRect.X);
            Assert.Equal(buttons[0].LocationRect.X - buttons[1].NormalImg.Width, buttons[1].LocationRect.X);
            Assert.Equal(buttons[1].LocationRect.X - buttons[2].NormalImg.Width, buttons[2].LocationRect.X);

            Point max = new Point(buttons[1].LocationRect.X + 2, 5);
            Ui.Raise(form.panelTop, "MouseMove", new MouseEventArgs(MouseButtons.None, 0, max.X, max.Y, 0));
            Assert.Equal(1, buttons[1].State);
            Ui.Raise(form.panelTop, "MouseLeave", System.EventArgs.Empty);
            Assert.Equal(0, buttons[1].State);
            Point close = new Point(buttons[0].LocationRect.X + 2, 5);
            Ui.Raise(form.panelTop, "MouseDown", new MouseEventArgs(MouseButtons.Left, 1, close.X, close.Y, 0));
            Assert.Equal(2, buttons[0].State);
            Assert.True(form.Visible);
            Ui.Raise(form.panelTop, "MouseUp", new MouseEventArgs(MouseButtons.Left, 1, close.X, close.Y, 0));
            Assert.False(form.Visible);

            Ui.Click(form.label_tools);
            Assert.Same(form.tabPage3, form.tabControlMain.SelectedTab);
            Ui.Click(form.label_qunfa);
            Assert.Same(form.tabPage2, form.tabControlMain.SelectedTab);
            Ui.Click(form.button_qunfa_setting);
            Assert.Same(form.tabPage6, form.tabControl_qunfa.SelectedTab);
            Assert.Equal(Color.DarkGray, form.button_qunfa_setting.BackColor);
            Ui.Click(form.button_qunfa_template);
            Assert.Same(form.tabPage16, form.tabControl_qunfa.SelectedTab);
            Ui.Click(form.button_qunfa_fa);
            Assert.Same(form.tabPage5, form.tabControl_qunfa.SelectedTab);
            Ui.Click(form.label_setting);
            Assert.Same(form.tabPage4, form.tabControlMain.SelectedTab);
            form.Dispose();
        }

        // The edges of a normal window are resize zones, the inside is client area.
        [Fact]
        public void EdgesAreResizeZones()
        {
            CmsForm form = Ui.NewForm();
            form.Show();
            Point corner = form.PointToScreen(new Point(form.Width - 2, form.Height - 2));
            Point inside = form.PointToScreen(new Point(200, 200));
            // The window procedure hands the hit-test message to WmNcHitTest.
            var wndProc = typeof(CmsForm).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            object[] args = { Message.Create(form.Handle, 0x84, System.IntPtr.Zero, (System.IntPtr)((corner.Y << 16) | corner.X)) };
            wndProc.Invoke(form, args);
            Assert.Equal(17, ((Message)args[0]).Result.ToInt32());
            args[0] = Message.Create(form.Handle, 0x84, System.IntPtr.Zero, (System.IntPtr)((inside.Y << 16) | inside.X));
            wndProc.Invoke(form, args);
            Assert.Equal(1, ((Message)args[0]).Result.ToInt32());
            form.Dispose();
        }

        // Closing hides the window instead of ending the program; a left click on the tray
        // icon shows it again.
        [Fact]
        public void CloseHidesAndTrayClickShows()
        {
            CmsForm form = Ui.NewForm();
            form.Show();
            form.Close();
            Assert.False(form.Visible);
            Assert.False(form.IsDisposed);
            Ui.Call(form, "notifyIcon1_MouseClick", form.notifyIcon_task, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.True(form.Visible);
            form.Dispose();
        }

        // A tag button puts its tag at the caret of its template box.
        [Fact]
        public void TagLandsAtCaret()
        {
            CmsForm form = Ui.NewForm();
            form.textBox_qq_template.Text = "ab";
            form.textBox_qq_template.SelectionStart = 1;
            Ui.Click(ButtonWithText(form.textBox_qq_template.Parent, "{标题}"));
            Assert.StartsWith("a", form.textBox_qq_template.Text);
            Assert.EndsWith("b", form.textBox_qq_template.Text);
            Assert.Contains("{标题}", form.textBox_qq_template.Text);

            form.textBox_weixin_template.Text = "xy";
            form.textBox_weixin_template.SelectionStart = 2;
            Ui.Click(ButtonWithText(form.textBox_weixin_template.Parent, "{口令}"));
            Assert.Equal("xy{口令}", form.textBox_weixin_template.Text);
            Assert.Equal(6, form.textBox_weixin_template.SelectionStart);

            form.textBox_weibo_template.Text = "12";
            form.textBox_weibo_template.SelectionStart = 1;
            Ui.Click(ButtonWithText(form.textBox_weibo_template.Parent, "口令"));
            Assert.Equal("1{口令}2", form.textBox_weibo_template.Text);

            // No tag button covers a default-template link: a click on its text reaches the link.
            form.Show();
            foreach (LinkLabel link in new[] { form.linkLabel4, form.linkLabel5, form.linkLabel7 })
            {
                Assert.Same(link, link.Parent.GetChildAtPoint(link.Location + new Size(10, 8)));
            }
            form.Dispose();
        }

        private static Button ButtonWithText(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Button && control.Text == text) return (Button)control;
            }
            return null;
        }
    }
}
