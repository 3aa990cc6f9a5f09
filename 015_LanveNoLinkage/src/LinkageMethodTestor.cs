namespace LanveNo.Linkage
{
    /// <summary>
    /// 测试用实现，各工程具体实现由各工程负责提供
    /// </summary>
    public class LinkageMethodTestor : ILinkageMethod
    {
        /// <summary>
        /// 联动程序用于获取信号量
        /// </summary>
        /// <param name="EquipmentName">设备名称</param>
        /// <param name="SignalName">信号量名称</param>
        /// <returns>返回当前信号值,Result 遥信:1-告警 0-正常;遥测:返回当前信号数值</returns>
        public string GetSignalValue(string EquipmentName, string SignalName)
        {
            // Every signal reads as "0", which for a status signal means normal.
            return "0";
        }

        /// <summary>
        /// 联动程序用于设置信号量
        /// </summary>
        /// <param name="EquipmentName">设备名称</param>
        /// <param name="SignalName">信号量名称</param>
        /// <param name="SignalValue">信号值</param>
        /// <returns>true-成功 false-失败</returns>
        public bool SetSignalValue(string EquipmentName, string SignalName, string SignalValue)
        {
            // Always reports failure, so scripts see writes as rejected.
            return false;
        }

        /// <summary>
        /// 联动程序用于判断信号量是否处于告警状态
        /// </summary>
        /// <param name="EquipmentName">设备名称</param>
        /// <param name="SignalName">信号量名称</param>
        /// <returns>false-无告警 true-有告警</returns>
        public bool IsAlarm(string EquipmentName, string SignalName)
        {
            // Never in alarm, so alarm-driven branches in a script do not run under this stub.
            return false;
        }
    }
}
