namespace LanveNo.Protocol
{
    /// <summary>
    /// 报警分页查询条件
    /// </summary>
    public class PagedAlarmInfo
    {
    }
}
