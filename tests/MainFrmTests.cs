/*
 * xUnit tests that start MainFrm against the Harness server and check what it shows, writes and
 * downloads. Each test goes through Start, which writes a fresh Config.ini, installs version.dat
 * for 1.0.0 at Time, deletes note.txt and sets what the server offers. The window's answers then
 * decide the outcome: they are checked through the final status text and the files left in the
 * startup folder.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Update.Tests
{
    public class MainFrmTests
    {
        /// <summary>
        /// Time is the installed publish time; NewTime is a later one offered as an update.
        /// </summary>
        const string Time = "2026-08-01 00:00:00", NewTime = "2026-12-01 00:00:00";
        static readonly string Note = Path.Combine(Harness.Dir, "note.txt");

        static Harness Start(string update, string version, string time, params string[] entries)
        {
            Harness h = new Harness();
            // Moving the current directory away from the startup folder means a file lookup that
            // relied on the current directory would miss Config.ini and version.dat.
            Directory.SetCurrentDirectory(Path.GetTempPath());//从别的目录启动程序
            h.WriteConfig(update);
            File.WriteAllBytes(Harness.VersionFile, Harness.Version("1.0.0", Time));
            File.Delete(Note);
            h.Offer(version, time, entries);
            return h;
        }

        [Fact]
        public void OpeningShowsSettingsRecordsItsPathAndFindsNoNewVersion()
        {
            using (Harness h = Start(null, "1.0.0", Time))
            {
                h.Open();
                Assert.Equal("version.dat", h.On("txtVersionFile", c => c.Text));
                Assert.False(h.On("ckCheck", c => ((CheckBox)c).Checked));
                Assert.Equal(h.Url + "version.txt", h.On("txtVersionAddress", c => c.Text));
                Assert.Equal(h.Url + "download.txt", h.On("txtNewFileAddress", c => c.Text));
                // With no Update key written, opening stores the running executable's path under
                // it.
                Assert.Equal(Application.ExecutablePath, IniFile.IniReadValue("Updated", "Update"));
                Assert.Equal("您的程序为最新版本，无需升级!", h.WaitMessage());
            }
        }

        [Fact]
        public void SaveWritesTwoSettingsAndShowsAnErrorWithoutConfig()
        {
            using (Harness h = Start("D:\\Main\\Update.exe", "1.0.0", Time))
            {
                h.Open();
                h.WaitMessage();
                // An Update value that is already set is left as it was.
                Assert.Equal("D:\\Main\\Update.exe", IniFile.IniReadValue("Updated", "Update"));
                h.On("txtVersionFile", c => c.Text = "other.dat");
                h.On("ckCheck", c => ((CheckBox)c).Checked = true);
                h.Click("btnSave", "提示");
                Assert.Equal("other.dat", IniFile.IniReadValue("Updated", "VersionFile"));
                Assert.Equal("True", IniFile.IniReadValue("Updated", "AutoCheck"));
                // Save writes only the two edited settings, so the download address keeps its
                // value.
                Assert.Equal(h.Url + "download.txt", IniFile.IniReadValue("Updated", "Download"));

                File.Delete(Path.Combine(Harness.Dir, "Config.ini"));
                // With Config.ini gone, saving ends in a box titled 错误 instead of 提示.
                h.Click("btnSave", "错误");
            }
        }

        [Fact]
        public void SoftwareBinderRefusesAnotherType()
        {
            MemoryStream ms = new MemoryStream();
            // An ArrayList is not the serialized type the binder accepts, so deserializing through
            // it must throw.
            new BinaryFormatter().Serialize(ms, new ArrayList { "1.0.0" });
            ms.Position = 0;
            BinaryFormatter formatter = new BinaryFormatter { Binder = new SoftwareBinder() };
            Assert.Throws<SerializationException>(() => formatter.Deserialize(ms));
        }

        [Fact]
        public void YesDownloadsTheNewVersionAndASecondStartFindsItCurrent()
        {
            // Three entries: two for 2.0.0 and one for the installed 1.0.0, whose file old.txt.rar
            // is never served, so success also shows that entry was skipped.
            using (Harness h = Start("x", "2.0.0", NewTime, "2.0.0:version.dat.rar", "2.0.0:note.txt.rar", "1.0.0:old.txt.rar"))
            {
                h.Files["version.dat.rar"] = Harness.Version("2.0.0", NewTime);
                // 100000 copies of a three-byte UTF-8 character give 300000 bytes, sent without a
                // length because of Unsized.
                h.Files["note.txt.rar"] = Encoding.UTF8.GetBytes(new string('升', 100000));
                h.Unsized = "note.txt.rar";
                // 主程序的文件名大小写与ExeName不同
                string exe = Path.Combine(Path.GetTempPath(), "Main.exe");
                if (!File.Exists(exe))
                    File.Copy("/bin/sleep", exe);
                // A sleeping process called Main.exe stands for the running main program; the
                // name's case differs from ExeName main.exe.
                Process main = Process.Start(new ProcessStartInfo(exe, "60") { UseShellExecute = false });
                h.Open();
                h.Answer("提示", DialogResult.Yes);
                Assert.Equal("升级完毕,重新启动程序即可!", h.WaitMessage());
                // The upgrade has to end that process within 5 seconds, so matching its name must
                // ignore case.
                Assert.True(main.WaitForExit(5000));
                Assert.Equal(h.Files["note.txt.rar"], File.ReadAllBytes(Note));
                Assert.Equal(h.Files["version.dat.rar"], File.ReadAllBytes(Harness.VersionFile));
                // Downloads are saved under their names without ".rar", and no ".rar" copy stays
                // behind.
                Assert.False(File.Exists(Note + ".rar"));
                Assert.False(File.Exists(Path.Combine(Harness.Dir, "old.txt")));

                h.Close();
                // A second start reads the newly written version.dat and finds it matches the
                // server.
                h.Open();
                Assert.Equal("您的程序为最新版本，无需升级!", h.WaitMessage());
            }
        }

        [Fact]
        public void AMissingVersionTextIsAnErrorAndAMissingVersionFileAsksToUpgrade()
        {
            using (Harness h = Start("x", "1.0.0", Time, "1.0.0:note.txt.rar"))
            {
                // Without version.txt the server answers 404, which ends in the
                // version-information error.
                h.Files.Remove("version.txt");
                h.Open();
                Assert.Equal("获取程序版本信息时发生错误!", h.WaitMessage());
                h.Close();
                h.Offer("1.0.0", Time, "1.0.0:note.txt.rar");
                // Offer serves version.txt again, and deleting version.dat makes the program ask
                // to upgrade even though the versions match.
                File.Delete(Harness.VersionFile);
                h.Open();
                h.Answer("提示", DialogResult.No);
                Assert.Equal("您取消了升级!", h.WaitMessage());
            }
        }

        [Fact]
        public void NoLeavesTheFolderAsItWas()
        {
            // 版本相同而发布时间不同也算新版本; 下载列表只有一条
            using (Harness h = Start("x", "1.0.0", NewTime, "1.0.0:note.txt.rar"))
            {
                h.Files["note.txt.rar"] = new byte[] { 1 };
                string[] before = Directory.GetFiles(Harness.Dir);
                h.Open();
                h.Answer("提示", DialogResult.No);
                Assert.Equal("您取消了升级!", h.WaitMessage());
                // Answering No changes neither the folder's file list nor the installed
                // version.dat.
                Assert.Equal(before, Directory.GetFiles(Harness.Dir));
                Assert.Equal(Harness.Version("1.0.0", Time), File.ReadAllBytes(Harness.VersionFile));
            }
        }

        [Fact]
        public void AFileTheServerLacksEndsInAnError()
        {
            // note.txt.rar is never put into Files, so its download gets a 404 and the upgrade
            // stops with the download error.
            using (Harness h = Start("x", "2.0.0", NewTime, "2.0.0:note.txt.rar", "1.0.0:old.txt.rar"))
            {
                h.Open();
                h.Answer("提示", DialogResult.Yes);
                Assert.Equal("下载升级文件时发生错误,请关掉主运行程序后在试试!", h.WaitMessage());
            }
        }
    }
}
