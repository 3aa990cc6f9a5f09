using System;
using System.IO;
using LanveNo.Common;

namespace LanveNo.Examples
{
    /// <summary>
    /// mono Examples.exe common FOLDER PASSWORD — compresses FOLDER into a password-protected 7z
    /// archive and restores it into FOLDER.restored.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "common":
                    byte[] archive = CompressionHelper.CompressDirToBytes(args[1], args[2]);
                    Console.WriteLine("{0}: {1} bytes compressed", args[1], archive.Length);
                    CompressionHelper.DeCompressBytesToDir(archive, args[1] + ".restored", args[2]);
                    foreach (string file in Directory.GetFiles(args[1] + ".restored", "*", SearchOption.AllDirectories))
                        Console.WriteLine("restored {0} ({1} bytes)", file, new FileInfo(file).Length);
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Examples.exe common FOLDER PASSWORD");
                    return 2;
            }
        }
    }
}
