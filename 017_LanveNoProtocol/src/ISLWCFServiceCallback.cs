/*
 * WCF callback contract: the service pushes one-way JSON strings to clients.
 */
using System.ServiceModel;

namespace LanveNo.Protocol
{
    public interface ISLWCFServiceCallback
    {
        [OperationContractAttribute(IsOneWay = true)]
        void Callback(string json);
    }
}
