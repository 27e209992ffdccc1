/*
 * Test support for MainFrm: serves the Files map over HTTP on a free loopback port and writes
 * Config.ini and version.dat into the startup folder. It also runs the window on its own STA
 * thread and lets the test thread read controls, press buttons, answer modal boxes and wait for
 * the final status text. Offer and WriteConfig belong before Open, Close must come before a second
 * Open, and Dispose stops both the window and the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Update.Tests
{
    /// <summary>
    /// 测试辅助: 在127.0.0.1上提供升级服务器的文件, 写配置和版本文件, 在自己的窗口线程上打开MainFrm
    /// </summary>
    public sealed class Harness : IDisposable
    {
        public static readonly string Dir = Application.StartupPath;
        public static readonly string VersionFile = Path.Combine(Dir, "version.dat");
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();
        public readonly string Url;
        /// <summary>不给出长度(分块传送)的文件</summary>
        public string Unsized;
        readonly HttpListener listener = new HttpListener();
        MainFrm form;
        Thread ui;

        public Harness()
        {
            // Port 0 makes the OS pick an unused port; the socket is stopped at once so
            // HttpListener can take that port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext c;
                try { c = listener.GetContext(); } catch { return; }
                byte[] body;
                // The request path minus its leading slash is the key, so "/note.txt.rar" looks up
                // "note.txt.rar"; unknown names get a 404 with an empty body.
                if (Files.TryGetValue(c.Request.Url.AbsolutePath.TrimStart('/'), out body))
                {
                    // Only the file named by Unsized is sent without a length.
                    if (c.Request.Url.AbsolutePath != "/" + Unsized)
                        c.Response.ContentLength64 = body.Length;
                    c.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                    c.Response.StatusCode = 404;
                c.Response.Close();
            }
        }

        /// <summary>服务器上的版本文本与下载列表, 条目为 版本:文件名</summary>
        public void Offer(string version, string time, params string[] entries)
        {
            // The version text reads like "version=2.0.0,time=..." with plain values, while each
            // download entry hashes its version part, so "2.0.0:note.txt.rar" becomes the hash of
            // "2.0.0", a colon, then Url plus "note.txt.rar".
            Files["version.txt"] = Encoding.Default.GetBytes("version=" + version + ",time=" + time);
            Files["download.txt"] = Encoding.Default.GetBytes(string.Join(",",
                entries.Select(e => Md5(e.Split(':')[0]) + ":" + Url + e.Split(':')[1])));
        }

        /// <summary>升级服务器一方的MD5, 与程序的MD5类无关</summary>
        static string Md5(string text)
        {
            // Removing the dashes from BitConverter's uppercase pairs and lowering them gives the
            // same 32-character form as two-digit lowercase hex.
            return BitConverter.ToString(System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
        }

        /// <summary>
        /// A null argument leaves out the Update key; the two addresses point at this server's
        /// version.txt and download.txt.
        /// </summary>
        public void WriteConfig(string update = null)
        {
            File.WriteAllText(Path.Combine(Dir, "Config.ini"),
                "[Updated]\nVersionFile=version.dat\nAutoCheck=False\nVersion=" + Url + "version.txt\nDownload=" + Url + "download.txt\n"
                + (update == null ? "" : "Update=" + update + "\n") + "[Setup]\nExeName=main.exe\n");
        }

        public static byte[] Version(string version, string time)
        {
            MemoryStream ms = new MemoryStream();
            // Both fields hold MD5 hex of the texts, not the texts, which is the same form Offer
            // uses for versions in the download list.
            new BinaryFormatter().Serialize(ms, new Software { Version = Md5(version), PublishTime = Md5(time) });
            return ms.ToArray();
        }

        /// <summary>如程序一样打开主窗口, 返回时Update_Load已执行完</summary>
        public void Open()
        {
            ManualResetEvent loaded = new ManualResetEvent(false);
            ui = new Thread(() =>
            {
                form = new MainFrm();
                // Load handlers run in the order they were added, so this one fires after any
                // handler attached while MainFrm was constructed.
                form.Load += (s, e) => loaded.Set();
                Application.Run(form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            // Waits at most 20 seconds for the window to load, and throws a TimeoutException
            // otherwise.
            Assert(loaded.WaitOne(20000), "窗口未打开");
        }

        /// <summary>在窗口线程上读写名为name的控件</summary>
        public T On<T>(string name, Func<Control, T> use)
        {
            // Find searches nested controls too; Invoke runs the lambda on the window thread and
            // hands back its result.
            return (T)form.Invoke(new Func<T>(() => use(form.Controls.Find(name, true)[0])));
        }

        /// <summary>点击按钮, 以确定回答它在窗口线程上弹出的标题为title的消息框, 等到点击事件结束</summary>
        public void Click(string name, string title)
        {
            // BeginInvoke keeps the test thread free while the click's message box blocks the
            // window thread, so Answer can close it; EndInvoke then waits for the handler to
            // finish and rethrows anything it threw.
            IAsyncResult click = form.BeginInvoke(new MethodInvoker(() => ((Button)form.Controls.Find(name, true)[0]).PerformClick()));
            Answer(title, DialogResult.OK);
            form.EndInvoke(click);
        }

        /// <summary>等待检测线程的最终信息</summary>
        public string WaitMessage()
        {
            string[] finals = { "您的程序为最新版本，无需升级!", "您取消了升级!", "升级完毕,重新启动程序即可!",
                "下载升级文件时发生错误,请关掉主运行程序后在试试!", "获取升级文件地址时发生错误!", "获取程序版本信息时发生错误!" };
            string text = null;
            // Polls labMessage until its text is one of the six final texts listed above.
            Until(() => finals.Contains(text = On("labMessage", c => c.Text)), "没有最后的信息");
            return text;
        }

        /// <summary>回答标题为title的消息框(模态, 在它自己的线程上)</summary>
        public void Answer(string title, DialogResult result)
        {
            Form box = null;
            // The open-forms list is copied with ToArray before it is searched, because it can
            // change on other threads while being read; the main window is left out by reference.
            Until(() => (box = Application.OpenForms.Cast<Form>().ToArray().FirstOrDefault(f => f != form && f.Text == title)) != null, "没有消息框 " + title);
            // Setting DialogResult on a modal form, on its own thread, closes it with that answer.
            box.Invoke(new MethodInvoker(() => box.DialogResult = result));
        }

        public static void Until(Func<bool> done, string what)
        {
            // Checks every 50 milliseconds for up to 30 seconds.
            for (DateTime end = DateTime.Now.AddSeconds(30); DateTime.Now < end; Thread.Sleep(50))
            {
                // InvalidOperationException, for example from an Invoke or a collection read that
                // fails at that moment, only means "try again".
                try { if (done()) return; } catch (InvalidOperationException) { }
            }
            // The last check runs outside the catch, so it either passes, throws its own error, or
            // ends in a TimeoutException naming what was awaited.
            Assert(done(), what);
        }

        static void Assert(bool ok, string what)
        {
            if (!ok) throw new TimeoutException(what);
        }

        public void Close()
        {
            if (form == null) return;
            // Closing the form ends Application.Run, so the thread finishes and Join returns;
            // clearing form makes a second Close return at once.
            form.Invoke(new MethodInvoker(form.Close));
            ui.Join();
            form = null;
        }

        public void Dispose()
        {
            Close();
            // Closing the listener makes the blocked GetContext throw, which ends Serve.
            listener.Close();
        }
    }
}
