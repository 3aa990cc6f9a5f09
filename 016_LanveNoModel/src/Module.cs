/*
 * Describes one navigation menu entry: a key name, a type, an enabled flag, a display order, the
 * view model and view type names to load, small and large icon bytes for the Windows and tablet
 * clients, a background string, the creation date and an optional icon size code. It is marked
 * Serializable and holds plain storage, with no initializers or constructor, so every value starts
 * at its type default.
 */
namespace LanveNo.Model
{
	/// <summary>
	/// 菜单（系统目录）的实体类(LanveNo_System.dbo.Module)
	/// </summary>
    [System.Serializable]
    public class Module
	{
		#region Model
		private string _modulename;
		private int _ModuleType;
		private bool _enabled;
		/// <summary>
		/// Nothing prevents two modules from sharing a ShowIndex, so any ordering by it has to
		/// handle ties.
		/// </summary>
		private int _showindex;
		/// <summary>
		/// The view model and view type are stored as type names in text, and nothing here checks
		/// that they name real types.
		/// </summary>
		private string _viewmodeltype;
		private string _viewtype;
		/// <summary>
		/// The icon byte arrays are held by reference, so changing an array after assigning it also
		/// changes what this object returns.
		/// </summary>
		private byte[] _winsmallicon;
		private byte[] _winlargeicon;
		/// <summary>
		/// The background may hold either a color triple or an image name, and nothing here records
		/// which form a value uses, so readers must tell them apart.
		/// </summary>
		private string _winbackground;
		private byte[] _ipadsmallicon;
		private byte[] _ipadlargeicon;
		/// <summary>
		/// CreateDate has no initializer, unlike the other classes here, so an unset date reads as
		/// DateTime.MinValue.
		/// </summary>
		private System.DateTime _createdate;
        /// <summary>
        /// IconSize is nullable, so null means no size code was given, and codes outside the four
        /// listed in its comment are stored unchanged.
        /// </summary>
        private int? _IconSize;
		/// <summary>
		/// 菜单的编号，通过这个编号，可获得其他菜单中的数据
		/// </summary>
		public string ModuleName
		{
			set{ _modulename=value;}
			get{return _modulename;}
		}
		/// <summary>
		/// 菜单类型，0为用户普通菜单，1为管理菜单。
		/// </summary>
		public int ModuleType
		{
			set{ _ModuleType=value;}
			get{return _ModuleType;}
		}
		/// <summary>
		/// 是否启用菜单
		/// </summary>
		public bool Enabled
		{
			set{ _enabled=value;}
			get{return _enabled;}
		}
		/// <summary>
		/// 显示在导航菜单的顺序
		/// </summary>
		public int ShowIndex
		{
			set{ _showindex=value;}
			get{return _showindex;}
		}
		/// <summary>
		/// 要加载的ViewModel类型
		/// </summary>
		public string ViewModelType
		{
			set{ _viewmodeltype=value;}
			get{return _viewmodeltype;}
		}
		/// <summary>
		/// 要加载的view类型
		/// </summary>
		public string ViewType
		{
			set{ _viewtype=value;}
			get{return _viewtype;}
		}
		/// <summary>
		/// 在windows程序上显示的小图标
		/// </summary>
		public byte[] WinSmallIcon
		{
			set{ _winsmallicon=value;}
			get{return _winsmallicon;}
		}
		/// <summary>
		/// 在windows程序上显示的大图标
		/// </summary>
		public byte[] WinLargeIcon
		{
			set{ _winlargeicon=value;}
			get{return _winlargeicon;}
		}
		/// <summary>
		/// 菜单背景的颜色(1,1,1) 十进制数来的颜色，或者是图片名。
		/// </summary>
		public string WinBackground
		{
			set{ _winbackground=value;}
			get{return _winbackground;}
		}
		/// <summary>
		/// 菜单在android程序中显示的小图标
		/// </summary>
		public byte[] IPadSmallIcon
		{
			set{ _ipadsmallicon=value;}
			get{return _ipadsmallicon;}
		}
		/// <summary>
		/// 菜单在android程序中显示的大图标
		/// </summary>
		public byte[] IPadLargeIcon
		{
			set{ _ipadlargeicon=value;}
			get{return _ipadlargeicon;}
		}
		/// <summary>
		/// 创建时间
		/// </summary>
		public System.DateTime CreateDate
		{
			set{ _createdate=value;}
			get{return _createdate;}
		}

        /// <summary>
        /// 图标类型(0: 16， 1： 32， 2：48， 3： 64)
        /// </summary>
        public int? IconSize
        {
            get { return _IconSize; }
            set { _IconSize = value; }
        }
		#endregion Model

	}
}
