/*
 * Writes a user message to the window's log box and to the day's log file.
 */
using System;
using System.IO;

namespace jaldemex.util
{
    public class LogUtil
    {
        /// <summary>
        /// One lock for all threads, so appends from several threads do not overlap in the file.
        /// </summary>
        private static readonly object file_lock = new object();

        public static void log_call(CmsForm form, string msg)
        {
            try
            {
                // The timestamp is made once, so the file and the box get the same line.
                string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + msg;
                lock (file_lock)
                {
                    // Creates the log folder when it is missing; nothing happens if it already
                    // exists.
                    Directory.CreateDirectory(form.app_path + "log");
                    // Each day writes to its own file, named after the date as yyyyMMdd.log.
                    File.AppendAllText(form.app_path + "log\\" + DateTime.Now.ToString("yyyyMMdd") + ".log", line + Environment.NewLine);
                }
                Action append = () => form.textBox_log.AppendText(line + Environment.NewLine);
                if (form.textBox_log.InvokeRequired)
                {
                    // BeginInvoke does not wait, so a worker thread is not blocked while the UI
                    // thread is busy.
                    form.textBox_log.BeginInvoke(append);
                }
                else
                {
                    append();
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
