/*
 * Serializable settings for one communication resource (a collector): identity and enable flags,
 * project marking, timing in milliseconds, a Protocal code, and connection settings for serial,
 * TCP, UDP, OPC, BACnet IP and a custom plugin. Each transport has its own group of fields, most
 * of them nullable ints or strings, so a record can leave every group but the one it uses as null
 * instead of filling in 0. The class holds values only; it opens no port and checks no address, so
 * a port of 70000 or a malformed IP is stored as given.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 通信资源信息(采集器) 实体类
    /// </summary>
    [Serializable]
    public class CommResource
    {
        private string _id;
        private string _name;
        /// <summary>
        /// No initializer, so a new resource is disabled (false) until set.
        /// </summary>
        private bool _enable;
        /// <summary>
        /// IsProject and ProjectCode are independent here: setting one neither sets nor checks the
        /// other.
        /// </summary>
        private bool _isproject = false;
        private string _projectcode;
        /// <summary>
        /// CommDelay is explicitly 0 and GatherTime implicitly 0; both are milliseconds by their
        /// docs, so a GatherTime of 1000 means one collection per second.
        /// </summary>
        private int _commdelay = 0;
        private int _gathertime;
        /// <summary>
        /// An int code, not an enum, so the compiler accepts any value; the Protocal doc lists the
        /// meanings, and a new resource gets 0.
        /// </summary>
        private int _protocal;
        private string _opcurl;
        private string _comname;
        /// <summary>
        /// The four COM settings are nullable ints, so null means not configured; the parity and
        /// stop-bit numbers are not mapped to System.IO.Ports enums here.
        /// </summary>
        private int? _combaudrate;
        private int? _comparity;
        private int? _comdatabits;
        private int? _comstopbits;
        /// <summary>
        /// Kept as a string and not parsed into System.Net.IPAddress.
        /// </summary>
        private string _tcpserverip;
        private int? _tcpserverport;
        /// <summary>
        /// Defaults to false and is stored independently of Protocal.
        /// </summary>
        private bool _istcpserver = false;
        /// <summary>
        /// UDP keeps a remote IP and both remote and local ports, all nullable, so one side can be
        /// set while the other stays null.
        /// </summary>
        private string _udpremoteip;
        private int? _udpremoteport;
        private int? _udplocalport;
        /// <summary>
        /// BACnet IP settings are a local port plus BBMD address, port and TTL; the nullable ints
        /// let a record without a BBMD leave those three null.
        /// </summary>
        private int? _bacnetlocalport;
        private string _bacnetbbmdip;
        private int? _bacnetbbmdport;
        private int? _bacnetbbmdttl;
        /// <summary>
        /// Plugin name and argument are free text passed through unchanged; the argument's format
        /// is up to whatever reads it.
        /// </summary>
        private string _custompluginname;
        private string _customargument;
        /// <summary>
        /// Starts false on each new instance, so a freshly built resource reports its data as not
        /// yet loaded.
        /// </summary>
        private bool _issyncdata = false;

        /// <summary>
        /// 标识
        /// </summary>
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        
        /// <summary>
        /// 是否启用
        /// </summary>
        public bool Enable
        {
            set { _enable = value; }
            get { return _enable; }
        }
        
        /// <summary>
        /// 是否工程临时设置
        /// </summary>
        public bool IsProject
        {
            set { _isproject = value; }
            get { return _isproject; }
        }
        
        /// <summary>
        /// 工程编号
        /// </summary>
        public string ProjectCode
        {
            set { _projectcode = value; }
            get { return _projectcode; }
        }
        
        /// <summary>
        /// 通信延时(毫秒)
        /// </summary>
        public int CommDelay
        {
            set { _commdelay = value; }
            get { return _commdelay; }
        }
        
        /// <summary>
        /// 采集间隔(毫秒)
        /// </summary>
        public int GatherTime
        {
            set { _gathertime = value; }
            get { return _gathertime; }
        }
        
        /// <summary>
        /// 通信技术类型(0-未使用,1-COM口,2-Tcp Server,3-Tcp Client, 4-Udp, 5-OPC, 6-Oracle, 7-SqlServer, 8-MySql, 9-Scard, 10-ASE, 11-BACnet IP, 12,自定义通用插件,13-GuardDog)
        /// </summary>
        public int Protocal
        {
            set { _protocal = value; }
            get { return _protocal; }
        }
        
        /// <summary>
        /// OPC Server URL
        /// </summary>
        public string OpcUrl
        {
            set { _opcurl = value; }
            get { return _opcurl; }
        }
        
        /// <summary>
        /// COM名
        /// </summary>
        public string ComName
        {
            set { _comname = value; }
            get { return _comname; }
        }
        
        /// <summary>
        /// COM口_波特率
        /// </summary>
        public int? ComBaudRate
        {
            set { _combaudrate = value; }
            get { return _combaudrate; }
        }

        /// <summary>
        /// COM口_校验位
        /// </summary>
        public int? ComParity
        {
            set { _comparity = value; }
            get { return _comparity; }
        }
        
        /// <summary>
        /// COM口_数据位
        /// </summary>
        public int? ComDataBits
        {
            set { _comdatabits = value; }
            get { return _comdatabits; }
        }
        
        /// <summary>
        /// COM口_停止位
        /// </summary>
        public int? ComStopBits
        {
            set { _comstopbits = value; }
            get { return _comstopbits; }
        }
        
        /// <summary>
        /// Tcp服务器IP(192.168.1.1)
        /// </summary>
        public string TcpServerIp
        {
            set { _tcpserverip = value; }
            get { return _tcpserverip; }
        }
        
        /// <summary>
        /// Tcp服务器端口
        /// </summary>
        public int? TcpServerPort
        {
            set { _tcpserverport = value; }
            get { return _tcpserverport; }
        }

        /// <summary>
        /// 是否监听模式
        /// </summary>
        public bool IsTcpServer
        {
            set { _istcpserver = value; }
            get { return _istcpserver; }
        }

        /// <summary>
        /// Udp远程IP
        /// </summary>
        public string UdpRemoteIp
        {
            set { _udpremoteip = value; }
            get { return _udpremoteip; }
        }
        
        /// <summary>
        /// Udp远程端口
        /// </summary>
        public int? UdpRemotePort
        {
            set { _udpremoteport = value; }
            get { return _udpremoteport; }
        }
        
        /// <summary>
        /// Udp本地端口
        /// </summary>
        public int? UdpLocalPort
        {
            set { _udplocalport = value; }
            get { return _udplocalport; }
        }
        
        /// <summary>
        /// BACnet IP本地端口
        /// </summary>
        public int? BACnetLocalPort
        {
            set { _bacnetlocalport = value; }
            get { return _bacnetlocalport; }
        }
        
        /// <summary>
        /// BACnet IP BBMD IP地址
        /// </summary>
        public string BACnetBBMDIP
        {
            set { _bacnetbbmdip = value; }
            get { return _bacnetbbmdip; }
        }
        
        /// <summary>
        /// BACnet IP BBMD端口
        /// </summary>
        public int? BACnetBBMDPort
        {
            set { _bacnetbbmdport = value; }
            get { return _bacnetbbmdport; }
        }
        
        /// <summary>
        /// BACnet IP BBMD Ttl
        /// </summary>
        public int? BACnetBBMDTtl
        {
            set { _bacnetbbmdttl = value; }
            get { return _bacnetbbmdttl; }
        }
        
        /// <summary>
        /// 自定义通用插件名称
        /// </summary>
        public string CustomPluginName
        {
            set { _custompluginname = value; }
            get { return _custompluginname; }
        }
        
        /// <summary>
        /// 自定义通用插件参数
        /// </summary>
        public string CustomArgument
        {
            set { _customargument = value; }
            get { return _customargument; }
        }
        
        /// <summary>
        /// 采集器数据(设备/信号)是否已从数据库加载
        /// </summary>
        public bool IsSyncData
        {
            set { _issyncdata = value; }
            get { return _issyncdata; }
        }
    }
}
