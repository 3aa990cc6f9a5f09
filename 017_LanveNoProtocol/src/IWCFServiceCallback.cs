using System.ServiceModel;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 文件说明：WCF服务接口回调协议接口
    /// </summary>
    public interface IWCFServiceCallback
    {
        /// <summary>
        /// 从服务端回调到客户端
        /// </summary>
        /// <param name="json">输入参数（JSON）</param>
        /// <returns>返回数据（JSON）</returns>
        [OperationContract]
        string Callback(string json);
    }
}
