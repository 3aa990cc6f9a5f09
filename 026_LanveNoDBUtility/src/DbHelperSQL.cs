/*
 * Runs SQL through whichever ADO.NET provider the configuration names. Each call opens a new
 * connection from the provider factory, builds a command with copied parameters, executes it and
 * disposes both. Callers pass SqlParameter objects even when the provider is not SQL Server, and
 * PrepareCommand converts them. Both settings are read once, when the class is first used.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace LanveNo.DBUtility
{
    /// <summary>
    /// 数据访问基础类：连接串与数据提供程序取自程序配置的连接串"ConnectionString"
    /// (System.Data.SqlClient 对应 SQL Server，MySqlConnector 对应 MariaDB)
    /// </summary>
    public abstract class DbHelperSQL
    {
        public static string connectionString = Setting().ConnectionString;

        public static string providerName = Setting().ProviderName;

        private static ConnectionStringSettings Setting()
        {
            // With no "ConnectionString" entry, this falls back to the SqlClient provider with an
            // empty connection string instead of throwing here.
            return ConfigurationManager.ConnectionStrings["ConnectionString"] ?? new ConnectionStringSettings("ConnectionString", "", "System.Data.SqlClient");
        }

        public static bool Exists(string strSql, params SqlParameter[] cmdParms)
        {
            object obj = GetSingle(strSql, cmdParms);
            // A missing or NULL scalar counts as false, as does zero; for example, a COUNT(*) of 3
            // gives true.
            return obj != null && Convert.ToInt32(obj) != 0;
        }

        public static int ExecuteSql(string SQLString, params SqlParameter[] cmdParms)
        {
            using (DbConnection connection = Open())
            using (DbCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
                return cmd.ExecuteNonQuery();
        }

        public static object GetSingle(string SQLString, params SqlParameter[] cmdParms)
        {
            using (DbConnection connection = Open())
            using (DbCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
            {
                object obj = cmd.ExecuteScalar();
                // A query that returns no rows (null) and a NULL column value (DBNull) both become
                // null.
                return obj == null || obj == DBNull.Value ? null : obj;
            }
        }

        public static DataSet Query(string SQLString, params SqlParameter[] cmdParms)
        {
            using (DbConnection connection = Open())
            using (DbCommand cmd = PrepareCommand(connection, SQLString, cmdParms))
            {
                // The adapter comes from the same provider factory, so it matches the connection's
                // type.
                DbDataAdapter adapter = Factory.CreateDataAdapter();
                adapter.SelectCommand = cmd;
                DataSet ds = new DataSet();
                // The first result set fills a table named "ds"; any further result sets become
                // extra tables.
                adapter.Fill(ds, "ds");
                return ds;
            }
        }

        /// <summary>
        /// 删除表中的全部数据
        /// </summary>
        public static int Delete(string tableName)
        {
            // Square brackets quote the name as an identifier; the method returns the affected-row
            // count.
            return ExecuteSql("delete from [" + tableName + "]");
        }

        private static DbProviderFactory Factory
        {
            // The factory is looked up on every access, so a changed providerName takes effect on
            // the next call.
            get { return DbProviderFactories.GetFactory(providerName); }
        }

        private static DbConnection Open()
        {
            DbConnection connection = Factory.CreateConnection();
            connection.ConnectionString = connectionString;
            connection.Open();
            return connection;
        }

        /// <summary>
        /// 调用方给出的SqlParameter按名称、值和方向复制为数据提供程序的参数
        /// </summary>
        private static DbCommand PrepareCommand(DbConnection connection, string cmdText, SqlParameter[] cmdParms)
        {
            DbCommand cmd = connection.CreateCommand();
            cmd.CommandText = cmdText;
            // A null params array is treated as no parameters.
            foreach (SqlParameter parm in cmdParms ?? new SqlParameter[0])
            {
                DbParameter p = cmd.CreateParameter();
                p.ParameterName = parm.ParameterName;
                p.Direction = parm.Direction;
                // A null value becomes DBNull, so the parameter is sent as SQL NULL rather than
                // left unset.
                p.Value = parm.Value ?? DBNull.Value;
                cmd.Parameters.Add(p);
            }
            return cmd;
        }
    }
}
