using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;
using LanveNo.AutoUpdate;
using CheckState = LanveNo.AutoUpdate.CheckState;
using Xunit;

namespace LanveNo.WinForms.Tests
{
    /// <summary>
    /// The auto-updater against an update folder on this machine (file:// URLs).
    /// </summary>
    public class UpdaterTests
    {
        /// <summary>
        /// The Guid-named folder keeps each test instance's server, local and app folders apart.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "lanveno-update-" + Guid.NewGuid().ToString("N"));

        private string Folder(string name)
        {
            return Directory.CreateDirectory(Path.Combine(root, name)).FullName;
        }

        /// <summary>
        /// Saves an UpdateConfig as update.xml in the folder and returns that file's path.
        /// </summary>
        private static string Config(string folder, string updateUrl, string version, bool silent)
        {
            string file = Path.Combine(folder, "update.xml");
            new UpdateConfig { UpdateUrl = updateUrl, PackVersion = version, PackDesc = "修正若干问题", SilentMode = silent }.SaveConfig(file);
            return file;
        }

        /// <summary>Runs the updater for an application copied into app; returns once the window has closed.</summary>
        private UpdateForm Run(string localConfig, string app)
        {
            string appFile = Path.Combine(app, "App.exe");
            // The application file is a copy of the assembly that contains UpdateForm, overwriting
            // any earlier copy.
            File.Copy(typeof(UpdateForm).Assembly.Location, appFile, true);
            var closed = new ManualResetEvent(false);
            UpdateForm form = UiThread.Show(() =>
            {
                var created = new UpdateForm { AppTitle = "测试更新", ConfigFile = localConfig, AppFile = appFile, ServiceName = "LanveNoAreaService" };
                created.FormClosed += (s, e) => closed.Set();
                return created;
            });
            // Each test relies on the form closing by itself within 60 seconds; a timeout fails
            // the test.
            Assert.True(closed.WaitOne(60000));
            return form;
        }

        [Fact]
        public void CheckUpdateTellsOlderFromCurrentAndBrokenFromMissing()
        {
            string server = Folder("server"), local = Path.Combine(Folder("local"), "update.xml");
            // The server config's UpdateUrl points to the server folder itself, and url points to
            // update.xml inside it.
            string url = new Uri(Config(server, new Uri(server).AbsoluteUri, "2.1.0.0", false)).AbsoluteUri;
            UpdateConfig config;
            Assert.Equal(CheckState.csUpdate, UpdateManager.CheckUpdate("2.0.9.0", url, local, out config));
            Assert.Equal("2.1.0.0", config.PackVersion);
            Assert.Equal(CheckState.csOk, UpdateManager.CheckUpdate("2.1.0.0", url, local, out config));

            File.WriteAllText(Path.Combine(server, "broken.xml"), "<UpdateConfig><PackVersion>");
            // Truncated XML is reported as csConfigError, and a file that is absent as csError.
            Assert.Equal(CheckState.csConfigError, UpdateManager.CheckUpdate("1.0", new Uri(Path.Combine(server, "broken.xml")).AbsoluteUri, local, out config));
            Assert.Equal(CheckState.csError, UpdateManager.CheckUpdate("1.0", new Uri(Path.Combine(server, "missing.xml")).AbsoluteUri, local, out config));
        }

        [Fact]
        public void UpdateFormPutsThePackagesFilesInPlace()
        {
            string server = Folder("server"), app = Folder("app");
            File.WriteAllText(Path.Combine(app, "data.txt"), "old");
            string serverUrl = new Uri(server).AbsoluteUri;
            Config(server, serverUrl, "9.0.0.0", true);
            // The package is named after the new version with .zip and sits in the server folder.
            // It holds a replacement data.txt and a non-ASCII file in a subfolder.
            using (ZipArchive zip = ZipFile.Open(Path.Combine(server, "9.0.0.0.zip"), ZipArchiveMode.Create))
            {
                using (var writer = new StreamWriter(zip.CreateEntry("data.txt").Open()))
                    writer.Write("new");
                using (var writer = new StreamWriter(zip.CreateEntry("maps/一层.xml").Open()))
                    writer.Write("<map/>");
            }
            string localConfig = Config(Folder("local"), serverUrl, "1.0.0.0", false);

            UpdateForm form = Run(localConfig, app);

            // A successful update overwrites data.txt, creates the maps subfolder, and records the
            // new version locally.
            Assert.Equal(CheckState.csOk, form.Result);
            Assert.Equal("new", File.ReadAllText(Path.Combine(app, "data.txt")));
            Assert.Equal("<map/>", File.ReadAllText(Path.Combine(app, "maps", "一层.xml")));
            Assert.Equal("9.0.0.0", UpdateConfig.LoadConfig(localConfig).PackVersion);
        }

        [Fact]
        public void UnreachableServerKeepsTheLocalConfigurationAndSilentModeCloses()
        {
            // nothing listens on port 1 of this machine
            string localConfig = Config(Folder("local"), "http://127.0.0.1:1/update/", "1.0.0.0", true);
            UpdateForm form = Run(localConfig, Folder("app"));
            Assert.Equal(CheckState.csDownError, form.Result);
            // A failed download leaves the local config's UpdateUrl as it was.
            Assert.Equal("http://127.0.0.1:1/update/", UpdateConfig.LoadConfig(localConfig).UpdateUrl);
        }

        [Fact]
        public void DamagedPackageEndsInTheDownloadErrorAndIsRemoved()
        {
            string server = Folder("server"), app = Folder("app");
            File.WriteAllText(Path.Combine(app, "data.txt"), "old");
            string serverUrl = new Uri(server).AbsoluteUri;
            Config(server, serverUrl, "9.0.0.0", true);
            // The package exists but is not a zip archive.
            File.WriteAllText(Path.Combine(server, "9.0.0.0.zip"), "not a zip");
            // A snapshot of AutoUpdate-*.zip files in the temporary folder. After the run the list
            // must be the same, so the downloaded package is gone and data.txt still reads old.
            string[] before = Directory.GetFiles(Path.GetTempPath(), "AutoUpdate-*.zip");

            UpdateForm form = Run(Config(Folder("local"), serverUrl, "1.0.0.0", false), app);

            Assert.Equal(CheckState.csDownError, form.Result);
            Assert.Equal("old", File.ReadAllText(Path.Combine(app, "data.txt")));
            Assert.Equal(before, Directory.GetFiles(Path.GetTempPath(), "AutoUpdate-*.zip"));
        }
    }
}
