/*
 * Records one long-lived client connection. It holds the login and user Guids, a login time
 * stamped when the object is built, the client kind, a token string, and device details. It also
 * holds the last keep-alive time, machine and network details, the client version and an
 * offline-login flag. AppType separates internal clients (0) from mobile clients (1). AliveTime is
 * nullable, so a session can exist before any keep-alive is recorded. Nothing here expires a
 * session or compares AliveTime against a timeout.
 */
using System;

namespace LanveNo.Model
{
    /// 
    /// 长连接会话
    /// 
    [Serializable]
    public class Session
    {
        private Guid _loginid;
        ///<summary>
        ///长连接ID
        ///</summary>
        public Guid LoginID
        {
            get { return _loginid; }
            set { _loginid = value; }
        }
        private Guid _userid;
        ///<summary>
        ///用户ID
        ///</summary>
        public Guid UserID
        {
            get { return _userid; }
            set { _userid = value; }
        }
        private DateTime _logintime = DateTime.Now;
        ///<summary>
        ///登录时间
        ///</summary>
        public DateTime LoginTime
        {
            get { return _logintime; }
            set { _logintime = value; }
        }
        /// <summary>
        /// The setter accepts any int, though only 0 and 1 are named. An unset value reads as 0,
        /// the internal kind.
        /// </summary>
        private int _apptype;
        ///<summary>
        ///客户端类型：0：系统内部 1：移动客户端
        ///</summary>
        public int AppType
        {
            get { return _apptype; }
            set { _apptype = value; }
        }
        private string _tokenid;
        ///<summary>
        ///验证码
        ///</summary>
        public string TokenID
        {
            get { return _tokenid; }
            set { _tokenid = value; }
        }
        private int? _devicetype;
        private string _devicetoken;
        ///<summary>
        ///设备Token
        ///</summary>
        public string DeviceToken
        {
            get { return _devicetoken; }
            set { _devicetoken = value; }
        }
        private DateTime? _alivetime;
        ///<summary>
        ///会话保活时间
        ///</summary>
        public DateTime? AliveTime
        {
            get { return _alivetime; }
            set { _alivetime = value; }
        }
        private string _machinename;
        ///<summary>
        ///计算机名
        ///</summary>
        public string MachineName
        {
            get { return _machinename; }
            set { _machinename = value; }
        }
        /// <summary>
        /// A plain string, so the MAC value is stored in whatever format the client sends.
        /// </summary>
        private string _machinecode;
        ///<summary>
        ///计算机MAC码
        ///</summary>
        public string MachineCode
        {
            get { return _machinecode; }
            set { _machinecode = value; }
        }
        private string _clientip;
        ///<summary>
        ///客户端IP
        ///</summary>
        public string ClientIP
        {
            get { return _clientip; }
            set { _clientip = value; }
        }
        private string _clientversion;
        ///<summary>
        ///客户端版本
        ///</summary>
        public string ClientVersion
        {
            get { return _clientversion; }
            set { _clientversion = value; }
        }
        private string _mobile;
        ///<summary>
        ///移动设备串
        ///</summary>
        public string Mobile
        {
            get { return _mobile; }
            set { _mobile = value; }
        }
        /// <summary>
        /// Defaults to false, so a session counts as an online login unless this is set.
        /// </summary>
        private bool _isoffline = false;
        ///<summary>
        ///是否离线登录
        ///</summary>
        public bool IsOffline
        {
            get { return _isoffline; }
            set { _isoffline = value; }
        }
    }

   
}
