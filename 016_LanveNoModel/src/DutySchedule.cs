using System;

namespace lanveNo.Model
{
    /// <summary>
    /// DutySchedule 实体类
    /// </summary>
    [Serializable]
    public class DutySchedule
    {
        /// <summary>
        /// This class sits in lanveNo.Model, which differs in case from LanveNo.Model, so callers
        /// must import that exact namespace.
        /// </summary>
        private Guid _dutyid;
        private DateTime _dutytime;
        /// <summary>
        /// The person and project fields are free strings rather than IDs, so renaming a person or
        /// project elsewhere does not change them.
        /// </summary>
        private string _dutyperson;
        private string _dutyproject;
        private string _createperson;
        /// <summary>
        /// CreateTime has no initializer here and reads as DateTime.MinValue until set.
        /// </summary>
        private DateTime _createtime;
        private Guid _projectareaid;

        /// <summary>
        /// DutyID
        /// </summary>
        public Guid DutyID
        {
            set { _dutyid = value; }
            get { return _dutyid; }
        }
        /// <summary>
        /// DutyTime
        /// </summary>
        public DateTime DutyTime
        {
            set { _dutytime = value; }
            get { return _dutytime; }
        }
        /// <summary>
        /// DutyPerson
        /// </summary>
        public string DutyPerson
        {
            set { _dutyperson = value; }
            get { return _dutyperson; }
        }
        /// <summary>
        /// DutyProject
        /// </summary>
        public string DutyProject
        {
            set { _dutyproject = value; }
            get { return _dutyproject; }
        }
        /// <summary>
        /// CreatePerson
        /// </summary>
        public string CreatePerson
        {
            set { _createperson = value; }
            get { return _createperson; }
        }
        /// <summary>
        /// CreateTime
        /// </summary>
        public DateTime CreateTime
        {
            set { _createtime = value; }
            get { return _createtime; }
        }
        /// <summary>
        /// 通用项目地区ID
        /// </summary>
        public Guid ProjectAreaId
        {
            set { _projectareaid = value; }
            get { return _projectareaid; }
        }
    }
}
