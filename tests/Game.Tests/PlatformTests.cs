/*
 * Round-trips the save folder through the game's own panels. One test uploads a bug report to a
 * local FTP server run as a separate Python process and restores it through the GM download. The
 * other uploads to and restores from the cloud folder that Scenes.Configure places under the saves
 * folder. Each test snapshots the save folder with Files, deletes slot 10, runs the restore and
 * compares the snapshots, waiting through Scenes.WaitFor because uploads finish on worker threads.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace Game.Tests
{
    public class PlatformTests
    {
        /// <summary>
        /// Each entry is the path relative to folder, with its leading separator, joined to the
        /// file's full text; sorting makes two snapshots equal only when the same files hold the
        /// same text, whatever order they were listed in.
        /// </summary>
        static string[] Files(string folder)
        {
            return Directory.GetFiles(folder, "*", SearchOption.AllDirectories)
                .Select(f => f.Substring(folder.Length) + ":" + File.ReadAllText(f)).OrderBy(f => f).ToArray();
        }

        [Fact]
        public void TheBugReportUploadsTheSaveAndTheGmDownloadBringsItBack()
        {
            string root = Path.Combine(Path.GetTempPath(), "ftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            // Binding port 0 lets the system pick a free loopback port; the listener is stopped at
            // once so the FTP server can bind that number.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // -w allows writes, -i and -p bind the server to this loopback port, and -d serves the
            // temp root, so uploads appear as files under root.
            Process server = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -w -i 127.0.0.1 -p " + port + " -d " + root) { UseShellExecute = false, RedirectStandardError = true });
            try
            {
                // Polls up to 100 times, 100 ms apart, until the server accepts a connection; if
                // it never does, the test goes on and fails at the upload check.
                for (int i = 0; i < 100; i++)
                {
                    try { new TcpClient("127.0.0.1", port).Close(); break; }
                    catch (SocketException) { System.Threading.Thread.Sleep(100); }
                }
                string saves = Scenes.Fresh("Android", "explorer", "--ftp", "ftp://127.0.0.1:" + port + "/");
                string save = Path.Combine(saves, "FileSave");
                Scenes.Commands("wait 3\nclick Canvas/StartUIPanel/StartUI/FunctionBtn/Bug\nclick Canvas/BugPanel/Button\n" +
                    "type Canvas/BugPanel/EMailUI/Path/InputField me@example.com\nclick Canvas/BugPanel/EMailUI/True");
                string uploaded = Path.Combine(root, "Bug", "me@example.com.zip");
                Scenes.WaitFor(() => Scenes.Commands("show").Contains("ResultUI"));
                Assert.True(File.Exists(uploaded));
                string[] before = Files(save);

                // The upload is offered back as GM_Down/0.zip for the GM download, and slot 10 is
                // removed so the comparison only passes if the download recreates it.
                Directory.CreateDirectory(Path.Combine(root, "GM_Down"));
                File.Copy(uploaded, Path.Combine(root, "GM_Down", "0.zip"));
                Directory.Delete(Path.Combine(save, "10"), true);
                Scenes.Commands("click Canvas/BugPanel/Ret\nclick Canvas/StartUIPanel/StartUI/FunctionBtn/GM\nclick Canvas/GMPanel/1/True\n" +
                    "click Canvas/GMPanel/2/Down\nclick Canvas/GMPanel/ConfirmUI/True");
                Scenes.WaitFor(() => Scenes.Commands("show").Contains("ResultUI"));
                Assert.Equal(before, Files(save));
            }
            finally
            {
                server.Kill();
            }
        }

        [Fact]
        public void OnIPhoneTheSaveGoesToICloudAndComesBack()
        {
            string saves = Scenes.Fresh("IPhonePlayer", "explorer");
            string save = Path.Combine(saves, "FileSave");
            string[] before = Files(save);
            Scenes.Commands("wait 3\nclick Canvas/StartUIPanel/StartUI/FunctionBtn/iCloud\nclick Canvas/iCloudUploadPanel/Upload\n" +
                "click Canvas/iCloudUploadPanel/UpLoadUI/True");
            Scenes.WaitFor(() => Scenes.Commands("show").Contains("ResultUI"));
            Assert.True(File.Exists(Path.Combine(saves, "cloud", "Survivor2-0.zip")));

            Directory.Delete(Path.Combine(save, "10"), true);
            Scenes.Commands("click Canvas/iCloudUploadPanel/ResultUI/Button\nclick Canvas/iCloudUploadPanel/Down\n" +
                "click Canvas/iCloudUploadPanel/UpLoadUI/True");
            Scenes.WaitFor(() => File.Exists(Path.Combine(save, "10", "GameSave.txt")));
            Scenes.WaitFor(() => Scenes.Commands("show").Contains("ResultUI"));
            // Entries whose path or text contains FileSave.txt are left out, so that file may
            // differ after the download while every other file must match.
            Assert.Equal(before.Where(f => !f.Contains("FileSave.txt")), Files(save).Where(f => !f.Contains("FileSave.txt")));
        }
    }
}
