/*
 * Query inputs: a non-nullable city key and the user type as text.
 */
using System;


namespace LanveNo.Model
{
    /// <summary>
    /// 用户查询项
    /// </summary>
    public class UserQuery
    {
        public Guid CityID { get; set; }
        public string UserType { get; set; }
    }
}
