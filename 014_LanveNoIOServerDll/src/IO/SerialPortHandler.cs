/*
 * Polls Modbus-style devices over one serial port and writes control commands to them. BeginRun
 * gives each device's IModbusDll its address, derives the per-request wait m_PollTime and opens
 * the port. Gather and Control then each send a frame, sleep m_PollTime, read the reply into the
 * shared m_Buffer and pass it to the IModbusDll to decode or check. Gather ends by turning each
 * enabled signal's channel value, optionally run through its Lua ReadProgram, into a data packet.
 * Control first runs a Lua ControlCommand; if the device's reply does not confirm the write, it
 * may re-gather twice and compare the stored value.
 */
namespace LanveNo.IOServerDll.IO
{
    using LanveNo.AOP;
    using LanveNo.DllBase;
    using LanveNo.Model;
    using LanveNo.Protocol;
    using LanveNo.Utils;
    using System;
    using System.IO.Ports;
    using System.Threading;

    [Logger]
    public class SerialPortHandler : PollHandler
    {
        /// <summary>
        /// Created in BeginRun and closed in EndRun, so Send and Receive need BeginRun to have run
        /// first.
        /// </summary>
        private SerialPort m_SerialPort;

        /// <summary>
        /// Shared reply buffer for both Gather and Control; each read overwrites it from offset 0,
        /// and only the first actual bytes are passed on.
        /// </summary>
        private byte[] m_Buffer;

        private System.IO.Ports.Parity m_Parity;

        private System.IO.Ports.StopBits m_StopBits;

        /// <summary>
        /// Milliseconds to wait between writing a request and reading its reply, set in BeginRun.
        /// </summary>
        private int m_PollTime;

        public SerialPortHandler(CommResource commResource, DataHandler dataHandler, App app)
            : base(commResource, dataHandler, app)
        {
            m_SerialPort = null;
            m_Buffer = new byte[1024];
            m_PollTime = 0;

            // Runs in the constructor so m_Parity and m_StopBits are ready before BeginRun builds
            // the port.
            ParseParameters();
        }

        /// <summary>
        /// Maps the configured numeric codes to port settings: parity 0-4 become None, Odd, Even,
        /// Mark and Space, and stop bits 0-3 become None, One, Two and OnePointFive. Any other code
        /// falls back to None.
        /// </summary>
        public void ParseParameters()
        {
            switch (m_CommResource.ComParity.Value)
            {
                case 0:
                    m_Parity = System.IO.Ports.Parity.None;
                    break;
                case 1:
                    m_Parity = System.IO.Ports.Parity.Odd;
                    break;
                case 2:
                    m_Parity = System.IO.Ports.Parity.Even;
                    break;
                case 3:
                    m_Parity = System.IO.Ports.Parity.Mark;
                    break;
                case 4:
                    m_Parity = System.IO.Ports.Parity.Space;
                    break;
                default:
                    m_Parity = System.IO.Ports.Parity.None;
                    break;
            }
            switch (m_CommResource.ComStopBits.Value)
            {
                case 0:
                    m_StopBits = System.IO.Ports.StopBits.None;
                    break;
                case 1:
                    m_StopBits = System.IO.Ports.StopBits.One;
                    break;
                case 2:
                    m_StopBits = System.IO.Ports.StopBits.Two;
                    break;
                case 3:
                    m_StopBits = System.IO.Ports.StopBits.OnePointFive;
                    break;
                default:
                    m_StopBits = System.IO.Ports.StopBits.None;
                    break;
            }
        }

        protected override void BeginRun()
        {
            base.BeginRun();

            // Counts the gather requests across every device on this port and gives each
            // IModbusDll its device address before any frame is built.
            int dataCount = 0;
            foreach (var item in m_EquipmentId_Dll)
            {
                var modbusDll = item.Value as IModbusDll;
                dataCount += modbusDll.GetGatherDataCount();

                var equipment = Repository.Instance.GetEquipment(item.Key);
                modbusDll.SetAddress(equipment.Address);
            }
            // Guards the division below when no device has any gather request.
            if (dataCount == 0)
                dataCount = 1;
            // Spreads one gather period over all requests, scaled by 1000 into the milliseconds
            // Thread.Sleep takes: GatherTime 10 with 5 requests gives 10 * 1000 / 5 = 2000 ms per
            // request.
            m_PollTime = m_CommResource.GatherTime * 1000 / dataCount;

            m_SerialPort = new SerialPort(m_CommResource.ComName,
                m_CommResource.ComBaudRate.Value, m_Parity, m_CommResource.ComDataBits.Value, m_StopBits);
            m_SerialPort.WriteTimeout = 1000;
            // A zero read timeout means Read does not wait for data, so the Sleep before each
            // Receive is what gives the device time to answer. A port with nothing received ends
            // in Receive returning 0.
            m_SerialPort.ReadTimeout = 0;

            m_SerialPort.Open();
        }

        protected override void EndRun()
        {
            m_SerialPort.Close();
        }

