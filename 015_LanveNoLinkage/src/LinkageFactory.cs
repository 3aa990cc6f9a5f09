/*
 * Reflection loads a named assembly, instantiates a class from it and returns it as the linkage
 * strategy that scripts call into. A test flag picks between the in-library LinkageMethodTestor
 * and LanveNo.AreaService.LinkageMethod from the AreaService assembly. CreateObject checks a
 * static dictionary keyed by class name before loading. CreateLinkageMethod goes through
 * CreateObjectNotCache, so each call builds a fresh instance. Load or creation failures are logged
 * and give null instead of throwing.
 */
using System;
using System.Reflection;
using LanveNo.Utils;
using System.Collections.Generic;

namespace LanveNo.Linkage
{
    /// <summary>
    /// 告警接口类
    /// </summary>
    public interface ILinkageMethod
    {
        /// <summary>
        /// 联动程序用于获取信号量
        /// </summary>
        /// <param name="EquipmentName">设备名称</param>
        /// <param name="SignalName">信号量名称</param>
        /// <returns>返回当前信号值,Result 遥信:1-告警 0-正常;遥测:返回当前信号数值</returns>
        string GetSignalValue(string EquipmentName, string SignalName);

        /// <summary>
        /// 联动程序用于设置信号量
        /// </summary>
        /// <param name="EquipmentName">设备名称</param>
        /// <param name="SignalName">信号量名称</param>
        /// <param name="SignalValue">信号值</param>
        /// <returns>true-成功 false-失败</returns>
        bool SetSignalValue(string EquipmentName, string SignalName, string SignalValue);


        /// <summary>
        /// 联动程序用于判断信号量是否处于告警状态
        /// </summary>
        /// <param name="EquipmentName">设备名称</param>
        /// <param name="SignalName">信号量名称</param>
        /// <returns>false-无告警 true-有告警</returns>
        bool IsAlarm(string EquipmentName, string SignalName);
    }

    /// <summary>
    /// 创建Assembly类
    /// </summary>
    public class LinkageFactory
    {
        /// <summary>
        /// 缓存字典
        /// </summary>
        static Dictionary<string, object> DataCache = new Dictionary<string, object>();

        /// <summary>
        /// 获取缓存
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        static object GetCache(string key)
        {
            // A missing key and a key stored with a null value both come back as null, so the
            // caller treats either as a cache miss.
            if (DataCache.ContainsKey(key))
            {
                return DataCache[key];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 设置缓存
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        static void SetCache(string key, object value)
        {
            // First writer wins: an existing key is kept and the new value is dropped, so a later
            // call for the same class name never replaces the cached object.
            if (!DataCache.ContainsKey(key))
            {
                DataCache.Add(key, value);
            }
        }

        /// <summary>
        /// 创建工程程序集实例对象。
        /// </summary>
        /// <param name="AssemblyPath">程序集名称</param>
        /// <param name="ClassNamespace">工厂类所在命名空间.类名</param>
        /// <returns>返回指定程序集中ClassNamespace类实例对象。</returns>
        static object CreateObject(string AssemblyPath, string ClassNamespace)
        {
            // The cache is keyed by class name only, so the same class name requested from two
            // assemblies resolves to whichever instance was stored first.
            object result = GetCache(ClassNamespace);

            if (result == null)
            {
                try
                {
                    // Assembly.Load takes an assembly name such as "AreaService", not a file path,
                    // and CreateInstance returns null instead of throwing when the type is not in
                    // that assembly.
                    result = System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(ClassNamespace);
                    SetCache(ClassNamespace, result);
                }
                catch (Exception ex)
                {
                    SysLogger.Error("LinkageFactory.CreateObject Error:" + ex.ToString());
                }
            }

            return result;
        }

        /// <summary>
        /// 创建工程程序集实例对象。
        /// </summary>
        /// <param name="AssemblyPath">程序集名称</param>
        /// <param name="ClassNamespace">工厂类所在命名空间.类名</param>
        /// <returns>返回指定程序集中ClassNamespace类实例对象。</returns>
        static object CreateObjectNotCache(string AssemblyPath, string ClassNamespace)
        {
            object result = null;

            try
            {
                // This is the same load as CreateObject but without DataCache, so every call
                // yields a new instance, and any exception is logged and null returned.
                result = System.Reflection.Assembly.Load(AssemblyPath).CreateInstance(ClassNamespace);
            }
            catch (Exception ex)
            {
                SysLogger.Error("LinkageFactory.CreateObject Error:" + ex.ToString());
            }

            return result;
        }

        /// <summary>
        /// 专用工程告警策略类
        /// </summary>
        /// <returns></returns>
        public static ILinkageMethod CreateLinkageMethod(bool test)
        {
            object result = null;

            string className;
            // With test set to true, LinkageMethodTestor is loaded from the LanveNo.Linkage
            // assembly; otherwise the project implementation is loaded from the AreaService
            // assembly.
            if (test)
            {
                className = "LanveNo.Linkage.LinkageMethodTestor";
                result = CreateObjectNotCache("LanveNo.Linkage", className);
            }
            else
            {
                className = "LanveNo.AreaService.LinkageMethod";
                result = CreateObjectNotCache("AreaService", className);
            }

            // A null result from a failed load or an unknown type casts to null, while an object
            // that does not implement ILinkageMethod makes this cast throw InvalidCastException.
            return (ILinkageMethod)result;
        }
    }
}
