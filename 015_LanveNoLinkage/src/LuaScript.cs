/*
 * Wraps one SharpLua interpreter shared by the whole process. Every member locks on that
 * interpreter, so registrations and script runs from different threads are serialised and only one
 * script runs at a time. ExecuteMethod loads a chunk into the interpreter's global state, then
 * looks up a named function and calls it with no arguments. Globals other than that function
 * persist from one chunk to the next.
 */
using SharpLua;
using System.Reflection;

namespace LanveNo.Linkage
{
    /// <summary>
    /// SharpLua执行器，单例
    /// </summary>
    public class LuaScript
    {
        public static readonly LuaScript Instance = new LuaScript();

        private LuaInterface lua = new LuaInterface();

        private LuaScript() { }

        public void RegisterFunction(string path, object target, MethodBase function)
        {
            lock (lua)
            {
                lua.RegisterFunction(path, target, function);
            }
        }

        public object[] DoString(string chunk)
        {
            lock (lua)
            {
                return lua.DoString(chunk);
            }
        }

        /// <summary>
        /// 初始化脚本对象，并执行脚本中的指定函数
        /// </summary>
        /// <param name="script">脚本</param>
        /// <param name="MethodName">脚本中要执行的方法名称，一般为main</param>
        /// <returns></returns>
        public object[] ExecuteMethod(string script, string MethodName)
        {
            lock (lua)
            {
                object[] rtObj = null;

                lua[MethodName] = null;
                lua.DoString(script);
                // A main left from an earlier chunk is cleared first, so only this chunk's main is
                // found and called.
                LuaFunction lfun = lua.GetFunction(MethodName);
                // If the chunk defines no function with this name, nothing is called and null is
                // returned.
                if (lfun != null)
                {
                    rtObj = lfun.Call(new object[] { });

                    // Only the LuaFunction handle is disposed after the call; the values returned
                    // in rtObj are kept for the caller.
                    lfun.Dispose();
                }

                return rtObj;
            }
        }

        public object[] ExecuteMethod(string script, string MethodName, string path, object target, MethodBase function)
        {
            lock (lua)
            {
                object[] rtObj = null;

                lua[MethodName] = null;
                // The extra function is registered before the chunk runs, so top-level code in the
                // script can already call it, and it stays registered for later chunks.
                lua.RegisterFunction(path, target, function);
                lua.DoString(script);
                LuaFunction lfun = lua.GetFunction(MethodName);
                if (lfun != null)
                {
                    rtObj = lfun.Call(new object[] { });

                    lfun.Dispose();
                }

                return rtObj;
            }
        }
    }
}
