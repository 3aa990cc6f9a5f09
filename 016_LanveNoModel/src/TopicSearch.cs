using System;

namespace LanveNo.Model
{
    /// <summary>
    /// These are search criteria as public fields. Auther is nullable unlike TopicID, and PageIndex
    /// and PageSize are not checked, so 0 passes through.
    /// </summary>
    public class TopicSearch
    {
        /// <summary>
        /// 专题ID
        /// </summary>
        public int TopicID;

        /// <summary>
        /// 发送人
        /// </summary>
        public Guid? Auther;

        /// <summary>
        /// 内容
        /// </summary>
        public string Content;

        /// <summary>
        /// 页码
        /// </summary>
        public int PageIndex;

        /// <summary>
        /// 每页大小
        /// </summary>
        public int PageSize;

        /// <summary>
        /// 标题
        /// </summary>
        public string TopicName;
    }
}
