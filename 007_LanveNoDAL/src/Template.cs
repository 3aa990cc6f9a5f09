/*
 * Stores Template rows keyed by a GUID TemplateID and links each template to resource files
 * through a ResourceFile helper held in a field. Reads, inserts and updates share the Fields
 * column list and the Parameters set, and DataRowToModel maps single rows. SaveTemplateAndResoures
 * saves the given files first, copies their returned IDs into the template, and then adds or
 * updates it. Delete works the other way round: it removes the row first and then decides whether
 * each resource may go. Top-N, count and paging are delegated to TableQuery.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:Template（巡线模板）
	/// </summary>
	public class Template
	{
		/// <summary>
		/// The column order must match the VALUES placeholders in Insert and the names
		/// DataRowToModel reads.
		/// </summary>
		private const string Fields = "TemplateID,TemplateName,MapResourceID,ResourceID,ThumbnailResID,IsControlZoom,Remark,CreateDate";
		/// <summary>
		/// Used by Delete and SaveTemplateAndResoures to save and delete resource files and to
		/// check whether they are still referenced.
		/// </summary>
		private readonly ResourceFile resource = new ResourceFile();
		public Template()
		{}
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid TemplateID)
		{
			return DbHelperSQL.Exists("select count(1) from [Template] where TemplateID=@TemplateID", Id("@TemplateID", TemplateID));
		}
		/// <summary>
		/// 以新的TemplateID增加一条数据，返回TemplateID
		/// </summary>
		public Guid Add(LanveNo.Model.Template model)
		{
			// Always replaces any TemplateID the caller set and writes the new one back into the
			// model.
			model.TemplateID = Guid.NewGuid();
			return Insert(model) ? model.TemplateID : Guid.Empty;
		}
		/// <summary>
		/// Keeps the model's TemplateID unchanged, which lets SaveTemplateAndResoures insert under
		/// an ID the caller already chose.
		/// </summary>
		private bool Insert(LanveNo.Model.Template model)
		{
			return DbHelperSQL.ExecuteSql("insert into [Template](" + Fields + ") values (@TemplateID,@TemplateName,@MapResourceID,@ResourceID,@ThumbnailResID,@IsControlZoom,@Remark,@CreateDate)", Parameters(model)) > 0;
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.Template model)
		{
			return DbHelperSQL.ExecuteSql("update [Template] set TemplateName=@TemplateName,MapResourceID=@MapResourceID,ResourceID=@ResourceID,ThumbnailResID=@ThumbnailResID,IsControlZoom=@IsControlZoom,Remark=@Remark,CreateDate=@CreateDate where TemplateID=@TemplateID", Parameters(model)) > 0;
		}
		/// <summary>
		/// 删除模板及其不再被引用的页面、缩略图资源文件
		/// </summary>
		public bool Delete(Guid TemplateID, Guid resourceID, Guid thumbnailResID)
		{
			// If no template row was deleted, no resources are touched and the method returns
			// false.
			if (DbHelperSQL.ExecuteSql("delete from [Template] where TemplateID=@TemplateID", Id("@TemplateID", TemplateID)) == 0)
				return false;
			// These IDs come from the caller, not from the deleted row. Each non-empty one is
			// deleted only when CheckReference returns false.
			foreach (Guid id in new[] { resourceID, thumbnailResID })
				if (id != Guid.Empty && !resource.CheckReference(id))
					resource.Delete(id);
			return true;
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string TemplateIDlist)
		{
			SqlParameter[] ps;
			// Removes template rows only; unlike Delete, it leaves their resource files in place.
			return DbHelperSQL.ExecuteSql("delete from [Template] where " + TableQuery.In("TemplateID", TemplateIDlist, out ps), ps) > 0;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Template GetModel(Guid TemplateID)
		{
			DataSet ds = DbHelperSQL.Query("select " + Fields + " from [Template] where TemplateID=@TemplateID", Id("@TemplateID", TemplateID));
			return ds.Tables[0].Rows.Count > 0 ? DataRowToModel(ds.Tables[0].Rows[0]) : null;
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select " + Fields + " from [Template] ";
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top, string strWhere, string filedOrder)
		{
			return TableQuery.Top("[Template]", Fields, Top, strWhere, filedOrder);
		}
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return TableQuery.Count("[Template]", strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			// A blank orderby falls back to "TemplateID desc".
			return TableQuery.Page("[Template]", "TemplateID desc", strWhere, orderby, startIndex, endIndex);
		}
		/// <summary>
		/// 保存模板及其页面、缩略图资源文件（为null的不动）；TemplateID为空或不存在时新增，返回TemplateID
		/// </summary>
		public Guid SaveTemplateAndResoures(LanveNo.Model.Template template, LanveNo.Model.ResourceFile ctrlFile, LanveNo.Model.ResourceFile thumbnailFile)
		{
			// The resources are saved first so the IDs from resource.Save are in the template
			// before it is written. A null file keeps the existing ID.
			if (ctrlFile != null)
				template.ResourceID = resource.Save(ctrlFile);
			if (thumbnailFile != null)
				template.ThumbnailResID = resource.Save(thumbnailFile);
			if (template.TemplateID == Guid.Empty)
				return Add(template);
			// When no row has the given TemplateID, Update returns false and Insert adds the row
			// under that ID. The TemplateID is returned whether or not Insert wrote a row.
			if (!Update(template))
				Insert(template);
			return template.TemplateID;
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.Template DataRowToModel(DataRow row)
		{
			LanveNo.Model.Template model = new LanveNo.Model.Template();
			if (row != null)
			{
				if (row["TemplateID"].ToString() != "")
					model.TemplateID = new Guid(row["TemplateID"].ToString());
				model.TemplateName = row["TemplateName"].ToString();
				if (row["MapResourceID"].ToString() != "")
					model.MapResourceID = new Guid(row["MapResourceID"].ToString());
				if (row["ResourceID"].ToString() != "")
					model.ResourceID = new Guid(row["ResourceID"].ToString());
				if (row["ThumbnailResID"].ToString() != "")
					model.ThumbnailResID = new Guid(row["ThumbnailResID"].ToString());
				// A bit column reads as "True" or "False", which the lower-case check accepts; "1"
				// covers numeric storage.
				if (row["IsControlZoom"].ToString() != "")
					model.IsControlZoom = row["IsControlZoom"].ToString() == "1" || row["IsControlZoom"].ToString().ToLower() == "true";
				model.Remark = row["Remark"].ToString();
				if (row["CreateDate"].ToString() != "")
					model.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
			}
			return model;
		}
		/// <summary>
		/// Takes a nullable Guid so it can be given the model's ID properties directly; a null
		/// value leaves the parameter's Value null.
		/// </summary>
		private static SqlParameter Id(string name, Guid? value)
		{
			return new SqlParameter(name, SqlDbType.UniqueIdentifier, 16) { Value = value };
		}
		private static SqlParameter[] Parameters(LanveNo.Model.Template model)
		{
			// Builds fresh parameters on each call; Add, Insert and Update all use this same set.
			return new SqlParameter[] {
				Id("@TemplateID", model.TemplateID),
				new SqlParameter("@TemplateName", SqlDbType.NVarChar, 100) { Value = model.TemplateName },
				Id("@MapResourceID", model.MapResourceID),
				Id("@ResourceID", model.ResourceID),
				Id("@ThumbnailResID", model.ThumbnailResID),
				new SqlParameter("@IsControlZoom", SqlDbType.Bit, 1) { Value = model.IsControlZoom },
				new SqlParameter("@Remark", SqlDbType.NVarChar, 500) { Value = model.Remark },
				new SqlParameter("@CreateDate", SqlDbType.DateTime) { Value = model.CreateDate }
			};
		}
	}
}
