/*
 * Links a nullable int TID and two Guids, PID and UID, to an optional GetTime. It also carries
 * topic, project and user names as plain strings beside those IDs. Nothing here keeps the names in
 * step with the IDs.
 */
using System;

namespace LanveNo.Model
{
    [Serializable]
	public class SS_ReadRecords
	{

		private int _id;
		public int ID
		{
			get{ return _id; }
			set{ _id = value; }
		}

		private int? _tid;
		public int? TID
		{
			get{ return _tid; }
			set{ _tid = value; }
		}

		private Guid _pid;
		public Guid PID
		{
			get{ return _pid; }
			set{ _pid = value; }
		}

		private Guid _uid;
		public Guid UID
		{
			get{ return _uid; }
			set{ _uid = value; }
		}

		/// <summary>
		/// This is nullable, so a record may hold no time.
		/// </summary>
		private DateTime? _gettime;
		public DateTime? GetTime
		{
			get{ return _gettime; }
			set{ _gettime = value; }
		}

		private string _topicname;
		/// <summary>
		/// 题目名称
		/// </summary>
		public string TopicName
		{
			get{ return _topicname; }
			set{ _topicname = value; }
		}

		private string _projectname;
		/// <summary>
		/// 项目名称
		/// </summary>
		public string ProjectName
		{
			get{ return _projectname; }
			set{ _projectname = value; }
		}

		private string _username;
		/// <summary>
		/// 用户名称
		/// </summary>
		public string UserName
		{
			get{ return _username; }
			set{ _username = value; }
		}


    }
}
