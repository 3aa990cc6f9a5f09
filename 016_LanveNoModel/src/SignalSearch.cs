/*
 * Search filter for signals, holding a logic equipment id and a signal name as strings.
 */
namespace LanveNo.Model
{
    public class SignalSearch
    {
        public string LogicEquipmentId { get; set; }
        public string SignalName { get; set; }
    }
}
