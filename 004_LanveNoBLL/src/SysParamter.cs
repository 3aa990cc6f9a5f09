/*
 * Forwards storage of system parameters, keyed by a string ParamterCode, to one
 * LanveNo.DAL.SysParamter instance and adds a typed reader on top. GetParamterValue looks a
 * parameter up with dal.GetModel and converts its value to the caller's type, falling back to a
 * given default when the code is not found or conversion fails. The other members pass their
 * arguments and results through unchanged.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
using System.Collections;
namespace LanveNo.BLL
{
	/// <summary>
	/// 系统参数实体.
	/// </summary>
	public class SysParamter
	{
		private readonly LanveNo.DAL.SysParamter dal=new LanveNo.DAL.SysParamter();
		public SysParamter()
		{}

		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
        /// <param name="ParamterCode">参数编码ID</param>
        /// <returns>true 存在，false 不存在</returns>
		public bool Exists(string ParamterCode)
		{
			return dal.Exists(ParamterCode);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(LanveNo.Model.SysParamter model)
		{
			return dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(LanveNo.Model.SysParamter model)
		{
			return dal.Update(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string ParamterCode)
		{
			
			return dal.Delete(ParamterCode);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string ParamterCodelist )
		{
			return dal.DeleteList(ParamterCodelist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SysParamter GetModel(string ParamterCode)
		{
			
			return dal.GetModel(ParamterCode);
		}


		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strWhere)
		{
			return dal.GetList(strWhere);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(int Top,string strWhere,string filedOrder)
		{
			return dal.GetList(Top,strWhere,filedOrder);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.SysParamter> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the returned DataSet is converted. Models that map to null
			// are skipped, and a table with no rows gives an empty list.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.SysParamter> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.SysParamter> modelList = new List<LanveNo.Model.SysParamter>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				LanveNo.Model.SysParamter model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = dal.DataRowToModel(dt.Rows[n]);
					if (model != null)
					{
						modelList.Add(model);
					}
				}
			}
			return modelList;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetAllList()
		{
			return GetList("");
		}
         
		/// <summary>
		/// 总记录条数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return dal.GetRecordCount(strWhere);
		}
		/// <summary>
		///  分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return dal.GetListByPage(strWhere,orderby,startIndex,endIndex);
		}

 
		/// <summary>
		/// Parameterless overload of Delete: no code is passed, so what it removes is decided in
		/// the data layer.
		/// </summary>
		public void Delete()
		{
			dal.Delete();
		}

        /// <summary>
        /// 获取系统参数值
        /// </summary>
        /// <typeparam name="T">特定类型</typeparam>
        /// <param name="paramCode">参数代码</param>
        /// <param name="defaultvalue">无对应参数值是设置的默认值</param>
        /// <returns>系统参数值</returns>
        public T GetParamterValue<T>(string paramCode, T defaultvalue)
        {
            // A null model, meaning no parameter was found for this code, skips conversion and
            // returns defaultvalue.
            LanveNo.Model.SysParamter param = dal.GetModel(paramCode);
            if (param != null)
            {
                try
                {
                    // Convert.ChangeType needs T to be a type it can convert to, such as int,
                    // bool, double, DateTime or string; for example, a stored value of 30 read as
                    // int gives 30.
                    return (T)Convert.ChangeType(param.ParamterValue, typeof(T));
                }
                catch
                {
                    // Any exception from the conversion is swallowed and the default is returned
                    // instead. Examples are a FormatException when text such as abc is read as
                    // int, or an InvalidCastException when T is a nullable type.
                    return defaultvalue;
                }
            }
            return defaultvalue;
        }

        /// <summary>
        /// 测试数据库链接
        /// </summary>
        public bool DBConnectTest()
        {
            return dal.DBConnectTest();
        }

        /// <summary>
        /// 更新系统参数
        /// </summary>
        public bool UpdateSysParamters(Hashtable ht)
        {
            // The Hashtable is handed over without being inspected; the layout of its keys and
            // values is set by the data layer.
            return dal.UpdateSysParamters(ht);
        }


		#endregion  BasicMethod
	}
}
