// Stand-in for the central server behind IWCFService (not in this tree): self-hosted over
// BasicHttpBinding on 127.0.0.1. Login gives a new token to any user; CheckLicense always refuses;
// Custom, QueryData and QueryDataEx answer, for a signed-in token, from the replies its caller set
// per operation name (an operation without one answers InterfaceNotExists), and keep every request
// that arrived so the caller can check it.
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using LanveNo.Common;
using LanveNo.Protocol;
using LanveNo.Utils;

namespace CenterServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class CenterServer : IWCFService
    {
        private readonly Dictionary<string, object> replies = new Dictionary<string, object>();
        private readonly HashSet<string> tokens = new HashSet<string>();

        /// <summary>
        /// The requests that arrived, in order.
        /// </summary>
        public readonly List<RequestMessage> Requests = new List<RequestMessage>();

        /// <summary>
        /// Hosts a new stand-in at address, e.g. http://127.0.0.1:8733/LanveNo.
        /// </summary>
        public static ServiceHost Open(string address, out CenterServer server)
        {
            server = new CenterServer();
            ServiceHost host = new ServiceHost(server);
            host.AddServiceEndpoint(typeof(IWCFService), new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, address);
            host.Open();
            return host;
        }

        /// <summary>
        /// The reply to an operation: an object (sent as JSON), a DataSet, or a SysErrorCode.
        /// </summary>
        public void SetReply(string operation, object reply)
        {
            lock (replies)
                replies[operation] = reply;
        }

        public string CheckLicense(string json)
        {
            return Json.ObjToJsonString(new LicenseResponseMessage { ErrorCode = (int)SysErrorCode.ServerUnauthorized });
        }

        public string Login(string json)
        {
            LoginRequestMessage request = Json.JsonStringTo<LoginRequestMessage>(json);
            string token = Guid.NewGuid().ToString("N");
            lock (tokens)
                tokens.Add(token);
            return Json.ObjToJsonString(new LoginResponseMessage { TokenID = token, UserName = request.LoginName });
        }

        public string Logout(string json)
        {
            LogoutRequestMessage request = Json.JsonStringTo<LogoutRequestMessage>(json);
            lock (tokens)
                return Json.ObjToJsonString(new LogoutResponseMessage { ErrorCode = tokens.Remove(request.TokenID ?? "") ? 0 : (int)SysErrorCode.ClientTokenIDError });
        }

        public string Alive(string json)
        {
            return Json.ObjToJsonString(new AliveResponseMessage());
        }

        public string Custom(string json)
        {
            object reply;
            ResponseMessage response = Answer(json, out reply);
            if (response.ErrorCode == 0)
                response.JsonData = Json.ObjToJsonString(reply);
            return Json.ObjToJsonString(response);
        }

        public ResponseMessage QueryData(string json, out DataSet ds)
        {
            object reply;
            ResponseMessage response = Answer(json, out reply);
            ds = reply as DataSet;
            return response;
        }

        public ResponseMessage QueryDataEx(string json, out byte[] ds)
        {
            object reply;
            ResponseMessage response = Answer(json, out reply);
            ds = reply is DataSet ? CommonHelper.DataSetToBytes((DataSet)reply) : null;
            return response;
        }

        private ResponseMessage Answer(string json, out object reply)
        {
            RequestMessage request = Json.JsonStringTo<RequestMessage>(json);
            lock (Requests)
                Requests.Add(request);
            ResponseMessage response = new ResponseMessage { TokenID = request.TokenID, MsgID = request.MsgID, MsgCode = request.MsgCode, MsgTime = DateTime.Now };
            reply = null;
            bool known;
            lock (tokens)
                known = tokens.Contains(request.TokenID ?? "");
            lock (replies)
            {
                if (!known)
                    response.ErrorCode = (int)SysErrorCode.ClientTokenIDError;
                else if (!replies.TryGetValue(request.MsgCode ?? "", out reply))
                    response.ErrorCode = (int)SysErrorCode.InterfaceNotExists;
                else if (reply is SysErrorCode)
                    response.ErrorCode = (int)(SysErrorCode)reply;
            }
            if (response.ErrorCode != 0)
                response.ErrorMessage = ResourcesManager.GetString(((SysErrorCode)response.ErrorCode).ToString(), null);
            return response;
        }
    }
}
