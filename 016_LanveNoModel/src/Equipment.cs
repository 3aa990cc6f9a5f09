/*
 * Serializable description of one device under a communication resource: a string ID, the owning
 * CommResourceId, a name, an enable flag, the Dll it uses, its address text and a per-device
 * communication delay in milliseconds.
 */
using System;

namespace LanveNo.Model
{
    /// <summary>
    /// 设备信息
    /// </summary>
    [Serializable]
    public class Equipment
    {
        private string _id;
        /// <summary>
        /// Links the device to a CommResource by that class's string Id; nothing here checks that
        /// such a resource exists.
        /// </summary>
        private string _commresourceid;
        private string _name;
        /// <summary>
        /// No initializer, so a new device starts disabled.
        /// </summary>
        private bool _enable;
        private string _dll;
        private string _address;
        /// <summary>
        /// Explicitly 0 ms; it is a separate field from CommResource.CommDelay, and the two values
        /// are not combined here.
        /// </summary>
        private int _commdelay = 0;

        /// <summary>
        /// 标识
        /// </summary>
        public string Id
        {
            set { _id = value; }
            get { return _id; }
        }

        /// <summary>
        /// 通用资源ID
        /// </summary>
        public string CommResourceId
        {
            set { _commresourceid = value; }
            get { return _commresourceid; }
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
        /// 所用Dll
        /// </summary>
        public string Dll
        {
            set { _dll = value; }
            get { return _dll; }
        }
        
        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            set { _address = value; }
            get { return _address; }
        }
        
        /// <summary>
        /// 通信延时(毫秒)
        /// </summary>
        public int CommDelay
        {
            set { _commdelay = value; }
            get { return _commdelay; }
        }
    }
}
