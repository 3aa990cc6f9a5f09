/*
 * Describes a selectable column for picking users: a column name and value, a flag that defaults
 * to true, and a list of selected strings. The list starts empty so entries can be added at once.
 * The setter replaces it with whatever is passed, including null.
 */
using System.Collections.Generic;

namespace LanveNo.Model
{
    /// 
    /// 人员选择列
    /// 
    public class SeeUser
    {
        private string _ColumnName;
        /// 
        /// 列名
        /// 
        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }
        private string _ColumnValue;
        /// 
        /// 列值
        /// 
        public string ColumnValue
        {
            get { return _ColumnValue; }
            set { _ColumnValue = value; }
        }
        private bool _IsMoveUser = true;
        /// 
        /// 是否够用
        /// 
        public bool IsMoveUser
        {
            get { return _IsMoveUser; }
            set { _IsMoveUser = value; }
        }

        private List<string> _SelLst = new List<string>();

        public List<string> SelLst
        {
            get { return _SelLst; }
            set { _SelLst = value; }
        }
    }
}
