namespace LanveNo.Protocol
{
    /// <summary>
    /// 报表记录分页查询条件
    /// </summary>
    public class PagedReportRecordInfo
    {
    }
}
