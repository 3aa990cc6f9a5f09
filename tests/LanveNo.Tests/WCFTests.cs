/*
 * Runs a real CenterServer over WCF and calls it through a logged-in WCFBaseClient and a
 * WCFCustomMethod wrapped by PolicyInjection. In each test, SetReply primes a canned reply for an
 * operation code. The test then calls the typed method and checks both the converted result and
 * the RequestMessage the server recorded. The constructor's order matters: the host opens, the
 * client connects and logs in, and only then is the wrapper built. Dispose releases the client
 * before it closes the host.
 */
using System;
using System.Data;
using System.Linq;
using System.ServiceModel;
using LanveNo.Protocol;
using LanveNo.WCFShare;
using Microsoft.Practices.EnterpriseLibrary.PolicyInjection;
using Xunit;

namespace LanveNo.Tests
{
    public class WCFTests : IDisposable
    {
        private readonly ServiceHost host;
        private readonly CenterServer.CenterServer server;
        private readonly WCFBaseClient client;
        private readonly WCFCustomMethod method;

        public WCFTests()
        {
            TestSetup.Init();
            // IOServerTests.FreePort supplies a port that is free at that moment, so each test
            // instance hosts at its own address.
            string address = string.Format("http://127.0.0.1:{0}/LanveNo", IOServerTests.FreePort());
            host = CenterServer.CenterServer.Open(address, out server);
            client = new WCFBaseClient(address);
            // The login must happen before any custom call, because the first test expects every
            // request to carry the client's TokenID.
            client.Login("admin", "secret");
            // as the program gets it: its [Logger] (an AOPObject) runs through PolicyInjection
            method = (WCFCustomMethod)PolicyInjection.Wrap(typeof(WCFCustomMethod), new WCFCustomMethod(client));
        }

        public void Dispose()
        {
            client.Dispose();
            host.Close();
        }

        [Fact]
        public void CustomCallSendsOperationAndPayloadAndReturnsTheTypedReply()
        {
            server.SetReply("GetEquipmentDataInfo", new LanveNo.Model.Equipment { Id = "e1", Name = "电表", CommDelay = 5 });
            LanveNo.Model.Equipment equipment = method.GetEquipmentDataInfo("e1");
            Assert.Equal("电表", equipment.Name);
            Assert.Equal(5, equipment.CommDelay);
            RequestMessage request = server.Requests.Last();
            Assert.Equal("GetEquipmentDataInfo", request.MsgCode);
            // The argument travels as JSON, so the plain string e1 arrives as a quoted JSON string
            // literal.
            Assert.Equal("\"e1\"", request.JsonData);
            Assert.Equal(client.TokenID, request.TokenID);
        }

        [Fact]
        public void QueryCallsReturnTheDataSet()
        {
            var ds = new DataSet("ds");
            ds.Tables.Add("Dictionary").Columns.Add("Name");
            ds.Tables[0].Rows.Add("报警级别");
            server.SetReply("GetDictionary", ds);
            // One DataSet serves two operations, one taking no argument and one taking a user id,
            // so both query shapes are checked for a round trip to a DataSet.
            server.SetReply("GetUserMeunDataByUserID", ds);
            Assert.Equal("报警级别", method.GetDictionary().Tables[0].Rows[0]["Name"]);
            Assert.Equal("报警级别", method.GetUserMeunDataByUserID("u1").Tables[0].Rows[0]["Name"]);
            Assert.Equal("\"u1\"", server.Requests.Last().JsonData);
        }

        [Fact]
        public void ServerErrorsComeBackAsCustomException()
        {
            // This reply is an error code rather than an object. The wrapped call surfaces it as a
            // CustomException that carries the same ErrorCode and its message text.
            server.SetReply("GetModuleByName", SysErrorCode.ObjectNotExists);
            var ex = Assert.Throws<CustomException>(() => method.GetModuleByName("地图"));
            Assert.Equal(SysErrorCode.ObjectNotExists, ex.ErrorCode);
            Assert.Equal("对象不存在", ex.Message);
        }
    }
}
