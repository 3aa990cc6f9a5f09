/*
 * Polls Modbus-style devices through an outgoing TCP connection and writes control commands to
 * them, using the same request, wait, read and decode pattern as the serial handler. BeginRun sets
 * device addresses, derives m_PollTime and tries one connect. Send and Receive replace the socket
 * through Reconnect on any error other than a receive timeout, so a lost link is retried on the
 * next request rather than stopping the handler. Gather publishes each enabled signal's value
 * after its ReadProgram, and Control checks a write from the device reply or by re-gathering.
 */
namespace LanveNo.IOServerDll.IO
{
    using LanveNo.AOP;
    using LanveNo.DllBase;
    using LanveNo.Model;
    using LanveNo.Protocol;
    using LanveNo.Utils;
    using System;
    using System.Net.Sockets;
    using System.Threading;

    [Logger]
    public class TCPClientHandler : PollHandler
    {
        /// <summary>
        /// Replaced by Reconnect after a send error or a non-timeout receive error, so code must
        /// read the field anew rather than keep a reference.
        /// </summary>
        private Socket m_Socket;

        private byte[] m_Buffer;

        /// <summary>
        /// Milliseconds between writing a request and reading its reply, computed in BeginRun.
        /// </summary>
        private int m_PollTime;

        public TCPClientHandler(CommResource commResource, DataHandler dataHandler, App app)
            : base(commResource, dataHandler, app)
        {
            m_Socket = null;
            m_Buffer = new byte[1024];
            m_PollTime = 0;
        }
        protected override void BeginRun()
        {
            base.BeginRun();

            int dataCount = 0;
            foreach (var item in m_EquipmentId_Dll)
            {
                var modbusDll = item.Value as IModbusDll;
                dataCount += modbusDll.GetGatherDataCount();

                var equipment = Repository.Instance.GetEquipment(item.Key);
                modbusDll.SetAddress(equipment.Address);
            }
            if (dataCount == 0)
                dataCount = 1;
            // GatherTime 6 with 3 requests across all devices gives 6 * 1000 / 3 = 2000 ms per
            // request. The guard above keeps a zero count from dividing by zero.
            m_PollTime = m_CommResource.GatherTime * 1000 / dataCount;

            m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            // 100 ms send and receive timeouts keep a silent peer from blocking a poll for long. A
            // receive timeout surfaces as a SocketException with TimedOut, which Receive turns
            // into 0 without reconnecting.
            m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 100);
            m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 100);
            // A failed first connect is swallowed and the handler still starts; the first Send on
            // the unconnected socket then fails and triggers Reconnect.
            try
            {
                m_Socket.Connect(m_CommResource.TcpServerIp, m_CommResource.TcpServerPort.Value);
            }
            catch { }
        }
        /// <summary>
        /// Disconnect may throw on a socket that never connected, so its exception is ignored and
        /// only Close must run.
        /// </summary>
        protected override void EndRun()
        {
            try
            {
                m_Socket.Disconnect(true);
            }
            catch { }
            m_Socket.Close();
        }

        /// <summary>
        /// Optionally runs the ControlCommand script, encodes the value, sends it, waits
        /// m_PollTime, then reads and checks the reply. For readable signals it re-gathers up to
        /// twice. Exactly one reply code goes out on every path.
        /// </summary>
        protected override void Control(IDll dll, ControlPacketEx packetEx, Signal signal)
        {
            var value = packetEx.Packet.Value;
            if (!string.IsNullOrEmpty(signal.ControlCommand))
            {
                try
                {
                    m_LuaLib.SetEquipmentId(signal.EquipmentId);
                    m_LuaLib.SetValue(value);
                    m_LuaLib.DoString(signal.Id, signal.ControlCommand);
                    value = m_LuaLib.GetValue();
                }
                catch { SendReplyPacket(packetEx.Index, SysErrorCode.ControlCommandError); return; }
            }
            if (value == null)
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.InvalidValue);
                return;
            }

            //获取相应通道的控制数据
            var modbusDll = dll as IModbusDll;
            var data = modbusDll.GetControlData(signal.ChannelNo, value);
            if (data == null)//生成控制数据失败，返回控制失败包
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.InvalidValue);
                return;
            }

            //向设备发送数据，发送数据成功返回true，否则false
            if (!Send(data, 0, data.Length))
            {
                // The socket has already been replaced inside Send; this control is not resent and
                // is answered InvalidValue.
                SendReplyPacket(packetEx.Index, SysErrorCode.InvalidValue);
                return;
            }

            //等待数据校验
            System.Threading.Thread.Sleep(m_PollTime);

            //接收数据
            int actual = Receive(m_Buffer, 0, m_Buffer.Length);

            // Zero covers a receive timeout, a reconnect after an error, and a peer that closed
            // the connection.
            if (actual <= 0)//接收数据失败
            {
                //返回控制失败包
                SendReplyPacket(packetEx.Index, SysErrorCode.InvalidValue);
                return;
            }

            else if (modbusDll.Control(m_Buffer, actual, signal.ChannelNo, value))//控制成功
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.NoError);
                return;
            }

            //此时为校验失败，检查此信号是否可读
            if (!signal.Readable)
            {
                //返回控制失败包
                SendReplyPacket(packetEx.Index, SysErrorCode.ControlFailed);
                return;
            }

            //获取相应设备的通讯地址
            var equipment = Repository.Instance.GetEquipment(packetEx.Packet.EquipmentId);

            //两次校验控制值和采集值, 间隔时间为 m_PollTime
            for (int checkCount = 0; checkCount < 2; ++checkCount)
            {
                //对相关设备进行数据采集
                Gather(dll, equipment);
                //检查采集来的值是否和控制所需的值相等，如果相等则返回控制成功
                if (IsValueEqual(Repository.Instance.GetData(signal.EquipmentId, signal.Id), packetEx.Packet.Value))
                {
                    // The stored value is matched against the packet's original value, not the
                    // script's output; each pass has just run a full Gather of the device.
                    SendReplyPacket(packetEx.Index, SysErrorCode.NoError);
                    return;
                }
            }

            //返回控制失败包
            SendReplyPacket(packetEx.Index, SysErrorCode.ControlFailed);

        }

        /// <summary>
        /// Sends each gather request of one device in index order, waiting m_PollTime before one
        /// read, then publishes every enabled signal of the device. IsRunning turning false stops
        /// both loops.
        /// </summary>
        protected override void Gather(IDll dll, Equipment equipment)
        {
            var modbusDll = dll as IModbusDll;
            var gatherDataCount = modbusDll.GetGatherDataCount();
            //在 Polltime 时间内轮询设备
            int i = 0;
            for (; i < gatherDataCount && IsRunning; ++i)
            {
                var data = modbusDll.GetGatherData(i);
                if (Send(data, 0, data.Length))
                {
                    // A successful write marks the connection as working again, even if no reply
                    // follows.
                    DealCommResourceRestore();
                    System.Threading.Thread.Sleep(m_PollTime);
                    int actual = Receive(m_Buffer, 0, m_Buffer.Length);
                    // An empty read or a reply the IModbusDll rejects marks this index failed and
                    // the device faulty. A 100 ms receive timeout lands here too.
                    if (actual > 0 && modbusDll.Gather(m_Buffer, actual, i))
                    {
                        DealEquipmentRestore(equipment);
                    }
                    else//接收数据失败
                    {
                        GatherFailed(modbusDll, i);
                        DealEquipmentFailed(equipment);
                    }
                }
                else
                {
                    // A failed write marks request, connection and device as failed; Send has
                    // already reconnected by this point.
                    GatherFailed(modbusDll, i);
                    DealCommResourceFailed();
                    DealEquipmentFailed(equipment);
                }
            }
            //执行联动
            m_LuaLib.SetEquipmentId(equipment.Id);
            //获取设备的所有信号
            var signalIds = Repository.Instance.GetSignalIds(equipment.Id);
            // The equipment id for the Lua scripts is set once before this loop, so every
            // ReadProgram here runs with this device's id.
            foreach (var signalId in signalIds)
            {
                if (!IsRunning)
                    break;
                //获取对应的信号
                var signal = Repository.Instance.GetSignal(equipment.Id, signalId);
                if (signal == null)
                    continue;
                if (!signal.Enable)
                    continue;
                string value = null;
                string rawValue = null;
                // A virtual signal has no channel and reaches its ReadProgram with a null value;
                // without a ReadProgram it is skipped below.
                if (!signal.Virtual)
                {
                    value = modbusDll.GetValue(signal.ChannelNo);
                    rawValue = value;
                    if (value == null)
                        continue;
                }

                if (!string.IsNullOrEmpty(signal.ReadProgram))
                {
                    try
                    {
                        // The script may transform the value, and an exception skips only this
                        // signal this round. rawValue keeps the channel value from before the
                        // script.
                        m_LuaLib.SetValue(value);
                        m_LuaLib.DoString(signal.Id, signal.ReadProgram);
                        value = m_LuaLib.GetValue();
                    }
                    catch { continue; }
                }

                if (value == null)
                    continue;

                SendDataPacket(equipment.Id, signalId, value, rawValue);
            }
        }

        /// <summary>
        /// A null buffer of length 0 tells the IModbusDll to record this index as failed.
        /// </summary>
        private void GatherFailed(IModbusDll modbusDll, int index)
        {
            modbusDll.Gather(null, 0, index);
        }

        /// <summary>
        /// Drops the current socket and opens a fresh one with the same 100 ms timeouts. A failed
        /// connect is swallowed, leaving an unconnected socket that the next Send fails on and
        /// rebuilds again.
        /// </summary>
        private void Reconnect()
        {
            try
            {
                m_Socket.Disconnect(true);
            }
            catch { }
            m_Socket.Close();

            m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 100);
            m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 100);

            try
            {
                m_Socket.Connect(m_CommResource.TcpServerIp, m_CommResource.TcpServerPort.Value);
            }
            catch { }
        }

        private bool Send(byte[] buffer, int offset, int size)
        {
            try
            {
                m_Socket.Send(buffer, offset, size, SocketFlags.None);
                return true;
            }
            catch
            {
                // Every send error rebuilds the connection, including a send timeout.
                Reconnect();
                return false;
            }
        }

        private int Receive(byte[] buffer, int offset, int size)
        {
            try
            {
                return m_Socket.Receive(buffer, offset, size, SocketFlags.None);
            }
            catch (SocketException ex)
            {
                // A receive timeout keeps the connection, while other socket errors and any other
                // exception rebuild it. Callers get 0 in all three cases.
                if (ex.SocketErrorCode != SocketError.TimedOut)
                    Reconnect();
                return 0;
            }
            catch
            {
                Reconnect();
                return 0;
            }
        }
    }
}
