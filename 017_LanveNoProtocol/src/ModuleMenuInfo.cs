/*
 * Holds one module name string behind a plain get/set property.
 */
using LanveNo.Model;

namespace LanveNo.Protocol
{
    public class ModuleMenuInfo
    {
        private string m_ModuleName;
        public string ModuleName { get => m_ModuleName; set => m_ModuleName = value; }
    }
}
