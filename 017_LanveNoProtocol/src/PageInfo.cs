namespace LanveNo.Protocol
{
    /// <summary>
    /// 分页查询条件
    /// </summary>
    public class PageInfo
    {
    }
}
