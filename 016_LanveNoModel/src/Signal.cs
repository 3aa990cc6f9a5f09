/*
 * Describes one signal of an equipment: its number, id, equipment id and name; current and initial
 * values as strings with an integer value type and a time; read, write, enable and virtual flags;
 * history settings; unit, two state strings, channel and control command; and alarm settings.
 * Alarm thresholds come as two low sets (MinValue, MinValue2) and two high sets (MaxValue,
 * MaxValue2), each with a level, an alarm text and a release text. MaxLimit and MinLimit are
 * separate fields from these. No property checks ranges or order between values, so for example a
 * MinValue above MaxValue is stored as given.
 */
using System;
namespace LanveNo.Model
{
    /// <summary>
    /// With [Serializable], runtime serializers that honour this attribute write every instance
    /// field, private ones included. Adding a field whose type is not serializable would make
    /// serializing a Signal throw.
    /// </summary>
    [Serializable]
    public class Signal
    {
        /// <summary>
        /// No is an int, while Id and EquipmentId are strings. These are three separate
        /// identifiers, and nothing here relates them.
        /// </summary>
        private int _no;
        public int No
        {
            get { return _no; }
            set { _no = value; }
        }
        private string _id;
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _equipmentid;
        public string EquipmentId
        {
            get { return _equipmentid; }
            set { _equipmentid = value; }
        }
        private string _name;
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// ValueType is an int beside a string Value and InitialValue. This class never converts
        /// the string according to the type; that is up to callers.
        /// </summary>
        private int _valuetype;
        public int ValueType
        {
            get { return _valuetype; }
            set { _valuetype = value; }
        }
        private string _value;
        public string Value
        {
            get { return _value; }
            set { _value = value; }
        }
        private string _initialvalue;
        public string InitialValue
        {
            get { return _initialvalue; }
            set { _initialvalue = value; }
        }
        /// <summary>
        /// Nullable decimals, so "not set" (null) can be told apart from a limit of 0.
        /// </summary>
        private decimal? _maxlimit;
        public decimal? MaxLimit
        {
            get { return _maxlimit; }
            set { _maxlimit = value; }
        }
        private decimal? _minlimit;
        public decimal? MinLimit
        {
            get { return _minlimit; }
            set { _minlimit = value; }
        }
        private DateTime? _valuetime;
        public DateTime? ValueTime
        {
            get { return _valuetime; }
            set { _valuetime = value; }
        }
        /// <summary>
        /// The history flag and its period and threshold are independent. The nullable period and
        /// threshold can be null even while EnableHistory is true.
        /// </summary>
        private bool _enablehistory;
        public bool EnableHistory
        {
            get { return _enablehistory; }
            set { _enablehistory = value; }
        }
        private int? _historynormalperiod;
        public int? HistoryNormalPeriod
        {
            get { return _historynormalperiod; }
            set { _historynormalperiod = value; }
        }
        private decimal? _historynormalthreshold;
        public decimal? HistoryNormalThreshold
        {
            get { return _historynormalthreshold; }
            set { _historynormalthreshold = value; }
        }
        /// <summary>
        /// A nullable int with no unit stated in this class. Null stays distinct from a delay of 0.
        /// </summary>
        private int? _alarmdelay;
        public int? AlarmDelay
        {
            get { return _alarmdelay; }
            set { _alarmdelay = value; }
        }
        /// <summary>
        /// Readable and Writeable are separate flags that default to false, so a new Signal is
        /// neither readable nor writeable until both are set.
        /// </summary>
        private bool _readable;
        public bool Readable
        {
            get { return _readable; }
            set { _readable = value; }
        }
        private bool _writeable;
        public bool Writeable
        {
            get { return _writeable; }
            set { _writeable = value; }
        }
        private string _readprogram;
        public string ReadProgram
        {
            get { return _readprogram; }
            set { _readprogram = value; }
        }
       
        private bool _enable;
        public bool Enable
        {
            get { return _enable; }
            set { _enable = value; }
        }
        private bool _virtual;
        public bool Virtual
        {
            get { return _virtual; }
            set { _virtual = value; }
        }
        private decimal? _sensitivity;
        public decimal? Sensitivity
        {
            get { return _sensitivity; }
            set { _sensitivity = value; }
        }
        private string _unit;
        public string Unit
        {
            get { return _unit; }
            set { _unit = value; }
        }
        /// <summary>
        /// Two independent strings that default to null. Nothing in this class connects them to
        /// Value.
        /// </summary>
        private string _state0;
        
        public string State0
        {
            get { return _state0; }
            set { _state0 = value; }
        }
        private string _state1;

