/*
 * Holds count snapshots for orders by state. MyOrderStat has waiting, processing and done counts,
 * and MyCheckOrderStat has waiting and done counts. Each int starts at 0, and nothing here keeps
 * the counts non-negative or consistent with each other.
 */
namespace LanveNo.Model
{
    public class MyOrderStat
    {
        private int _waitingnum;
        /// <summary>
        /// 待受理
        /// </summary>
        public int WaitingNum
        {
            get { return _waitingnum; }
            set { _waitingnum = value; }
        }

        private int _processingnum;
        /// <summary>
        /// 处理中
        /// </summary>
        public int ProcessingNum
        {
            get { return _processingnum; }
            set { _processingnum = value; }
        }

        private int _donenum;
       /// <summary>
       /// 已完成
       /// </summary>
        public int DoneNum
        {
            get { return _donenum; }
            set { _donenum = value; }
        }

    }

    /// <summary>
    /// This class is separate from MyOrderStat and has no processing count; the two share no base
    /// type.
    /// </summary>
    public class MyCheckOrderStat
    {

        private int _waitingnum;
        /// <summary>
        /// 待复核
        /// </summary>
        public int WaitingNum
        {
            get { return _waitingnum; }
            set { _waitingnum = value; }
        }

        private int _donenum;
        /// <summary>
        /// 已复核
        /// </summary>
        public int DoneNum
        {
            get { return _donenum; }
            set { _donenum = value; }
        }
    }
}
