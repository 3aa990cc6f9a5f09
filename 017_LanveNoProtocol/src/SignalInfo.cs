namespace LanveNo.Protocol
{
    /// <summary>
    /// 信号查询条件
    /// </summary>
    public class SignalInfo
    {
    }
}
