/*
 * Compresses and extracts data in two families: file-level GZip and raw Deflate through
 * System.IO.Compression, and 7-Zip archives held in byte arrays through the SevenZip library. The
 * static constructor runs before any member is used. It makes sure a native 7z library that
 * matches the process bitness sits beside the application, writing it from embedded resources when
 * it is absent, and then points both the compressor and the extractor at it. The public 7-Zip
 * methods delegate to private Internal methods, which build the result in a MemoryStream and copy
 * it into a new array. The GZip and Deflate compress methods buffer their whole input in one
 * array.
 */
using SevenZip;
using System;
using System.IO;
using System.IO.Compression;
using LanveNo.Common.Properties;

namespace LanveNo.Common
{
    public static class CompressionHelper
    {
        /// <summary>
        /// Runs once, on the first use of any member, including the GZip and Deflate ones. If it
        /// throws, for example because the base directory cannot be written, every later call into
        /// this class fails with TypeInitializationException for the rest of the process.
        /// </summary>
        static CompressionHelper()
        {
            string lzmaFile;
            if (!Environment.Is64BitProcess)
            {
                lzmaFile = AppDomain.CurrentDomain.BaseDirectory + "7z.dll";
                // An existing file is kept and never overwritten, so a 7z.dll already present in
                // the base directory is the one that gets used.
                if (!File.Exists(lzmaFile))
                {
                    using (FileStream stream = new FileStream(lzmaFile, FileMode.Create))
                    {
                        byte[] buffer = Resource.LZMA7z32;
                        stream.Write(buffer, 0, buffer.Length);
                        stream.Close();
                    }
                }
                // The path is set here before any SevenZipCompressor or SevenZipExtractor is
                // created by the methods below, because this constructor always runs first.
                SevenZipCompressor.SetLibraryPath(lzmaFile);
                SevenZipExtractor.SetLibraryPath(lzmaFile);
            }
            else
            {
                // A 64-bit process uses a separately named file, so 32-bit and 64-bit processes
                // that share a base directory each keep their own library.
                lzmaFile = AppDomain.CurrentDomain.BaseDirectory + "7z-x64.dll";
                if (!File.Exists(lzmaFile))
                {
                    using (FileStream stream = new FileStream(lzmaFile, FileMode.Create))
                    {
                        byte[] buffer = Resource.LZMA7z64;
                        stream.Write(buffer, 0, buffer.Length);
                        stream.Close();
                    }
                }
                SevenZipCompressor.SetLibraryPath(lzmaFile);
                SevenZipExtractor.SetLibraryPath(lzmaFile);
            }
        }

        /// <summary>
        /// GZip压缩流
        /// </summary>
        /// <param name="iStream"></param>
        /// <param name="destFile"></param>
        /// <remarks>
        /// 该函数仅用于流，不用于内存数据
        /// 在该压缩函数中，会将流的所有数据压缩到指定文件
        /// </remarks>
        public static void GZipCompressStream(Stream iStream, string destFile)
        {
            byte[] array = null;
            FileStream output = null;
            GZipStream stream = null;
            try
            {
                // Create truncates an existing file or creates a new one, and writes from its
                // start.
                output = new FileStream(destFile, FileMode.Create, FileAccess.Write);
                // leaveOpen is true, so disposing the GZipStream does not close output. The
                // finally block closes both.
                stream = new GZipStream(output, CompressionMode.Compress, true);
                // The buffer is sized to the stream's full Length, so iStream must support Length.
                // Reading starts at the stream's current position and stops when the buffer fills
                // or Read returns 0. Example: with Length 10 and position 4, the loop reads 6
                // bytes and only those 6 are compressed.
                array = new byte[iStream.Length];
                int count = 0, read;
                while (count < array.Length && (read = iStream.Read(array, count, array.Length - count)) > 0) count += read;
                if (count > 0) stream.Write(array, 0, count);
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // The GZipStream is closed before output, because closing it flushes the last
                // compressed block and the GZip trailer into output, which must still be open to
                // receive them.
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
                if (output != null)
                {
                    output.Close();
                    output.Dispose();
                }
            }
        }

