/*
 * Reads, writes and checks alarms on signals named by equipment and signal name. Each lookup finds
 * the equipment by exact name in the repository and then finds the signal under it. Writes go
 * through the running Program.App.
 */
using System.Linq;
using LanveNo.IOServerDll;
using LanveNo.Linkage;
using LanveNo.Model;
using LanveNo.Protocol;

namespace LanveNo.AreaService
{
    /// <summary>
    /// 联动方法：联动脚本按设备名称和信号名称读写区域服务中运行的IO服务(Program.App)的信号
    /// </summary>
    public class LinkageMethod : ILinkageMethod
    {
        /// <summary>
        /// 写值等待设备应答的秒数
        /// </summary>
        private const int ControlTimeout = 10;

        public string GetSignalValue(string EquipmentName, string SignalName)
        {
            Signal signal = FindSignal(EquipmentName, SignalName);
            // An unknown equipment or signal gives null instead of a value.
            return signal == null ? null : Repository.Instance.GetData(signal.EquipmentId, signal.Id);
        }

        public bool SetSignalValue(string EquipmentName, string SignalName, string SignalValue)
        {
            Signal signal = FindSignal(EquipmentName, SignalName);
            // Returns false when the service has no App, for example before Main has set it.
            if (signal == null || Program.App == null)
                return false;
            ControlPacket packet = new ControlPacket { EquipmentId = signal.EquipmentId, SignalId = signal.Id, Value = SignalValue };
            // Waits up to ControlTimeout seconds and succeeds only if the device answers NoError.
            return Program.App.Control(packet, ControlTimeout) == SysErrorCode.NoError;
        }

        /// <summary>
        /// 按信号自身的告警设置(EnableAlarm及上下限)判断当前值是否告警
        /// </summary>
        public bool IsAlarm(string EquipmentName, string SignalName)
        {
            Signal signal = FindSignal(EquipmentName, SignalName);
            decimal value;
            // A missing signal, disabled alarm or non-numeric current value counts as no alarm.
            if (signal == null || !signal.EnableAlarm || !decimal.TryParse(Repository.Instance.GetData(signal.EquipmentId, signal.Id), out value))
                return false;
            // Alarms outside either range; with MinValue 10, MinValue2 0, MaxValue 90 and
            // MaxValue2 100, the value 5 alarms because it is below MinValue.
            return value < signal.MinValue || value < signal.MinValue2 || value > signal.MaxValue || value > signal.MaxValue2;
        }

        private static Signal FindSignal(string equipmentName, string signalName)
        {
            // Scans every equipment id in order and takes the first equipment whose name matches
            // exactly; null equipments are skipped.
            Equipment equipment = Repository.Instance.GetEquipmentIds().Select(id => Repository.Instance.GetEquipment(id))
                .FirstOrDefault(e => e != null && e.Name == equipmentName);
            return equipment == null ? null : Repository.Instance.GetSignalByName(equipment.Id, signalName);
        }
    }
}
