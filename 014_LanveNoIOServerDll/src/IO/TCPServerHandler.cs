/*
 * Runs a TCP listener that waits for a device to connect in, then polls that device with
 * Modbus-style requests and writes control commands to it. BeginRun sets addresses, derives
 * m_PollTime, listens on all addresses and accepts a client only if one is already pending. Later,
 * failed sends and reads call Reconnect, which accepts the next pending client, so a client that
 * connects late or comes back is picked up during polling. Gather yields to GetControlPacketEx,
 * retries each request up to four times and reads replies in pieces. Control retries its write up
 * to four times and, on success, stores and publishes the value itself.
 */
namespace LanveNo.IOServerDll.IO
{
    using LanveNo.AOP;
    using LanveNo.DllBase;
    using LanveNo.Model;
    using LanveNo.Protocol;
    using LanveNo.Utils;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Net;
    using System.Net.Sockets;
    using System.Threading;

    [Logger]
    public class TCPServerHandler : PollHandler
    {
        /// <summary>
        /// Started in BeginRun; Reconnect accepts clients from it and EndRun stops it.
        /// </summary>
        private TcpListener m_TcpListener;

        /// <summary>
        /// The accepted client connection, or null until a client is pending. Send and Receive
        /// through a null socket throw, and their catch hands control to Reconnect.
        /// </summary>
        private Socket m_Socket;

        /// <summary>
        /// Reply buffer, replaced by a new array for each control attempt and for each gather
        /// reply, always at least 1024 bytes.
        /// </summary>
        private byte[] m_Buffer;

        /// <summary>
        /// Milliseconds to wait after a failed control attempt, computed in BeginRun; gather reads
        /// here do not wait on it.
        /// </summary>
        private int m_PollTime;

        /// <summary>
        /// The device that Gather last took up; GetSignalValue looks up signals by name in it.
        /// </summary>
        private string m_EquipmentId;

