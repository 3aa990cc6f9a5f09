/*
 * Extends AttendanceLog with three display names, for the project, the operating area and the
 * attendance rule. Each is a plain string property with no validation.
 */
namespace LanveNo.Model
{ 
	/// <summary>
	/// 考勤规则变更记录
	/// </summary>
	public class SL_AttendanceLog : AttendanceLog
    {
        private string _ProjectName;
        /// <summary>
        /// 项目名
        /// </summary>
        public string ProjectName
        {
            get { return _ProjectName; }
            set { _ProjectName = value; }
        }

        private string _CityName;
        /// <summary>
        /// 运营区
        /// </summary>
        public string CityName
        {
            get { return _CityName; }
            set { _CityName = value; }
        }

        /// <summary>
        /// This class adds the rule's name only as text; no matching ID is added alongside it here.
        /// </summary>
        private string _AttendanceName;
        /// <summary>
        /// 考勤规则名
        /// </summary>
        public string AttendanceName
        {
            get { return _AttendanceName; }
            set { _AttendanceName = value; }
        }
    }
}
