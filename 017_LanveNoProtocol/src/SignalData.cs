using System;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 信号数值对象.
    /// </summary>
    public class SignalData
    {
        #region 成员变量

        /// <summary>
        /// 信号值
        /// </summary>
        private string m_SignalValue;

        /// <summary>
        /// 单位
        /// </summary>
        private string m_SignalUnit;

        /// <summary>
        /// 是否报警
        /// </summary>
        private bool m_IsAlarm;

        /// <summary>
        /// 获取时间
        /// </summary>
        private DateTime? m_PickTime;

        #endregion

        #region 属性

        /// <summary>
        /// 信号值
        /// </summary>
        public string SignalValue { get => m_SignalValue; set => m_SignalValue = value; }

        /// <summary>
        /// 单位
        /// </summary>
        public string SignalUnit { get => m_SignalUnit; set => m_SignalUnit = value; }

        /// <summary>
        /// 是否报警
        /// </summary>
        public bool IsAlarm { get => m_IsAlarm; set => m_IsAlarm = value; }

        /// <summary>
        /// 获取时间
        /// </summary>
        public DateTime? PickTime { get => m_PickTime; set => m_PickTime = value; }

        #endregion
    }
}
