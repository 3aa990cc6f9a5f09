namespace LanveNo.Model
{
	/// <summary>
	/// 设备类型的实体类。
	/// </summary>
    [System.Serializable]
    public class EquipmentType
	{
        public EquipmentType()
		{}
		#region Model
		/// <summary>
		/// Dll, Name and Template are plain strings with no validation, and each stays null until
		/// set.
		/// </summary>
		private string _dll;
		private string _name;
		private string _template;
		/// <summary>
		/// 设备类型DLL名称。
		/// </summary>
		public string Dll
		{
			set{ _dll=value;}
			get{return _dll;}
		}
		/// <summary>
		/// 设备类型名称。
		/// </summary>
		public string Name
		{
			set{ _name=value;}
			get{return _name;}
		}
		/// <summary>
		/// 为设备类型设置模板名称。
		/// </summary>
		public string Template
		{
			set{ _template=value;}
			get{return _template;}
		}
		#endregion Model

	}
}
