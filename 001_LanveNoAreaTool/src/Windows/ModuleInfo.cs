/*
 * Pairs a module's name with a caption, and the caption serves as its text form.
 */
using System.Windows;
using System.Windows.Controls;

namespace LanveNo.AreaTool.Windows
{
    public class ModuleInfo
    {
        public string ModuleName { get; set; }

        public string ModuleCaption { get; set; }

        /// <summary>
        /// Returns null while ModuleCaption is unset.
        /// </summary>
        public override string ToString()
        {
            return this.ModuleCaption;
        }
    }
}
