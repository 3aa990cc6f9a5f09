/*
 * Models parking-lot visits and the filter used to page through them. ParkingLot holds one visit:
 * card and plate details, the owner's name, and an entry time that always has a value. Its exit
 * time, payment time and payment amount stay null until they are set. ParkingLotSearch carries
 * name and card filters, the start and end of an entry-time range, and a page index and size.
 * Neither type checks or applies these values itself.
 */
using System;

namespace LanveNo.Model
{
    [Serializable]
    public class ParkingLot
    {
        /// <summary>
        /// Sequence number supplied by the caller. Nothing here keeps it unique or ordered.
        /// </summary>
        private int _no;
        /// 
        /// 序号
        /// 
        public int No
        {
            get { return _no; }
            set { _no = value; }
        }
        private string _garage;
        /// 
        /// 车库
        /// 
        public string Garage
        {
            get { return _garage; }
            set { _garage = value; }
        }
        private string _carcardtype;
        /// 
        /// 车卡类型
        /// 
        public string CarCardType
        {
            get { return _carcardtype; }
            set { _carcardtype = value; }
        }
        private string _carcardno;
        /// 
        /// 车卡编号
        /// 
        public string CarCardNo
        {
            get { return _carcardno; }
            set { _carcardno = value; }
        }
        private string _carno;
        /// 
        /// 车牌号
        /// 
        public string CarNo
        {
            get { return _carno; }
            set { _carno = value; }
        }
        private string _cartype;
        /// 
        /// 车类型
        /// 
        public string CarType
        {
            get { return _cartype; }
            set { _cartype = value; }
        }
        /// <summary>
        /// Free text, unlike InTime and OutTime, so no time arithmetic can be done on it without
        /// parsing it first.
        /// </summary>
        private string _timequantum;
        /// 
        /// 停车时间段
        /// 
        public string TimeQuantum
        {
            get { return _timequantum; }
            set { _timequantum = value; }
        }
        private string _carownername;
        /// 
        /// 车主姓名
        /// 
        public string CarOwnerName
        {
            get { return _carownername; }
            set { _carownername = value; }
        }
        /// <summary>
        /// Not nullable, so an unset entry time reads as DateTime.MinValue.
        /// </summary>
        private DateTime _intime;
        /// 
        /// 进入时间
        /// 
        public DateTime InTime
        {
            get { return _intime; }
            set { _intime = value; }
        }
        /// <summary>
        /// Nullable: null means no exit time has been recorded for this visit.
        /// </summary>
        private DateTime? _outtime;
        /// 
        /// 驶出时间
        /// 
        public DateTime? OutTime
        {
            get { return _outtime; }
            set { _outtime = value; }
        }
        private DateTime? _paytime;
        /// 
        /// 交费时间
        /// 
        public DateTime? PayTime
        {
            get { return _paytime; }
            set { _paytime = value; }
        }
        /// <summary>
        /// decimal keeps money amounts exact. Null, not 0, marks a visit with no payment recorded.
        /// </summary>
        private decimal? _paymoney;
        /// 
        /// 交费金额
        /// 
        public decimal? PayMoney
        {
            get { return _paymoney; }
            set { _paymoney = value; }
        }
    }

    /// 
    /// 查询条件
    /// 
    public class ParkingLotSearch
    {
        private string _CarOwnerName;
        /// 
        /// 车主姓名
        /// 
        public string CarOwnerName
        {
            get { return _CarOwnerName; }
            set { _CarOwnerName = value; }
        }
        private string _CarCardNo;
        /// 
        /// 车卡编号
        /// 
        public string CarCardNo
        {
            get { return _CarCardNo; }
            set { _CarCardNo = value; }
        }
        /// <summary>
        /// Start of the entry-time range, paired with InTimeEnd. Both are non-nullable, so a bound
        /// left unset holds DateTime.MinValue, and nothing here checks that the start comes before
        /// the end.
        /// </summary>
        private DateTime _InTimeStar;
        /// 
        /// 进入时间
        /// 
        public DateTime InTimeStar
        {
            get { return _InTimeStar; }
            set { _InTimeStar = value; }
        }
        private DateTime _InTimeEnd;
        /// 
        /// 进入时间
        /// 
        public DateTime InTimeEnd
        {
            get { return _InTimeEnd; }
            set { _InTimeEnd = value; }
        }

        /// <summary>
        /// 当前页索引
        /// </summary>
        public int PageIndex { get; set; }

        /// <summary>
        /// 当前页Size
        /// </summary>
        public int PageSize { get; set; }
    }
}
