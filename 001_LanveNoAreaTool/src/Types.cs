using System.Collections.Generic;

namespace LanveNo.AreaTool
{
    /// <summary>Node kinds of the menu trees Common builds (TreeNodeData.TreeNodeType).</summary>
    public enum TreeNodeType { MenuType = 1, LogicEquipType = 2 }

    /// <summary>Signal value types (Signal.ValueType, the Tags of cbValueType).</summary>
    public static class EquipmentSignalValueType
    {
        public const int Value_Switch = 1, Value_Analog = 2, Value_MultiSwitch = 3;
    }

    /// <summary>Combo item: value ID, text Name.</summary>
    public class ItemData
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }

    /// <summary>Site variants chosen by SysParamter CompanyCode (the code does not fix the numbers; 1 is its default).</summary>
    public enum Company { VellaTo = 1, GarbeDor = 2, SelveTia = 3 }
}

namespace LanveNo.AreaTool.Controls
{
    /// <summary>Checkable menu node (Common.GetLogicEquipmentTree).</summary>
    public class TreeModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool IsExpanded { get; set; }
        public bool IsChecked { get; set; }
        public TreeModel Parent { get; set; }
        public List<TreeModel> Children { get; set; }
    }
}

// Namespaces the given code imports without using anything from them.
namespace LanveNo.AreaTool.ComLogic { }
namespace LanveNo.Lib { }
