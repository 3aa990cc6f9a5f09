/*
 * Extends UserGroup with search inputs: the current page, the page size and an IsStop_1 value. All
 * three are plain ints with no range checks, so zero or negative values are kept as given.
 */
namespace LanveNo.Model
{ 
	/// <summary>
	/// 用于查询扩展
	/// </summary>
	public class UserGroupSearch : UserGroup
    {
        private int _PageIndex;
        /// <summary>
        /// 当前页
        /// </summary>
        public int PageIndex
        {
            get { return _PageIndex; }
            set { _PageIndex = value; }
        }

        private int _PageSize;
        /// <summary>
        /// 每页条数
        /// </summary>
        public int PageSize
        {
            get { return _PageSize; }
            set { _PageSize = value; }
        }

        private int _IsStop_1;
        /// <summary>
        /// IsStop 状态
        /// </summary>
        public int IsStop_1
        {
            get { return _IsStop_1; }
            set { _IsStop_1 = value; }
        }
        
    }  
}
