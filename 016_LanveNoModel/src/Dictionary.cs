/*
 * Lookup row with a string TypeID, a type name, a display name and an IsShow flag;
 * DictionaryToBool and DictionaryToInt have the same shape with a bool or an int TypeID.
 */
using System.Collections.Generic;

namespace LanveNo.Model
{
    public class Dictionary
    {
        private string _dictionarytype;
        private string _typeid;
        private string _typename;
        /// <summary>
        /// No initializer, so a new row has IsShow false.
        /// </summary>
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
        public string TypeID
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
