namespace LanveNo.Model
{
	/// <summary>
	/// 实体 - 联动的节点
	/// </summary>
    [System.Serializable]
	public class LinkageId
    {
        public LinkageId()
		{}
		#region Model
		private int _no;
		/// <summary>
		/// LinkageNo is an int like Linkage.No, but nothing here checks that such a linkage exists.
		/// EquipmentId and SignalId are strings.
		/// </summary>
		private int _linkageno;
		private string _equipmentid;
		private string _signalid;
		/// <summary>
		/// 编号 
		/// </summary>
		public int No
		{
			set{ _no=value;}
			get{return _no;}
		}
		/// <summary>
		/// 联动编号 
		/// </summary>
		public int LinkageNo
		{
			set{ _linkageno=value;}
			get{return _linkageno;}
		}
		/// <summary>
		/// 逻辑设备ID 
		/// </summary>
		public string EquipmentId
		{
			set{ _equipmentid=value;}
			get{return _equipmentid;}
		}
		/// <summary>
		/// 信号ID 
		/// </summary>
		public string SignalId
		{
			set{ _signalid=value;}
			get{return _signalid;}
		}
		#endregion Model

	}
}
