/*
 * Holds what a signal-tree TreeViewItem carries in its DataContext: display text, the source
 * DataRow, a node type and whether the node may be dragged. InitSignalTree sets NodeType to -1 for
 * a communication resource, 0 for equipment and 1 for a signal.
 */
using System;
using System.Data;
namespace LanveNo.AreaTool
{
    /// <summary>
    /// 节点信息
    /// </summary>
    public class NodeInfo
    {
        private string _NodeText;
        /// <summary>
        /// 节点名称
        /// </summary>
        public string NodeText
        {
            get { return _NodeText; }
            set { _NodeText = value; }
        }
        private DataRow _DataRow;
        /// <summary>
        /// 节点对应的数据
        /// </summary>
        public DataRow DataRow
        {
            get { return _DataRow; }
            set { _DataRow = value; }
        }
        private Type _DataType;
        /// <summary>
        /// 节点对应的类型
        /// </summary>
        public Type DataType
        {
            get { return _DataType; }
            set { _DataType = value; }
        }
        private int _NodeType;
        /// <summary>
        /// 节点类型
        /// </summary>
        public int NodeType
        {
            get { return _NodeType; }
            set { _NodeType = value; }
        }
        private bool _IsDrag;
        /// <summary>
        /// 是否可以拖
        /// </summary>
        public bool IsDrag
        {
            get { return _IsDrag; }
            set { _IsDrag = value; }
        }

        /// <summary>
        /// Returning NodeText lets the node show its text wherever it is displayed as an object.
        /// </summary>
        public override string ToString()
        {
            return NodeText;
        }
    }
}
