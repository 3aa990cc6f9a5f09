/*
 * Outgoing CustomMessage that gets a new message ID when constructed.
 */
using System;
using System.Runtime.Serialization;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 发出的请求消息
    /// </summary>
    [DataContract]
    public class RequestMessage : CustomMessage
    {
        public RequestMessage() : base()
        {
            // "N" gives 32 hex digits with no hyphens.
            this.MsgID = Guid.NewGuid().ToString("N");
        }
    }
}
