namespace LanveNo.Controls
{
    /// <summary>
    /// The signal a page control shows or controls, by equipment and signal id; a new one is bound to
    /// nothing. 001's signal editor writes these into the controls' SignalInfo properties.
    /// </summary>
    public class SignalInfo
    {
        public string EquipmentId { get; set; }

        public string SignalId { get; set; }
    }
}
