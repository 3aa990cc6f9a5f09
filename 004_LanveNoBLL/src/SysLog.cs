/*
 * Business-layer class for system log records that forwards CRUD, search and count calls to one
 * data-access object and also generates operation logs from configuration. BuildOpreationLogs
 * loads the log configuration rows for a method name. For each row it fills the {name}
 * placeholders of the row's LogFormat template from the call's parameter object or from the first
 * row of an optional configured SQL query, producing one SysLog per row. GetLoggerParamters parses
 * the name=value lists those rows hold. WirteOpreationLogs runs the build, saves each produced
 * log, and turns any exception into error text.
 */
using System;
using System.Data;
using System.Collections.Generic;
using LanveNo.Model;
using LanveNo.DAL;
using System.Collections;
using System.Text.RegularExpressions;
using System.Text;

namespace LanveNo.BLL
{
	/// <summary>
	/// SysLog
	/// </summary>
	public class SysLog
	{
		/// <summary>
		/// The only state; shared by the CRUD methods and the log-generation code.
		/// </summary>
		private readonly LanveNo.DAL.SysLog dal=new LanveNo.DAL.SysLog();
		public SysLog()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(Guid No)
		{
			return dal.Exists(No);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public Guid  Add(LanveNo.Model.SysLog model)
		{
			// Returns the Guid of the stored entry; generated operation logs are saved by calling
			// the data layer's Add directly.
			return dal.Add(model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(Guid No)
		{
			
			return dal.Delete(No);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string Nolist )
		{
			return dal.DeleteList(Nolist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public LanveNo.Model.SysLog GetModel(Guid No)
		{
			
			return dal.GetModel(No);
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
		public List<LanveNo.Model.SysLog> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<LanveNo.Model.SysLog> DataTableToList(DataTable dt)
		{
			List<LanveNo.Model.SysLog> modelList = new List<LanveNo.Model.SysLog>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				LanveNo.Model.SysLog model;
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
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string strWhere)
		{
			return dal.GetRecordCount(strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string strWhere, string orderby, int startIndex, int endIndex)
		{
			return dal.GetListByPage(strWhere, orderby, startIndex, endIndex);
		}

        #endregion  BasicMethod
        #region  ExtensionMethod

        /// <summary>
        /// 清空数据表
        /// </summary>
        public void Delete()
        {
            dal.Delete();
        }

        /// <summary>
        /// 每次进入系统的时候先要插入一条记录，返回值为记录ID
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public long AddEx(Model.SysLog model)
        {
            // Returns a long, unlike Add, which returns a Guid.
            return dal.AddEx(model);
        }
        /// <summary>
        /// 根据条件查询日志信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public DataSet GetSysLogBySearch(Model.SysLogSearch info)
        {
            return dal.GetSysLogBySearch(info);
        }
        /// <summary>
        /// 根据条件查询日志信息总行数
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public int GetSysLogBySearchCount(Model.SysLogSearch info)
        {
            // Uses the same SysLogSearch as GetSysLogBySearch and gives the total that goes with
            // those rows.
            return dal.GetSysLogBySearchCount(info);
        }
        #endregion  ExtensionMethod

        #region 日志写入拦截写入

        /// <summary>
        /// Parses a string of name=value pairs separated by semicolons into a dictionary. A pair is
        /// kept only when '=' is neither its first nor its last character and both sides are
        /// non-blank; the first occurrence of a name wins, and nothing is trimmed. Example:
        /// "a=P:\Name;b=;=x;a=F:Id" gives only a mapped to "P:\Name", because b has nothing after
        /// '=', =x has no name, and the second a is a duplicate.
        /// </summary>
        private Dictionary<string, string> GetLoggerParamters(string s)
        {
            Dictionary<string, string> names = new Dictionary<string, string>();
            string[] ss = s.Split(';');
            foreach (string e in ss)
            {
                int p = e.IndexOf("=");
                // p > 0 rejects a missing '=' (IndexOf gives -1) and an empty name; p < Length - 1
                // rejects an empty value.
                if (p > 0 && p < e.Length - 1)
                {
                    string _name = e.Substring(0, p);
                    string _val = e.Substring(p + 1);
                    if (!string.IsNullOrWhiteSpace(_name) && !string.IsNullOrWhiteSpace(_val))
                    {
                        if (!names.ContainsKey(_name))
                            names.Add(_name, _val);
                    }
                }
            }
            return names;
        }


        /// <summary>
        /// 自动记录用户的操作日志
        /// </summary>
        /// <param name="methodName">方法名称，如：AddItem</param>
        /// <param name="methodparamvalue">方法的参数值，参数可以为null，当LogFormat格式字符串中有提取参数值格式{P:MemberName,F:MethodParmName}中才会使用该参数</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="HostName">主机名称</param>
        /// <param name="ClientIP">客户端IP</param>
        /// <param name="AppType">程序类型1：C/S；2：B/S</param>
        public void WirteOpreationLogs(string methodName, object methodparamvalue, string UserID, string HostName, string ClientIP, int AppType,out string errormsg)
        {
            // Cleared first so that a successful call reports an empty string.
            errormsg = "";
            try
            {
                // Any message set by the build is kept. The returned list is still saved even when
                // a message was set, because a failing config row returns the logs already built
                // for earlier rows.
                List<Model.SysLog> modelList = BuildOpreationLogs(methodName, methodparamvalue, UserID, HostName, ClientIP, AppType, out errormsg); ;

                if (modelList != null && modelList.Count > 0)
                {
                    foreach (var m in modelList)
                    {
                        // Each log is inserted separately; if one insert throws, the logs before
                        // it stay stored and the rest are skipped.
                        dal.Add(m);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from building, such as a UserID that is not a GUID, or from saving
                // are reported here instead of being thrown.
                errormsg = ex.ToString();
            }
        }

        /// <summary>
        /// 自动记录用户的操作日志Simple
        /// </summary>
        /// <param name="methodName">方法名称，如：AddItem</param>
        /// <param name="methodparamvalue">方法的参数值，参数可以为null，当LogFormat格式字符串中有提取参数值格式{P:MemberName,F:MethodParmName}中才会使用该参数</param>
        /// <param name="UserID">用户ID</param>
        /// <param name="HostName">主机名称</param>
        /// <param name="ClientIP">客户端IP</param>
        /// <param name="AppType">程序类型1：C/S；2：B/S</param>
        public List<Model.SysLog> BuildOpreationLogs(string methodName, object methodparamvalue, string UserID, string HostName, string ClientIP, int AppType, out string errormsg)
        {
            List<Model.SysLog> modelList = new List<Model.SysLog>();
            errormsg = "";
            // A blank method name returns an empty list with no error message.
            if (string.IsNullOrWhiteSpace(methodName))
                return modelList;

            // Each configuration row for the method yields at most one log entry.
            DataSet ds = dal.GetLogConfg(methodName);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // Lazy match: each {...} ends at the first closing brace, so "{a} and {b}" gives
                // the two names a and b.
                Regex reg = new Regex(@"\{(?<Params>[\s\S]*?)\}", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // OperType must parse as an int, or this line throws.
                    int opertype = int.Parse(dr["OperType"].ToString());
                    string logformat = dr["LogFormat"].ToString();
                    string paramtervalues = dr["ParamterValues"].ToString();
                    string logSql = dr["LogSql"].ToString();
                    string sqlparamter = dr["SQLParamter"].ToString();

                    MatchCollection mc = reg.Matches(logformat);
                    Hashtable hashtable = new Hashtable();
                    foreach (Match ma in mc)
                    {

                        // Strips the braces, so {UserName} becomes UserName. Repeated placeholders
                        // collapse into one key, and each key starts as an empty string.
                        string m = ma.Value.Substring(1);
                        string _name = m.Substring(0, m.Length - 1);
                        hashtable[_name] = string.Empty; 

                    }
                    // A template without placeholders skips all the checks and is used word for
                    // word as the log content.
                    if (hashtable.Count > 0)
                    {
                        if (methodparamvalue == null)
                        {
                            errormsg = string.Format("method:{0} param is null,wirte log faild!", methodName);
                            return modelList;
                        }
                        // ParamterValues maps each placeholder name to its source, such as
                        // n=P:\Name or n=F:Column.
                        var p = GetLoggerParamters(paramtervalues);
                        if (p.Count == 0)
                        {
                            errormsg = string.Format("method:{0} ParamterValues is null,wirte log faild!", methodName);
                            return modelList;
                        }

                        // This count check and the two loops below require the placeholder names
                        // in LogFormat and the names in ParamterValues to be exactly the same set;
                        // any mismatch returns and stops all further rows.
                        if (!(hashtable.Count == p.Count))
                        {
                            errormsg = string.Format("method:{0} ,the number of different ParamterValues and LogFormat parameters ,wirte log faild!", methodName);
                            return modelList;
                        }

                        foreach (var v in p)
                        {
                            if (!hashtable.ContainsKey(v.Key))
                            {
                                errormsg = string.Format("method:{0} ,LogFormat parameter:{1} is not exist ,wirte log faild!", methodName, v.Key);
                                return modelList;
                            }
                        }

                        foreach (DictionaryEntry dicey in hashtable)
                        {
                            if (!p.ContainsKey(dicey.Key as string))
                            {
                                errormsg = string.Format("method:{0} ,ParamterValues parameter:{1} is not exist ,wirte log faild!", methodName, dicey.Key);
                                return modelList;
                            }
                        }

                        DataTable dtsql = null;
                        // The optional query runs only when both LogSql and SQLParamter are
                        // non-blank; its first row later feeds the F: sources.
                        if (!string.IsNullOrWhiteSpace(logSql) && !string.IsNullOrWhiteSpace(sqlparamter))//需要执行sql过去一些反回值
                        {
                            Hashtable h = new Hashtable();
                            var sqlparamters = GetLoggerParamters(sqlparamter);
                            if (sqlparamters.Count == 0)
                            {
                                errormsg = string.Format("method:{0} SQLParamter is error,wirte log faild!", methodName);
                                return modelList;
                            }
                           
                            foreach (var item in sqlparamters)
                            {
                                // A value containing a backslash names a member: its first
                                // character is dropped and the rest is read from the parameter
                                // object, so \Id reads member Id, and a null member value aborts.
                                // Any other value binds the whole parameter object.
                                if (item.Value.Contains("\\"))
                                {
                                    string _name = item.Value.Substring(1);
                                    object _value = LanveNo.Common.EntityHelper.GetMemberValue(methodparamvalue, _name, true);
                                    if (_value == null)
                                    {
                                        errormsg = string.Format("method:{0} SQLParamter is error, MemberName:{1} is null  wirte log faild!", methodName, _name);
                                        return modelList;
                                    }
                                    else
                                    {
                                        h[item.Key] = _value;
                                    }
                                }
                                else
                                {
                                    h[item.Key] = methodparamvalue;
                                }
                            }
                            try
                            {
                                // A query failure is caught and turned into an error message
                                // rather than thrown; a null DataSet leaves dtsql null.
                                var _tmpds = dal.GetLogSqlData(logSql, h);
                                if (_tmpds != null)
                                    dtsql = _tmpds.Tables[0];
                            }
                            catch
                            {
                                errormsg = string.Format("method:{0} LogSql {1} Excute error,  wirte log faild!", methodName, logSql);
                                return modelList;
                            }
                        }

                        foreach (var item in p)
                        {
                            // Every source value must contain a colon, or Substring throws; the
                            // text before the first colon picks the kind. Kinds other than F and P
                            // leave the placeholder as the empty string it started with.
                            string _type = item.Value.Substring(0, item.Value.IndexOf(":"));
                            if (_type == "F")//SqlField:
                            {
                                // Skips the two characters of "F:". The value comes from that
                                // column in the first row of the query, and a missing query, an
                                // empty result or an unknown column aborts.
                                string _name = item.Value.Substring(2);
                                if (dtsql == null)
                                {
                                    errormsg = string.Format("method:{0} ,LogSql is null ,wirte log faild!", methodName);
                                    return modelList;
                                }

                                if (dtsql.Rows.Count == 0)
                                {
                                    errormsg = string.Format("method:{0} ,LogSql record count is zero ,wirte log faild!", methodName);
                                    return modelList;
                                }

                                if (!dtsql.Columns.Contains(_name))
                                {
                                    errormsg = string.Format("method:{0} ,LogSql Field:{1} ,wirte log faild!", methodName, _name);
                                    return modelList;
                                }

                                hashtable[item.Key] = dtsql.Rows[0][_name].ToString();
                            }
                            else if (_type == "P")
                            {
                                string _name = item.Value.Substring(item.Value.IndexOf(":")+1);
                                // As with SQL parameters, a backslash means a member read with the
                                // first character dropped; here a null result is allowed and later
                                // prints as NULL. Without a backslash, the whole parameter object
                                // is used.
                                if (_name.Contains("\\")) //属性
                                {
                                    _name = _name.Substring(1);
                                    object _value = LanveNo.Common.EntityHelper.GetMemberValue(methodparamvalue, _name, true);
                                    hashtable[item.Key] = _value;
                                }
                                else//自身
                                {
                                    hashtable[item.Key] = methodparamvalue;
                                }
                            }
                        }

                        StringBuilder s = new StringBuilder(logformat);
                        // Replaces every {name} with its value's ToString(), or with the text NULL
                        // for a null value. Example: LogFormat "Deleted {n}" with n=P:\Name and a
                        // parameter whose Name is Pump1 gives "Deleted Pump1".
                        foreach (DictionaryEntry item in hashtable)
                        {
                            string key = item.Key as string;
                            if (item.Value != null)
                                s.Replace("{" + key + "}", item.Value.ToString());
                            else
                                s.Replace("{" + key + "}", "NULL");
                        }

                        logformat = s.ToString();
                    }

                    Model.SysLog model = new Model.SysLog();
                    model.Content = logformat;
                    model.OperType = opertype;
                    // Time is this machine's local time when the log is built, not when it is
                    // saved.
                    model.Time = DateTime.Now;
                    // UserID must be a GUID string; otherwise the Guid constructor throws, and
                    // this method does not catch it.
                    model.UserID = new Guid(UserID);
                    model.HostName = HostName;
                    model.ClientIP = ClientIP;
                    model.AppType = AppType;

                    modelList.Add(model);

                }
            }
            // After an error, the method returns early with the logs built for earlier rows, so
            // callers tell success by errormsg being empty.
            return modelList;
        }
        #endregion;
    }
}