        public TCPServerHandler(CommResource commResource, DataHandler dataHandler, App app)
            : base(commResource, dataHandler, app)
        {
            m_TcpListener = null;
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
            // GatherTime 4 with 8 requests across all devices gives 4 * 1000 / 8 = 500 ms. The
            // guard above avoids dividing by zero.
            m_PollTime = m_CommResource.GatherTime * 1000 / dataCount;
            try
            {
                m_TcpListener = new TcpListener(IPAddress.Any, m_CommResource.TcpServerPort.Value);
                // ReuseAddress is set on the underlying socket before Start, so it applies when
                // the port is bound.
                m_TcpListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                m_TcpListener.Start();
                SysLogger.Warn(string.Format("TCPServerHandler监听端口{0}成功", m_CommResource.TcpServerPort.Value));
                // AcceptSocket blocks, so it is only called when Pending reports a waiting client.
                // Otherwise BeginRun sleeps one second and returns without a connection.
                if (m_TcpListener.Pending())
                {
                    m_Socket = m_TcpListener.AcceptSocket();
                    // 1500 ms timeouts bound how long one Send or Receive can block; a timeout is
                    // reported as failure without dropping the client.
                    m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 1500);
                    m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1500);
                }
                else
                    Thread.Sleep(1000);
            }
            catch
            {
                SysLogger.Warn(string.Format("TCPServerHandler监听端口{0}失败", m_CommResource.TcpServerPort.Value));
                // Any failure while setting up the listener stops the handler through IsRunning.
                IsRunning = false;
            }
        }

        /// <summary>
        /// Closes the client if there is one, clears this resource's communication state from the
        /// repository, stops the listener and then runs the base shutdown. Errors from the
        /// repository or the listener are logged, not thrown.
        /// </summary>
        protected override void EndRun()
        {
            if (m_Socket != null)
            {
                try
                {
                    m_Socket.Close();
                }
                catch { }
                m_Socket.Dispose();
                m_Socket = null;
            }

            try
            {
                //清除此通讯资源的通讯状态
                Repository.Instance.RemoveCommResourceCommState(m_CommResource.Id);
                m_TcpListener.Stop();
            }
            catch (System.Exception ex)
            {
                SysLogger.Warn(string.Format("TCPServerHandler EndRun Error:{0}", ex.Message));
            }
            base.EndRun();
        }

        /// <summary>
        /// Writes one control value, retrying send and read up to four times while running, and
        /// answers the request at packetEx.Index with one status code.
        /// </summary>
        protected override void Control(IDll dll, ControlPacketEx packetEx, Signal signal)
        {
            SysLogger.Info("Control commond arrived");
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
            // The value may have come from the ControlCommand script; if it is null after that,
            // the request is answered InvalidValue.
            if (value == null)
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.InvalidValue);
                return;
            }

            //获取相应通道的控制数据
            var modbusDll = dll as IModbusDll;
            SysLogger.Info("Control get control data");
            var data = modbusDll.GetControlData(signal.ChannelNo, value);
            SysLogger.Info("Control get control data end");
            if (data == null)
            {
                SendReplyPacket(packetEx.Index, SysErrorCode.InvalidValue);
                return;
            }

            //发送控制指令
            int trySendControlTimes = 0;
            // Every attempt counts, whether it failed to send, got no reply, or got a reply that
            // did not confirm. Only the first two cases wait m_PollTime before the next try.
            while (trySendControlTimes < 4 && IsRunning)
            {
                SysLogger.Info("Control tcp send:" + trySendControlTimes.ToString());
                if (!Send(data, 0, data.Length))
                {
                    Thread.Sleep(m_PollTime);
                }
                else
                {
                    SysLogger.Info("Control tcp send:" + trySendControlTimes.ToString() + " end");
                    //接收数据
                    m_Buffer = new byte[1024];
                    Thread.Sleep(400);
                    SysLogger.Info("Control tcp received:" + trySendControlTimes.ToString());
                    var actual = Receive(m_Buffer, 0, m_Buffer.Length);
                    SysLogger.Info("Control tcp received:" + trySendControlTimes.ToString() + " end");

                    if (actual <= 0)//接收数据失败
                    {
                        Thread.Sleep(m_PollTime);
                    }
                    else if (modbusDll.Control(m_Buffer, actual, signal.ChannelNo, value))//判断控制是否成功
                    {
                        // On a confirmed write the packet's original value, not the script's
                        // output, is stored and then published as both value and raw value.
                        Repository.Instance.SetData(packetEx.Packet.EquipmentId, packetEx.Packet.SignalId, packetEx.Packet.Value);
                        SendDataPacket(packetEx.Packet.EquipmentId, packetEx.Packet.SignalId, packetEx.Packet.Value, packetEx.Packet.Value);
                        SendReplyPacket(packetEx.Index, SysErrorCode.NoError);
                        return;
                    }
                }
                trySendControlTimes++;
            }
            // Reached after four unconfirmed attempts or when the handler stops.
            SendReplyPacket(packetEx.Index, SysErrorCode.ControlFailed);
        }

        /// <summary>
        /// Polls one device: each gather request is sent up to four times until a reply decodes,
        /// then every enabled signal of the device is published. It returns early, without
        /// publishing, as soon as GetControlPacketEx yields a packet, checked before the first
        /// request and before every send attempt.
        /// </summary>
        protected override void Gather(IDll dll, Equipment equipment)
        {
            // Recorded first, so GetSignalValue uses this device even when the gather returns
            // early.
            m_EquipmentId = equipment.Id;
            ControlPacketEx omsTrainNo = GetControlPacketEx();
            if (omsTrainNo != null)
            {
                return;
            }

            var modbusDll = dll as IModbusDll;
            SysLogger.Info("Gather get data count" + equipment.Id);
            var gatherDataCount = modbusDll.GetGatherDataCount();
            SysLogger.Info("Gather get data count end " + equipment.Id);
            //在 Polltime 时间内轮询设备
            for (int i = 0; i < gatherDataCount; ++i)
            {
                SysLogger.Info("Gather get data " + equipment.Id);
                var data = modbusDll.GetGatherData(i);
                SysLogger.Info("Gather get data end " + equipment.Id);
                if (!IsRunning)
                    break;
                SysLogger.Info("Gather send data " + i.ToString() + equipment.Id);
                // Up to four attempts per request; a reply the IModbusDll accepts breaks out, and
                // each failed attempt marks the index failed again.
                for (int gatherTimes = 0; gatherTimes < 4 && IsRunning; ++gatherTimes)
                {
                    if (!IsRunning)
                        break;
                    omsTrainNo = null;
                    omsTrainNo = GetControlPacketEx();
                    if (omsTrainNo != null)
                        return;
                    if (Send(data, 0, data.Length))//向Socket发送数据
                    {
                        DealCommResourceRestore();
                        #region  接收Socket返回的数据，此方法为不确定返回数据长度的接受方法
                        // The expected reply length lets the loop below keep reading a reply that
                        // arrives in several pieces.
                        int dataLen = modbusDll.GetDataLength(i);
                        var totalData = new List<byte>();
                        // The 5 second limit is measured from here, before the first Receive,
                        // which can itself block for the 1500 ms timeout.
                        DateTime TimeoutPoint = DateTime.Now;
                        //接收数据
                        byte[] tempBuff = new byte[1024];
                        int actual = Receive(tempBuff, 0, tempBuff.Length);
                        if (actual > 0)
                        {
                            var temeCharDataBuff = new byte[actual];
                            System.Array.Copy(tempBuff, temeCharDataBuff, actual);
                            totalData.AddRange(temeCharDataBuff);
                        }

                        // With an expected 25 bytes, a first read of 8 and a next read of 17 bring
                        // actual to 25 and the loop ends. Reads that return 0 leave it unchanged,
                        // and the loop sleeps 10 ms and tries again.
                        while (actual < dataLen)
                        {
                            tempBuff = new byte[1024];
                            Thread.Sleep(10);

                            var thisActual = Receive(tempBuff, 0, tempBuff.Length);

                            if (thisActual > 0)
                            {
                                var temeCharDataBuff = new byte[thisActual];
                                System.Array.Copy(tempBuff, temeCharDataBuff, thisActual);
                                totalData.AddRange(temeCharDataBuff);
                            }
                            actual += thisActual;
                            //接收数据超时， 5秒
                            if ((DateTime.Now - TimeoutPoint).TotalSeconds >= 5)
                            {
                                // Ends the wait at the 5 second limit; the bytes collected so far
                                // are still passed to the IModbusDll.
                                SysLogger.Debug(string.Format("接收通讯资源(Port:{0})数据超时", m_CommResource.TcpServerPort));
                                break;
                            }
                            if (!IsRunning)
                                break;
                        }
                        #endregion  接收Socket返回的数据，此方法为不确定返回数据长度的接受方法
                        // Every read adds its count to both actual and totalData, so the length
                        // passed on equals the bytes collected.
                        int actualDataLength = actual;
                        int receiveBufferLength = 1024;
                        // m_Buffer keeps at least 1024 bytes and grows to fit a longer reply.
                        if (totalData.Count > receiveBufferLength)
                            receiveBufferLength = totalData.Count;
                        m_Buffer = new byte[receiveBufferLength];
                        System.Array.Copy(totalData.ToArray(), m_Buffer, totalData.Count);
                        if (actualDataLength > 0 && modbusDll.Gather(m_Buffer, actualDataLength, i))
                        {
                            DealEquipmentRestore(equipment);
                            // A decoded reply ends the retries for this request.
                            break;
                        }
                        else
                        {
                            GatherFailed(modbusDll, i);
                            DealEquipmentFailed(equipment);
                        }
                    }
                    else
                    {
                        // A failed write waits 200 ms before the next attempt and marks request,
                        // connection and device failed. Send has reconnected unless the failure
                        // was a timeout.
                        Thread.Sleep(200);
                        GatherFailed(modbusDll, i);
                        DealCommResourceFailed();
                        DealEquipmentFailed(equipment);
                    }
                }
                SysLogger.Info("Gather send data" + i.ToString() + " end " + equipment.Id);
            }

            //执行联动
            var signalIds = Repository.Instance.GetSignalIds(equipment.Id);
            SysLogger.Info("Gather do linkage " + equipment.Id);
            // Missing or disabled signals are skipped, and virtual signals enter their ReadProgram
            // with a null value. A script exception drops only that signal.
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
                        m_LuaLib.SetEquipmentId(equipment.Id);
                        m_LuaLib.SetValue(value);
                        m_LuaLib.DoString(signal.Id, signal.ReadProgram);
                        value = m_LuaLib.GetValue();
                    }
                    catch { continue; }
                }

                if (value == null)
                    continue;

                // rawValue is the channel value from before the ReadProgram, or null for a virtual
                // signal.
                SendDataPacket(equipment.Id, signalId, value, rawValue);
            }
            SysLogger.Info("Gather do linkage end " + equipment.Id);
        }

        /// <summary>
        /// A null buffer of length 0 records this index as failed in the IModbusDll.
        /// </summary>
        private void GatherFailed(IModbusDll modbusDll, int index)
        {
            modbusDll.Gather(null, 0, index);
        }

        /// <summary>
        /// Drops the current client, then calls AcceptSocket only when a client is already pending.
        /// With none pending it sleeps one second and leaves m_Socket null.
        /// </summary>
        private void Reconnect()
        {
            if (m_Socket != null)
            {
                try
                {
                    m_Socket.Disconnect(false);
                }
                catch { }
                m_Socket.Close();
                m_Socket = null;
            }
            try
            {
                if (m_TcpListener.Pending())
                {
                    m_Socket = m_TcpListener.AcceptSocket();
                    m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.SendTimeout, 1500);
                    m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReceiveTimeout, 1500);
                }
                else
                    Thread.Sleep(1000);
            }
            catch (Exception)
            {
            }
        }

        private bool Send(byte[] buffer, int offset, int size)
        {
            try
            {
                m_Socket.Send(buffer, offset, size, SocketFlags.None);
                return true;
            }
            catch (Exception ex)
            {
                // A send timeout keeps the client; any other error, including one from a null
                // socket, goes through Reconnect.
                if (ex is SocketException && ((SocketException)ex).SocketErrorCode == SocketError.TimedOut)
                    return false;

                //socket发送失败，重新连接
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
            catch (Exception ex)
            {

                // A timeout returns 0 and keeps the client, while other errors reconnect first.
                // The reading loop in Gather adds the 0 without change to its data.
                if (ex is SocketException && ((SocketException)ex).SocketErrorCode == SocketError.TimedOut)
                    return 0;
                Reconnect();
                return 0;
            }
        }

        /// <summary>
        /// Looks a signal up by name within the device of the latest Gather and returns its stored
        /// value, or null when no such signal exists.
        /// </summary>
        public string GetSignalValue(string signalName)
        {
            var signal = Repository.Instance.GetSignalByName(m_EquipmentId, signalName);
            if (signal == null)
                return null;
            return Repository.Instance.GetData(signal.EquipmentId, signal.Id);
        }

    }
}
