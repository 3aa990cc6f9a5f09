// Stand-in for SevenZipSharp (namespace SevenZip): the members LanveNo.Common.CompressionHelper
// calls, handing the work on to the 7z command (Debian's p7zip-full) through temporary files.
// Archives are 7z with LZMA; a password encrypts them; FastCompression is level 1, otherwise the
// command's default level. The native library path is accepted and not used.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace SevenZip
{
    internal static class SevenZipCommand
    {
        /// <summary>
        /// Runs 7z with the arguments, copying its standard output to output when given; a failure
        /// throws with 7z's message.
        /// </summary>
        public static string Run(Stream output, params string[] args)
        {
            var info = new ProcessStartInfo("7z", string.Join(" ", args.Select(Quote)))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(info))
            {
                process.StandardInput.Close();
                var error = process.StandardError.ReadToEndAsync();
                string text = null;
                if (output != null)
                    process.StandardOutput.BaseStream.CopyTo(output);
                else
                    text = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new IOException("7z failed: " + error.Result.Trim());
                return text;
            }
        }

        public static string Password(string password)
        {
            // Always given, so that 7z never waits for one on its input.
            return "-p" + (password ?? "");
        }

        public static string TempFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "sevenzip-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static string Quote(string arg)
        {
            return "\"" + arg.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }
    }

    public class SevenZipCompressor
    {
        public static void SetLibraryPath(string libraryPath)
        {
        }

        public bool FastCompression { get; set; }

        /// <summary>
        /// Compresses the rest of inStream as the one entry of an archive written to outStream.
        /// </summary>
        public void CompressStream(Stream inStream, Stream outStream, string password)
        {
            string folder = SevenZipCommand.TempFolder();
            try
            {
                string entry = Path.Combine(folder, "0");
                using (FileStream file = File.Create(entry))
                    inStream.CopyTo(file);
                Compress(folder, outStream, password, entry);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        public void CompressDirectory(string directory, Stream archiveStream, bool recursion, string password)
        {
            string folder = SevenZipCommand.TempFolder();
            try
            {
                Compress(folder, archiveStream, password, Path.Combine(Path.GetFullPath(directory), "*"), recursion ? "-r" : "-r-");
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private void Compress(string folder, Stream archiveStream, string password, params string[] sources)
        {
            string archive = Path.Combine(folder, "archive.7z");
            var args = new List<string> { "a", "-t7z", "-bd", "-y" };
            if (FastCompression)
                args.Add("-mx=1");
            if (!string.IsNullOrEmpty(password))
                args.Add(SevenZipCommand.Password(password));
            args.Add(archive);
            args.AddRange(sources);
            SevenZipCommand.Run(null, args.ToArray());
            using (FileStream file = File.OpenRead(archive))
                file.CopyTo(archiveStream);
        }
    }

    public class SevenZipExtractor
    {
        private readonly Stream archiveStream;
        private readonly string password;

        public static void SetLibraryPath(string libraryPath)
        {
        }

        public SevenZipExtractor(Stream archiveStream, string password)
        {
            this.archiveStream = archiveStream;
            this.password = password;
        }

        /// <summary>
        /// Writes the entry at index (in the archive's order) to stream.
        /// </summary>
        public void ExtractFile(int index, Stream stream)
        {
            WithArchive(archive =>
            {
                string listing = SevenZipCommand.Run(null, "l", "-slt", SevenZipCommand.Password(password), archive);
                string[] paths = listing.Split('\n').Where(line => line.StartsWith("Path = ")).Skip(1)
                    .Select(line => line.Substring(7).TrimEnd('\r')).ToArray();
                SevenZipCommand.Run(stream, "e", "-so", SevenZipCommand.Password(password), archive, paths[index]);
            });
        }

        public void ExtractArchive(string directory)
        {
            WithArchive(archive => SevenZipCommand.Run(null, "x", "-y", "-bd", SevenZipCommand.Password(password), "-o" + Path.GetFullPath(directory), archive));
        }

        private void WithArchive(Action<string> work)
        {
            string folder = SevenZipCommand.TempFolder();
            try
            {
                string archive = Path.Combine(folder, "archive.7z");
                using (FileStream file = File.Create(archive))
                    archiveStream.CopyTo(file);
                work(archive);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