        /// <summary>
        /// GZip压缩文件
        /// </summary>
        /// <param name="scrFile"></param>
        /// <param name="destFile"></param>
        public static void GZipCompressFile(string scrFile, string destFile)
        {
            byte[] array = null;
            FileStream input = null;
            FileStream output = null;
            GZipStream stream = null;
            try
            {
                // FileShare.Read lets other readers open the source at the same time, but the open
                // fails if another handle already has the file open for writing.
                input = new FileStream(scrFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                output = new FileStream(destFile, FileMode.Create, FileAccess.Write);
                stream = new GZipStream(output, CompressionMode.Compress, true);
                // The whole source file is loaded into one array sized to its length, so file size
                // is bounded by available memory. An empty file writes nothing to the GZip stream.
                array = new byte[input.Length];
                int count = input.Read(array, 0, array.Length);
                if (count > 0) stream.Write(array, 0, array.Length);
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // The input is released first. The GZipStream is closed next, so that its trailer
                // reaches output before output itself is closed.
                if (input != null)
                {
                    input.Close();
                    input.Dispose();
                }
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
                if (output != null)
                {
                    output.Close();
                    output.Dispose();
                }
            }
        }

        /// <summary>
        /// Gzip解压文件
        /// </summary>
        /// <param name="scrFile"></param>
        /// <param name="destFile"></param>
        public static void GZipDecompressFile(string scrFile, string destFile)
        {
            FileStream input = null;
            FileStream output = null;
            GZipStream stream = null;
            try
            {
                input = new FileStream(scrFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                output = new FileStream(destFile, FileMode.Create, FileAccess.Write);
                // No leaveOpen is passed, so the GZipStream owns input and closing it also closes
                // input. Closing input again in the finally block has no further effect.
                stream = new GZipStream(input, CompressionMode.Decompress);
                // CopyTo decompresses in chunks, so unlike the compress methods the output size is
                // not limited by a single in-memory array.
                stream.CopyTo(output);
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (input != null)
                {
                    input.Close();
                    input.Dispose();
                }
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
                if (output != null)
                {
                    output.Close();
                    output.Dispose();
                }
            }
        }

        /// <summary>
        /// Deflate压缩流
        /// </summary>
        /// <param name="iStream"></param>
        /// <param name="destFile"></param>
        /// <remarks>
        /// 该函数仅用于流，不用于内存数据
        /// 在该压缩函数中，会将流的所有数据压缩到指定文件
        /// </remarks>
        public static void ZipCompressStream(Stream iStream, string destFile)
        {
            byte[] array = null;
            FileStream output = null;
            DeflateStream stream = null;
            try
            {
                output = new FileStream(destFile, FileMode.Create, FileAccess.Write);
                // DeflateStream writes raw Deflate data with no GZip header or checksum. Files
                // from the Zip methods are read back by ZipDecompressFile, not by
                // GZipDecompressFile, and the reverse also holds.
                stream = new DeflateStream(output, CompressionMode.Compress, true);
                array = new byte[iStream.Length];
                int count = 0, read;
                while (count < array.Length && (read = iStream.Read(array, count, array.Length - count)) > 0) count += read;
                if (count > 0) stream.Write(array, 0, count);
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                // Closing the DeflateStream before output flushes its final block into the file,
                // which is still open.
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
                if (output != null)
                {
                    output.Close();
                    output.Dispose();
                }
            }
        }

        /// <summary>
        /// Deflate压缩文件
        /// </summary>
        /// <param name="scrFile"></param>
        /// <param name="destFile"></param>
        public static void ZipCompressFile(string scrFile, string destFile)
        {
            byte[] array = null;
            FileStream input = null;
            FileStream output = null;
            DeflateStream stream = null;
            try
            {
                input = new FileStream(scrFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                output = new FileStream(destFile, FileMode.Create, FileAccess.Write);
                // leaveOpen is true here as well, so output is closed separately and only after
                // the DeflateStream.
                stream = new DeflateStream(output, CompressionMode.Compress, true);
                array = new byte[input.Length];
                int count = input.Read(array, 0, array.Length);
                if (count > 0) stream.Write(array, 0, array.Length);
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (input != null)
                {
                    input.Close();
                    input.Dispose();
                }
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
                if (output != null)
                {
                    output.Close();
                    output.Dispose();
                }
            }
        }

        /// <summary>
        /// Deflate解压文件
        /// </summary>
        /// <param name="scrFile"></param>
        /// <param name="destFile"></param>
        public static void ZipDecompressFile(string scrFile, string destFile)
        {
            FileStream input = null;
            FileStream output = null;
            DeflateStream stream = null;
            try
            {
                input = new FileStream(scrFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                output = new FileStream(destFile, FileMode.Create, FileAccess.Write);
                // The DeflateStream owns input, as in GZipDecompressFile.
                stream = new DeflateStream(input, CompressionMode.Decompress);
                stream.CopyTo(output);
            }
            catch (Exception err)
            {
                throw err;
            }
            finally
            {
                if (input != null)
                {
                    input.Close();
                    input.Dispose();
                }
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
                if (output != null)
                {
                    output.Close();
                    output.Dispose();
                }
            }
        }


        /// <summary>
        /// 压缩并输出Byte[]
        /// </summary>
        /// <param name="inStream"></param>
        /// <param name="password">若不使用加密，该参数给空字符串或null</param>
        public static byte[] CompressStreamToBytes(Stream inStream, string password)
        {
            // This overload always uses normal compression, not fast compression.
            return InternalCompressStreamToBytes(inStream, password, false);
        }

        /// <summary>
        /// 压缩并输出Byte[]
        /// </summary>
        /// <param name="inStream"></param>
        /// <param name="password"></param>
        /// <param name="fast">速度优先</param>
        public static byte[] CompressStreamToBytes(Stream inStream, string password, bool fast)
        {
            return InternalCompressStreamToBytes(inStream, password, fast);
        }

        /// <summary>
        /// 将压缩过的文件解压缩并输出Byte[]
        /// </summary>
        public static byte[] DeCompressStreamToBytes(Stream inStream, string password)
        {
            return InternalDeCompressStreamToBytes(inStream, password);
        }

        /// <summary>
        /// 将压缩过的字节解压缩并输出Byte[]
        /// </summary>
        public static byte[] DeCompressBytes(byte[] buffer, string password)
        {
            // A null buffer throws ArgumentNullException when the MemoryStream is constructed,
            // before any extraction starts.
            using (var stream = new MemoryStream(buffer))
            {
                return InternalDeCompressStreamToBytes(stream, password);
            }
        }

        #region 实现函数
        /// <summary>
        /// LZMA压缩
        /// </summary>
        private static byte[] InternalCompressStreamToBytes(Stream inStream, string password, bool Fast)
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                SevenZipCompressor zipSteam = new SevenZipCompressor();
                // When true, speed is favoured over compression ratio. CompressStreamToBytes
                // without the flag passes false.
                zipSteam.FastCompression = Fast;

                zipSteam.CompressStream(inStream, outStream, password);

                // Rewinding to the start lets a single Read copy every byte the compressor wrote
                // into an array of exactly outStream.Length bytes. The int cast keeps the result
                // below the 2 GB array limit.
                outStream.Seek(0, SeekOrigin.Begin);
                byte[] output = new byte[outStream.Length];
                outStream.Read(output, 0, (int)outStream.Length);
                outStream.Close();
                return output;
            }
        }

        /// <summary>
        /// LZMA解压缩
        /// </summary>
        private static byte[] InternalDeCompressStreamToBytes(Stream inStream, string password)
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                SevenZipExtractor unZipStream = new SevenZipExtractor(inStream, password);
                // Only the entry at index 0 is extracted, so any further entries in the archive
                // are ignored.
                unZipStream.ExtractFile(0, outStream);

                // The stream is rewound for the same reason as in InternalCompressStreamToBytes
                // before its contents are copied out.
                outStream.Seek(0, SeekOrigin.Begin);
                byte[] buffer = new byte[outStream.Length];
                outStream.Read(buffer, 0, (int)outStream.Length);
                outStream.Close();
                return buffer;
            }
        }
        #endregion

