namespace LanveNo.Model
{
	/// <summary>
	/// 设备故障定义表的实体类
	/// </summary>    
    [System.Serializable]
    public class EquipmentFaultDefinition
	{
        public EquipmentFaultDefinition()
		{}
		#region Model
		private System.Guid _id;
		/// <summary>
		/// EquipTypeID and EmergencyTypeID are non-nullable Guids, so an unset value reads as
		/// Guid.Empty rather than null.
		/// </summary>
		private System.Guid _equiptypeid;
		private string _faultdesc;
		private string _contentdesc;
		private System.Guid _emergencytypeid;
		/// <summary>
		/// CreateTime takes the local clock reading when the object is constructed, not when it is
		/// saved. An explicit set overwrites it.
		/// </summary>
		private System.DateTime _createtime=System.DateTime.Now;
		/// <summary>
		/// 是 主键ID
		/// </summary>
		public System.Guid ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 是 设备类型ID
		/// </summary>
		public System.Guid EquipTypeID
		{
			set{ _equiptypeid=value;}
			get{return _equiptypeid;}
		}
		/// <summary>
		/// 是 故障描述
		/// </summary>
		public string FaultDesc
		{
			set{ _faultdesc=value;}
			get{return _faultdesc;}
		}
		/// <summary>
		/// 否 描述内容
		/// </summary>
		public string ContentDesc
		{
			set{ _contentdesc=value;}
			get{return _contentdesc;}
		}
		/// <summary>
		/// 是 所属故障类型ID
		/// </summary>
		public System.Guid EmergencyTypeID
		{
			set{ _emergencytypeid=value;}
			get{return _emergencytypeid;}
		}
		/// <summary>
		/// 是 创建时间
		/// </summary>
		public System.DateTime CreateTime
		{
			set{ _createtime=value;}
			get{return _createtime;}
		}
		#endregion Model

	}
}
