/*
 * The three title-bar buttons the form draws itself on panelTop: 0 close, 1 maximize/restore,
 * 2 minimize. Mouse operations from the panel change their state, and a release over a pressed
 * button carries out its action.
 */
using System.Drawing;
using System.Windows.Forms;

namespace jaldemex.util
{
    public class SystemButton
    {
        public Image NormalImg;
        public Image HighLightImg;
        public Image PressedImg;
        public string ToolTip = "";
        public Rectangle LocationRect;
        // 0 normal, 1 highlighted, 2 pressed.
        public int State;
    }

    public class SystemButtonManager
    {
        private readonly CmsForm owner;
        public SystemButton[] SystemButtonArray = new SystemButton[3];

        public SystemButtonManager(CmsForm owner)
        {
            this.owner = owner;
            SystemButtonArray[0] = load("close", "关闭");
            SystemButtonArray[1] = new SystemButton();
            SystemButtonArray[2] = load("min", "最小化");
        }

        private static SystemButton load(string name, string tip)
        {
            SystemButton button = new SystemButton();
            button.NormalImg = Image.FromFile("common_" + name + "_normal.png");
            button.HighLightImg = Image.FromFile("common_" + name + "_highlight.png");
            button.PressedImg = Image.FromFile("common_" + name + "_press.png");
            button.ToolTip = tip;
            return button;
        }

        public void DrawSystemButtons(Graphics g)
        {
            foreach (SystemButton button in SystemButtonArray)
            {
                if (button.LocationRect.IsEmpty)
                {
                    continue;
                }
                Image img = button.State == 2 ? button.PressedImg : button.State == 1 ? button.HighLightImg : button.NormalImg;
                g.DrawImage(img, button.LocationRect);
            }
        }

        public void ProcessMouseOperate(Point point, MouseOperate operate)
        {
            for (int i = 0; i < SystemButtonArray.Length; i++)
            {
                SystemButton button = SystemButtonArray[i];
                bool inside = !button.LocationRect.IsEmpty && button.LocationRect.Contains(point);
                int state = button.State;
                switch (operate)
                {
                    case MouseOperate.Move:
                        if (inside && state == 0)
                        {
                            owner.ToolTip.SetToolTip(owner.panelTop, button.ToolTip);
                        }
                        state = inside ? (state == 2 ? 2 : 1) : 0;
                        break;
                    case MouseOperate.Down:
                        state = inside ? 2 : 0;
                        break;
                    case MouseOperate.Up:
                        state = inside ? 1 : 0;
                        if (inside && button.State == 2)
                        {
                            button.State = state;
                            owner.panelTop.Invalidate();
                            act(i);
                            return;
                        }
                        break;
                    case MouseOperate.Leave:
                        state = 0;
                        break;
                }
                if (state != button.State)
                {
                    button.State = state;
                    owner.panelTop.Invalidate();
                }
            }
        }

        private void act(int index)
        {
            switch (index)
            {
                case 0:
                    owner.Close();
                    break;
                case 1:
                    owner.WindowState = owner.WindowState == FormWindowState.Maximized ? FormWindowState.Normal : FormWindowState.Maximized;
                    break;
                case 2:
                    owner.WindowState = FormWindowState.Minimized;
                    break;
            }
        }
    }
}
