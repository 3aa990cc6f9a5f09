/*
 * Exercises the Common helpers through round trips. A folder and a stream go through
 * password-protected compression and back, a file goes through GZip and deflate, and a DataTable
 * goes through entity mapping, byte serialization and CSV output. Each test writes into its own
 * fresh temp folder from NewFolder. Each round trip is checked byte for byte or line for line
 * against its input.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using LanveNo.Common;
using Xunit;

namespace LanveNo.Tests
{
    public class CommonTests
    {
        private static string NewFolder()
        {
            // A Guid in the name keeps folders from different tests and runs apart; nothing here
            // removes them afterwards.
            string folder = Path.Combine(Path.GetTempPath(), "lanveno-common-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void FolderCompressedWithPasswordIsRestoredAndTheWrongPasswordFails()
        {
            string source = NewFolder(), target = NewFolder();
            File.WriteAllText(Path.Combine(source, "map.xml"), "<map name='一层'/>");
            Directory.CreateDirectory(Path.Combine(source, "images"));
            File.WriteAllBytes(Path.Combine(source, "images", "a.png"), new byte[] { 1, 2, 3, 0, 255 });

            // The password holds a space and a double quote, so the round trip shows such
            // characters reach both compression and decompression intact.
            byte[] archive = CompressionHelper.CompressDirToBytes(source, "pa ss\"word");
            CompressionHelper.DeCompressBytesToDir(archive, target, "pa ss\"word");

            Assert.Equal("<map name='一层'/>", File.ReadAllText(Path.Combine(target, "map.xml")));
            Assert.Equal(new byte[] { 1, 2, 3, 0, 255 }, File.ReadAllBytes(Path.Combine(target, "images", "a.png")));
            // Any exception type is accepted for the wrong password.
            Assert.ThrowsAny<Exception>(() => CompressionHelper.DeCompressBytesToDir(archive, NewFolder(), "wrong"));
        }

        [Fact]
        public void StreamRoundTripsThroughSevenZip()
        {
            byte[] data = Encoding.UTF8.GetBytes(string.Concat(Enumerable.Repeat("报表 report ", 500)));
            // Text repeated 500 times compresses well, so the packed bytes must be shorter than
            // the input.
            byte[] packed = CompressionHelper.CompressStreamToBytes(new MemoryStream(data), "secret", true);
            Assert.True(packed.Length < data.Length);
            Assert.Equal(data, CompressionHelper.DeCompressBytes(packed, "secret"));
            // A null password on both sides also round trips.
            Assert.Equal(data, CompressionHelper.DeCompressBytes(CompressionHelper.CompressStreamToBytes(new MemoryStream(data), null), null));
            Assert.ThrowsAny<Exception>(() => CompressionHelper.DeCompressBytes(packed, "other"));
        }

        [Fact]
        public void GZipAndDeflateFilesRoundTrip()
        {
            string folder = NewFolder();
            string source = Path.Combine(folder, "log.txt");
            File.WriteAllText(source, string.Concat(Enumerable.Repeat("line\n", 200)));
            CompressionHelper.GZipCompressFile(source, source + ".gz");
            // an older, longer file of that name is replaced, not overwritten in part
            File.WriteAllText(source + ".1", new string('x', 5000));
            // Target .1 already holds 5000 'x' characters, while the decompressed text is 200 × 5
            // = 1000 characters, so equal content proves none of the old bytes remain.
            CompressionHelper.GZipDecompressFile(source + ".gz", source + ".1");
            CompressionHelper.ZipCompressFile(source, source + ".z");
            CompressionHelper.ZipDecompressFile(source + ".z", source + ".2");
            Assert.Equal(File.ReadAllText(source), File.ReadAllText(source + ".1"));
            Assert.Equal(File.ReadAllText(source), File.ReadAllText(source + ".2"));
            Assert.True(new FileInfo(source + ".gz").Length < new FileInfo(source).Length);
        }

        [Fact]
        public void EntityAndDataSetHelpers()
        {
            var table = new DataTable("Equipment");
            table.Columns.Add("Id", typeof(string));
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("CommDelay", typeof(int));
            table.Rows.Add("e1", "电表", 5);
            table.Rows.Add("e2", null, 7);
            table.Rows.Add("e3", "A,B", 9);
            var set = new DataSet("data");
            set.Tables.Add(table);

            var device = EntityHelper.DataRowToEntity<LanveNo.Model.Equipment>(table.Rows[0]);
            Assert.Equal("电表", device.Name);
            Assert.Equal(5, device.CommDelay);
            // With the last argument true, lowercase "id" still reads the Id property's value
            // "e1".
            Assert.Equal("e1", EntityHelper.GetMemberValue(device, "id", true));
            Assert.Null(EntityHelper.DataRowToEntity<LanveNo.Model.Equipment>(table.Rows[1]).Name);
            // Columns named in the second argument are skipped, so CommDelay stays 0 while Name is
            // still filled; TypeName is listed even though the table has no such column.
            device = EntityHelper.DataRowToEntity<LanveNo.Model.Equipment>(table.Rows[0], "TypeName,CommDelay");
            Assert.Equal("电表", device.Name);
            Assert.Equal(0, device.CommDelay);

            DataSet back = CommonHelper.BytesToDataSet(CommonHelper.DataSetToBytes(set));
            // The cell comes back as the int 7, so the column type survives serialization to
            // bytes.
            Assert.Equal(7, back.Tables["Equipment"].Rows[1]["CommDelay"]);

            string csv = Path.Combine(NewFolder(), "equipment.csv");
            CommonHelper.SaveCSV(table, csv);
            // A null cell becomes an empty field and a value containing a comma is quoted; the
            // file is read back with the system default encoding.
            Assert.Equal(new[] { "Id,Name,CommDelay", "e1,电表,5", "e2,,7", "e3,\"A,B\",9" }, File.ReadAllLines(csv, Encoding.Default));
        }
    }
}
