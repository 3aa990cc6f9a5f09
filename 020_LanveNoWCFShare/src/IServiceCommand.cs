/*
 * Declares a WCF contract that sends a message code and JSON text and receives a string reply.
 */
using System;
using System.ServiceModel;

namespace LanveNo.WCFShare
{
    [ServiceContract]
    public interface IServiceCallbackCommand
    {
        /// <summary>
        /// Without OperationContract, WCF does not expose this event to remote callers.
        /// </summary>
        event EventHandler DisposeHandler;

        [OperationContract]
        string CallbackCommand(string MsgCode, string jsondata);
    }

    public delegate void OnClientCloseEvent(object sender, int CloseState);
}
