/*
 * Provides two signal value lookups for scripts; each returns the string "0" for any input.
 */
using LanveNo.BLL;

namespace LanveNo.AreaTool.Windows
{
    public class LuaLib
    {
        public string GetSignalValue(string id)
        {
            return "0";
        }

        public string GetSignalValue2(string id, string id2)
        {
            return "0";
        }
    }
}
