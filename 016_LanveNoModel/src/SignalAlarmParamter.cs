/*
 * Describes one alarm rule: an integer type, a double threshold, a delay, a level, alarm and
 * release texts and a group name, all as auto-properties. It is marked serializable.
 */
using System;
namespace LanveNo.Model
{
    [Serializable]
    public class SignalAlarmParamter
    {
        public int AlarmType { get; set; }
        public double AlarmValue { get; set; }
        public int AlarmDelay { get; set; }
        public int AlarmLevel { get; set; }
        public string AlarmContent { get; set; }
        public string ReleaeContent { get; set; }
        public string AlarmGroup { get; set; }
    }
}
