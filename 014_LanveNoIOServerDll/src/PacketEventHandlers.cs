/*
 * Declares callback signatures that take a received comm resource, data or communication packet.
 */
using LanveNo.DllBase;
using LanveNo.IOServerDll.IO;
using LanveNo.Protocol;

namespace LanveNo.IOServerDll
{
    public delegate void CommResourceReceivedEventHandler(CommResourcePacket packet);
    public delegate void DataReceivedEventHandler(DataPacket packet);
    public delegate void CommunicationReceivedEventHandler(CommunicationPacket packet);
}
