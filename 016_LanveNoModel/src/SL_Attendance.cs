/*
 * Extends Attendance with a project name and an operating area. The area is given both as a name
 * and as a nullable ID.
 */
using System; 

namespace LanveNo.Model
{ 
	/// <summary>
	/// 考勤规则
	/// </summary>
	public class SL_Attendance : Attendance
    {
        private string _ProjectName;
        /// <summary>
        /// 项目名称
        /// </summary>
        public string ProjectName
        {
            get { return _ProjectName; }
            set { _ProjectName = value; }
        }

        private string _CityName;
        /// <summary>
        /// 所属运营区
        /// </summary>
        public string CityName
        {
            get { return _CityName; }
            set { _CityName = value; }
        }

        /// <summary>
        /// CityID is nullable and is set separately from CityName, so nothing keeps the ID and the
        /// name consistent.
        /// </summary>
        private Guid? _CityID;
        /// <summary>
        /// 所属运营区
        /// </summary>
        public Guid? CityID
        {
            get { return _CityID; }
            set { _CityID = value; }
        }
    }  
}
