/*
 * Exposes the public methods of the linkage strategy to Lua scripts and runs a script's main
 * function. The constructor registers each method on the shared LuaScript singleton, so the
 * methods are visible to every script run through it. ExecuteScript and Execute then load a chunk
 * and call its main.
 */
using LanveNo.AOP;
using System;
using System.Reflection;

namespace LanveNo.Linkage
{
    /// <summary>
    /// 联动脚本管理器
    /// </summary>
    [Logger]
    public class LinkageScriptManager: AOPObject, IDisposable
    {

        private static string MainMethod = "main";

        /// <summary>
        /// 构造脚本执行引擎，加载内置函数，以及业务方法
        /// </summary>
        public LinkageScriptManager(bool test)
        {
            //加载告警策略
            ILinkageMethod obj = LinkageFactory.CreateLinkageMethod(test);

            //加载联动方法
            MethodInfo[] mis = obj.GetType().GetMethods();

            if (mis != null)
            {
                // GetMethods includes the public methods inherited from object, which are skipped.
                // The rest are registered lowercased, so GetSignalValue becomes getsignalvalue and
                // IsAlarm becomes isalarm.
                foreach (MethodInfo mi in mis)
                {
                    // 避免方法重名
                    if (mi.Name == "Equals" || mi.Name == "GetHashCode" || mi.Name == "GetType" || mi.Name == "ToString")
                    {
                        continue;
                    }

                    // 限定方法名是小写，在脚本方法调用中，把方法名转换为小写
                    LuaScript.Instance.RegisterFunction(mi.Name.ToLower(), obj, mi);
                }
            }
        }

        public void Dispose()
        { }

        public string ExecuteScript(string script)
        {
            // Returns an empty string on success. On failure the exception text is logged with the
            // script and returned, so callers can test the result with string.IsNullOrWhiteSpace.
            string error = string.Empty;

            try
            {
                LuaScript.Instance.ExecuteMethod(script, MainMethod);
            }
            catch (Exception ex)
            {
                error = ex.ToString();
            }

            if (!string.IsNullOrWhiteSpace(error))
                LanveNo.Utils.SysLogger.Error(string.Format("ExcuteScript Error:{0},Script:{1}", error,script));
            return error;
        }

        public void Execute(string script)
        {

            // Unlike ExecuteScript, any exception from the script reaches the caller here.
            LuaScript.Instance.ExecuteMethod(script, MainMethod);
        }

    }

}
