using System;
using System.Windows.Forms;

namespace jaldemex
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            CmsForm form = new CmsForm();
            form.Show();
            form.init_();
            Application.Run(form);
        }
    }
}
