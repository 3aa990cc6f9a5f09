/*
 * Converts data between in-memory tables and serialized forms: a DataSet goes to and from XML
 * bytes that carry their own schema, and a DataTable is written out as a comma-separated text
 * file. The byte methods pair up, because BytesToDataSet reads back in ReadSchema mode the inline
 * schema that DataSetToBytes writes with WriteSchema.
 */
using System.Data;
using System.IO;
using System.Text;
using System.Xml;

namespace LanveNo.Common
{
    public static class CommonHelper
    {
        /// <summary>
        /// DataSet序列化为字节
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public static byte[] DataSetToBytes(DataSet ds)
        {
            byte[] buffer = null;
            using (MemoryStream stream = new MemoryStream())
            {
                // A null DataSet writes nothing, so the result is an empty array, not null.
                // BytesToDataSet turns that empty array back into null.
                if (ds != null)
                    ds.WriteXml(stream, XmlWriteMode.WriteSchema);
                buffer = stream.ToArray();
                stream.Close();
            }
            return buffer;
        }

        /// <summary>
        /// 字节反序列化为DataSet
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public static DataSet BytesToDataSet(byte[] buffer)
        {
            DataSet ds = null;
            using (MemoryStream stream = new MemoryStream(buffer))
            {
                // An empty buffer skips parsing and returns null. A null buffer is rejected
                // earlier by the MemoryStream constructor with ArgumentNullException.
                if (stream.Length > 0)
                {
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // Input that contains a DTD makes the reader throw an XmlException instead of
                    // processing it. With no resolver, no external resources are fetched while
                    // reading.
                    settings.DtdProcessing = DtdProcessing.Prohibit;
                    settings.XmlResolver = null;
                    using (XmlReader reader = XmlReader.Create(stream, settings))
                    {
                        ds = new DataSet();
                        // ReadSchema builds the tables and column types from the inline schema
                        // before loading the rows, so the columns come back with the types the
                        // writer recorded.
                        ds.ReadXml(reader, XmlReadMode.ReadSchema);
                    }
                }
                stream.Close();
            }
            return ds;
        }

        /// <summary>
        /// 存储Datatable为CSV格式
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="fileName">全路径名</param>
        public static void SaveCSV(DataTable dt, string fileName)
        {
            FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            // Encoding.Default is the platform's default encoding, so the bytes of the file depend
            // on the machine and runtime that write it.
            StreamWriter writer = new StreamWriter(stream, Encoding.Default);
            string data = "";
            //写出列名称
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                data += dt.Columns[i].ColumnName.ToString();
                if (i < dt.Columns.Count - 1)
                {
                    data += ",";
                }
            }
            writer.WriteLine(data);
            //写出各行数据
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                data = "";
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    string cell = dt.Rows[i][j].ToString();
                    // A cell that holds a comma, a quote, a CR or an LF is wrapped in quotes, with
                    // any inner quotes doubled: a"b,c becomes "a""b,c". Other cells are written
                    // bare, and DBNull converts to an empty string.
                    if (cell.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                        cell = "\"" + cell.Replace("\"", "\"\"") + "\"";
                    data += cell;
                    if (j < dt.Columns.Count - 1)
                    {
                        data += ",";
                    }
                }
                writer.WriteLine(data);
            }
            // Closing the writer flushes its buffered text to the file. The stream is closed after
            // it.
            writer.Close();
            stream.Close();
        }

    }
}
