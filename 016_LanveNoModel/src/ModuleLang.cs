/*
 * Holds the caption of one menu module in one language, keyed by module name plus a language
 * string, and shares ModuleName with Module. Every property is plain storage.
 */
namespace LanveNo.Model
{
	/// <summary>
	/// 菜单（系统目录）国际化的实体类(LanveNo_System.dbo.ModuleLang)
	/// </summary>
    [System.Serializable]
    public class ModuleLang
	{
		#region Model
		private string _modulename;
		/// <summary>
		/// The language is free text, and nothing here checks its format.
		/// </summary>
		private string _language;
		private string _modulecaption;
		/// <summary>
		/// 系统目录标识
		/// </summary>
		public string ModuleName
		{
			set{ _modulename=value;}
			get{return _modulename;}
		}
		/// <summary>
		/// 系统目录名称
		/// </summary>
		public string ModuleCaption
		{
			set{ _modulecaption=value;}
			get{return _modulecaption;}
		}

        /// <summary>
        /// 语言类型
        /// </summary>
        public string Language
        {
            get { return _language; }
            set { _language = value; }
        }
		#endregion Model

	}
}
