/*
 * Stores and reads rows of the OffLineFile table, each a file tied to a MenuID with a type, path,
 * size, version and two timestamps. Add assigns a new FileID and writes all eight columns through
 * Parameters, and Update rewrites every column except the key. Single-row calls bind FileID
 * through Id, and rows are turned into models by DataRowToModel.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:OffLineFile
	/// </summary>
	public class OffLineFile
	{
		public OffLineFile()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid FileID)
		{
			return DbHelperSQL.Exists("select count(1) from [OffLineFile] where FileID=@FileID", Id(FileID));
		}
		/// <summary>
		/// 增加一条数据，返回新记录的FileID
		/// </summary>
		public Guid Add(LanveNo.Model.OffLineFile model)
		{
			// Any FileID already on the model is replaced. The new id stays in the caller's model
			// even if the insert fails.
			model.FileID = Guid.NewGuid();
			string strSql = "insert into [OffLineFile](FileID,MenuID,FileType,FilePath,FileSize,Version,CreateTime,LastUpdateTime) values (@FileID,@MenuID,@FileType,@FilePath,@FileSize,@Version,@CreateTime,@LastUpdateTime)";
			// Guid.Empty signals that no row was inserted.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0 ? model.FileID : Guid.Empty;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.OffLineFile model)
		{
			string strSql = "update [OffLineFile] set MenuID=@MenuID,FileType=@FileType,FilePath=@FilePath,FileSize=@FileSize,Version=@Version,CreateTime=@CreateTime,LastUpdateTime=@LastUpdateTime where FileID=@FileID";
			// Every non-key column, CreateTime included, is overwritten from the model. A partly
			// filled model therefore blanks or resets the other columns.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid FileID)
		{
			return DbHelperSQL.ExecuteSql("delete from [OffLineFile] where FileID=@FileID", Id(FileID)) > 0;
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string FileIDlist)
		{
			SqlParameter[] ps;
			// TableQuery.In builds the clause from the id list and returns, through ps, the
			// parameters that clause uses.
			return DbHelperSQL.ExecuteSql("delete from [OffLineFile] where " + TableQuery.In("FileID", FileIDlist, out ps), ps) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.OffLineFile GetModel(Guid FileID)
		{
			DataSet ds = DbHelperSQL.Query("select FileID,MenuID,FileType,FilePath,FileSize,Version,CreateTime,LastUpdateTime from [OffLineFile] where FileID=@FileID", Id(FileID));
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select FileID,MenuID,FileType,FilePath,FileSize,Version,CreateTime,LastUpdateTime from [OffLineFile] ";
			// strWhere is appended as given, and an empty or whitespace-only string returns every
			// file.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("[OffLineFile]", "FileID,MenuID,FileType,FilePath,FileSize,Version,CreateTime,LastUpdateTime", Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("[OffLineFile]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return TableQuery.Page("[OffLineFile]", "FileID desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 某类型的离线包（OfflinePackage的列；城市即文件的MenuID）
		/// </summary>
		public DataSet GetOfflinePackageData(int FileType)
		{
			// The file's MenuID comes back under the name CityID, and rows are sorted by FilePath.
			return DbHelperSQL.Query("select FileID,FileType,MenuID as CityID,FilePath,Version,LastUpdateTime from [OffLineFile] where FileType=@FileType order by FilePath",
				new SqlParameter("@FileType", SqlDbType.Int, 4) { Value = FileType });
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.OffLineFile DataRowToModel(DataRow row)
		{
			LanveNo.Model.OffLineFile model = new LanveNo.Model.OffLineFile();
			// A null row yields an empty model. Blank columns keep the model's defaults, and
			// non-blank text that doesn't parse throws from new Guid, int.Parse, long.Parse or
			// DateTime.Parse.
			if (row != null)
			{
				if (row["FileID"].ToString() != "")
					model.FileID = new Guid(row["FileID"].ToString());
				if (row["MenuID"].ToString() != "")
					model.MenuID = new Guid(row["MenuID"].ToString());
				if (row["FileType"].ToString() != "")
					model.FileType = int.Parse(row["FileType"].ToString());
				model.FilePath = row["FilePath"].ToString();
				if (row["FileSize"].ToString() != "")
					model.FileSize = long.Parse(row["FileSize"].ToString());
				model.Version = row["Version"].ToString();
				if (row["CreateTime"].ToString() != "")
					model.CreateTime = DateTime.Parse(row["CreateTime"].ToString());
				if (row["LastUpdateTime"].ToString() != "")
					model.LastUpdateTime = DateTime.Parse(row["LastUpdateTime"].ToString());
			}
			return model;
		}
		/// <summary>
		/// Exists, Delete, GetModel and Parameters share this builder, so each binds FileID as a
		/// 16-byte uniqueidentifier.
		/// </summary>
		private static SqlParameter Id(Guid FileID)
		{
			return new SqlParameter("@FileID", SqlDbType.UniqueIdentifier, 16) { Value = FileID };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.OffLineFile model)
		{
			// The insert and the update share this array. Parameters are matched by name, so the
			// update can use them in its own order.
			return new SqlParameter[] {
				Id(model.FileID),
				new SqlParameter("@MenuID", SqlDbType.UniqueIdentifier, 16) { Value = model.MenuID },
				new SqlParameter("@FileType", SqlDbType.Int, 4) { Value = model.FileType },
				new SqlParameter("@FilePath", SqlDbType.NVarChar, 500) { Value = model.FilePath },
				new SqlParameter("@FileSize", SqlDbType.BigInt, 8) { Value = model.FileSize },
				new SqlParameter("@Version", SqlDbType.NVarChar, 50) { Value = model.Version },
				new SqlParameter("@CreateTime", SqlDbType.DateTime) { Value = model.CreateTime },
				new SqlParameter("@LastUpdateTime", SqlDbType.DateTime) { Value = model.LastUpdateTime }
			};
		}
	}
}
