/*
 * Identifies one signal by three string identifiers, EquipmentId, CommResourceId and SignalId; the
 * class is marked Serializable.
 */
using System;
namespace LanveNo.Model
{
    /// <summary>
    /// 快捷操作用的实体类
    /// </summary>
    [Serializable]
    public class LogicSignal 
    {
        public string EquipmentId { get; set; }
        public string CommResourceId { get; set; }
        public string SignalId { get; set; }
    }
}
