using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;

namespace LanveNo.Controls
{
    /// <summary>
    /// Label of the page controls; ShowVideo starts the video program that an alarm image is linked to.
    /// </summary>
    public class DLabel : Label
    {
        /// <summary>
        /// Starts fileName with arguments; nothing for an empty fileName. A path without a colon is taken
        /// under the application's folder (as ProgramImage does); a program that fails to start is ignored.
        /// </summary>
        public static void ShowVideo(string fileName, string arguments)
        {
            if (string.IsNullOrEmpty(fileName))
                return;
            try
            {
                Process process = new Process();
                process.StartInfo.FileName = fileName.Contains(":") ? fileName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
                process.StartInfo.Arguments = arguments;
                process.Start();
            }
            catch (Exception)
            {
            }
        }
    }
}
