using System.ServiceModel;
using System.Data;

namespace LanveNo.Protocol
{
    /// <summary>
    /// 文件说明：WCF服务接口
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IWCFService
    {
        /// <summary>
        /// 检查性哪向证书 
        /// </summary>
        /// <param name="json">检查证书时需要的条件</param>
        /// <returns>确实的json</returns>
        [OperationContract]
        string CheckLicense(string json);

        /// <summary>
        /// 登陆因为传入的参数是json格式的 返也是json格式的
        /// </summary>
        /// <param name="json">从前台传过来的json</param>
        /// <returns>值json格式的</returns>
        [OperationContract]
        string Login(string json);

        /// <summary>
        /// 登出因为传入的参数是json格式的 返也是json格式的
        /// </summary>
        /// <param name="json">从前台传过来的json</param>
        /// <returns>值json格式的</returns>
        [OperationContract]
        string Logout(string json);

        /// <summary>
        /// 自定调用接口因为传入的参数是json格式的 返也是json格式的
        /// </summary>
        /// <param name="json">从前台传过来的json</param>
        /// <returns>值json格式的</returns>
        [OperationContract]
        string Custom(string json);      

        /// <summary>
        /// 自定调用接口因为传入的参数是json格式的 返也是json格式的
        /// </summary>
        /// <param name="json">从前台传过来的json</param>
        /// <returns>值json格式的</returns>
        [OperationContract]
        string Alive(string json);        

        /// <summary>
        /// 只要存在User和PassWord 就可以调用
        /// </summary>
        /// <param name="json">对应的要处理的数据</param>
        /// <returns>对应的statu</returns>
        [OperationContract]
        ResponseMessage QueryData(string json, out DataSet ds);

        /// <summary>
        /// 只要存在User和PassWord 就可以调用
        /// </summary>
        /// <param name="json">对应的要处理的数据</param>
        /// <returns>对应的statu</returns>
        [OperationContract]
        ResponseMessage QueryDataEx(string json, out byte[] ds);
    }

    /// <summary>
    /// 服务器类型
    /// </summary>
    public enum ServerType
    {
        /// <summary>
        /// 项目服务器
        /// </summary>
        ProjectServer = 0,

        /// <summary>
        /// 城市服务器
        /// </summary>
        CityServer = 1,

        /// <summary>
        /// 集团服务器
        /// </summary>
        GroupServer = 2
    }
}
