/*
 * Checks for, downloads and installs an application update from a form. On load it reads the local
 * update config and the version of the application's assembly. It then downloads the server's copy
 * of the same-named config into a temp file and lets UpdateManager.CheckUpdate compare versions.
 * When an update exists, the update button downloads the package zip asynchronously. Its
 * completion is marshalled back to the UI thread, where Install stops the service, extracts the
 * package over the application's folder, restarts the service and starts the application. Each
 * failure and each completion goes through Finish, which sets Result, marks the form finished and
 * closes it in silent mode.
 */
namespace LanveNo.AutoUpdate
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.IO.Compression;
    using System.Reflection;
    using System.Windows.Forms;

    /// <summary>
    /// 自动更新窗体：读取本地更新配置，从配置的UpdateUrl取得服务器上的同名配置并比较版本，
    /// 有新版本时显示更新说明，下载 UpdateUrl/版本号.zip，停止服务，把包中的文件放到应用程序目录，
    /// 再启动服务和应用程序。静默模式下自动更新并关闭；强制模式下不能关闭。
    /// </summary>
    public partial class UpdateForm : Form
    {
        /// <summary>
        /// local is read from ConfigFile on load; config is the server copy that CheckUpdate fills
        /// in and that supplies the package URL, modes and version. Finish uses config when it was
        /// obtained and otherwise local.
        /// </summary>
        private UpdateConfig local;
        private UpdateConfig config;
        /// <summary>
        /// Full URL of the update package, set only once an update has been found.
        /// </summary>
        private string package;
        /// <summary>
        /// Set only by Finish; FormClosing needs it to allow closing in force mode once the run is
        /// over.
        /// </summary>
        private bool finished;

        public UpdateForm()
        {
            InitializeComponent();
        }

        public string AppTitle { get; set; }

        /// <summary>
        /// Read as the local config and overwritten with the server copy after a successful check;
        /// its file name also names the config file on the server.
        /// </summary>
        public string ConfigFile { get; set; }

        public string AppFile { get; set; }

        public string ServiceName { get; set; }

        /// <summary>
        /// 更新结果
        /// </summary>
        public CheckState Result { get; private set; }

        private void UpdateForm_Load(object sender, EventArgs e)
        {
            Text = AppTitle;
            // Starting at csError means that closing the form before any Finish, such as closing
            // past an offered update, reports an error.
            Result = CheckState.csError;
            local = UpdateConfig.LoadConfig(ConfigFile);
            if (local == null)
            {
                Finish(CheckState.csConfigError, "更新配置文件错误：" + ConfigFile);
                return;
            }
            string appVersion;
            try
            {
                // Reads the version from the assembly's metadata; a missing file or a file that is
                // not an assembly throws, and that is reported as a config error.
                appVersion = AssemblyName.GetAssemblyName(AppFile).Version.ToString();
            }
            catch (Exception ex)
            {
                Finish(CheckState.csConfigError, "应用程序文件错误：" + AppFile + "（" + ex.Message + "）");
                return;
            }
            // TrimEnd makes UpdateUrl work with or without a trailing slash; for example,
            // ConfigFile C:\App\Update.xml gives UpdateUrl/Update.xml.
            string configUrl = local.UpdateUrl.TrimEnd('/') + "/" + Path.GetFileName(ConfigFile);
            // 服务器上的配置先下载到临时文件，检查成功才替换本地配置
            string downloaded = Path.GetTempFileName();
            CheckState state = UpdateManager.CheckUpdate(appVersion, configUrl, downloaded, out config);
            if (state == CheckState.csOk || state == CheckState.csUpdate)
                File.Copy(downloaded, ConfigFile, true);
            // The temp file is removed whatever the result, so a failed check leaves the local
            // config as it was.
            File.Delete(downloaded);
            switch (state)
            {
                case CheckState.csOk:
                    Finish(CheckState.csOk, "已是最新版本：" + appVersion);
                    return;
                case CheckState.csConfigError:
                    Finish(CheckState.csConfigError, "服务器上的更新配置错误");
                    return;
                case CheckState.csUpdate:
                    break;
                // Every other state is reported as a failure to get the server config.
                default:
                    Finish(CheckState.csDownError, "无法取得更新配置：" + configUrl);
                    return;
            }
            package = config.UpdateUrl.TrimEnd('/') + "/" + config.PackVersion + ".zip";
            txtDesc.Text = config.PackDesc;
            lblStatus.Text = string.Format("新版本 {0}（当前 {1}）", config.PackVersion, appVersion);
            // In force mode the user cannot close and can only update.
            btnClose.Enabled = !config.EnForceMode;
            btnUpdate.Enabled = true;
            // Silent mode starts the download at once, without waiting for the user.
            if (config.SilentMode)
                btnUpdate_Click(this, EventArgs.Empty);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            btnUpdate.Enabled = false;
            btnClose.Enabled = false;
            // A new GUID per attempt keeps each download in a separate temp file.
            string zip = Path.Combine(Path.GetTempPath(), "AutoUpdate-" + Guid.NewGuid().ToString("N") + ".zip");
            FileDownLoad download = new FileDownLoad();
            // Both callbacks go through BeginInvoke, so the controls are changed only on the UI
            // thread.
            download.OnChanged = (s, args) => BeginInvoke(new Action(() =>
            {
                // A total of zero or less means the size is unknown and the bar is left alone; 512
                // of 2048 bytes sets it to 25.
                if (args.TotalBytesToReceive > 0)
                    progressBar.Value = (int)(100 * args.ByteReceived / args.TotalBytesToReceive);
            }));
            download.OnCompleted = (s, args) => BeginInvoke(new Action(() => Install(zip, args)));
            lblStatus.Text = "正在下载 " + package;
            download.DownLoadFile(package, zip);
        }

        private void Install(string zip, AsyncCompletedEventArgs download)
        {
            // A failed or cancelled download ends here, before the service is touched.
            if (download.Error != null || download.Cancelled)
            {
                Finish(CheckState.csDownError, "下载更新包失败：" + (download.Error != null ? download.Error.Message : package));
                return;
            }
            string note = "";
            // A service that cannot be stopped does not stop the install; the reason is added to
            // the final message.
            try
            {
                ServiceHelper.StopService(ServiceName);
            }
            catch (Exception ex)
            {
                note = "（服务" + ServiceName + "未能控制：" + ex.Message + "）";
            }
            // GetFullPath resolves a relative AppFile against the current directory before its
            // folder is taken.
            string folder = Path.GetDirectoryName(Path.GetFullPath(AppFile));
            string error = null;
            try
            {
                using (ZipArchive archive = ZipFile.OpenRead(zip))
                {
                    foreach (ZipArchiveEntry entry in archive.Entries)
                    {
                        // Entries keep their folders, so bin/x.dll goes into folder\bin.
                        string target = Path.Combine(folder, entry.FullName);
                        // Directory entries end in '/' and are skipped; folders are created from
                        // the file paths instead.
                        if (entry.FullName.EndsWith("/"))
                            continue;
                        Directory.CreateDirectory(Path.GetDirectoryName(target));
                        entry.ExtractToFile(target, true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Extraction stops at the first failing entry, and files already written stay in
                // place.
                error = ex.Message;
            }
            // The zip is deleted whether or not extraction succeeded.
            File.Delete(zip);
            try
            {
                // The service is restarted even after a failed extraction, and any error from the
                // restart is ignored.
                ServiceHelper.StartService(ServiceName);
            }
            catch (Exception)
            {
            }
            if (error != null)
            {
                Finish(CheckState.csDownError, "更新包无法解压：" + error);
                return;
            }
            // The application is started only after every entry was extracted.
            Process.Start(AppFile);
            progressBar.Value = 100;
            Finish(CheckState.csOk, "更新完成：" + config.PackVersion + note);
        }

        /// <summary>
        /// 报告结果；静默模式（服务器配置，未取得时用本地配置）下随即关闭
        /// </summary>
        private void Finish(CheckState result, string message)
        {
            Result = result;
            finished = true;
            lblStatus.Text = message;
            btnClose.Enabled = true;
            UpdateConfig mode = config ?? local;
            if (mode != null && mode.SilentMode)
                BeginInvoke(new Action(Close));
        }

        /// <summary>
        /// 强制模式下更新结束前不能关闭
        /// </summary>
        private void UpdateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only the server config can block closing; while the check is still running or has
            // failed, config is null and the form may close.
            if (!finished && config != null && config.EnForceMode)
                e.Cancel = true;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
