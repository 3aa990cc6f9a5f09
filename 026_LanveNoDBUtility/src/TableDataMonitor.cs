/*
 * Polls a table on a background thread and reports each row that was added, changed or removed.
 * Start clears the saved snapshot and starts a loop that calls Poll at once and then every period
 * milliseconds until Stop sets the event. Poll reads each key with its version into a dictionary
 * and compares it with the previous dictionary. It raises one event per changed key, and only the
 * newest dictionary is kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;

namespace LanveNo.DBUtility
{
    /// <summary>
    /// 表数据变化：每个事件只带一个编号，其余两个为null
    /// </summary>
    public delegate void OnTableDataChanged(object sender, string insertIds, string updateIds, string deleteIds);

    /// <summary>
    /// 定时查询表的主键与版本列，与上次结果比较，报告新增、修改和删除的行；第一次查询只作为基准。
    /// 不再满足SQLWhere的行按删除报告。
    /// </summary>
    public class TableDataMonitor
    {
        private readonly string tableName;
        private readonly string keyColumn;
        private readonly string versionColumn;
        private readonly int period;
        /// <summary>
        /// Set only by Stop; each polling thread waits on the event created by its own Start, so
        /// Stop signals only the event of the latest Start.
        /// </summary>
        private ManualResetEvent stopped;
        private Dictionary<string, string> snapshot;

        public TableDataMonitor(string tableName, string keyColumn, string versionColumn, int period)
        {
            this.tableName = tableName;
            this.keyColumn = keyColumn;
            this.versionColumn = versionColumn;
            this.period = period;
        }

        public string SQLWhere { get; set; }

        public event OnTableDataChanged TableDataChanged;

        /// <summary>
        /// 在自己的线程上轮询，直到Stop
        /// </summary>
        public void Start()
        {
            // A null snapshot makes the first Poll after Start a baseline only, so rows that
            // already exist are not reported as inserts.
            snapshot = null;
            ManualResetEvent stop = stopped = new ManualResetEvent(false);
            new Thread(() =>
            {
                // do-while polls before the first wait; WaitOne returns true once Stop sets the
                // event, which ends the loop after the current poll.
                do
                    Poll();
                while (!stop.WaitOne(period));
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            if (stopped != null)
                stopped.Set();
        }

        private void Poll()
        {
            try
            {
                // With key Id, version Ver, table T and SQLWhere "Type=1", this builds "select
                // [Id],[Ver] from [T] where Type=1"; SQLWhere is added as it stands.
                string sql = string.Format("select [{0}],[{1}] from [{2}]", keyColumn, versionColumn, tableName);
                if (!string.IsNullOrWhiteSpace(SQLWhere))
                    sql += " where " + SQLWhere;
                Dictionary<string, string> rows = new Dictionary<string, string>();
                foreach (DataRow row in DbHelperSQL.Query(sql).Tables[0].Rows)
                    rows[row[0].ToString()] = Version(row[1]);
                Dictionary<string, string> last = snapshot;
                // The new result replaces the snapshot before the comparison, so the next poll
                // compares against this one.
                snapshot = rows;
                if (last != null)
                {
                    foreach (KeyValuePair<string, string> row in rows)
                    {
                        string version;
                        if (!last.TryGetValue(row.Key, out version))
                            Raise(row.Key, null, null);
                        else if (version != row.Value)
                            Raise(null, row.Key, null);
                    }
                    foreach (string key in last.Keys)
                        if (!rows.ContainsKey(key))
                            Raise(null, null, key);
                }
            }
            catch (Exception)
            {
                // 数据库暂不可用时保留上次结果，下个周期再查
            }
        }

        /// <summary>
        /// Turns a version value into a string so versions can be compared: a byte array such as 00
        /// 00 00 00 00 00 07 D1 becomes "AAAAAAAAB9E=", a DateTime becomes its tick count at full
        /// precision, and any other value goes through Convert.ToString.
        /// </summary>
        private static string Version(object value)
        {
            if (value is byte[])
                return Convert.ToBase64String((byte[])value);
            if (value is DateTime)
                return ((DateTime)value).Ticks.ToString();
            return Convert.ToString(value);
        }

        private void Raise(string insertId, string updateId, string deleteId)
        {
            // Copying the delegate first keeps the null check and the call on the same subscriber
            // list.
            OnTableDataChanged handler = TableDataChanged;
            if (handler != null)
                handler(this, insertId, updateId, deleteId);
        }
    }
}
