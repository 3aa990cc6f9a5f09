/*
 * Represents a published notice: a numeric key, the target screen name, the content text and the
 * publish time. Unlike most classes here it is not marked Serializable.
 */
namespace LanveNo.Model
{
	/// <summary>
	/// 公告的实体类。
	/// </summary>    
    public class Information
	{
        public Information()
		{}
		#region Model
		private int _no;
		private string _screenname;
		private string _publishingcontent;
		/// <summary>
		/// PublishingTime is non-nullable, so an unset time reads as DateTime.MinValue rather than
		/// null.
		/// </summary>
		private System.DateTime _publishingtime;
		/// <summary>
		/// 公告的主键。
		/// </summary>
		public int No
		{
			set{ _no=value;}
			get{return _no;}
		}
		/// <summary>
		/// 屏幕的名称。
		/// </summary>
		public string ScreenName
		{
			set{ _screenname=value;}
			get{return _screenname;}
		}
		/// <summary>
		/// 要发布给公众的内容。
		/// </summary>
		public string PublishingContent
		{
			set{ _publishingcontent=value;}
			get{return _publishingcontent;}
		}
		/// <summary>
		/// 发布时间。
		/// </summary>
		public System.DateTime PublishingTime
		{
			set{ _publishingtime=value;}
			get{return _publishingtime;}
		}
		#endregion Model

	}
}