        /// <summary>
        /// Writes one control value to a signal's channel and answers the request at packetEx.Index
        /// with exactly one status code on every path.
        /// </summary>
        protected override void Control(IDll dll, ControlPacketEx packetEx, Signal signal)
        {
            var value = packetEx.Packet.Value;
            // A ControlCommand script can rewrite the value before it is encoded; any exception
            // from the Lua run is answered with ControlCommandError.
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
            // A null frame means the IModbusDll could not encode this value for the channel.
            var data = modbusDll.GetControlData(signal.ChannelNo, value);
            if (data == null)//生成控制数据失败，返回控制失败包
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.InvalidValue);
                return;
            }

            //向串口发送数据，向串口发送数据成功返回true，否则false
            if (!Send(data, 0, data.Length))
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.InvalidValue);
                return;
            }

            //等待数据校验
            System.Threading.Thread.Sleep(m_PollTime);

            //接收数据
            int actual = Receive(m_Buffer, 0, m_Buffer.Length);

            // Zero covers both a read error and no reply. Otherwise the IModbusDll judges the
            // reply against the channel and the value sent, and true confirms the write at once.
            if (actual <= 0)//串口接收数据失败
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

            //两次校验控制值和采集值
            for (int checkCount = 0; checkCount < 2; ++checkCount)
            {
                //对相关设备进行数据采集
                Gather(dll, equipment);
                //检查采集来的值是否和控制所需的值相等，如果相等则返回控制成功
                if (IsValueEqual(Repository.Instance.GetData(signal.EquipmentId, signal.Id), packetEx.Packet.Value))
                {
                    // Reached when the stored value for the signal equals the value in the
                    // original packet, not the one the ControlCommand script produced. Each of the
                    // two passes first runs a full Gather of the device.
                    SendReplyPacket(packetEx.Index, SysErrorCode.NoError);
                    return;
                }
            }

            //返回控制失败包
            SendReplyPacket(packetEx.Index, SysErrorCode.ControlFailed);
        }

        /// <summary>
        /// Sends every gather request of one device in index order, each followed by a wait of
        /// m_PollTime and one read, then publishes the device's enabled signals. IsRunning turning
        /// false ends both loops early.
        /// </summary>
        protected override void Gather(IDll dll, Equipment equipment)
        {
            var modbusDll = dll as IModbusDll;
            var gatherDataCount = modbusDll.GetGatherDataCount();
            //在 Polltime 时间内轮询设备
            for (int i = 0; i < gatherDataCount && IsRunning; ++i)
            {
                var data = modbusDll.GetGatherData(i);
                if (Send(data, 0, data.Length))
                {
                    // A successful write counts as the port working again, even if the device then
                    // stays silent.
                    DealCommResourceRestore();
                    System.Threading.Thread.Sleep(m_PollTime);
                    int actual = Receive(m_Buffer, 0, m_Buffer.Length);
                    // Both an empty read and a reply the IModbusDll rejects mark this request
                    // index failed and the device faulty.
                    if (actual > 0 && modbusDll.Gather(m_Buffer, actual, i))
                    {
                        DealEquipmentRestore(equipment);
                    }
                    else//串口接收数据失败
                    {
                        GatherFailed(modbusDll, i);
                        DealEquipmentFailed(equipment);
                    }
                }
                else
                {
                    // A failed write marks the request, the port and the device as failed
                    // together.
                    GatherFailed(modbusDll, i);
                    DealCommResourceFailed();
                    DealEquipmentFailed(equipment);
                }
            }
            //执行联动
            var signalIds = Repository.Instance.GetSignalIds(equipment.Id);
            foreach (var signalId in signalIds)
            {
                if (!IsRunning)
                    break;
                var signal = Repository.Instance.GetSignal(equipment.Id, signalId);
                if (signal == null)
                    continue;
                if (!signal.Enable)
                    continue;
                string value = null;
                string rawValue = null;
                // Virtual signals have no channel and enter their ReadProgram with a null value.
                // One without a ReadProgram stays null and is skipped below.
                if (!signal.Virtual)
                {
                    value = modbusDll.GetValue(signal.ChannelNo);
                    rawValue = value;
                    if (value == null)
                        continue;
                }
                // The ReadProgram may transform the value, and a script exception drops only this
                // signal for this round. rawValue keeps the channel value from before the script.
                if (!string.IsNullOrEmpty(signal.ReadProgram))
                {
                    try
                    {
                        m_LuaLib.SetEquipmentId(equipment.Id);
                        m_LuaLib.SetValue(value);
                        m_LuaLib.DoString(signal.Id, signal.ReadProgram);
                        value = m_LuaLib.GetValue();
                    }
                    catch { continue; }
                }
                if (value == null) continue;
                SendDataPacket(equipment.Id, signalId, value, rawValue);
            }
        }

        /// <summary>
        /// Turns any write exception into false, so callers never see the exception.
        /// </summary>
        private bool Send(byte[] buffer, int offset, int size)
        {
            try
            {
                m_SerialPort.Write(buffer, offset, size);
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Returns the byte count read, or 0 when Read throws, including when nothing has arrived.
        /// </summary>
        private int Receive(byte[] buffer, int offset, int size)
        {
            try
            {
                return m_SerialPort.Read(buffer, offset, size);
            }
            catch { return 0; }
        }

        /// <summary>
        /// Passing a null buffer of length 0 lets the IModbusDll record that request index as
        /// failed.
        /// </summary>
        private void GatherFailed(IModbusDll modbusDll, int index)
        {
            modbusDll.Gather(null, 0, index);
        }
    }
}
