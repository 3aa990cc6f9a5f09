/*
 * Describes a logic-equipment record: its key, name, an optional menu key, a remark, the creation
 * date, alarm period text, an optional alarm group and equipment type, and a data type code. It is
 * marked Serializable, and its properties are plain storage apart from the defaults set at
 * construction.
 */
using System;
namespace LanveNo.Model
{
	/// <summary>
	/// 逻辑设备的实体类
	/// </summary>    
    [System.Serializable]
    public class LogicEquipment
	{
        public LogicEquipment()
		{AlarmGroupNo = default(Guid?);}
		#region Model
		private System.Guid _logicequipid;
		private string _logicname;
		/// <summary>
		/// MenuID, AlarmGroupNo and EquipTypeID are nullable, so a record can exist without a menu,
		/// an alarm group or a type.
		/// </summary>
		private System.Nullable<System.Guid> _menuid;
		private string _remark;
		/// <summary>
		/// CreateDate is stamped from the local clock when the object is built, so a loaded row
		/// keeps its stored date only if the loader assigns this property.
		/// </summary>
		private System.DateTime _createdate=System.DateTime.Now;
        /// <summary>
        /// The alarm period is free text; nothing here parses it or checks its format.
        /// </summary>
        private string _alarmtime;
        private Guid? _alarmgroupno;
        private Guid? _equiptypeid;
        /// <summary>
        /// DataType starts at 0, the first code in its comment, and values outside the listed codes
        /// are stored unchanged.
        /// </summary>
        private int _datatype;
		/// <summary>
		/// 编号
		/// </summary>
		public System.Guid LogicEquipID
		{
			set{ _logicequipid=value;}
			get{return _logicequipid;}
		}
		/// <summary>
		/// 逻辑设备名称
		/// </summary>
		public string LogicName
		{
			set{ _logicname=value;}
			get{return _logicname;}
		}
		/// <summary>
		/// 菜单编号
		/// </summary>
		public System.Nullable<System.Guid> MenuID
		{
			set{ _menuid=value;}
			get{return _menuid;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		/// <summary>
		/// 创建日期
		/// </summary>
		public System.DateTime CreateDate
		{
			set{ _createdate=value;}
			get{return _createdate;}
		}

        /// <summary>
        /// 告警时段
        /// </summary>
        public string AlarmTime
        {
            get { return _alarmtime; }
            set { _alarmtime = value; }
        }

        /// <summary>
        /// 告警分组
        /// </summary>
        public Guid? AlarmGroupNo
        {
            get { return _alarmgroupno; }
            set { _alarmgroupno = value; }
        }

        /// <summary>
        /// 设备类型
        /// </summary>
        public Guid? EquipTypeID
        {
            get { return _equiptypeid; }
            set { _equiptypeid = value; }
        }

        /// <summary>
        /// 数据类型
        /// 0 -模拟量
        /// 1- 开关量
        /// 2 -字符型(用于接收联动结束后来自设备的感叹号提示)
        /// </summary>
        public int DataType
        {
            get { return _datatype; }
            set { _datatype = value; }
        }
		#endregion Model

	}
}
