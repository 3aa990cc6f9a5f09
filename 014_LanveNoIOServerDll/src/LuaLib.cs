/*
 * Wraps one SharpLua interpreter that runs per-signal scripts: callers set the equipment id and
 * the global value, run a chunk, then read value back as a string. Scripts can read stored signal
 * values through two registered functions, getsignalvalue by name within the current equipment and
 * getsignalvalue2 by explicit ids.
 */
using System;
using System.Reflection;

namespace LanveNo.IOServerDll
{
    public class LuaLib : IDisposable
    {
        private SharpLua.LuaInterface m_LuaInterface;
        private string m_EquipmentId;

        public LuaLib()
        {
            m_LuaInterface = new SharpLua.LuaInterface();
            // The methods are found by name through reflection, so GetSignalValue and
            // GetSignalValue2 must keep these exact names.
            m_LuaInterface.RegisterFunction("getsignalvalue", this, GetType().GetMethod("GetSignalValue"));
            m_LuaInterface.RegisterFunction("getsignalvalue2", this, GetType().GetMethod("GetSignalValue2"));
        }

        public void Dispose()
        {
            m_LuaInterface.Dispose();
        }

        public void SetEquipmentId(string equipmentId)
        {
            m_EquipmentId = equipmentId;
        }

        public void SetValue(string value)
        {
            m_LuaInterface["value"] = value;
        }

        public string GetValue()
        {
            object value = m_LuaInterface["value"];
            if (value == null)
                return null;
            else if (value.GetType() == typeof(double))
            {
                // Doubles are printed with 15 fixed decimals, so 2.5 becomes 2.500000000000000.
                return Convert.ToDouble(value).ToString("F15");
            }
            return value.ToString();
        }

        public void DoString(string signalId, string chunk)
        {
            try
            {
                m_LuaInterface.DoString(chunk);
            }
            catch (Exception ex)
            {
                // Logs the equipment id, signal id, current value, the chunk and the message, then
                // rethrows so the caller can reply with an error or skip the signal.
                string error = string.Format("设备Id：{0}；信号Id：{1}；返回串：{2}；表达式：{3}；错误信息：{4}",
                    m_EquipmentId, signalId, m_LuaInterface["value"], chunk, ex.Message);
                Utils.SysLogger.Error(error);
                throw ex;
            }
        }

        public string GetSignalValue(string signalName)
        {
            // The name lookup is scoped to the equipment set by SetEquipmentId; an unknown name
            // gives nil to the script.
            var signal = Repository.Instance.GetSignalByName(m_EquipmentId, signalName);
            if (signal == null)
                return null;

            return Repository.Instance.GetData(signal.EquipmentId, signal.Id);
        }

        public string GetSignalValue2(string equipmentId, string signalId)
        {
            string value = Repository.Instance.GetData(equipmentId, signalId);
            return value;
        }
    }
}
