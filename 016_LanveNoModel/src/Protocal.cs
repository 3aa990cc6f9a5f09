/*
 * Enumerates communication protocols as explicit integer codes, grouping each transport family
 * within its own tens.
 */
namespace LanveNo.Model
{
    public enum Protocal
    {
        OPC_Subscribe = 10,
        OPC_Sync = 11,
        RS232_ASCII = 20,
        RS232_RTU = 21,
        TCP_Client = 30,
        TCP_Server = 31,
        UDP = 40,
        BACnet_IP = 50,
        Custom = 60,
        Landedor = 70
    }
}
