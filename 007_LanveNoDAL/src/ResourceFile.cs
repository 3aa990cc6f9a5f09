/*
 * Stores and loads ResourceFile rows through DbHelperSQL using parameterized SQL. Fields fixes the
 * column order shared by the insert and by GetModel's select. Parameters builds one parameter per
 * column, so Add and Update bind the same set. Save chooses between Update and Add, and Add fills
 * an empty ResourceID with a new Guid before inserting, so the caller's model carries the key
 * afterward. CheckReference counts rows in ModuleMenu and Template that point at a resource, and
 * GetListEx lists rows without the ResourceContent column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:ResourceFile
	/// </summary>
	public class ResourceFile
	{
		/// <summary>
		/// Column order matches the values clause in Add. GetModel selects this list, so
		/// DataRowToModel finds every column it reads.
		/// </summary>
		private const string Fields = "ResourceID,ResourceName,ResourceType,ResourcePath,ResourceContent,IsZip,MaximalZoom,LastUpdateTime,Remark,CreateDate";
		public ResourceFile()
		{}
		/// <summary>
		/// 增加一条数据（ResourceID为空时新建编号），返回ResourceID
		/// </summary>
		public Guid Add(LanveNo.Model.ResourceFile model)
		{
			// The generated key is written into the caller's model, so the model keeps it even
			// when the insert affects no rows and Add returns Guid.Empty.
			if (model.ResourceID == Guid.Empty)
				model.ResourceID = Guid.NewGuid();
			string strSql = "insert into [ResourceFile](" + Fields + ") values (@ResourceID,@ResourceName,@ResourceType,@ResourcePath,@ResourceContent,@IsZip,@MaximalZoom,@LastUpdateTime,@Remark,@CreateDate)";
			// Returns the key when at least one row was inserted, otherwise Guid.Empty.
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0 ? model.ResourceID : Guid.Empty;
		}
		/// <summary>
		/// 更新一条数据（记下修改时间）
		/// </summary>
		public bool Update(LanveNo.Model.ResourceFile model)
		{
			// The time is stamped on the caller's model before binding, so the stored value and
			// the model agree. CreateDate is also in the set list, so the model must still hold
			// the original creation date.
			model.LastUpdateTime = DateTime.Now;
			string strSql = "update [ResourceFile] set ResourceName=@ResourceName,ResourceType=@ResourceType,ResourcePath=@ResourcePath,ResourceContent=@ResourceContent,IsZip=@IsZip,MaximalZoom=@MaximalZoom,LastUpdateTime=@LastUpdateTime,Remark=@Remark,CreateDate=@CreateDate where ResourceID=@ResourceID";
			return DbHelperSQL.ExecuteSql(strSql, Parameters(model)) > 0;
		}
		/// <summary>
		/// 保存资源文件：已有的更新，其余的新增；返回ResourceID
		/// </summary>
		public Guid Save(LanveNo.Model.ResourceFile model)
		{
			// Update runs only for a non-empty key. When it changes no rows, because that key is
			// not stored yet, Add inserts the model with the key it already has rather than a new
			// one.
			if (model.ResourceID != Guid.Empty && Update(model))
				return model.ResourceID;
			return Add(model);
		}
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid ResourceID)
		{
			return DbHelperSQL.ExecuteSql("delete from [ResourceFile] where ResourceID=@ResourceID", Id(ResourceID)) > 0;
		}
		/// <summary>
		/// 资源文件是否还被菜单或模板引用
		/// </summary>
		public bool CheckReference(Guid ResourceID)
		{
			// The query returns the sum of both counts; for example, one menu row and no template
			// row give 1. A resource counts as referenced through MapResourceID, ResourceID or
			// ThumbnailResID.
			return DbHelperSQL.Exists("select (select count(1) from [ModuleMenu] where MapResourceID=@ResourceID or ResourceID=@ResourceID or ThumbnailResID=@ResourceID)"
				+ " + (select count(1) from [Template] where MapResourceID=@ResourceID or ResourceID=@ResourceID or ThumbnailResID=@ResourceID)", Id(ResourceID));
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.ResourceFile GetModel(Guid ResourceID)
		{
			DataSet ds = DbHelperSQL.Query("select " + Fields + " from [ResourceFile] where ResourceID=@ResourceID", Id(ResourceID));
			// Returns null when no row has this key.
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表（不含文件内容）
		/// </summary>
		public DataSet GetListEx(string strWhere)
		{
			string strSql = "select ResourceID,ResourceName,ResourceType,ResourcePath,IsZip,MaximalZoom,LastUpdateTime,Remark,CreateDate from [ResourceFile] ";
			// strWhere is added as raw SQL text and must not be null, since Trim is called on it.
			// A blank value means no filter.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql + " order by CreateDate");
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.ResourceFile DataRowToModel(DataRow row)
		{
			LanveNo.Model.ResourceFile model = new LanveNo.Model.ResourceFile();
			if (row != null)
			{
				// A NULL column reads back as DBNull, whose ToString is "". Each guard like this
				// leaves the model's default in place for NULL.
				if (row["ResourceID"].ToString() != "")
					model.ResourceID = new Guid(row["ResourceID"].ToString());
				model.ResourceName = row["ResourceName"].ToString();
				if (row["ResourceType"].ToString() != "")
					model.ResourceType = int.Parse(row["ResourceType"].ToString());
				model.ResourcePath = row["ResourcePath"].ToString();
				// The content column is cast straight to byte[] once it is known not to be NULL.
				if (row["ResourceContent"].ToString() != "")
					model.ResourceContent = (byte[])row["ResourceContent"];
				if (row["IsZip"].ToString() != "")
					model.IsZip = row["IsZip"].ToString() == "1" || row["IsZip"].ToString().ToLower() == "true";
				if (row["MaximalZoom"].ToString() != "")
					model.MaximalZoom = decimal.Parse(row["MaximalZoom"].ToString());
				if (row["LastUpdateTime"].ToString() != "")
					model.LastUpdateTime = DateTime.Parse(row["LastUpdateTime"].ToString());
				model.Remark = row["Remark"].ToString();
				if (row["CreateDate"].ToString() != "")
					model.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
			}
			return model;
		}
		private static SqlParameter Id(Guid ResourceID)
		{
			// Size 16 is the byte length of a uniqueidentifier.
			return new SqlParameter("@ResourceID", SqlDbType.UniqueIdentifier, 16) { Value = ResourceID };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.ResourceFile model)
		{
			// @ResourceID is included, so the same array serves both the insert and the keyed
			// update.
			return new SqlParameter[] {
				Id(model.ResourceID),
				new SqlParameter("@ResourceName", SqlDbType.NVarChar, 200) { Value = model.ResourceName },
				new SqlParameter("@ResourceType", SqlDbType.Int, 4) { Value = model.ResourceType },
				new SqlParameter("@ResourcePath", SqlDbType.NVarChar, 500) { Value = model.ResourcePath },
				new SqlParameter("@ResourceContent", SqlDbType.VarBinary) { Value = model.ResourceContent },
				new SqlParameter("@IsZip", SqlDbType.Bit, 1) { Value = model.IsZip },
				new SqlParameter("@MaximalZoom", SqlDbType.Decimal, 9) { Value = model.MaximalZoom },
				new SqlParameter("@LastUpdateTime", SqlDbType.DateTime) { Value = model.LastUpdateTime },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@CreateDate", SqlDbType.DateTime) { Value = model.CreateDate }
			};
		}
	}
}
