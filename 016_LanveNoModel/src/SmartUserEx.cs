using System;


namespace LanveNo.Model
{
    /// <summary>
    /// 扩展智能用户对象
    /// </summary>
    public class SmartUserEx : SmartUser
    {
        /// <summary>
        /// 专业编号
        /// </summary>
        public Guid? AreaID { get; set; }
        /// <summary>
        /// 第一专业编号
        /// </summary>
        public Guid? FirstProfessionalID { get; set; }
        /// <summary>
        /// 第二专业编号
        /// </summary>
        public Guid? AssistantProfessionalID { get; set; }
        /// <summary>
        /// 项目编号
        /// </summary>
        public Guid? ProjectMenuID { get; set; }
    }
}
