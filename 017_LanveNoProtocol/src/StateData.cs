using System;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 状态数值对象.
    /// </summary>
    public class StateData
    {
        #region 成员变量

        /// <summary>
        /// 状态值
        /// </summary>
        private bool m_State = false;

        /// <summary>
        /// 获取时间
        /// </summary>
        private DateTime? m_PickTime;

        #endregion

        #region 属性

        /// <summary>
        /// 状态值
        /// </summary>
        public bool State { get => m_State; set => m_State = value; }

        /// <summary>
        /// 获取时间
        /// </summary>
        public DateTime? PickTime { get => m_PickTime; set => m_PickTime = value; }

        #endregion
    }
}
