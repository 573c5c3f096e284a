/*
 * Test helpers: a new main window in the output folder, raising a control's own events so that
 * the designer's wiring runs, and the stand-in server on a free local port.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using jaldemex;
using jaldemex.util.http;
using LitJson;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    internal sealed class ModuleInitializerAttribute : Attribute { }
}

namespace jaldemex.Tests
{
    public static class Ui
    {
        // Runs when the test assembly loads: the program's folder ends with a separator, as the
        // code that joins paths to it expects, and it is the current folder.
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void ProgramFolder()
        {
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith("/"))
            {
                AppDomainSetup setup = (AppDomainSetup)typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(AppDomain.CurrentDomain);
                setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory + "/";
            }
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
        }

        public static CmsForm NewForm()
        {
            CmsForm form = new CmsForm();
            form.CreateControl();
            form.Handle.ToString();
            return form;
        }

        // Raises the control's protected On<Event> method, as a user's action would.
        public static void Raise(Control control, string name, EventArgs e)
        {
            control.GetType().GetMethod("On" + name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                ?.Invoke(control, new object[] { e });
        }

        public static void Click(Control control)
        {
            Raise(control, "Click", EventArgs.Empty);
        }

        // Calls one of the form's own handlers by name.
        public static object Call(CmsForm form, string method, params object[] args)
        {
            return typeof(CmsForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(form, args);
        }

        public static void Pump(Func<bool> done, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }

    // The stand-in services (stubs/server) on a free port with a fresh data folder; the program's
    // three URL settings point at it.
    public class StandIn : IDisposable
    {
        public readonly string data;
        private readonly Process process;

        public StandIn()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            data = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(data);
            process = Process.Start(new ProcessStartInfo("mono", "server.exe " + port + " " + data)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            process.StandardOutput.ReadLine();
            process.BeginErrorReadLine();
            string root = "http://127.0.0.1:" + port + "/";
            com.jaldemex.Constants.server_url = root + "server/";
            com.jaldemex.Constants.alimama_url = root + "alimama/";
            com.jaldemex.Constants.weibo_url = root + "weibo/";
        }

        public void Write(string file, string json)
        {
            string path = Path.Combine(data, file);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, json);
        }

        // Signs user (password p1) in to a service of the stand-in; its cookie.
        public static string Login(string url, string user)
        {
            return (string)JsonMapper.ToObject(HttpUtil.post(url + "login", new NameValueCollection { { "user_name", user }, { "pwd", "p1" } }, ""))["cookie"];
        }

        public string Read(string file)
        {
            string path = Path.Combine(data, file);
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public void Dispose()
        {
            try { process.Kill(); } catch (Exception) { }
            try { Directory.Delete(data, true); } catch (Exception) { }
        }
    }
}
