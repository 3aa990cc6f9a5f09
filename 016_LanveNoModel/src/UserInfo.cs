/*
 * Pairs a user key with a user name as auto-properties.
 */
using System;


namespace LanveNo.Model
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class UserInfo
    {
        public Guid UserID { get; set; }
        public string UserName { get; set; }
    }
}
