/*
 * Extends LiftData with a page index and a page size, so one object carries every LiftData
 * property plus paging; both paging values start at 0 and are unchecked.
 */
namespace LanveNo.Model
{
	/// <summary>
	/// 设备实体类的关联对象。
	/// </summary>
    
	public  class LiftDataSearch : LiftData
	{
        public LiftDataSearch()
		{}


        private int _PageIndex;
        /// <summary>
        /// 当前页索引
        /// </summary>
        public int PageIndex
        {
            set { _PageIndex = value; }
            get { return _PageIndex; }
        }

        private int _PageSize;
        /// <summary>
        /// 每页记录数
        /// </summary>
        public int PageSize
        {
            set { _PageSize = value; }
            get { return _PageSize; }
        }
	}
}
