/*
 * Same row shape as Dictionary but with a bool TypeID, so the key can take only the two values
 * true and false.
 */
namespace LanveNo.Model
{
    public class DictionaryToBool
    {
        private string _dictionarytype;
        /// <summary>
        /// Defaults to false, so a new row already holds a valid key, and an unset TypeID cannot be
        /// told apart from an explicit false.
        /// </summary>
        private bool _typeid;
        private string _typename;
        private bool _isshow;

        /// <summary>
        /// 类型名称
        /// </summary>
        public string DictionaryType
        {
            get { return _dictionarytype; }
            set { _dictionarytype = value; }
        }

        /// <summary>
        /// 类型ID
        /// </summary>
        public bool TypeID
        {
            get { return _typeid; }
            set { _typeid = value; }
        }

        /// <summary>
        /// 类型中文名称
        /// </summary>
        public string TypeName
        {
            get { return _typename; }
            set { _typename = value; }
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow
        {
            get { return _isshow; }
            set { _isshow = value; }
        }
    }
}
