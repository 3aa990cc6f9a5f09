namespace LanveNo.Model
{
	/// <summary>
	/// 实体 - 联动
	/// </summary>
    [System.Serializable]
	public class Linkage
	{
        public Linkage()
		{}
		#region Model
		private int _no;
		private string _linkagename;
		/// <summary>
		/// LinkageType defaults to 0. Codes 0 to 2 are documented, but other ints are not rejected.
		/// </summary>
		private int _linkagetype=0;
		/// <summary>
		/// Script is held as plain text; nothing here parses or runs it.
		/// </summary>
		private string _script;
		/// <summary>
		/// CreateDate starts as the local time at construction, not the time the record is stored.
		/// </summary>
		private System.DateTime _createdate=System.DateTime.Now;
		/// <summary>
		/// 编号 
		/// </summary>
		public int No
		{
			set{ _no=value;}
			get{return _no;}
		}
		/// <summary>
		/// 联动名称 
		/// </summary>
		public string LinkageName
		{
			set{ _linkagename=value;}
			get{return _linkagename;}
		}
		/// <summary>
		/// 联动类型，0手动联动；1自动联动；2事件联动
		/// </summary>
		public int LinkageType
		{
			set{ _linkagetype=value;}
			get{return _linkagetype;}
		}
		/// <summary>
		/// 脚本 
		/// </summary>
		public string Script
		{
			set{ _script=value;}
			get{return _script;}
		}
		/// <summary>
		/// 时间 
		/// </summary>
		public System.DateTime CreateDate
		{
			set{ _createdate=value;}
			get{return _createdate;}
		}
		#endregion Model

	}
}
