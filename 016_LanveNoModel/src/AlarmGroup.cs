/*
 * Serializable data holder with a Guid key, a Name, a SendTime kept as text, and three numbered
 * groups of Code fields, all exposed through plain get/set pairs with no checks. The groups
 * prefixed 1, 2 and 3 each mix string fields with exactly one int field (Code1_2, Code2_2,
 * Code3_1). No property reads or changes another, so fields can be set in any order, and a new
 * instance holds nulls, zeros and Guid.Empty until assigned.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// AlarmGroup 实体类
    /// </summary>
    [Serializable]
    public class AlarmGroup
    {
        #region Model
        /// <summary>
        /// Not generated here: a new instance has Guid.Empty, so the caller must assign a real key
        /// before records can be told apart by No.
        /// </summary>
        private Guid _no;
        private string _name;
        /// <summary>
        /// SendTime is text rather than DateTime, so no format is checked; whatever string is set
        /// comes back unchanged.
        /// </summary>
        private string _sendtime;
        private string _code1_1;
        /// <summary>
        /// Code1_2, Code2_2 and Code3_1 each start at 0, so reading 0 cannot show whether the value
        /// was ever set.
        /// </summary>
        private int _code1_2 = 0;
        private string _code1_3;
        private string _code1_3_1;
        private string _code1_4;
        private string _code1_4_1;
        private string _code2_1;
        private int _code2_2 = 0;
        private string _code2_3;
        private string _code2_3_1;
        private int _code3_1 = 0;
        private string _code3_2;
        private string _code3_2_1;
        public Guid No
        {
            set { _no = value; }
            get { return _no; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string SendTime
        {
            set { _sendtime = value; }
            get { return _sendtime; }
        }
        public string Code1_1
        {
            set { _code1_1 = value; }
            get { return _code1_1; }
        }
        public int Code1_2
        {
            set { _code1_2 = value; }
            get { return _code1_2; }
        }
        public string Code1_3
        {
            set { _code1_3 = value; }
            get { return _code1_3; }
        }
        public string Code1_3_1
        {
            set { _code1_3_1 = value; }
            get { return _code1_3_1; }
        }
        public string Code1_4
        {
            set { _code1_4 = value; }
            get { return _code1_4; }
        }
        public string Code1_4_1
        {
            set { _code1_4_1 = value; }
            get { return _code1_4_1; }
        }
        public string Code2_1
        {
            set { _code2_1 = value; }
            get { return _code2_1; }
        }
        public int Code2_2
        {
            set { _code2_2 = value; }
            get { return _code2_2; }
        }
        public string Code2_3
        {
            set { _code2_3 = value; }
            get { return _code2_3; }
        }
        public string Code2_3_1
        {
            set { _code2_3_1 = value; }
            get { return _code2_3_1; }
        }
        public int Code3_1
        {
            set { _code3_1 = value; }
            get { return _code3_1; }
        }
        public string Code3_2
        {
            set { _code3_2 = value; }
            get { return _code3_2; }
        }
        public string Code3_2_1
        {
            set { _code3_2_1 = value; }
            get { return _code3_2_1; }
        }
        #endregion Model

    }
}
