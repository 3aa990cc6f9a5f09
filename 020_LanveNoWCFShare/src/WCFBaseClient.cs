/*
 * Wraps one channel to the central service over a basic HTTP binding, created once and reused for
 * every call. Request builds each outgoing message and copies TokenID into it, so Login must come
 * first; calls made before Login or after Logout carry a null token. Every reply's error code goes
 * through Check, so callers only ever receive results from successful replies.
 */
using System;
using System.Configuration;
using System.Data;
using System.ServiceModel;
using LanveNo.Common;
using LanveNo.Protocol;
using LanveNo.Utils;

namespace LanveNo.WCFShare
{
    /// <summary>
    /// 中心服务(IWCFService)的客户端：登录取得令牌，每次调用以操作名(MsgCode)和JSON消息体发出请求，
    /// 应答的错误码以CustomException抛出。服务地址取自配置appSettings的"CenterServer"。
    /// </summary>
    public class WCFBaseClient : IDisposable
    {
        private readonly ChannelFactory<IWCFService> factory;
        private readonly IWCFService channel;

        public WCFBaseClient() : this(ConfigurationManager.AppSettings["CenterServer"])
        {
        }

        public WCFBaseClient(string address)
        {
            // Raises the reply size limit to int.MaxValue so large query results, such as
            // DataSets, are not rejected by the binding's default limit.
            BasicHttpBinding binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            factory = new ChannelFactory<IWCFService>(binding, new EndpointAddress(address));
            channel = factory.CreateChannel();
        }

        /// <summary>
        /// 登录令牌，登录前为null
        /// </summary>
        public string TokenID { get; private set; }

        public LoginResponseMessage Login(string loginName, string password)
        {
            LoginRequestMessage request = new LoginRequestMessage { LoginName = loginName, Password = password, MachineName = Environment.MachineName };
            LoginResponseMessage response = Json.JsonStringTo<LoginResponseMessage>(channel.Login(Json.ObjToJsonString(request)));
            Check(response.ErrorCode, response.ErrorMessage);
            // The token is stored only after Check passes, so a failed login keeps the previous
            // token.
            TokenID = response.TokenID;
            return response;
        }

        public void Logout()
        {
            LogoutResponseMessage response = Json.JsonStringTo<LogoutResponseMessage>(channel.Logout(Json.ObjToJsonString(new LogoutRequestMessage { TokenID = TokenID })));
            Check(response.ErrorCode, response.ErrorMessage);
            // The token is cleared only after a successful logout; on error it is kept.
            TokenID = null;
        }

        public T Custom<T>(string operation, object arg)
        {
            ResponseMessage response = Json.JsonStringTo<ResponseMessage>(channel.Custom(Request(operation, arg)));
            Check(response.ErrorCode, response.ErrorMessage);
            // The payload is a second JSON string inside the response and is deserialized here as
            // T.
            return Json.JsonStringTo<T>(response.JsonData);
        }

        public DataSet QueryData(string operation, object arg = null)
        {
            DataSet ds;
            // The DataSet comes back as an out parameter beside the response, not inside JsonData.
            ResponseMessage response = channel.QueryData(Request(operation, arg), out ds);
            Check(response.ErrorCode, response.ErrorMessage);
            return ds;
        }

        /// <summary>
        /// 数据集以字节(CommonHelper.DataSetToBytes)传回
        /// </summary>
        public DataSet QueryDataEx(string operation, object arg)
        {
            byte[] ds;
            ResponseMessage response = channel.QueryDataEx(Request(operation, arg), out ds);
            Check(response.ErrorCode, response.ErrorMessage);
            // A null byte array yields null rather than an empty DataSet.
            return ds == null ? null : CommonHelper.BytesToDataSet(ds);
        }

        public void Dispose()
        {
            // Abort tears down the factory and its channel at once, without a graceful close.
            factory.Abort();
        }

        private string Request(string operation, object arg)
        {
            // arg is serialized on its own and nested as a string in JsonData, so the request is
            // JSON inside JSON; MsgTime is the client's local time.
            RequestMessage request = new RequestMessage { TokenID = TokenID, MsgCode = operation, MsgTime = DateTime.Now, JsonData = Json.ObjToJsonString(arg) };
            return Json.ObjToJsonString(request);
        }

        private static void Check(int errorCode, string message)
        {
            if (errorCode != (int)SysErrorCode.NoError)
                throw new CustomException((SysErrorCode)errorCode, message);
        }
    }
}
