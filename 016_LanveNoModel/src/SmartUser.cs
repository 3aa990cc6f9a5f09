/*
 * Holds a user record: a Guid ID, name, area and project names, first and assistant professional,
 * and an order number, each wrapping one field without checks. SL_UserCheck derives from this
 * class and adds an IsCheck flag, so every field here also appears on that type.
 */
using System;

namespace LanveNo.Model
{
    public class SmartUser
    {
        /// <summary>
        /// Reads Guid.Empty until assigned; this class does not create IDs.
        /// </summary>
        private Guid _userid;
        /// <summary>
        /// UserID列的属性
        /// </summary>
        public Guid UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }
        private string _areaname;
        /// <summary>
        /// AreaNames列的属性
        /// </summary>
        public string AreaName
        {
            get { return _areaname; }
            set { _areaname = value; }
        }
        private string _username;
        /// <summary>
        /// UserName列的属性
        /// </summary>
        public string UserName
        {
            get { return _username; }
            set { _username = value; }
        }
        private string _projectname;
        /// <summary>
        /// ProjectNames列的属性
        /// </summary>
        public string ProjectName
        {
            get { return _projectname; }
            set { _projectname = value; }
        }
        private string _firstpro;
        /// <summary>
        /// FirstProfessional列的属性
        /// </summary>
        public string FirstProfessional
        {
            get { return _firstpro; }
            set { _firstpro = value; }
        }
        private string _assistantpro;
        /// <summary>
        /// AssistantProfessional列的属性
        /// </summary>
        public string AssistantProfessional
        {
            get { return _assistantpro; }
            set { _assistantpro = value; }
        }
        /// <summary>
        /// An int that reads 0 until set. Nothing in this class sorts by it or checks for
        /// duplicates.
        /// </summary>
        private int _ordernum;
        /// <summary>
        /// OrderNum列的属性
        /// </summary>
        public int OrderNum
        {
            get { return _ordernum; }
            set { _ordernum = value; }
        }

    }
}
