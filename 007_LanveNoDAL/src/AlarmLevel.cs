/*
 * Reads alarm levels from the AlarmLevel table. GetList selects a fixed column list, appends any
 * where text verbatim and orders by No. DataRowToModel copies one row into a model field by field,
 * skipping values that are empty.
 */
using System;
using System.Data;
using LanveNo.DBUtility;
namespace LanveNo.DAL
{
	/// <summary>
	/// 数据访问类:AlarmLevel (报警级别)
	/// </summary>
	public class AlarmLevel
	{
		public AlarmLevel()
		{}
		/// <summary>
		/// 获得数据列表(按No排序)
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			string strSql = "select No,LevelName,LevelColor,AlarmSound,SoundName,Remark,CreateDate from AlarmLevel ";
			// strWhere must not be null; an empty or blank filter returns all rows.
			if (strWhere.Trim() != "")
				strSql += " where " + strWhere;
			return DbHelperSQL.Query(strSql + " order by No");
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.AlarmLevel DataRowToModel(DataRow row)
		{
			LanveNo.Model.AlarmLevel model = new LanveNo.Model.AlarmLevel();
			if (row != null)
			{
				// An empty No leaves the model's default value.
				if (row["No"] != null && row["No"].ToString() != "")
					model.No = int.Parse(row["No"].ToString());
				if (row["LevelName"] != null)
					model.LevelName = row["LevelName"].ToString();
				if (row["LevelColor"] != null)
					model.LevelColor = row["LevelColor"].ToString();
				// The DBNull check is needed before the cast, while the text columns turn DBNull
				// into an empty string through ToString.
				if (row["AlarmSound"] != null && row["AlarmSound"] != DBNull.Value)
					model.AlarmSound = (byte[])row["AlarmSound"];
				if (row["SoundName"] != null)
					model.SoundName = row["SoundName"].ToString();
				if (row["Remark"] != null)
					model.Remark = row["Remark"].ToString();
				// DateTime.Parse uses the current culture to read the date text.
				if (row["CreateDate"] != null && row["CreateDate"].ToString() != "")
					model.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
			}
			return model;
		}
	}
}
