/*
 * Holds the DataContext of menu and device tree nodes built by Common: display text, a
 * TreeNodeType code and, in Tag, the source DataRow.
 */
namespace LanveNo.AreaTool
{
    public class TreeNodeData
    {
        private string _TreeNodeText;
        public string TreeNodeText
        {
            get { return _TreeNodeText; }
            set { _TreeNodeText = value; }
        }
        private int _TreeNodeType;
        /// <summary>
        /// 树形结构节点的类型，0：模块菜单，1：二级菜单 2：仪器仪表 3：点
        /// </summary>
        public int TreeNodeType
        {
            get { return _TreeNodeType; }
            set { _TreeNodeType = value; }
        }
        /// <summary>
        /// Common stores a DataRow here in every case.
        /// </summary>
        private object _Tag;
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }
        public override string ToString()
        {
            return TreeNodeText;
        }
    }
}
