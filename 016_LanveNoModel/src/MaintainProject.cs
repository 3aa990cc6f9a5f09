/*
 * MaintainProject links a maintenance schedule to a content type by their two Guid keys.
 * MaintainProjectCheck adds a boolean check flag and a display name for the content type.
 * MaintainSaveData holds a list of these rows.
 */
namespace LanveNo.Model
{
    /// <summary>
    /// 保养工程实体类    
    /// </summary>
    public class MaintainProject
    {
        private System.Guid _ScheduleID;
        /// <summary>
        /// 计划表编号
        /// </summary>
        public System.Guid ScheduleID
        {
            get { return _ScheduleID; }
            set { _ScheduleID = value; }
        }
        private System.Guid _ContentTypeID;


        /// <summary>
        /// 工程类型编号
        /// </summary>
        public System.Guid ContentTypeID
        {
            get { return _ContentTypeID; }
            set { _ContentTypeID = value; }
        }
    }

    public class MaintainProjectCheck:MaintainProject
    {
        /// <summary>
        /// The check flag starts as false.
        /// </summary>
        private bool _IsCheck;
        public bool IsCheck
        {
            get { return _IsCheck; }
            set { _IsCheck = value; }
        }


        private string _ContentTypeName;
        /// <summary>
        /// 工程名称
        /// </summary>
        public string ContentTypeName
        {
            get { return _ContentTypeName; }
            set { _ContentTypeName = value; }
        }
    }
}
