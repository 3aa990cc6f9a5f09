/*
 * Stores and loads communication-resource rows in the CommResource table, keyed by a string Id,
 * with serial, TCP, UDP, URL, port and plugin settings per row. Add and Update share one parameter
 * builder, so every column is sent as a typed parameter and only the SQL text differs between
 * insert and update. GetModel and GetList read through the same column list, and GetModel hands
 * its first row to DataRowToModel, which turns the text form of each column back into typed model
 * fields. Delete removes the resource together with its equipment and their signals in one batch.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:CommResource
	/// </summary>
	public class CommResource
	{
		public CommResource()
		{}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.CommResource model)
		{
			// Columns and parameters are matched by name. A new column must therefore be added to
			// this insert, to the update and both selects, to Parameters, and to DataRowToModel.
			string strSql = "insert into [CommResource](Id,Name,Enable,IsProject,ProjectCode,CommDelay,GatherTime,Protocal,OpcUrl,ComName,ComBaudRate,ComParity,ComDataBits,ComStopBits,TcpServerIp,TcpServerPort,IsTcpServer,UdpRemoteIp,UdpRemotePort,UdpLocalPort,BACnetLocalPort,BACnetBBMDIP,BACnetBBMDPort,BACnetBBMDTtl,CustomPluginName,CustomArgument,IsSyncData) values (@Id,@Name,@Enable,@IsProject,@ProjectCode,@CommDelay,@GatherTime,@Protocal,@OpcUrl,@ComName,@ComBaudRate,@ComParity,@ComDataBits,@ComStopBits,@TcpServerIp,@TcpServerPort,@IsTcpServer,@UdpRemoteIp,@UdpRemotePort,@UdpLocalPort,@BACnetLocalPort,@BACnetBBMDIP,@BACnetBBMDPort,@BACnetBBMDTtl,@CustomPluginName,@CustomArgument,@IsSyncData)";
			// The same Parameters array carries every field for both insert and update. A result
			// from ExecuteSql above zero counts as success.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.CommResource model)
		{
			// Id appears only in the where clause, so an existing row's Id cannot be changed here.
			// When no row has the model's Id, nothing matches the update and the method returns
			// false.
			string strSql = "update [CommResource] set Name=@Name,Enable=@Enable,IsProject=@IsProject,ProjectCode=@ProjectCode,CommDelay=@CommDelay,GatherTime=@GatherTime,Protocal=@Protocal,OpcUrl=@OpcUrl,ComName=@ComName,ComBaudRate=@ComBaudRate,ComParity=@ComParity,ComDataBits=@ComDataBits,ComStopBits=@ComStopBits,TcpServerIp=@TcpServerIp,TcpServerPort=@TcpServerPort,IsTcpServer=@IsTcpServer,UdpRemoteIp=@UdpRemoteIp,UdpRemotePort=@UdpRemotePort,UdpLocalPort=@UdpLocalPort,BACnetLocalPort=@BACnetLocalPort,BACnetBBMDIP=@BACnetBBMDIP,BACnetBBMDPort=@BACnetBBMDPort,BACnetBBMDTtl=@BACnetBBMDTtl,CustomPluginName=@CustomPluginName,CustomArgument=@CustomArgument,IsSyncData=@IsSyncData where Id=@Id";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据，连同其下的设备和信号
		/// </summary>
		public bool Delete(string Id)
		{
			// The order of the three statements matters. Signals are found through this resource's
			// Equipment rows, so they must be deleted while those rows still exist; otherwise the
			// subquery would find nothing and the signals would stay. One @Id parameter serves all
			// three statements.
			return DbHelperSQL.ExecuteSql("delete from [Signal] where EquipmentId in (select Id from [Equipment] where CommResourceId=@Id);"
				+ "delete from [Equipment] where CommResourceId=@Id;delete from [CommResource] where Id=@Id", new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = Id }) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.CommResource GetModel(string Id)
		{
			// Id is sent as NVarChar 50, the same type and size that Parameters uses for the key.
			DataSet ds = DbHelperSQL.Query("select Id,Name,Enable,IsProject,ProjectCode,CommDelay,GatherTime,Protocal,OpcUrl,ComName,ComBaudRate,ComParity,ComDataBits,ComStopBits,TcpServerIp,TcpServerPort,IsTcpServer,UdpRemoteIp,UdpRemotePort,UdpLocalPort,BACnetLocalPort,BACnetBBMDIP,BACnetBBMDPort,BACnetBBMDTtl,CustomPluginName,CustomArgument,IsSyncData from [CommResource] where Id=@Id", new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = Id });
			// Only the first row is mapped, and an Id with no row gives null rather than an empty
			// model.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select Id,Name,Enable,IsProject,ProjectCode,CommDelay,GatherTime,Protocal,OpcUrl,ComName,ComBaudRate,ComParity,ComDataBits,ComStopBits,TcpServerIp,TcpServerPort,IsTcpServer,UdpRemoteIp,UdpRemotePort,UdpLocalPort,BACnetLocalPort,BACnetBBMDIP,BACnetBBMDPort,BACnetBBMDTtl,CustomPluginName,CustomArgument,IsSyncData from [CommResource] ";
			// strWhere is appended as SQL text after where. An empty or whitespace-only string
			// lists every row, and a null string throws at Trim.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.CommResource DataRowToModel(DataRow row)
		{
			// The model is created before the null test, so a null row still yields a model with
			// default field values.
			LanveNo.Model.CommResource model = new LanveNo.Model.CommResource();
			if (row != null)
			{
				// A database NULL arrives as DBNull, whose ToString is empty, so a NULL text
				// column becomes an empty string rather than null.
				if (row["Id"] != null)
					model.Id = row["Id"].ToString();
				if (row["Name"] != null)
					model.Name = row["Name"].ToString();
				// Flag columns give true for "1" or for "true" in any letter case, and false for
				// any other non-empty text such as "0". A bit column reads back as "True", which
				// lowercases to "true". The empty check keeps the model default when the column is
				// NULL.
				if (row["Enable"] != null && row["Enable"].ToString() != "")
					model.Enable = row["Enable"].ToString() == "1" || row["Enable"].ToString().ToLower() == "true";
				if (row["IsProject"] != null && row["IsProject"].ToString() != "")
					model.IsProject = row["IsProject"].ToString() == "1" || row["IsProject"].ToString().ToLower() == "true";
				if (row["ProjectCode"] != null)
					model.ProjectCode = row["ProjectCode"].ToString();
				// Number columns go through int.Parse, which throws on non-numeric text. The empty
				// check skips NULL columns; for example, a NULL CommDelay leaves the model default
				// in place.
				if (row["CommDelay"] != null && row["CommDelay"].ToString() != "")
					model.CommDelay = int.Parse(row["CommDelay"].ToString());
				if (row["GatherTime"] != null && row["GatherTime"].ToString() != "")
					model.GatherTime = int.Parse(row["GatherTime"].ToString());
				if (row["Protocal"] != null && row["Protocal"].ToString() != "")
					model.Protocal = int.Parse(row["Protocal"].ToString());
				if (row["OpcUrl"] != null)
					model.OpcUrl = row["OpcUrl"].ToString();
				if (row["ComName"] != null)
					model.ComName = row["ComName"].ToString();
				if (row["ComBaudRate"] != null && row["ComBaudRate"].ToString() != "")
					model.ComBaudRate = int.Parse(row["ComBaudRate"].ToString());
				if (row["ComParity"] != null && row["ComParity"].ToString() != "")
					model.ComParity = int.Parse(row["ComParity"].ToString());
				if (row["ComDataBits"] != null && row["ComDataBits"].ToString() != "")
					model.ComDataBits = int.Parse(row["ComDataBits"].ToString());
				if (row["ComStopBits"] != null && row["ComStopBits"].ToString() != "")
					model.ComStopBits = int.Parse(row["ComStopBits"].ToString());
				// IP text is copied as stored, with no format check here.
				if (row["TcpServerIp"] != null)
					model.TcpServerIp = row["TcpServerIp"].ToString();
				if (row["TcpServerPort"] != null && row["TcpServerPort"].ToString() != "")
					model.TcpServerPort = int.Parse(row["TcpServerPort"].ToString());
				if (row["IsTcpServer"] != null && row["IsTcpServer"].ToString() != "")
					model.IsTcpServer = row["IsTcpServer"].ToString() == "1" || row["IsTcpServer"].ToString().ToLower() == "true";
				if (row["UdpRemoteIp"] != null)
					model.UdpRemoteIp = row["UdpRemoteIp"].ToString();
				if (row["UdpRemotePort"] != null && row["UdpRemotePort"].ToString() != "")
					model.UdpRemotePort = int.Parse(row["UdpRemotePort"].ToString());
				if (row["UdpLocalPort"] != null && row["UdpLocalPort"].ToString() != "")
					model.UdpLocalPort = int.Parse(row["UdpLocalPort"].ToString());
				if (row["BACnetLocalPort"] != null && row["BACnetLocalPort"].ToString() != "")
					model.BACnetLocalPort = int.Parse(row["BACnetLocalPort"].ToString());
				if (row["BACnetBBMDIP"] != null)
					model.BACnetBBMDIP = row["BACnetBBMDIP"].ToString();
				if (row["BACnetBBMDPort"] != null && row["BACnetBBMDPort"].ToString() != "")
					model.BACnetBBMDPort = int.Parse(row["BACnetBBMDPort"].ToString());
				if (row["BACnetBBMDTtl"] != null && row["BACnetBBMDTtl"].ToString() != "")
					model.BACnetBBMDTtl = int.Parse(row["BACnetBBMDTtl"].ToString());
				if (row["CustomPluginName"] != null)
					model.CustomPluginName = row["CustomPluginName"].ToString();
				if (row["CustomArgument"] != null)
					model.CustomArgument = row["CustomArgument"].ToString();
				if (row["IsSyncData"] != null && row["IsSyncData"].ToString() != "")
					model.IsSyncData = row["IsSyncData"].ToString() == "1" || row["IsSyncData"].ToString().ToLower() == "true";
			}
			return model;
		}
		private static SqlParameter[] Parameters(LanveNo.Model.CommResource model)
		{
			return new SqlParameter[] {
				new SqlParameter("@Id", SqlDbType.NVarChar, 50) { Value = model.Id },
				new SqlParameter("@Name", SqlDbType.NVarChar, 100) { Value = model.Name },
				new SqlParameter("@Enable", SqlDbType.Bit, 1) { Value = model.Enable },
				new SqlParameter("@IsProject", SqlDbType.Bit, 1) { Value = model.IsProject },
				new SqlParameter("@ProjectCode", SqlDbType.NVarChar, 50) { Value = model.ProjectCode },
				new SqlParameter("@CommDelay", SqlDbType.Int, 4) { Value = model.CommDelay },
				new SqlParameter("@GatherTime", SqlDbType.Int, 4) { Value = model.GatherTime },
				new SqlParameter("@Protocal", SqlDbType.Int, 4) { Value = model.Protocal },
				new SqlParameter("@OpcUrl", SqlDbType.NVarChar, 200) { Value = model.OpcUrl },
				new SqlParameter("@ComName", SqlDbType.NVarChar, 50) { Value = model.ComName },
				new SqlParameter("@ComBaudRate", SqlDbType.Int, 4) { Value = model.ComBaudRate },
				new SqlParameter("@ComParity", SqlDbType.Int, 4) { Value = model.ComParity },
				new SqlParameter("@ComDataBits", SqlDbType.Int, 4) { Value = model.ComDataBits },
				new SqlParameter("@ComStopBits", SqlDbType.Int, 4) { Value = model.ComStopBits },
				new SqlParameter("@TcpServerIp", SqlDbType.NVarChar, 50) { Value = model.TcpServerIp },
				new SqlParameter("@TcpServerPort", SqlDbType.Int, 4) { Value = model.TcpServerPort },
				new SqlParameter("@IsTcpServer", SqlDbType.Bit, 1) { Value = model.IsTcpServer },
				new SqlParameter("@UdpRemoteIp", SqlDbType.NVarChar, 50) { Value = model.UdpRemoteIp },
				new SqlParameter("@UdpRemotePort", SqlDbType.Int, 4) { Value = model.UdpRemotePort },
				new SqlParameter("@UdpLocalPort", SqlDbType.Int, 4) { Value = model.UdpLocalPort },
				new SqlParameter("@BACnetLocalPort", SqlDbType.Int, 4) { Value = model.BACnetLocalPort },
				new SqlParameter("@BACnetBBMDIP", SqlDbType.NVarChar, 50) { Value = model.BACnetBBMDIP },
				new SqlParameter("@BACnetBBMDPort", SqlDbType.Int, 4) { Value = model.BACnetBBMDPort },
				new SqlParameter("@BACnetBBMDTtl", SqlDbType.Int, 4) { Value = model.BACnetBBMDTtl },
				new SqlParameter("@CustomPluginName", SqlDbType.NVarChar, 200) { Value = model.CustomPluginName },
				new SqlParameter("@CustomArgument", SqlDbType.NVarChar, 1000) { Value = model.CustomArgument },
				new SqlParameter("@IsSyncData", SqlDbType.Bit, 1) { Value = model.IsSyncData }
			};
		}
	}
}
