/*
 * Tests the Json helpers, CustomException's messages and TCPClient against a loopback listener.
 * LoopbackClient overrides the receive step to queue the raw bytes. The constructor calls
 * TestSetup.Init, which runs TestSetup's static logging setup first.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using LanveNo.Model;
using LanveNo.Protocol;
using LanveNo.Utils;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;
using Xunit;

namespace LanveNo.Tests
{
    /// <summary>
    /// A TCPClient whose receive step only queues the buffer, so the tests see exactly the bytes
    /// sent.
    /// </summary>
    public class LoopbackClient : TCPClient
    {
        protected override void ResolveReceiveData(byte[] buffer)
        {
            receiveQueue.Enqueue(buffer);
        }
    }

    public class UtilsTests
    {
        public UtilsTests()
        {
            // Init is empty; calling it makes TestSetup's static constructor run.
            TestSetup.Init();
        }

        [Fact]
        public void JsonRoundTripsAModelAndAMessage()
        {
            var resource = new CommResource { Id = "c1", Name = "link", Protocal = 20, TcpServerPort = 502, IsTcpServer = true };
            CommResource back = Json.JsonStringTo<CommResource>(Json.ObjToJsonString(resource));
            Assert.Equal("link", back.Name);
            Assert.Equal(502, back.TcpServerPort);
            Assert.True(back.IsTcpServer);

            var request = new RequestMessage { MsgCode = "GetSignal", JsonData = "{}" };
            // The message id must survive the round trip.
            Assert.Equal(request.MsgID, Json.JsonStringTo<RequestMessage>(Json.ObjToJsonString(request)).MsgID);

            Hashtable table = Json.JsonStringToHashtable("{\"a\":1,\"b\":\"x\"}");
            Assert.Equal("x", table["b"]);
            Assert.Contains("\"b\":\"x\"", Json.HashtableToJsonString(table));
            // The JSON object is wrapped in a root element with the given name.
            Assert.Equal("<r><a>1</a></r>", Json.DeserializeXmlNode("{\"a\":1}", "r").OuterXml);
        }

        [Fact]
        public void JsonNullGivesDefaultAndBadTextThrows()
        {
            Assert.Null(Json.JsonStringTo<CommResource>(null));
            // Truncated JSON must throw, not return a default value.
            Assert.ThrowsAny<Exception>(() => Json.JsonStringTo<CommResource>("{\"Name\":"));
        }

        [Fact]
        public void CustomExceptionCarriesTheMessageOfItsCode()
        {
            // With the invariant culture, a code's message is the one checked below.
            var ex = new CustomException(SysErrorCode.UserInfoError, CultureInfo.InvariantCulture);
            Assert.Equal(SysErrorCode.UserInfoError, ex.ErrorCode);
            Assert.Equal("用户名或密码错误", ex.Message);
            Assert.Equal("角色名称已存在", new CustomException(SysErrorCode.RoleNameExist, CultureInfo.InvariantCulture).Message);
        }

        [Fact]
        public void TcpClientReceivesFromALoopbackServerAndSeesItClose()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            var received = new ManualResetEvent(false);
            var closed = new ManualResetEvent(false);
            byte[] data = null;

            LoopbackClient client = PolicyInjection.Create<LoopbackClient>();
            client.OnReceive += (s, bytes) => { data = bytes; received.Set(); };
            client.OnDisConnect += (s, msg) => closed.Set();
            // The connection waits in the listener's backlog, so Connect can succeed before
            // AcceptSocket runs.
            Assert.True(client.Connect("127.0.0.1", port));
            using (Socket peer = listener.AcceptSocket())
            {
                peer.Send(new byte[] { 1, 3, 2, 0, 7 });
                Assert.True(received.WaitOne(5000));
                Assert.Equal(new byte[] { 1, 3, 2, 0, 7 }, data);
                // Shutting down the peer must make the client raise OnDisConnect within the
                // five-second wait.
                peer.Shutdown(SocketShutdown.Both);
            }
            Assert.True(closed.WaitOne(5000));
            listener.Stop();
        }

        [Fact]
        public void TcpClientConnectFailsWhenNothingListens()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // The listener is stopped right away so nothing listens on the free port it found.
            listener.Stop();

            LoopbackClient client = PolicyInjection.Create<LoopbackClient>();
            // The failed connection shows up as false from Connect and Connected.
            Assert.False(client.Connect("127.0.0.1", port));
            Assert.False(client.Connected);
        }
    }
}
