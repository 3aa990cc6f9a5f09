/*
 * A request type with user and order Guids, and a result type with two bool flags, all public
 * fields.
 */
using System;

namespace LanveNo.Model
{
    public class CheckRight
    {
        public Guid CheckUser;
        public Guid OrderID;
    }
    public class CheckRightResult
    {
        public bool IsCheckRight;
        public bool IsCheck;
    }
}
