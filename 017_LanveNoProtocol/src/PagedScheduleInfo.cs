namespace LanveNo.Protocol
{
    /// <summary>
    /// 排班分页查询条件
    /// </summary>
    public class PagedScheduleInfo
    {
    }
}
