/*
 * Returns a fixed display name for the OPC test module.
 */
using LanveNo.DllBase;

namespace LanveNo.DllTest
{
    public class ModuleOPC : IDll
    {
        public string GetName()
        {
            return "OPC测试模块";
        }
    }
}
