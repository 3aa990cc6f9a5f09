namespace LanveNo.Model
{
    /// 
    /// 用户查询实体
    /// 
    public class RoleSearch:Role
    {
        /// <summary>
        /// 当前页索引
        /// </summary>
        public int PageIndex { get; set; }
        /// <summary>
        /// 当前页Size
        /// </summary>
        public int PageSize { get; set; }
        /// <summary>
        /// 是否停用
        /// </summary>
        public int IsStop_1 { get; set; }
        /// <summary>
        /// 控制权限
        /// </summary>
        public int IsControl_1 { get; set; }
        /// <summary>
        /// 系统设置权限
        /// </summary>
        public int IsSetup_1 { get; set; }
    }
}
