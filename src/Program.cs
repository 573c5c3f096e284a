/*
 * Starts the program: shows the main window, runs its start-up and its message loop.
 */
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
