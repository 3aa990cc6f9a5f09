namespace LanveNo.Protocol
{
    /// <summary>
    /// 报警级别查询条件
    /// </summary>
    public class AlarmLevelInfo
    {
    }
}
