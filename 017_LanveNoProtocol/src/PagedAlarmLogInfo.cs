namespace LanveNo.Protocol
{
    /// <summary>
    /// 报警日志分页查询条件
    /// </summary>
    public class PagedAlarmLogInfo
    {
    }
}
