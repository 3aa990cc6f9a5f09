namespace LanveNo.Controls
{
    /// <summary>
    /// Where the page controls read and write signal values at run time; the program that shows the pages
    /// provides it.
    /// </summary>
    public interface IDynamicDataSource
    {
        /// <summary>The signal's current value as text.</summary>
        string GetData(string equipmentId, string signalId);

        /// <summary>Writes a value to the signal (a control command); true when it was sent.</summary>
        bool SetData(string equipmentId, string signalId, string value);

        /// <summary>Whether the signal is in alarm.</summary>
        bool IsAlarm(string equipmentId, string signalId);

        /// <summary>Whether any of the listed equipment is in alarm (a control's AlarmEquipmentIDs).</summary>
        bool IsAlarm(string equipmentIds);
    }

    /// <summary>A page control that follows signals: its host sets DataSource and calls Update on each poll.</summary>
    public interface IDynamic
    {
        /// <summary>The control's kind as the page designer names it.</summary>
        string DynamicName { get; }

        IDynamicDataSource DataSource { get; set; }

        /// <summary>Reads the control's signals from DataSource and shows them.</summary>
        void Update();
    }

    /// <summary>A page control that belongs to a module.</summary>
    public interface ISystemModule
    {
        string ModuleName { get; set; }
    }

    /// <summary>A page control that shows an alarm state.</summary>
    public interface IAlarmState
    {
        bool IsAlarm { get; }
    }
}
