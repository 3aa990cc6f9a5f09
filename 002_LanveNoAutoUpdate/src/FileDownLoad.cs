/*
 * Downloads a file through one shared WebClient, either asynchronously or synchronously. The
 * asynchronous path passes progress and completion on to the caller's delegates. The synchronous
 * path turns the outcome into a success flag. DownLoadFile sends the target's bare file name as
 * user state so that progress reports can name the file.
 */
namespace LanveNo.AutoUpdate
{
    using System;
    using System.ComponentModel;
    using System.Net;

    public delegate void ProgressChangedEventHandler(object sender, FileProgressEventArgs e);

    /// <summary>
    /// Progress payload handed to OnChanged; the constructor sets all three fields from the
    /// WebClient event.
    /// </summary>
    public class FileProgressEventArgs : EventArgs
    {
        public string FileName;
        public long ByteReceived;
        public long TotalBytesToReceive;

        public FileProgressEventArgs(string filename, long ByteRec, long TotalBytes)
        {
            FileName = filename;
            ByteReceived = ByteRec;
            TotalBytesToReceive = TotalBytes;
        }
    }

    public class FileDownLoad
    {
        /// <summary>
        /// Optional callbacks; while either is null the matching WebClient event is silently
        /// dropped.
        /// </summary>
        public ProgressChangedEventHandler OnChanged;
        public AsyncCompletedEventHandler OnCompleted;

        private WebClient client = new WebClient();

        public void CancelDownLoad()
        {
            client.CancelAsync();
        }

        public void DownLoadFile(string url, string filename)
        {
            client.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadFileComplete);
            client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(DownloadProgressChange);
            Uri uri = new Uri(url);
            // For example, "C:\tmp\pack.zip" becomes "pack.zip", which DownloadProgressChange
            // casts back to string as FileName.
            string valname = System.IO.Path.GetFileName(filename);
            // Returns at once; results arrive only through the handlers attached above.
            client.DownloadFileAsync(uri, filename, valname);
        }

        private void DownloadProgressChange(object sender, DownloadProgressChangedEventArgs e)
        {
            if (OnChanged != null)
            {
                FileProgressEventArgs args = new FileProgressEventArgs((String)e.UserState, e.BytesReceived, e.TotalBytesToReceive);
                OnChanged(this, args);
            }
        }


        private void DownloadFileComplete(object sender, AsyncCompletedEventArgs e)
        {
            if (OnCompleted != null)
            {
                // The WebClient arguments are forwarded unchanged, so the caller reads Cancelled
                // (after CancelDownLoad) and Error from them.
                OnCompleted(this, e);
            }
        }

        /// <summary>
        /// Blocks until done; any exception becomes false, so callers cannot tell a bad URL from a
        /// write failure.
        /// </summary>
        public bool DownFileSync(string url, string filename)
        {
            try
            {
                client.DownloadFile(url, filename);
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
