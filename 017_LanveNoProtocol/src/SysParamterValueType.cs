using System;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 文件说明：系统参数值类型枚举
    /// </summary>
    public enum SysParamterValueType
    {
        /// <summary>
        /// 字符串类型
        /// </summary>
        String=0,

        /// <summary>
        /// 整数类型
        /// </summary>
        Int=1,

        /// <summary>
        /// 双精度类型
        /// </summary>
        Double=2
    }
}
