/*
 * Polls the devices on one communication resource over UDP and carries out control writes for
 * them. BeginRun works out a per-request wait from the gather period and opens the datagram
 * socket. Gather and Control then each send a request built by the device's IModbusDll, sleep that
 * wait, read one reply into the shared m_Buffer and pass it back to the dll to parse. After
 * polling, Gather turns each enabled signal's channel reading into a data packet, optionally
 * reshaped first by a Lua script through m_LuaLib. Control answers each request with a reply code
 * and may call Gather to confirm the write. EndRun closes the socket that BeginRun opened.
 */
using LanveNo.AOP;
using LanveNo.DllBase;
using LanveNo.Model;
using LanveNo.Protocol;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace LanveNo.IOServerDll.IO
{
    [LoggerAttribute]
    public class UDPHandler : PollHandler
    {
        /// <summary>
        /// UDP socket created in BeginRun and closed in EndRun; it is null until BeginRun runs.
        /// </summary>
        private Socket m_Socket;
        /// <summary>
        /// Single 1024-byte receive buffer shared by Gather and Control; each reply is parsed
        /// before the next Receive overwrites it.
        /// </summary>
        private byte[] m_Buffer;
        /// <summary>
        /// Milliseconds slept between sending a request and reading its reply, computed in
        /// BeginRun.
        /// </summary>
        private int m_PollTime;

        public UDPHandler(CommResource commResource, DataHandler dataHandler, App app)
            : base(commResource, dataHandler, app)
        {
            m_Socket = null;
            m_Buffer = new byte[1024];
            m_PollTime = 0;
        }

        protected override void BeginRun()
        {
            base.BeginRun();

            // Totals the requests of every device on this resource and gives each dll the address
            // of its device.
            int dataCount = 0;
            foreach (var item in m_EquipmentId_Dll)
            {
                IModbusDll dll = (IModbusDll)item.Value;
                dataCount += dll.GetGatherDataCount();
                var equipment = Repository.Instance.GetEquipment(item.Key);
                dll.SetAddress(equipment.Address);
            }
            // A resource with no requests would divide by zero below, so the count is raised to
            // one.
            if (dataCount == 0)
                dataCount = 1;

            // Spreads the gather period, times 1000, evenly over all requests: GatherTime 5 with 4
            // requests gives 5 * 1000 / 4 = 1250 ms per request, and integer division drops any
            // remainder.
            m_PollTime = m_CommResource.GatherTime * 1000 / dataCount;

            m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // Send and receive block for at most 100 ms; a timed-out ReceiveFrom throws, and
            // Receive turns that into 0.
            m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 100);
            m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 100);

            // Without a configured local port the socket is not bound here, and the system picks a
            // local port at the first SendTo.
            if (m_CommResource.UdpLocalPort.HasValue)
                m_Socket.Bind(new IPEndPoint(IPAddress.Any, m_CommResource.UdpLocalPort.Value));
        }

        protected override void EndRun()
        {
            // Needs BeginRun to have created the socket.
            m_Socket.Close();
        }

        protected override void Control(IDll dll, ControlPacketEx packetEx, Signal signal)
        {
            string text = packetEx.Packet.Value;
            // With a control command, the Lua script receives the requested value as the global
            // value and its result replaces text; a script error is logged by LuaLib, rethrown and
            // answered here with ControlCommandError.
            if (!string.IsNullOrEmpty(signal.ControlCommand))
            {
                try
                {
                    // The equipment id is set first, so that getsignalvalue in the script looks up
                    // names within this signal's device.
                    m_LuaLib.SetEquipmentId(signal.EquipmentId);
                    m_LuaLib.SetValue(text);
                    m_LuaLib.DoString(signal.Id, signal.ControlCommand);
                    text = m_LuaLib.GetValue();
                }
                catch
                {
                    SendReplyPacket(packetEx.Index, SysErrorCode.ControlCommandError);
                    return;
                }
            }

            // A script that leaves value nil yields null, which is reported as InvalidValue.
            if (text == null)
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.InvalidValue);
                return;
            }

            IModbusDll modbusDll = (IModbusDll)dll;
            // The dll encodes the value for the signal's channel; null means it could not build a
            // request.
            byte[] buffer = modbusDll.GetControlData(signal.ChannelNo, text);
            if (buffer == null)
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.SendRequestError);
                return;
            }
            if (!Send(buffer, 0, buffer.Length))
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.SendRequestError);
                return;
            }

            // Waits the same per-request time as polling before reading the single reply datagram.
            Thread.Sleep(m_PollTime);
            int recSize = Receive(m_Buffer, 0, m_Buffer.Length);
            // Reply codes: no reply is a send error and a reply the dll accepts is success.
            // Otherwise a signal that cannot be read has failed, while a readable one gets up to
            // two fresh gathers to check whether the stored value now matches.
            if (recSize <= 0)
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.SendRequestError);
            }
            else if (modbusDll.Control(m_Buffer, recSize, signal.ChannelNo, text))
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.NoError);
            }
            else if (!signal.Readable)
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.ControlFailed);
            }
            else
            {
                Equipment equipment = Repository.Instance.GetEquipment(packetEx.Packet.EquipmentId);
                for (int i = 0; i < 2; i++)
                {
                    Gather(dll, equipment);
                    // Compares against the originally requested packet value, not the
                    // script-transformed text, since the gathered value has passed through the
                    // signal's read program.
                    if (IsValueEqual(Repository.Instance.GetData(signal.EquipmentId, signal.Id), packetEx.Packet.Value))
                    {
                        SendReplyPacket(packetEx.Index, SysErrorCode.NoError);
                        return;
                    }
                }

                // Both re-reads disagreed with the requested value.
                SendReplyPacket(packetEx.Index, SysErrorCode.ControlFailed);
            }
        }

        protected override void Gather(IDll dll, Equipment equipment)
        {
            IModbusDll modbusDll = (IModbusDll)dll;
            int count = modbusDll.GetGatherDataCount();
            // Requests go out one at a time in the dll's index order, and the loop stops between
            // requests once IsRunning turns false.
            for (int i = 0; i < count && IsRunning; i++)
            {
                byte[] buffer = modbusDll.GetGatherData(i);
                // A successful send counts as the resource being restored even when no reply
                // follows; in that case only the equipment is marked failed.
                if (Send(buffer, 0, buffer.Length))
                {
                    DealCommResourceRestore();

                    Thread.Sleep(m_PollTime);
                    int recSize = Receive(m_Buffer, 0, m_Buffer.Length);
                    if (recSize > 0 && modbusDll.Gather(m_Buffer, recSize, i))
                    {
                        DealEquipmentRestore(equipment);
                    }
                    else
                    {
                        GatherFailed(modbusDll, i);
                        DealEquipmentFailed(equipment);
                    }
                }
                else
                {
                    // A failed send marks the request, the resource and the equipment as failed.
                    GatherFailed(modbusDll, i);

                    DealCommResourceFailed();
                    DealEquipmentFailed(equipment);
                }
            }

            // Second pass: turns the values the dll has parsed into data packets, at most one per
            // signal.
            IEnumerable<string> signalIds = Repository.Instance.GetSignalIds(equipment.Id);
            foreach (var signalId in signalIds)
            {
                if (!IsRunning)
                {
                    break;
                }

                var signal = Repository.Instance.GetSignal(equipment.Id, signalId);
                if (signal == null)
                {
                    continue;
                }
                if (!signal.Enable)
                    continue;
                string value = null;
                string saveValue = null;

                // Virtual signals have no channel, so value stays null and only a read program can
                // give them one; saveValue keeps the raw channel reading and stays null for
                // virtual signals.
                if (!signal.Virtual)
                {
                    value = modbusDll.GetValue(signal.ChannelNo);
                    saveValue = value;

                    if (value == null)
                    {
                        continue;
                    }
                }

                // The read program sees the raw reading as value and may replace it; a script
                // error skips only this signal.
                if (!string.IsNullOrEmpty(signal.ReadProgram))
                {
                    try
                    {
                        m_LuaLib.SetEquipmentId(equipment.Id);
                        m_LuaLib.SetValue(value);
                        m_LuaLib.DoString(signal.Id, signal.ReadProgram);
                        value = m_LuaLib.GetValue();
                    }
                    catch
                    {
                        continue;
                    }
                }
                // A null left by the script, or a virtual signal without a script, sends nothing.
                if (value == null)
                {
                    continue;
                }

                SendDataPacket(equipment.Id, signalId, value, saveValue);
            }
        }

        /// <summary>
        /// Reports a failed request to the dll by calling its Gather for that index with no buffer
        /// and zero length.
        /// </summary>
        private void GatherFailed(IModbusDll modbusDll, int index)
        {
            modbusDll.Gather(null, 0, index);
        }

        private bool Send(byte[] buffer, int offset, int size)
        {
            try
            {
                // The endpoint is rebuilt from the resource settings on every send; an unparsable
                // address or an unset UdpRemotePort throws here and returns false, like a socket
                // error.
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(m_CommResource.UdpRemoteIp), m_CommResource.UdpRemotePort.Value);
                m_Socket.SendTo(buffer, offset, size, SocketFlags.None, endPoint);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private int Receive(byte[] buffer, int offset, int size)
        {
            try
            {
                // Accepts a datagram from any sender; the sender endpoint is not checked.
                EndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);
                return m_Socket.ReceiveFrom(buffer, offset, size, SocketFlags.None, ref endPoint);
            }
            catch
            {
                // Timeouts and socket errors both read as 0 bytes, which callers treat as no
                // reply.
                return 0;
            }
        }
    }
}