        public string State1
        {
            get { return _state1; }
            set { _state1 = value; }
        }
        /// <summary>
        /// The channel number is a string, so leading zeros or non-numeric channel labels are kept
        /// as given.
        /// </summary>
        private string _channelno;

        public string ChannelNo
        {
            get { return _channelno; }
            set { _channelno = value; }
        }
        /// <summary>
        /// Stored as plain text; this class neither sends nor parses the command.
        /// </summary>
        private string _controlcommand;

        public string ControlCommand
        {
            get { return _controlcommand; }
            set { _controlcommand = value; }
        }
        private bool _enablealarm;

        public bool EnableAlarm
        {
            get { return _enablealarm; }
            set { _enablealarm = value; }
        }
        /// <summary>
        /// First low threshold set: a nullable value, a nullable level, and alarm and release
        /// texts. Any part may be null, so a threshold can be partly or wholly absent.
        /// </summary>
        private decimal? _minvalue;
        public decimal? MinValue
        {
            get { return _minvalue; }
            set { _minvalue = value; }
        }
        private int? _minalarmlevel;
        public int? MinAlarmLevel
        {
            get { return _minalarmlevel; }
            set { _minalarmlevel = value; }
        }
        private string _minalarmcontent;
        public string MinAlarmContent
        {
            get { return _minalarmcontent; }
            set { _minalarmcontent = value; }
        }
        private string _minreleasecontent;
        public string MinReleaseContent
        {
            get { return _minreleasecontent; }
            set { _minreleasecontent = value; }
        }
        /// <summary>
        /// Second low set with the same shape as the first. No ordering between MinValue and
        /// MinValue2 is enforced.
        /// </summary>
        private decimal? _minvalue2;
        public decimal? MinValue2
        {
            get { return _minvalue2; }
            set { _minvalue2 = value; }
        }
        private int? _minalarmlevel2;
        public int? MinAlarmLevel2
        {
            get { return _minalarmlevel2; }
            set { _minalarmlevel2 = value; }
        }
        private string _minalarmcontent2;
        public string MinAlarmContent2
        {
            get { return _minalarmcontent2; }
            set { _minalarmcontent2 = value; }
        }
        private string _minreleasecontent2;
        public string MinReleaseContent2
        {
            get { return _minreleasecontent2; }
            set { _minreleasecontent2 = value; }
        } 
        /// <summary>
        /// First high threshold set, shaped like the low ones: nullable value and level plus alarm
        /// and release texts.
        /// </summary>
        private decimal? _maxvalue;

        public decimal? MaxValue
        {
            get { return _maxvalue; }
            set { _maxvalue = value; }
        }
        private int? _maxalarmlevel;

        public int? MaxAlarmLevel
        {
            get { return _maxalarmlevel; }
            set { _maxalarmlevel = value; }
        }
        private string _maxalarmcontent;

        public string MaxAlarmContent
        {
            get { return _maxalarmcontent; }
            set { _maxalarmcontent = value; }
        }
        private string _maxreleasecontent;
 
        public string MaxReleaseContent
        {
            get { return _maxreleasecontent; }
            set { _maxreleasecontent = value; }
        }
        /// <summary>
        /// Second high set. As with the low sets, MaxValue and MaxValue2 may be in any order or
        /// null.
        /// </summary>
        private decimal? _maxvalue2;

        public decimal? MaxValue2
        {
            get { return _maxvalue2; }
            set { _maxvalue2 = value; }
        }
        private int? _maxalarmlevel2;

        public int? MaxAlarmLevel2
        {
            get { return _maxalarmlevel2; }
            set { _maxalarmlevel2 = value; }
        }
        private string _maxalarmcontent2;

        public string MaxAlarmContent2
        {
            get { return _maxalarmcontent2; }
            set { _maxalarmcontent2 = value; }
        }
        private string _maxreleasecontent2;

        public string MaxReleaseContent2
        {
            get { return _maxreleasecontent2; }
            set { _maxreleasecontent2 = value; }
        }
        /// <summary>
        /// A nullable decimal; no arithmetic with it happens in this class.
        /// </summary>
        private decimal? _changefactor;
        public decimal? ChangeFactor
        {
            get { return _changefactor; }
            set { _changefactor = value; }
        }
        private string _remark;
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// A nullable int, null until set.
        /// </summary>
        private int? _groupupperiod;

        public int? GroupUpPeriod
        {
            get { return _groupupperiod; }
            set { _groupupperiod = value; }
        }
        /// <summary>
        /// The only auto-property in the class; it reads null until assigned.
        /// </summary>
        public string SendType { get; set; }
    }
}