        #region 目录操作

        /// <summary>
        /// 将Lzma压缩的字节解压到指定的目录
        /// </summary>
        public static void DeCompressBytesToDir(byte[] zipBuffer, string directory, string password)
        {
            InternalDeCompressBytesToDir(zipBuffer, directory, password);
        }

        /// <summary>
        /// 解压到指定目录
        /// </summary>
        private static void InternalDeCompressBytesToDir(byte[] zipBuffer, string directory, string password)
        {
            using (MemoryStream inStream = new MemoryStream(zipBuffer))
            {
                SevenZipExtractor unZipStream = new SevenZipExtractor(inStream, password);
                // Every entry in the archive is written under directory, unlike DeCompressBytes,
                // which takes only the first entry.
                unZipStream.ExtractArchive(directory);
                inStream.Close();
            }
        }

        /// <summary>
        /// 将指定的目录使用Lzma压缩输出到一个字节中
        /// </summary>
        public static byte[] CompressDirToBytes(string directory, string password)
        {
            return InternalCompressDirToBytes(directory, password);
        }

        /// <summary>
        /// 将指定目录压缩到字节
        /// </summary>
        private static byte[] InternalCompressDirToBytes(string directory, string password)
        {
            using (MemoryStream outStream = new MemoryStream())
            {
                SevenZipCompressor zipSteam = new SevenZipCompressor();

                // The whole archive is built in outStream and then copied into the returned array,
                // so the full compressed size must fit in memory.
                zipSteam.CompressDirectory(directory, outStream, true, password);

                outStream.Seek(0, SeekOrigin.Begin);
                byte[] output = new byte[outStream.Length];
                outStream.Read(output, 0, (int)outStream.Length);
                outStream.Close();
                return output;
            }
        }
        #endregion
    }
}
