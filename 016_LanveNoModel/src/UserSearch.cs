/*
 * Extends User with the same three search inputs as UserGroupSearch: current page, page size and
 * an IsStop_1 value. Each is a plain int, and nothing here rejects a zero page size or a negative
 * page index.
 */
namespace LanveNo.Model
{ 
	/// <summary>
	/// 用于查询扩展
	/// </summary>
	public class UserSearch : User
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
