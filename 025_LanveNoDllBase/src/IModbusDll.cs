namespace LanveNo.DllBase
{
    /// <summary>
    /// 轮询式设备驱动接口：IO服务按步发送请求帧，交回应答解析，按通道取值，并组织控制帧
    /// </summary>
    public interface IModbusDll : IDll
    {
        /// <summary>
        /// 设置设备通讯地址
        /// </summary>
        bool SetAddress(string address);

        /// <summary>
        /// 一次轮询的请求帧个数
        /// </summary>
        int GetGatherDataCount();

        /// <summary>
        /// 第index步的请求帧(含校验码)
        /// </summary>
        byte[] GetGatherData(int index);

        /// <summary>
        /// 解析第index步的应答；data为null表示请求失败，该步的值须清空
        /// </summary>
        bool Gather(byte[] data, int length, int index);

        /// <summary>
        /// 通道的当前值，null为无值
        /// </summary>
        string GetValue(string channelNo);

        /// <summary>
        /// 写通道的控制帧，null为通道或值无效
        /// </summary>
        byte[] GetControlData(string channelNo, string value);

        /// <summary>
        /// 校验设备对控制帧的应答
        /// </summary>
        bool Control(byte[] buffer, int length, string channelNo, string value);

        /// <summary>
        /// 第index步应答的字节数
        /// </summary>
        int GetDataLength(int index);
    }
}
