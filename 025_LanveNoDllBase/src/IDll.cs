/*
 * Root driver interface, which IModbusDll extends with its polling operations.
 */
namespace LanveNo.DllBase
{
    /// <summary>
    /// 设备驱动接口：IO服务从Dll目录按类名加载实现此接口的类
    /// </summary>
    public interface IDll
    {
        string GetName();
    }
}
