/*
 * Declares an empty public class with no members.
 */
namespace LanveNo.Protocol
{
    public class EquipmentInfo
    {
    }
}
