/*
 * Names a signal to query by two strings. LogicEquipID is a string here, whereas LogicEquipment
 * uses a Guid.
 */
namespace LanveNo.Model
{
    public class QuerySignalInfo
    {
        public string LogicEquipID { get; set; }
        public string SignalId { get; set; }
    }
}
