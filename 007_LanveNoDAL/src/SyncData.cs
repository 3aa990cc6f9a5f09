/*
 * Reads tables from the database into DataSets and writes batches of DataSet rows back as upserts,
 * so table data can be synchronized. Each save method opens its own connection and transaction and
 * builds column lists from the schema of the incoming "insert" or "update" table. It bulk-copies
 * the rows into a temp table for the session, updates target rows whose key matches, inserts the
 * rest, and drops the temp table. An exception inside the transaction rolls it back, and any
 * exception makes the method return false with its full text in ErrorMsg. DbHelperSQL supplies
 * both the query helper and the connection string.
 */
using System;
using System.Data;
using LanveNo.DBUtility;
using System.Data.SqlClient;
using System.Collections.Generic;
using LanveNo.Model;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:SyncData
	/// </summary>
	public class SyncData
	{
		/// <summary>
		/// Builds "select &lt;SelectFields&gt; from [&lt;TableName&gt;]" and appends a where clause
		/// only when Where is not blank. For example, SelectFields "Id,Name", TableName "Signal"
		/// and Where "Id&gt;5" give "select Id,Name from [Signal]  where Id&gt;5".
		/// </summary>
		public DataSet GetTableData(SelectTableData selectinfo)
		{
			// The table name is wrapped in brackets, while the field list and the Where text go
			// into the SQL exactly as given.
			string strSql = string.Format("select {0} from [{1}] ", selectinfo.SelectFields, selectinfo.TableName);
			if (!string.IsNullOrWhiteSpace(selectinfo.Where))
				strSql = strSql + " where " + selectinfo.Where;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// Returns one DataSet holding a "Signal" table and an "Equipment" table for the project
		/// whose CommResource row has IsProject = 1 and the given ProjectCode. Two separate queries
		/// fill them, and the first table is moved into the second query's DataSet.
		/// </summary>
		public DataSet GetEquipmentAndSignalData(string projectcode)

		{
			// Null becomes an empty string, and each single quote is doubled so it is read as a
			// character inside the SQL literal, e.g. A'B becomes A''B.
			string safeProjectCode = (projectcode ?? string.Empty).Replace("'", "''");
			// Although the join is a left join, the where clause tests columns of c, so equipment
			// without a matching CommResource row drops out.
			string strSql = string.Format("select e.* from Equipment e  left join CommResource c on e.CommResourceId = c.Id where c.IsProject = 1 and c.ProjectCode = '{0}'", safeProjectCode);
			DataSet dataSet = DbHelperSQL.Query(strSql);
			DataTable dtEquipMent = dataSet.Tables[0];
			dtEquipMent.TableName = "Equipment";
			// A DataTable can belong to only one DataSet, so it must be detached here before
			// Tables.Add below can put it into the second result.
			dataSet.Tables.Remove(dtEquipMent);
			// Signals are reached through their equipment, so the same project filter selects
			// them.
			strSql = string.Format("select s.* from Signal s left join  Equipment e  on s.EquipmentId = e.Id left join CommResource c on e.CommResourceId = c.Id where c.IsProject = 1 and c.ProjectCode = '{0}'", safeProjectCode);
			dataSet = DbHelperSQL.Query(strSql);
			DataTable dtSignal = dataSet.Tables[0];
			dtSignal.TableName = "Signal";
			// The returned DataSet has Signal at index 0 and Equipment at index 1, so callers
			// should look the tables up by name.
			dataSet.Tables.Add(dtEquipMent);
			return dataSet;

		}
		/// <summary>
		/// 批量保存，ds必须包含名为“insert”和“update”两个table
		/// </summary>
		public bool  BulkSaveTable(DataSet ds,string tableName, string PkFieldName, out string ErrorMsg)
		{
			// Upserts the rows of the "insert" and "update" tables of ds into tableName, matching
			// on the single key column PkFieldName. It returns true with an empty ErrorMsg when
			// every statement succeeded and the transaction committed.
			ErrorMsg = string.Empty;
			try
			{
				// Both strings are whitespace for every table except AlarmLevel, so the
				// IsNullOrWhiteSpace checks below skip them. For AlarmLevel they turn
				// IDENTITY_INSERT on around the update and insert, so that identity values from
				// the temp table can be written explicitly.
				string strSQl = "  ";
				if (tableName == "AlarmLevel")
					strSQl = string.Format(" SET IDENTITY_INSERT [{0}] ON ", tableName);//允许发送第一个值给id
				string strSQlEnd = " ";
				if (tableName == "AlarmLevel")
					strSQlEnd = string.Format(" SET IDENTITY_INSERT [{0}] OFF ", tableName);
				using (SqlConnection conn = new SqlConnection(DbHelperSQL.connectionString))
				{
					conn.Open();
					// Every statement below, including the bulk copies that receive tx, runs
					// inside this one transaction.
					SqlTransaction tx = conn.BeginTransaction();
					using (SqlCommand cmd = conn.CreateCommand())
					{
						cmd.Transaction = tx;
						try
						{
							DataTable dt = null;
							// The name comes from the current tick count. The leading # makes it a
							// local temp table that only this connection can see. The insert and
							// update blocks reuse the same name, which works because each block
							// drops its table before the next creates one.
							var BulkTempTableName = "#bulktemp" + DateTime.Now.Ticks.ToString();
							var updatefields = "";
							var updatefieldalias = "";
							var insertfields = "";
							// The column lists come from the schema of "insert" if that table is
							// present, otherwise from "update". Clone copies the columns without
							// the rows, and one set of lists serves both blocks, so the two tables
							// are expected to share columns.
							if (ds.Tables.Contains("insert"))
							{
								dt = ds.Tables["insert"].Clone();// is the Data to Insert/Update
								
							}
							else if (ds.Tables.Contains("update"))
							{
								dt = ds.Tables["update"].Clone();// is the Data to Insert/Update

							}
							if (dt!=null)
							{
								// Each column except RowVersion adds "s.Col," to updatefields and
								// "[Col]," to insertfields. It also adds "Col=t.Col," to
								// updatefieldalias unless it is AutoIncrement, and, for AlarmLevel
								// and Signal, unless it is named No. For example, Signal columns
								// Id (auto), Name, No and RowVersion give "s.Id,s.Name,s.No",
								// "[Id],[Name],[No]" and "Name=t.Name".
								for (int i = 0; i < dt.Columns.Count; i++)
								{
									if (dt.Columns[i].ColumnName == "RowVersion")
										continue;
									updatefields += "s." + dt.Columns[i].ColumnName + ",";
									insertfields += "["+dt.Columns[i].ColumnName + "],";
									if (!dt.Columns[i].AutoIncrement)
									{
										if (tableName == "AlarmLevel" || tableName=="Signal")
										{
											if (dt.Columns[i].ColumnName != "No")
												updatefieldalias += dt.Columns[i].ColumnName + "=t." + dt.Columns[i].ColumnName + ",";
										}
										else
										{
											updatefieldalias += dt.Columns[i].ColumnName + "=t." + dt.Columns[i].ColumnName + ",";
										}
									}
								}
								// Strips the trailing comma from each list. When neither table
								// exists, the lists stay empty and neither block below runs.
								if (!string.IsNullOrEmpty(updatefieldalias)) updatefieldalias = updatefieldalias.Substring(0, updatefieldalias.Length - 1);
								if (!string.IsNullOrEmpty(updatefields)) updatefields = updatefields.Substring(0, updatefields.Length - 1);
								if (!string.IsNullOrEmpty(insertfields)) insertfields = insertfields.Substring(0, insertfields.Length - 1);

							}
							if (ds.Tables.Contains("insert") && ds.Tables["insert"].Rows.Count > 0)
							{
								// For WorkOrderChecker, all rows carrying the OrderID of the first
								// incoming row are deleted first, so the batch replaces that
								// order's rows. Only the first row's OrderID is used.
								if (tableName == "WorkOrderChecker")
								{
									cmd.CommandText = "delete  from [WorkOrderChecker] where OrderID=@OrderID;";
									cmd.Parameters.AddWithValue("@OrderID", ds.Tables["insert"].Rows[0]["OrderID"].ToString());
									cmd.ExecuteNonQuery();
									cmd.Parameters.Clear();
								}
								dt = ds.Tables["insert"];
								// "select top 0 ... into" creates an empty temp table that has the
								// target's column types for exactly the listed columns, in the
								// same order as the incoming table.
								cmd.CommandText = string.Format("select top 0 {0} into {1} from [{2}] s;", updatefields, BulkTempTableName, tableName);//创建插入临时表
								cmd.ExecuteNonQuery();
								// KeepIdentity keeps the incoming values in an identity column
								// instead of letting the temp table generate new ones.
								using (var bulkcopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.KeepIdentity, tx))
								{
									bulkcopy.DestinationTableName = BulkTempTableName;
									// The timeout is 36000 seconds, and a BatchSize equal to the
									// row count sends all rows in one batch.
									bulkcopy.BulkCopyTimeout = 36000;
									bulkcopy.BatchSize = dt.Rows.Count;
									// RowVersion is removed from the caller's own table because
									// the temp table lacks it. With no column mappings, the bulk
									// copy then matches columns by position.
									if (dt.Columns.Contains("RowVersion"))
										dt.Columns.Remove("RowVersion");
									bulkcopy.WriteToServer(dt);
									bulkcopy.Close();
								}
								if (!string.IsNullOrWhiteSpace(strSQl))
								{
									cmd.CommandText = strSQl;//允许发送第一个值给id
									cmd.ExecuteNonQuery();
								}
								// In this statement s is the target table and t is the temp table,
								// so "Name=t.Name" copies the incoming values. With PkFieldName
								// "Id", the join reads "t.Id=s.Id".
								cmd.CommandText = string.Format("update [{0}] set {1} from [{0}] s INNER JOIN {2} t on {3}", tableName, updatefieldalias, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName);
								cmd.ExecuteNonQuery();
								// Only temp rows whose key is absent from the target are inserted.
								// Together with the update, each incoming row therefore either
								// updates its match or becomes a new row.
								cmd.CommandText = string.Format("insert into [{0}] ({4}) select {1} from {2} s where not EXISTS(select 1 from [{0}] t where {3});", tableName, updatefields, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName, insertfields);
								cmd.ExecuteNonQuery();
								// This tests strSQl, but both strings are non-blank only for
								// AlarmLevel, so OFF runs exactly when ON ran.
								if (!string.IsNullOrWhiteSpace(strSQl))
								{
									cmd.CommandText = strSQlEnd;
									cmd.ExecuteNonQuery();
								}
								// Dropping the temp table frees its name for the update block,
								// which creates its own.
								cmd.CommandText = "drop table " + BulkTempTableName;
								cmd.ExecuteNonQuery();
							}
							// Repeats the same steps for the "update" table. A DataSet that holds
							// both tables runs both passes in the same transaction.
							if (ds.Tables.Contains("update") && ds.Tables["update"].Rows.Count > 0)
							{
								if (tableName == "WorkOrderChecker")
								{
									cmd.CommandText = "delete  from [WorkOrderChecker] where OrderID=@OrderID;";
									cmd.Parameters.AddWithValue("@OrderID", ds.Tables["update"].Rows[0]["OrderID"].ToString());
									cmd.ExecuteNonQuery();
									cmd.Parameters.Clear();
								}
								dt = ds.Tables["update"];
								cmd.CommandText = string.Format("select top 0 {0} into {1} from [{2}] s;", updatefields, BulkTempTableName, tableName);//创建插入临时表
								cmd.ExecuteNonQuery();
								using (var bulkcopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.KeepIdentity, tx))
								{
									bulkcopy.DestinationTableName = BulkTempTableName;
									bulkcopy.BulkCopyTimeout = 36000;
									bulkcopy.BatchSize = dt.Rows.Count;
									if (dt.Columns.Contains("RowVersion"))
										dt.Columns.Remove("RowVersion");
									bulkcopy.WriteToServer(dt);
									bulkcopy.Close();
								}
								if (!string.IsNullOrWhiteSpace(strSQl))
								{
									cmd.CommandText = strSQl;//允许发送第一个值给id
									cmd.ExecuteNonQuery();
								}
								cmd.CommandText = string.Format("update [{0}] set {1} from [{0}] s INNER JOIN {2} t on {3}", tableName, updatefieldalias, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName);
								cmd.ExecuteNonQuery();
								cmd.CommandText = string.Format("insert into [{0}] ({4}) select {1} from {2} s where not EXISTS(select 1 from [{0}] t where {3});", tableName, updatefields, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName, insertfields);
								cmd.ExecuteNonQuery();
								if (!string.IsNullOrWhiteSpace(strSQlEnd))
								{
									cmd.CommandText = strSQlEnd;
									cmd.ExecuteNonQuery();
								}
								cmd.CommandText = "drop table " + BulkTempTableName;
								cmd.ExecuteNonQuery();
							}
							// The commit happens only after every statement above has succeeded.
							tx.Commit();
							conn.Close();
						}
						catch (Exception ex)
						{
							// Rolling back undoes the deletes, bulk copies, updates and inserts
							// made so far, and ErrorMsg receives the full exception text,
							// including the stack.
							ErrorMsg = ex.ToString();
							tx.Rollback();
							conn.Close();
							return false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Catches failures outside the inner try, such as conn.Open or BeginTransaction,
				// when there is no work to roll back.
				ErrorMsg = ex.ToString();
				return false;
			}

			return true;
		}
		/// <summary>
		/// 保存特殊表，LogicSignal
		/// </summary>
		public bool BulkSaveLogicEquipment(DataSet ds, string tableName, string PkFieldName, out string ErrorMsg)
		{
			// Upserts logic equipment rows the same way as BulkSaveTable, then replaces their
			// LogicSignal rows with those of the "detail" table. Names are not bracketed, there is
			// no IDENTITY_INSERT or WorkOrderChecker step, and the bulk copies use default
			// options.
			ErrorMsg = string.Empty;
			try
			{
				using (SqlConnection conn = new SqlConnection(DbHelperSQL.connectionString))
				{
					conn.Open();
					SqlTransaction tx = conn.BeginTransaction();
					using (SqlCommand cmd = conn.CreateCommand())
					{
						cmd.Transaction = tx;
						try
						{
							DataTable dt = null;
							var BulkTempTableName = "#bulktemp" + DateTime.Now.Ticks.ToString();
							var updatefields = "";
							var updatefieldalias = "";
							var insertfields = "";
							if (ds.Tables.Contains("insert"))
							{
								dt = ds.Tables["insert"].Clone();// is the Data to Insert/Update
								
							}
							else if (ds.Tables.Contains("update"))
							{
								dt = ds.Tables["update"].Clone();// is the Data to Insert/Update

							}
							if (dt != null)
							{
								for (int i = 0; i < dt.Columns.Count; i++)
								{
									if (dt.Columns[i].ColumnName == "RowVersion")
										continue;
									updatefields += "s." + dt.Columns[i].ColumnName + ",";
									insertfields += "[" + dt.Columns[i].ColumnName + "],";
									if (!dt.Columns[i].AutoIncrement)
									{
										updatefieldalias += dt.Columns[i].ColumnName + "=t." + dt.Columns[i].ColumnName + ",";
									}
								}
								if (!string.IsNullOrEmpty(updatefieldalias)) updatefieldalias = updatefieldalias.Substring(0, updatefieldalias.Length - 1);
								if (!string.IsNullOrEmpty(updatefields)) updatefields = updatefields.Substring(0, updatefields.Length - 1);
								if (!string.IsNullOrEmpty(insertfields)) insertfields = insertfields.Substring(0, insertfields.Length - 1);

							}
							// Collects the key of every insert and update row. These keys decide
							// which LogicSignal rows are cleared before the detail rows are added.
							List<string> deleteIDs = new List<string>();
							if (ds.Tables.Contains("insert") && ds.Tables["insert"].Rows.Count > 0)
							{
								dt = ds.Tables["insert"];
								foreach (DataRow item in dt.Rows)
								{
									deleteIDs.Add(item[PkFieldName].ToString());
								}								
								cmd.CommandText = string.Format("select top 0 {0} into {1} from {2} s", updatefields, BulkTempTableName, tableName);//创建插入临时表
								cmd.ExecuteNonQuery();
								using (var bulkcopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tx))
								{
									bulkcopy.DestinationTableName = BulkTempTableName;
									bulkcopy.BulkCopyTimeout = 36000;
									bulkcopy.BatchSize = dt.Rows.Count;
									if (dt.Columns.Contains("RowVersion"))
										dt.Columns.Remove("RowVersion");
									bulkcopy.WriteToServer(dt);									
									bulkcopy.Close();
								}
								cmd.CommandText = string.Format("update {0} set {1} from {0} s INNER JOIN {2} t on {3}", tableName, updatefieldalias, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName);
								cmd.ExecuteNonQuery();
								cmd.CommandText = string.Format("insert into {0} ({4}) select {1} from {2} s where not EXISTS(select 1 from {0} t where {3});", tableName, updatefields, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName, insertfields);
								cmd.ExecuteNonQuery();
								cmd.CommandText = "drop table " + BulkTempTableName;
								cmd.ExecuteNonQuery();
							}
							if (ds.Tables.Contains("update") && ds.Tables["update"].Rows.Count > 0)
							{
								dt = ds.Tables["update"];
								foreach (DataRow item in dt.Rows)
								{
									deleteIDs.Add(item[PkFieldName].ToString());
								}								
								cmd.CommandText = string.Format("select top 0 {0} into {1} from {2} s;", updatefields, BulkTempTableName, tableName);//创建插入临时表
								cmd.ExecuteNonQuery();
								using (var bulkcopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tx))
								{
									bulkcopy.DestinationTableName = BulkTempTableName;
									bulkcopy.BulkCopyTimeout = 36000;
									bulkcopy.BatchSize = dt.Rows.Count;
									if (dt.Columns.Contains("RowVersion"))
										dt.Columns.Remove("RowVersion");
									bulkcopy.WriteToServer(dt);									
									bulkcopy.Close();
								}
								cmd.CommandText = string.Format("update {0} set {1} from {0} s INNER JOIN {2} t on {3}", tableName, updatefieldalias, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName);
								cmd.ExecuteNonQuery();
								cmd.CommandText = string.Format("insert into {0} ({4}) select {1} from {2} s where not EXISTS(select 1 from {0} t where {3});", tableName, updatefields, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName, insertfields);
								cmd.ExecuteNonQuery();								
								cmd.CommandText = "drop table " + BulkTempTableName;
								cmd.ExecuteNonQuery();
							}
							// The detail step runs only when "detail" has rows, so an empty or
							// missing detail table leaves the existing LogicSignal rows in place.
							if (ds.Tables.Contains("detail") && ds.Tables["detail"].Rows.Count > 0)
							{
								dt = ds.Tables["detail"];
								// Deletes the LogicSignal rows of each saved logic equipment key,
								// one parameterized statement per key.
								foreach (var id in deleteIDs)
								{
									cmd.CommandText = "delete  from  LogicSignal where LogicEquipID=@LogicEquipID";
									cmd.Parameters.AddWithValue("@LogicEquipID", id);
									cmd.ExecuteNonQuery();
									cmd.Parameters.Clear();

								}
								// "where 1=0" creates an empty temp table with these four columns.
								// The name is free again because the earlier blocks dropped their
								// tables.
								cmd.CommandText = string.Format("select   EquipmentId,SignalId,LogicEquipID,CommResourceId into {0}  from  LogicSignal where 1=0", BulkTempTableName);//创建插入临时表
								cmd.ExecuteNonQuery();
								using (var bulkcopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tx))
								{
									bulkcopy.DestinationTableName = BulkTempTableName;
									bulkcopy.BulkCopyTimeout = 36000;
									bulkcopy.BatchSize = dt.Rows.Count;
									if (dt.Columns.Contains("RowVersion"))
										dt.Columns.Remove("RowVersion");
									// After RowVersion and LogicSignalID are removed, the
									// remaining detail columns map by position to EquipmentId,
									// SignalId, LogicEquipID and CommResourceId, so they must come
									// in that order.
									if (dt.Columns.Contains("LogicSignalID"))
										dt.Columns.Remove("LogicSignalID");
									bulkcopy.WriteToServer(dt);
									bulkcopy.Close();
								}
								// Inserts every temp row without a key check, since the matching
								// rows were already deleted above. The explicit column list names
								// all four columns.
								cmd.CommandText = string.Format("insert into LogicSignal(LogicEquipID,EquipmentId,SignalId,CommResourceId) select LogicEquipID,EquipmentId,SignalId,CommResourceId from {0} ", BulkTempTableName);
								cmd.ExecuteNonQuery();							
								cmd.CommandText = "drop table " + BulkTempTableName;
								cmd.ExecuteNonQuery();
							}	
							tx.Commit();
							conn.Close();
						}
						catch (Exception ex)
						{
							ErrorMsg = ex.ToString();
							tx.Rollback();
							conn.Close();
							return false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrorMsg = ex.ToString();
				return false;
			}

			return true;
		}

		/// <summary>
		/// Same upsert as the single-key BulkSaveTable, but a row matches only when both
		/// PkFieldName and PkFieldName2 are equal. Its bulk copies use default options instead of
		/// KeepIdentity.
		/// </summary>
		public bool BulkSaveTable(DataSet ds, string tableName, string PkFieldName, string PkFieldName2, out string ErrorMsg)
		{
			ErrorMsg = string.Empty;
			try
			{
				string strSQl = "  ";
				if (tableName == "AlarmLevel")
					strSQl = string.Format(" SET IDENTITY_INSERT [{0}] ON ", tableName);//允许发送第一个值给id
				string strSQlEnd = " ";
				if (tableName == "AlarmLevel")
					strSQlEnd = string.Format(" SET IDENTITY_INSERT [{0}] OFF ", tableName);
				using (SqlConnection conn = new SqlConnection(DbHelperSQL.connectionString))
				{
					conn.Open();
					SqlTransaction tx = conn.BeginTransaction();
					using (SqlCommand cmd = conn.CreateCommand())
					{
						cmd.Transaction = tx;
						try
						{
							DataTable dt = null;
							var BulkTempTableName = "#bulktemp" + DateTime.Now.Ticks.ToString();
							var updatefields = "";
							var updatefieldalias = "";
							var insertfields = "";
							if (ds.Tables.Contains("insert"))
							{
								dt = ds.Tables["insert"].Clone();// is the Data to Insert/Update
								
							}
							else if (ds.Tables.Contains("update"))
							{
								dt = ds.Tables["update"].Clone();// is the Data to Insert/Update

							}
							if (dt != null)
							{
								for (int i = 0; i < dt.Columns.Count; i++)
								{
									if (dt.Columns[i].ColumnName == "RowVersion")
										continue;
									updatefields += "s." + dt.Columns[i].ColumnName + ",";
									insertfields += "[" + dt.Columns[i].ColumnName + "],";
									if (!dt.Columns[i].AutoIncrement)
									{
										if (tableName == "AlarmLevel" || tableName == "Signal")
										{
											if (dt.Columns[i].ColumnName != "No")
												updatefieldalias += dt.Columns[i].ColumnName + "=t." + dt.Columns[i].ColumnName + ",";
										}
										else
										{
											updatefieldalias += dt.Columns[i].ColumnName + "=t." + dt.Columns[i].ColumnName + ",";
										}
									}
								}
								if (!string.IsNullOrEmpty(updatefieldalias)) updatefieldalias = updatefieldalias.Substring(0, updatefieldalias.Length - 1);
								if (!string.IsNullOrEmpty(updatefields)) updatefields = updatefields.Substring(0, updatefields.Length - 1);
								if (!string.IsNullOrEmpty(insertfields)) insertfields = insertfields.Substring(0, insertfields.Length - 1);

							}
							if (ds.Tables.Contains("insert") && ds.Tables["insert"].Rows.Count > 0)
							{
								if (tableName == "WorkOrderChecker")
								{
									cmd.CommandText = "delete  from [WorkOrderChecker] where OrderID=@OrderID;";
									cmd.Parameters.AddWithValue("@OrderID", ds.Tables["insert"].Rows[0]["OrderID"].ToString());
									cmd.ExecuteNonQuery();
									cmd.Parameters.Clear();
								}
								dt = ds.Tables["insert"];
								cmd.CommandText = string.Format("select top 0 {0} into {1} from [{2}] s;", updatefields, BulkTempTableName, tableName);//创建插入临时表
								cmd.ExecuteNonQuery();
								using (var bulkcopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tx))
								{
									bulkcopy.DestinationTableName = BulkTempTableName;
									bulkcopy.BulkCopyTimeout = 36000;
									bulkcopy.BatchSize = dt.Rows.Count;
									if (dt.Columns.Contains("RowVersion"))
										dt.Columns.Remove("RowVersion");
									bulkcopy.WriteToServer(dt);
									bulkcopy.Close();
								}
								if (!string.IsNullOrWhiteSpace(strSQl))
								{
									cmd.CommandText = strSQl;//允许发送第一个值给id
									cmd.ExecuteNonQuery();
								}
								// With keys A and B, the join condition becomes "t.A=s.A and
								// t.B=s.B". The insert below uses the same condition inside its
								// not EXISTS.
								cmd.CommandText = string.Format("update [{0}] set {1} from [{0}] s INNER JOIN {2} t on {3}", tableName, updatefieldalias, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName + " and t."+PkFieldName2+"=s."+PkFieldName2);
								cmd.ExecuteNonQuery();
								cmd.CommandText = string.Format("insert into [{0}] ({4}) select {1} from {2} s where not EXISTS(select 1 from [{0}] t where {3});", tableName, updatefields, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName + " and t." + PkFieldName2 + "=s." + PkFieldName2, insertfields);
								cmd.ExecuteNonQuery();
								if (!string.IsNullOrWhiteSpace(strSQl))
								{
									cmd.CommandText = strSQlEnd;
									cmd.ExecuteNonQuery();
								}
								cmd.CommandText = "drop table " + BulkTempTableName;
								cmd.ExecuteNonQuery();
							}
							if (ds.Tables.Contains("update") && ds.Tables["update"].Rows.Count > 0)
							{
								if (tableName == "WorkOrderChecker")
								{
									cmd.CommandText = "delete  from [WorkOrderChecker] where OrderID=@OrderID;";
									cmd.Parameters.AddWithValue("@OrderID", ds.Tables["update"].Rows[0]["OrderID"].ToString());
									cmd.ExecuteNonQuery();
									cmd.Parameters.Clear();
								}
								dt = ds.Tables["update"];
								cmd.CommandText = string.Format("select top 0 {0} into {1} from [{2}] s;", updatefields, BulkTempTableName, tableName);//创建插入临时表
								cmd.ExecuteNonQuery();
								using (var bulkcopy = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tx))
								{
									bulkcopy.DestinationTableName = BulkTempTableName;
									bulkcopy.BulkCopyTimeout = 36000;
									bulkcopy.BatchSize = dt.Rows.Count;
									if (dt.Columns.Contains("RowVersion"))
										dt.Columns.Remove("RowVersion");
									bulkcopy.WriteToServer(dt);
									bulkcopy.Close();
								}
								if (!string.IsNullOrWhiteSpace(strSQl))
								{
									cmd.CommandText = strSQl;//允许发送第一个值给id
									cmd.ExecuteNonQuery();
								}
								cmd.CommandText = string.Format("update [{0}] set {1} from [{0}] s INNER JOIN {2} t on {3}", tableName, updatefieldalias, BulkTempTableName, "t." + PkFieldName+ "=s." + PkFieldName + " and t." + PkFieldName2 + "=s." + PkFieldName2);
								cmd.ExecuteNonQuery();
								cmd.CommandText = string.Format("insert into [{0}] ({4}) select {1} from {2} s where not EXISTS(select 1 from [{0}] t where {3});", tableName, updatefields, BulkTempTableName, "t." + PkFieldName + "=s." + PkFieldName+" and t." + PkFieldName2 + "=s." + PkFieldName2, insertfields);
								cmd.ExecuteNonQuery();
								// This block tests strSQlEnd, which is likewise non-blank only for
								// AlarmLevel.
								if (!string.IsNullOrWhiteSpace(strSQlEnd))
								{
									cmd.CommandText = strSQlEnd;
									cmd.ExecuteNonQuery();
								}
								cmd.CommandText = "drop table " + BulkTempTableName;
								cmd.ExecuteNonQuery();
							}
							// Commits both passes together, so a failure in either one leaves the
							// target table unchanged.
							tx.Commit();
							conn.Close();
						}
						catch (Exception ex)
						{
							ErrorMsg = ex.ToString();
							tx.Rollback();
							conn.Close();
							return false;
						}
					}
				}
			}
			catch (Exception ex)
			{
				ErrorMsg = ex.ToString();
				return false;
			}

			return true;
		}

	}
}
