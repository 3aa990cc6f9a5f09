/*
 * Describes one configurable system parameter: its code, name and value as text, a value type, a
 * rule string, a parameter type, a remark and a creation time. ValueType and ParamterType start at
 * 0 through explicit initializers. CheckRegx is only stored here; nothing in this class applies it
 * to ParamterValue.
 */
using System;


namespace LanveNo.Model
{
    /// <summary>
    /// 系统参数
    /// </summary>
    [Serializable]
    public class SysParamter
    {
        /// <summary>
        /// The code is free text, and this class does not enforce uniqueness.
        /// </summary>
        private string _paramtercode;
        /// <summary>
        /// 参数代码
        /// </summary>
        public string ParamterCode
        {
            get { return _paramtercode; }
            set { _paramtercode = value; }
        }
        private string _paramtername;
        /// <summary>
        /// 参数名称
        /// </summary>
        public string ParamterName
        {
            get { return _paramtername; }
            set { _paramtername = value; }
        }
        /// <summary>
        /// The value is always a string whatever ValueType says, and nothing here converts or
        /// validates it.
        /// </summary>
        private string _paramtervalue;
        /// <summary>
        /// 参数值
        /// </summary>
        public string ParamterValue
        {
            get { return _paramtervalue; }
            set { _paramtervalue = value; }
        }

        /// <summary>
        /// 参数设置值类型
        /// </summary>
        private int _valuetype = 0;
        /// <summary>
        /// 参数设置值类型
        /// </summary>
        public int ValueType
        {
            get { return _valuetype; }
            set { _valuetype = value; }
        }

        /// <summary>
        /// 参数值规则
        /// </summary>
        private string _checkregx;
        /// <summary>
        /// 参数值规则
        /// </summary>
        public string CheckRegx
        {
            get { return _checkregx; }
            set { _checkregx = value; }
        }

        /// <summary>
        /// 参数类型
        /// </summary>
        private int _paramtertype = 0;
        /// <summary>
        /// 参数类型
        /// </summary>
        public int ParamterType
        {
            get { return _paramtertype; }
            set { _paramtertype = value; }
        }

        private string _remark;
        /// <summary>
        /// 备注
        /// </summary>
        public string Remark
        {
            get { return _remark; }
            set { _remark = value; }
        }
        /// <summary>
        /// The initializer stamps the local DateTime.Now when the object is constructed, so a new
        /// parameter reads its creation moment unless CreateDate is assigned.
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
