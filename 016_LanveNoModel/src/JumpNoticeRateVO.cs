/*
 * Serializable interval split into Hour, Minute and Second ints, each starting at 0; no limits are
 * enforced, so Minute 90 is stored as is rather than carried into Hour.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// JumpNoticeRateVO 实体类
    /// </summary>
    [Serializable]
    public class JumpNoticeRateVO
    {
        #region Model
        private int _hour = 0;
        private int _minute = 0;
        private int _second = 0;

        public int Hour
        {
            set { _hour = value; }
            get { return _hour; }
        }

        public int Minute
        {
            set { _minute = value; }
            get { return _minute; }
        }

        public int Second
        {
            set { _second = value; }
            get { return _second; }
        }
        #endregion Model

    }
}
