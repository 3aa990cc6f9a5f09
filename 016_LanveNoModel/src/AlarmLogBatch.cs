/*
 * Extends AlarmLog with a list of string IDs, so one set of alarm fields can be sent together with
 * many alarm numbers.
 */
using System.Collections.Generic;

namespace LanveNo.Model
{
    /// <summary>
    /// AlarmLogBatch 实体类
    /// </summary>
    public class AlarmLogBatch: AlarmLog
    {
        private List<string> _NoLst;

        /// <summary>
        /// 告警ID集。
        /// </summary>
        public List<string> NoLst
        {
            set { _NoLst = value; }
            get { return _NoLst; }
        }
    }
}
