/*
 * Runs an updater window that checks a remote version, downloads new files into the program folder
 * and edits two settings. On load, it restores the last recorded version from a binary-serialized
 * file. It then starts a worker thread on GetHtml with the version address from the ini file,
 * hooks the download progress event and fills the settings boxes. GetHtml compares the remote
 * version with the stored one, reads the download list, asks the user, ends running copies of the
 * main program and downloads each listed file. The worker reaches the UI only through ShowMessage
 * and Invoke, and each of its exit paths ends the thread with Abort.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;

namespace Update
{
    /// <summary>
    /// 升级程序主窗口
    /// </summary>
    public partial class MainFrm : Form
    {
        /// <summary>
        /// With no version file, both properties stay null, so the first comparison with a fetched
        /// value always differs.
        /// </summary>
        private Software soft = new Software(); //数据实体,没有版本文件时为空
        Thread thhtml = null;
        HTML html = new HTML();
        /// <summary>
        /// Written by the worker thread; it holds the last fetched version text.
        /// </summary>
        string htmlcode = "";
        /// <summary>
        /// 升级程序主窗口构造函数
        /// </summary>
        public MainFrm()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 获取Html代码
        /// </summary>
        /// <param name="obj"></param>
        public void GetHtml(object obj)
        {
            // A maximum of 1 lets the up-to-date path fill the bar by setting Value to 1.
            Invoke(new MethodInvoker(delegate { pBar.Maximum = 1; }));
            ShowMessage("正在获取程序版本信息...");
            string version, time;
            try
            {
                htmlcode = html.GetHTML(obj.ToString());
                // Expects text like "v=1.2,t=abc": code[0] gives "1.2" and code[1] gives "abc". A
                // missing comma or '=' throws, which is caught below.
                string[] code = htmlcode.Split(',');
                version = MD5.md5(code[0].Split('=')[1], 32);
                time = MD5.md5(code[1].Split('=')[1], 32);
            }
            catch
            {
                ShowMessage("获取程序版本信息时发生错误!");
                Thread.CurrentThread.Abort();
                return;
            }
            // Both the version and the time must match; a difference in either starts an update.
            if ((soft.Version == version) && (soft.PublishTime == time))
            {//检查版本时间是否一样
                ShowMessage("您的程序为最新版本，无需升级!");
                Invoke(new MethodInvoker(delegate { pBar.Value = 1; }));
            }
            else
            {
                //记录新版本
                soft.Version = version;
                soft.PublishTime = time;
                //取父页面的code 以匹配的版本号
                string parent = "";
                string code2 = "";
                try
                {
                    ShowMessage("正在获取升级文件地址!");
                    parent = html.GetHTML(IniFile.IniReadValue("Updated", "Download"));
                    // The download list is a comma-separated series of "version:url" entries.
                    string[] Urls = parent.Split(',');
                    if (Urls.Length > 1)//如果大于1条则表示匹配
                    {
                        foreach (string url in Urls)
                        {
                            //匹配字符串是否存在
                            if (url.IndexOf(soft.Version + ":") != -1)
                                code2 += url.Substring(url.IndexOf(":") + 1, url.Length - 1 - url.IndexOf(":")) + ",";
                        }
                        code2 = code2.TrimEnd(',');
                    }
                    else
                    {
                        // A list with a single entry uses the same first-colon extraction without
                        // splitting.
                        if (parent.IndexOf(soft.Version + ":") != -1)
                            code2 = parent.Substring(parent.IndexOf(":") + 1, parent.Length - 1 - parent.IndexOf(":"));
                    }
                }
                catch
                {
                    ShowMessage("获取升级文件地址时发生错误!");
                    Thread.CurrentThread.Abort();
                    return;
                }
                // An empty code2 means no entry carried the new version.
                if (code2 != "")
                {
                    //取升级提示
                    string liuyan = "推荐您马上升级！";
                    try
                    {
                        // If this fetch fails, the default prompt text stays.
                        liuyan = html.GetHTML("http://www.softupdate.example/mysoft/codebuild/message.txt");
                    }
                    catch { }
                    // Any answer other than Yes ends the worker without downloading.
                    if (MessageBox.Show("发现新版本，是否马上升级？\n\n" + liuyan, "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Information) != DialogResult.Yes)
                    {
                        ShowMessage("您取消了升级!");
                        Thread.CurrentThread.Abort();
                        return;
                    }
                    //如果发现新版本 强制关掉程序的进程
                    try
                    {
                        System.Diagnostics.Process[] ps = System.Diagnostics.Process.GetProcesses();
                        string exeName = IniFile.IniReadValue("Setup", "ExeName").ToLower();
                        foreach (System.Diagnostics.Process p in ps)
                        {
                            try
                            {//无权访问的进程跳过
                                // Reading MainModule throws for processes that cannot be opened,
                                // and those are skipped. The match is on the module file name,
                                // ignoring case, against Setup/ExeName.
                                if (p.MainModule.ModuleName.ToLower() == exeName)
                                {
                                    p.Kill();
                                }
                            }
                            catch { }
                        }
                    }
                    catch { }
                }
                else
                {
                    ShowMessage("没有找到新版本的升级文件!");
                    Thread.CurrentThread.Abort();
                    return;
                }
                try
                {
                    ShowMessage("获取升级地址完毕,开始升级!");
                    string[] Url = code2.Split(',');
                    foreach (string url in Url)
                    {
                        // Example: "a/b\c.dll.rar" splits on both slash kinds, giving "c.dll.rar",
                        // then "c.dll". The file is saved under that name in the startup folder,
                        // replacing any existing file.
                        string[] Text = url.Split('/', '\\');
                        string filename = Text[Text.Length - 1];
                        if (filename.EndsWith(".rar"))
                            filename = filename.Substring(0, filename.Length - ".rar".Length);
                        ShowMessage("正在下载" + filename);
                        // The first failed download stops the loop, so the files listed before it
                        // stay in place.
                        if (html.DownFile(url, Application.StartupPath + "\\" + filename))
                        {
                            ShowMessage("成功下载" + filename);
                        }
                        else
                        {
                            ShowMessage("下载升级文件时发生错误,请关掉主运行程序后在试试!");
                            Thread.CurrentThread.Abort();
                            return;
                        }
                    }
                    //文件下载完毕,在下一次启动升级
                    ShowMessage("升级完毕,重新启动程序即可!");
                }
                catch (Exception)
                {
                    ShowMessage("下载升级文件时发生错误,请关掉主运行程序后在试试!");
                    Thread.CurrentThread.Abort();
                    return;
                }
            }
            // Reached by both the up-to-date path and the finished-download path.
            Thread.CurrentThread.Abort();
        }
        /// <summary>
        /// 主窗口加载事件
        /// </summary>
        private void Update_Load(object sender, EventArgs e)
        {
            // Records this updater's own path when the ini entry is empty.
            if (IniFile.IniReadValue("Updated", "Update") == "")
            {
                IniFile.IniWriteValue("Updated", "Update", Application.ExecutablePath);
            }
            //首先读取版本记录序列化文件里的版本值
            string versionFile = Path.Combine(Application.StartupPath, IniFile.IniReadValue("Updated", "VersionFile"));
            if (File.Exists(versionFile))
            {
                IFormatter formatter = new BinaryFormatter();
                // The binder lets only Software through, so a file holding another type throws
                // here.
                formatter.Binder = new SoftwareBinder();
                Stream stream = new FileStream(versionFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                try
                {
                    soft = (Software)formatter.Deserialize(stream);
                }
                finally
                {
                    // Closed even when deserialization throws; the exception still leaves the Load
                    // handler.
                    stream.Close();
                }
            }
            // This turns off the cross-thread check for every control in the process.
            MainFrm.CheckForIllegalCrossThreadCalls = false;
            thhtml = new Thread(new ParameterizedThreadStart(GetHtml));
            thhtml.Start(IniFile.IniReadValue("Updated", "Version"));
            // Eventloding must have this handler before the worker reaches DownFile.
            html.Eventloding += new DelegateDownloading(html_Eventloding);
            txtVersionFile.Text = IniFile.IniReadValue("Updated", "VersionFile");
            // Any value other than "True" or "False" (ignoring case) throws, including an empty
            // one.
            ckCheck.Checked = Convert.ToBoolean(IniFile.IniReadValue("Updated", "AutoCheck"));
            txtVersionAddress.Text = IniFile.IniReadValue("Updated", "Version");
            txtNewFileAddress.Text = IniFile.IniReadValue("Updated", "Download");
        }
        /// <summary>
        /// 升级事件
        /// </summary>
        /// <param name="length">文件大小</param>
        /// <param name="lengthnow">已下载大小</param>
        /// <param name="percent">已下载百分比</param>
        private void html_Eventloding(long length, string lengthnow, string percent)
        {
            // DownFile raises progress on the worker thread, so the call is re-sent to the window
            // thread.
            if (InvokeRequired)
            {//下载进度在工作线程上通知,转到窗口线程更新
                Invoke(new DelegateDownloading(html_Eventloding), length, lengthnow, percent);
                return;
            }
            // Resizes the bar to the file's byte count. A length above int.MaxValue throws
            // OverflowException; Invoke passes that back into DownFile's loop, whose catch returns
            // false.
            if (pBar.Maximum == 1 || pBar.Maximum != Convert.ToInt32(length))
                pBar.Maximum = Convert.ToInt32(length);
            // Example: length 2048 and lengthnow "512" put the bar a quarter full.
            pBar.Value = int.Parse(lengthnow);
            labMessage.Text = "总大小:" + length + "\t当前下载:" + lengthnow + "\t下载速度:" + percent;
        }
        /// <summary>
        /// 在窗口线程上显示升级信息
        /// </summary>
        /// <param name="text">信息</param>
        private void ShowMessage(string text)
        {
            // Invoke blocks the worker until the window thread has set the text.
            Invoke(new MethodInvoker(delegate { labMessage.Text = text; }));
        }
        /// <summary>
        /// 保存配置事件
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Only these two settings are saved; the address boxes are read-only.
                IniFile.IniWriteValue("Updated", "VersionFile", txtVersionFile.Text);
                IniFile.IniWriteValue("Updated", "AutoCheck", ckCheck.Checked.ToString());
                MessageBox.Show("保存配置成功！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch
            {
                MessageBox.Show("保存配置失败,错误原因可能如下！\n\n程序目录下不存在Config.ini文件\n\n如无配置文件请去官方下载!", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
