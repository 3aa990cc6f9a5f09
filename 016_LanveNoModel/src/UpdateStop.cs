/*
 * Carries a key and a stop flag for a stop-state update; ID is typed object so it can hold a key
 * of any type, and IsStop is an int, not a bool.
 */
namespace LanveNo.Model
{
    /// <summary>
    /// 修改停用实体定义
    /// </summary>
    public class UpdateStop
    {
        //主键ID
        private object _ID;
        public object ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        //停用标记
        private int _IsStop;
        public int IsStop
        {
            get { return _IsStop; }
            set { _IsStop = value; }
        }
    }
}
