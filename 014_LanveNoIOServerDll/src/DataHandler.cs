/*
 * Raises one event per packet taken from the inherited Handler_T queue, on the queue's worker
 * thread. App puts packets here directly and passes this instance to each poll handler it creates.
 * Subscribing, unsubscribing and raising all share m_EventHandlerLock.
 */
using System;
using LanveNo.Protocol;
using LanveNo.Utils;
using LanveNo.AOP;

namespace LanveNo.IOServerDll
{
    [Logger]
    public class DataHandler : Handler_T<Object>
    {
        /// <summary>
        /// 数据接收事件
        /// </summary>
        private event DataReceivedEventHandler m_DataReceived;

        /// <summary>
        /// 通信接收事件
        /// </summary>
        private event CommunicationReceivedEventHandler m_CommunicationReceived;

        /// <summary>
        /// 通信资源接收事件
        /// </summary>
        private event CommResourceReceivedEventHandler m_CommResourceReceived;

        /// <summary>
        /// 事件句柄锁
        /// </summary>
        private object m_EventHandlerLock;

        public DataHandler()
        {
            m_DataReceived = null;
            m_CommunicationReceived = null;
            m_CommResourceReceived = null;

            m_EventHandlerLock = new object();
        }

        #region 事件

        /// <summary>
        /// 数据接收事件
        /// </summary>
        public event DataReceivedEventHandler DataReceived
        {
            add
            {
                // Locking here and in Handle means add and remove wait until any event call in
                // progress has finished.
                lock (m_EventHandlerLock)
                {
                    m_DataReceived += value;
                }
            }

            remove
            {
                lock (m_EventHandlerLock)
                {
                    m_DataReceived -= value;
                }
            }
        }

        /// <summary>
        /// 通信接收事件
        /// </summary>
        public event CommunicationReceivedEventHandler CommunicationReceived
        {
            add
            {
                lock (m_EventHandlerLock)
                {
                    m_CommunicationReceived += value;
                }
            }

            remove
            {
                lock (m_EventHandlerLock)
                {
                    m_CommunicationReceived -= value;
                }
            }
        }

        /// <summary>
        /// 通信资源接收事件
        /// </summary>
        public event CommResourceReceivedEventHandler CommResourceReceived
        {
            add
            {
                lock (m_EventHandlerLock)
                {
                    m_CommResourceReceived += value;
                }
            }

            remove
            {
                lock (m_EventHandlerLock)
                {
                    m_CommResourceReceived -= value;
                }
            }
        }

        #endregion

        /// <summary>
        /// 按数据包类型触发相应的接收事件。
        /// </summary>
        /// <param name="t"></param>
        protected override void Handle(object t)
        {
            // Types are tested in the order DataPacket, CommunicationPacket, CommResourcePacket;
            // any other object is dropped without notice. Each event is raised while the lock is
            // held, so a slow subscriber delays every later packet and every subscription change.
            if (t is DataPacket)
            {
                DataPacket packet = (DataPacket)t;

                lock (m_EventHandlerLock)
                {
                    if (m_DataReceived != null)
                    {
                        m_DataReceived(packet);
                    }
                }
            }
            else if (t is CommunicationPacket)
            {
                CommunicationPacket packet = (CommunicationPacket)t;

                lock (m_EventHandlerLock)
                {
                    if (m_CommunicationReceived != null)
                    {
                        m_CommunicationReceived(packet);
                    }
                }
            }
            else if (t is CommResourcePacket)
            {
                CommResourcePacket packet = (CommResourcePacket)t;

                lock (m_EventHandlerLock)
                {
                    if (m_CommResourceReceived != null)
                    {
                        m_CommResourceReceived(packet);
                    }
                }
            }
        }
    }
}
