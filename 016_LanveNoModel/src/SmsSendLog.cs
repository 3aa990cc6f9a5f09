/*
 * Records one sent SMS message: the target number, its content, a send identifier and state, plus
 * an optional link to an alarm and its time. The class is marked Serializable, so all of its
 * fields take part in serialization.
 */
using System;


namespace LanveNo.Model
{
    /// <summary>
    /// 短信发送的记录
    /// </summary>
    [Serializable]
    public class SmsSendLog
    {
        private int _id;
        /// <summary>
        /// 主键ID
        /// </summary>
        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// AlarmNo and AlarmTime are both nullable, so a message with no alarm can keep both as
        /// null.
        /// </summary>
        private Guid? _alarmno;
        /// <summary>
        /// 告警编号
        /// </summary>
        public Guid? AlarmNo
        {
            get { return _alarmno; }
            set { _alarmno = value; }
        }
        private string _receiveno;
        /// <summary>
        /// 接收短信的手机号码
        /// </summary>
        public string ReceiveNo
        {
            get { return _receiveno; }
            set { _receiveno = value; }
        }
        private string _smscontent;
        /// <summary>
        /// 短信内容
        /// </summary>
        public string SMSContent
        {
            get { return _smscontent; }
            set { _smscontent = value; }
        }
        private string _msgid;
        /// <summary>
        /// 发送短信的ID
        /// </summary>
        public string MsgID
        {
            get { return _msgid; }
            set { _msgid = value; }
        }

        /// <summary>
        /// SendState is free text, and nothing here limits its values.
        /// </summary>
        private string _sendstate;
        /// <summary>
        /// 发送状态
        /// </summary>
        public string SendState
        {
            get { return _sendstate; }
            set { _sendstate = value; }
        }
        private DateTime? _alarmtime;
        /// <summary>
        /// 告警时间
        /// </summary>
        public DateTime? AlarmTime
        {
            get { return _alarmtime; }
            set { _alarmtime = value; }
        }
        /// <summary>
        /// The initializer stamps the local DateTime.Now when the object is constructed, so a new
        /// log reads its creation moment unless CreateDate is assigned.
        /// </summary>
        private DateTime _createdate = DateTime.Now;
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime CreateDate
        {
            get { return _createdate; }
            set { _createdate = value; }
        }

    }
}
