/*
 * Fills WPF TreeView controls, or a list of TreeModel objects, from the menu, equipment,
 * logic-device and signal tables read through the LanveNo.BLL classes. Each TreeView builder
 * clears the control, reads the tables it needs up front, and then walks them with
 * DataTable.Select filters. Recursive helpers nest menus by MenuParentID, equipment is attached to
 * the menu or communication resource whose ID it stores, and signals are attached to their
 * equipment. Every TreeViewItem carries a TreeNodeData or NodeInfo in DataContext that keeps the
 * source DataRow with the node. The InitSignalTree overload that takes proName keeps its tables in
 * static fields, so they are loaded on first use and reused afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanveNo.BLL;
using System.Data;
using System.Windows.Controls;

namespace LanveNo.AreaTool
{
    /// <summary>
    /// The three cached tables are the only state. The TreeView methods must run on the thread that
    /// owns the control, as WPF controls require.
    /// </summary>
    public static class Common {

        /// <summary>
        /// 构建TreeView控件的数据，建立菜单树，模块（大标题）--主菜单--子菜单，子菜单下可能有仪器仪表，每个仪表又有相应的点
        /// </summary>
        /// <param name="moduleName">模块名称 根据传入的模块名称ModuleName 建立树</param>
        /// <param name="tv">要进行赋值的TreeView，方法中要对其进行赋值</param>
        /// <param name="ExcludeMenuID">要排除的菜单</param>
        /// <param name="ModuleTypes">模块类型，要获取菜单的模块类型(1:武备状态),为空时获取所有模块菜单，可多个查找用,隔开</param>
        /// <param name="ShowEquipment">是否显示仪器</param>
        /// <param name="ShowSignal">是否显示点</param>
        public static void InitMenuTree(string moduleName, TreeView tv, string ExcludeMenuID, string ModuleTypes,bool ShowEquipment, bool ShowSignal)
        {
            LanveNo.BLL.Module moduleBll = new LanveNo.BLL.Module();
            LanveNo.BLL.ModuleMenu menuBll = new LanveNo.BLL.ModuleMenu();
            System.Data.DataSet moduleds = null;     //获取模块中的菜单
            tv.Items.Clear();  //清空tv中的项集合
            tv.Items.Refresh();

            // BeginInit and EndInit bracket the whole fill, so the control treats every addition
            // below as one initialization batch.
            tv.BeginInit(); 

            //模块信息（默认显示中文）
            moduleds = moduleBll.GetModuleData("zh-CN", ModuleTypes);//默认额加载简体中文的模块菜单

            // Each table stays null unless its flag is set, and BuildMenu treats null as "add
            // none". Signals hang only under equipment nodes, so ShowSignal without ShowEquipment
            // shows no signals.
            DataTable dtEquipment = null;
            DataTable dtSignal = null;
            if (ShowEquipment)  //显示仪表
            {
                LanveNo.BLL.Equipment tkequipment = new LanveNo.BLL.Equipment();
                DataSet ds = tkequipment.GetAllList();
                // Setting PrimaryKey adds a unique constraint on Id, so this assignment throws if
                // the loaded table already holds a duplicate Id.
                dtEquipment = ds.Tables[0];
                //设定主键，否则Merge会数据重复
                dtEquipment.PrimaryKey = new DataColumn[1] { dtEquipment.Columns["Id"]};
            }
            if (ShowSignal) //是否显示信号
            {
                LanveNo.BLL.Signal tksignal = new LanveNo.BLL.Signal();
                DataSet ds = tksignal.GetSignalBasicInfo();
                dtSignal = ds.Tables[0];
            }
            DateTime t11 = DateTime.Now;
            if (string.IsNullOrWhiteSpace(moduleName)) //如果没有传递模块名称，把所有模块菜单都显示出来
            {
                //菜单信息系统全菜单
                System.Data.DataSet menuds = menuBll.GetList(string.Empty);
                // For example, modules B (type 1), A (type 2) and C (type 1) come out as B, C,
                // then A, because type 1 rows sorted by caption go first and the other types
                // follow.
                DataRow[] dr = moduleds.Tables[0].Select("ModuleType=1", "ModuleCaption"); //首先置顶类型为1的模块，即武备状态模块，及基本操作
                foreach (DataRow drmodule in dr) //武备状态模块
                {
                    //模块中文名称
                    string ModuleCaption = drmodule["ModuleCaption"].ToString();
                    TreeNodeData node = new TreeNodeData();
                    node.TreeNodeText = ModuleCaption;
                    // Type 0 marks a module node. Menus use 1, equipment 2 and signals 3, as
                    // TreeNodeType documents.
                    node.TreeNodeType = 0;
                    // Tag keeps the module's DataRow, so the row behind the node stays reachable
                    // from DataContext.
                    node.Tag = drmodule;
                    TreeViewItem tviModule = new TreeViewItem();
                    tviModule.Header = node.TreeNodeText;
                    tviModule.DataContext = node;
                    // An empty parent ID means BuildMenu starts with the menus whose
                    // MenuParentID is empty or null.
                    BuildMenu(tviModule, menuds.Tables[0], string.Empty, drmodule["ModuleName"].ToString(), ExcludeMenuID,dtEquipment,dtSignal);
                    tv.Items.Add(tviModule); //最后将模块的菜单集合添加到树菜单中(武备模块的树数据已经完成赋值)
                }
                // The other types follow, also ordered by ModuleCaption, and the body repeats the
                // one above.
                dr = moduleds.Tables[0].Select("ModuleType<>1", "ModuleCaption"); //添加其他类型的模块
                foreach (DataRow drmodule in dr) //其他模块
                {
                    //模块中文名称
                    string ModuleCaption = drmodule["ModuleCaption"].ToString();
                    TreeNodeData node = new TreeNodeData();
                    node.TreeNodeText = ModuleCaption;
                    node.TreeNodeType = 0;
                    node.Tag = drmodule;
                    TreeViewItem tviModule = new TreeViewItem();
                    tviModule.Header = node.TreeNodeText;
                    tviModule.DataContext = node;
                    BuildMenu(tviModule, menuds.Tables[0], string.Empty, drmodule["ModuleName"].ToString(), ExcludeMenuID, dtEquipment, dtSignal);
                    tv.Items.Add(tviModule); //最后将模块的菜单集合添加到树菜单中
                }
            }
            else
            {
                // Only the named module's menus are loaded and no module node is made, so that
                // module's root menus become the top-level items.
                System.Data.DataSet menuds = menuBll.GetListByModule(moduleName);
                //构建武备模块的一级菜单,即主菜单
                DataRow[] drM0 = menuds.Tables[0].Select(string.Format("ModuleName ='{0}' and ISNULL(MenuParentID,'')=''", moduleName), "MenuName ASC");
                foreach (DataRow drM0row in drM0)
                {
                    string menuID = drM0row["MenuID"].ToString();
                    // A skipped root loses its whole subtree, since BuildMenu is never called for
                    // it. A null ExcludeMenuID excludes nothing, because the ToString of a row
                    // value never returns null.
                    if (menuID == ExcludeMenuID)
                    {
                        continue;
                    }
                    TreeNodeData node = new TreeNodeData();
                    node.TreeNodeText = drM0row["MenuName"].ToString();
                    node.TreeNodeType = 1;
                    node.Tag = drM0row;
                    TreeViewItem tviModule = new TreeViewItem();
                    tviModule.Header = node.TreeNodeText;
                    tviModule.DataContext = node;
                    // BuildMenu is never called with an empty parent in this branch, so equipment
                    // whose ModuleMenuID is empty does not appear.
                    BuildMenu(tviModule, menuds.Tables[0], drM0row["MenuID"].ToString(), moduleName, ExcludeMenuID, dtEquipment, dtSignal);
                    tv.Items.Add(tviModule);
                }
            }
            // Closes the batch that BeginInit opened above.
            tv.EndInit();

            
            DateTime t2 = DateTime.Now;
            TimeSpan ts = t2 - t11;
            tv.Items.Refresh();  //刷新一下树
            //设置tv的节点展开状态
            foreach (TreeViewItem item in tv.Items)
            {
                // Only top-level items are expanded, and deeper levels stay collapsed until
                // opened.
                item.IsExpanded = true;
            }
        }
        /// <summary>
        /// 构建某个模块的菜单树
        /// </summary>
        /// <param name="tvi">要添加到的树节点</param>
        /// <param name="moduletable">模块菜单表</param>
        /// <param name="MenuParentID"></param>
        /// <param name="ModuleName"></param>
        /// <param name="ExcludeMenuID"></param>
        /// <param name="dtEquipment"></param>
        /// <param name="dtSignal"></param>
        private static void BuildMenu(TreeViewItem tvi, DataTable moduletable, string MenuParentID, string ModuleName, string ExcludeMenuID,DataTable dtEquipment,DataTable dtSignal)
        {
            // Under tvi it adds, in this order, the equipment stored against MenuParentID (each
            // with its signals), then the child menus of MenuParentID within ModuleName, recursing
            // into each child. Equipment therefore always precedes submenus at the same level.
            if (dtEquipment != null)
            {
                // For example, with parent M1 and equipment rows whose ModuleMenuID is M1, M2 and
                // M1, only the two M1 rows are taken, ordered by Name. With an empty parent, only
                // rows whose ModuleMenuID equals the empty string match.
                DataRow[] drEquipment = dtEquipment.Select(string.Format("ModuleMenuID='{0}'", MenuParentID), "Name ASC");
                foreach (DataRow dreq in drEquipment) //仪表集合
                {
                    //仪表
                    TreeNodeData nodeE = new TreeNodeData();
                    nodeE.TreeNodeText = dreq["Name"].ToString();
                    nodeE.TreeNodeType = 2;
                    nodeE.Tag = dreq;
                    TreeViewItem tviE = new TreeViewItem();
                    tviE.DataContext = nodeE;
                    tviE.Header = nodeE.TreeNodeText;

                    tvi.Items.Add(tviE); //添加到其父级树节点下面

                    // Signals are found per equipment row by matching EquipmentId against that
                    // row's Id, and they go under the equipment node, not under the menu.
                    if (dtSignal != null)
                    {
                        //仪表下面的点
                        DataRow[] drsignal = dtSignal.Select(string.Format("EquipmentId='{0}'", dreq["Id"].ToString()));

                        foreach (DataRow drsRow in drsignal)
                        {
                            TreeNodeData nodesig = new TreeNodeData();
                            nodesig.TreeNodeText = drsRow["Name"].ToString();
                            nodesig.TreeNodeType = 3;
                            nodesig.Tag = drsRow;

                            TreeViewItem tvesig = new TreeViewItem();
                            tvesig.DataContext = nodesig;
                            tvesig.Header = nodesig.TreeNodeText;
                            tviE.Items.Add(tvesig); //添加到仪表树节点下面
                        }

                        
                    }
                }
            }
           
            // A null MenuParentID counts as empty, as for the roots of a single module, so root
            // menus stored with a null parent are found when MenuParentID is empty.
            DataRow[] drM1 = moduletable.Select(string.Format("ModuleName ='{0}' and ISNULL(MenuParentID,'')='{1}'", ModuleName, MenuParentID), "MenuName ASC");
            // Children are ordered by MenuName, and each one is added to tvi before its own
            // subtree is built.
            foreach (DataRow drM1row in drM1)
            {//菜单添加到tvm 中
                string menuID = drM1row["MenuID"].ToString();
                // The same rule holds at every depth. For example, excluding M2 under M1 hides M2
                // with its equipment and submenus, but M1 keeps its other children.
                if (menuID == ExcludeMenuID)
                {
                    continue;
                }
                TreeNodeData node = new TreeNodeData();
                node.TreeNodeText = drM1row["MenuName"].ToString();
                node.TreeNodeType = 1;
                node.Tag = drM1row;

                TreeViewItem tviM = new TreeViewItem();
                tviM.DataContext = node; //设定树节点的上下文数据
                tviM.Header = node.TreeNodeText; //设定树节点显示的文字

                tvi.Items.Add(tviM);
                // Recursion stops at menus that have no children. The data must not contain a
                // MenuParentID cycle, or the calls never end.
                BuildMenu(tviM, moduletable, menuID, ModuleName, ExcludeMenuID,dtEquipment,dtSignal); //递归构建菜单，子菜单中加上子菜单
            }
        }


        /// <summary>初始化逻辑仪器仪表树
        /// 
        /// </summary>
        /// <param name="tv"></param>
        /// <param name="LogicEquipID">逻辑设备唯一标识，为空时不加载任何设备，否则只显示该逻辑设备</param>
        public static void InitLogicEquipmentTree(TreeView tv, string LogicEquipID)
        {
            LanveNo.BLL.LogicEquipment logicEquipmentBLL = new LogicEquipment();
            tv.Items.Clear();  //清空tv中的项集合
            tv.Items.Refresh();  //刷新窗口
            // A blank ID leaves the tree empty: nothing is queried and nothing is expanded.
            if (!string.IsNullOrWhiteSpace(LogicEquipID) )
            {
                // Single quotes are doubled so the ID stays inside the quoted filter literal. For
                // example, a'b becomes 'a''b'.
                DataSet ds1 = logicEquipmentBLL.GetList("LogicEquipID='"+LogicEquipID.ToString().Replace("'", "''")+"'");
                // If no row matches, the tree stays empty. If several rows match, only the first
                // one is used.
                if (ds1.Tables[0].Rows.Count > 0)
                {
                    //根设备
                    TreeNodeData node = new TreeNodeData();
                    node.TreeNodeText = ds1.Tables[0].Rows[0]["LogicName"].ToString();
                    // Here 0 marks the device root and 1 its signals, unlike the menu trees, where
                    // 1 means a menu.
                    node.TreeNodeType = 0;
                    node.Tag = ds1.Tables[0].Rows[0];
                    TreeViewItem tviM = new TreeViewItem();
                    tviM.Header = node.TreeNodeText;
                    tviM.DataContext = node;
                    tv.Items.Add(tviM);
                    //加载该设备下面的点
                    DataSet ds2 = logicEquipmentBLL.GetSignalData(LogicEquipID.ToString());
                    foreach (DataRow dr in ds2.Tables[0].Rows)
                    {
                        TreeNodeData nodee = new TreeNodeData();
                        nodee.TreeNodeText = dr["Name"].ToString();
                        nodee.TreeNodeType = 1;
                        nodee.Tag = dr;
                        TreeViewItem tvie = new TreeViewItem();
                        tvie.Header = nodee.TreeNodeText;
                        tvie.DataContext = nodee;
                        tviM.Items.Add(tvie);
                    }
                }
                tv.Items.Refresh();  //刷新窗口
                foreach (TreeViewItem item in tv.Items)
                {
                    // Expanding the single root makes its signals visible at once.
                    item.IsExpanded = true;
                }
            }
        }


        /// <summary>
        /// 根据模块程序集（如离散量解耦系统 Discrete）和tv的设定项来构建菜单树集合
        /// </summary>
        /// <param name="moduleName">模块名称</param>
        /// <param name="tv">要进行赋值的TreeView，方法中要对其进行赋值</param>
        /// <param name="ModuleTypes">模块类型，要获取菜单的模块类型(1:武备状态),为空时获取所有模块菜单，可多个查找用,隔开</param>
        public static void InitMenuAndLogicEquipmentTree(string moduleName, TreeView tv, string ModuleTypes,bool ShowEquipment,bool ShowSignal)
        {
            LanveNo.BLL.Module moduleBll = new LanveNo.BLL.Module();
            LanveNo.BLL.ModuleMenu menuBll = new LanveNo.BLL.ModuleMenu();
            System.Data.DataSet moduleds = null;     //获取模块中的菜单
            tv.Items.Clear();  //清空tv中的项集合
            tv.Items.Refresh();

            //模块信息（默认显示中文）
            moduleds = moduleBll.GetModuleData("zh-CN", ModuleTypes);

            DataTable dtEquipment = null;
            DataTable dtSignal = null;
            // The equipment level here is logic devices, filtered to those whose DataType is 0.
            if (ShowEquipment)  //显示仪表
            {
                LanveNo.BLL.LogicEquipment tklogicEquipment = new LogicEquipment();
                DataSet ds = tklogicEquipment.GetList("DataType=0");
                dtEquipment = ds.Tables[0];
            }
            // A separate LogicEquipment instance supplies all signal rows. BuildLogicMenu later
            // matches them to devices by LogicEquipID.
            if (ShowSignal) //是否显示信号
            {
                LanveNo.BLL.LogicEquipment tklogicEquipment = new LogicEquipment();
                DataSet ds = tklogicEquipment.GetSignalAllData();
                dtSignal = ds.Tables[0];
            }
            if (string.IsNullOrWhiteSpace(moduleName)) //如果没有传递模块名称，把所有模块菜单都显示出来
            {
                //菜单信息系统全菜单
                System.Data.DataSet menuds = menuBll.GetList(string.Empty);
                // Only type 1 modules are added in this method and no other types follow. No sort
                // argument is given, so they keep the table's order.
                DataRow[] dr = moduleds.Tables[0].Select("ModuleType=1"); //首先置顶武备类型的模块
                foreach (DataRow drmodule in dr) //模块 现在只显示武备状态模块
                {
                    //模块中文名称
                    string ModuleCaption = drmodule["ModuleCaption"].ToString();
                    TreeNodeData node = new TreeNodeData();
                    node.TreeNodeText = ModuleCaption;
                    node.TreeNodeType = 0;
                    node.Tag = drmodule;

                    TreeViewItem tviModule = new TreeViewItem();
                    tviModule.Header = node.TreeNodeText;
                    tviModule.DataContext = node;

                    // BuildLogicMenu does not filter by module name. Every module root therefore
                    // gets the same menus, all those whose MenuParentID is empty or null.
                    BuildLogicMenu(tviModule, menuds.Tables[0], string.Empty,dtEquipment,dtSignal);
                    tv.Items.Add(tviModule);

                }
            }
            else
            {
                // As in InitMenuTree, the module's root menus become top-level items. There is no
                // exclusion parameter here, and no MenuName sort is applied to the roots.
                System.Data.DataSet menuds = menuBll.GetListByModule(moduleName);
                //构建武备模块的一级菜单,即主菜单
                DataRow[] drM0 = menuds.Tables[0].Select(string.Format("ModuleName ='{0}' and ISNULL(MenuParentID,'')=''", moduleName));
                foreach (DataRow drM0row in drM0)
                {
                    TreeNodeData node = new TreeNodeData();
                    node.TreeNodeText = drM0row["MenuName"].ToString();
                    node.TreeNodeType = 1;
                    node.Tag = drM0row;

                    TreeViewItem tviModule = new TreeViewItem();
                    tviModule.Header = node.TreeNodeText;
                    tviModule.DataContext = node;

                    // Each root's logic devices come first, then its submenus, built recursively.
                    BuildLogicMenu(tviModule, menuds.Tables[0], drM0row["MenuID"].ToString(), dtEquipment, dtSignal);
                    tv.Items.Add(tviModule);
                }
            }
            tv.Items.Refresh();  //刷新一下树

            //设置tv的节点展开状态
            foreach (TreeViewItem item in tv.Items)
            {
                item.IsExpanded = true;
            }
        }


        /// <summary>
        /// 构建逻辑设备树，树菜单（大标题）--主菜单--子菜单，子菜单下可能有逻辑设备，每个逻辑设备又有相应的多个逻辑设备和对应的点
        /// </summary>
        /// <param name="tvi">要添加到的树节点</param>
        /// <param name="moduletable">模块菜单表</param>
        /// <param name="MenuParentID">菜单父ID，外面给空值，递归的时候再不用传递空值</param>
        /// <param name="dtEquipment"></param>
        /// <param name="dtSignal"></param>
        private static void BuildLogicMenu(TreeViewItem tvi, DataTable moduletable, string MenuParentID, DataTable dtEquipment, DataTable dtSignal)
        {
            // Logic devices are matched on their MenuID column and ordered by LogicName. Their
            // signals are then matched on LogicEquipID, one Select per device.
            if (dtEquipment != null)
            {
                //逻辑设备集合，非线系逻辑设备菜单下的逻辑设备
                DataRow[] drEquipment = dtEquipment.Select(string.Format("MenuID='{0}'", MenuParentID), "LogicName ASC");
                foreach (DataRow dreq in drEquipment) //仪表集合
                {
                    //仪表
                    TreeNodeData nodeE = new TreeNodeData();
                    nodeE.TreeNodeText = dreq["LogicName"].ToString();
                    nodeE.TreeNodeType = 2;
                    nodeE.Tag = dreq;
                    TreeViewItem tviE = new TreeViewItem();
                    tviE.DataContext = nodeE;
                    tviE.Header = nodeE.TreeNodeText;
                    // Red sets logic-device nodes apart from the black menu nodes around them.
                    tviE.Foreground = System.Windows.Media.Brushes.Red;
                    tvi.Items.Add(tviE); //添加到其父级树节点下面

                    if (dtSignal != null)
                    {
                        //逻辑设备下面的点
                        DataRow[] dataLogicSignal = dtSignal.Select(string.Format("LogicEquipID='{0}'", dreq["LogicEquipID"].ToString()));
                        foreach (DataRow dr in dataLogicSignal)
                        {
                            TreeNodeData nodee = new TreeNodeData();
                            nodee.TreeNodeText = dr["Name"].ToString();
                            nodee.TreeNodeType = 3;
                            nodee.Tag = dr;
                            TreeViewItem tvie = new TreeViewItem();
                            tvie.DataContext = nodee;
                            tvie.Header = nodee.TreeNodeText;
                            tviE.Items.Add(tvie); //添加到仪表树节点下面
                        }
                    }
                }
            }
            //根据模块菜单父ID构建逻辑设备菜单根节点(非线系)
            DataRow[] dr1 = moduletable.Select(string.Format("ISNULL(MenuParentID,'')='{0}'", MenuParentID), "MenuName ASC");
            // Child menus are ordered by MenuName and matched on parent ID alone.
            foreach (DataRow dr1row in dr1)    
            {//菜单添加到tvm 中
                string menuID = dr1row["MenuID"].ToString();
                TreeNodeData node = new TreeNodeData();
                node.TreeNodeText = dr1row["MenuName"].ToString();
                node.TreeNodeType = 1;
                node.Tag = dr1row;

                TreeViewItem tviM = new TreeViewItem();
                tviM.DataContext = node; //设定树节点的上下文数据
                tviM.Header = node.TreeNodeText; //设定树节点显示的文字

                tvi.Items.Add(tviM);
                // Recursion ends at menus with no children, so the data must not hold a
                // MenuParentID cycle.
                BuildLogicMenu(tviM, moduletable, menuID, dtEquipment, dtSignal); //递归构建菜单，子菜单中加上子菜单
            }
        }

        #region 构造Tree控件----点集合
        /// <summary>
        /// 构造Tree控件----点集合
        /// </summary>
        /// <param name="tvSignal"></param>
        /// <param name="keyword">仪表名称关键字</param>
        /// <param name="IsSignal">是否显示点</param>
        public static void InitSignalTree(TreeView tvSignal,string keyword,bool IsSignal)
        {
            tvSignal.Items.Clear();  //清空项
            tvSignal.BeginInit();
            // These start null on every call, so all loads below run each time (signals only when
            // IsSignal is true). This overload keeps no cache, unlike the proName overload.
            DataTable commresource = null;
            DataTable Equipment = null;
            DataTable signal = null;

            //通讯资源
            if (commresource == null)
            {
                CommResource cr = new CommResource();
                DataSet ds = cr.GetAllList();
                commresource = ds.Tables[0];
                // Sorting the default view orders the loop below, which walks DefaultView rather
                // than Rows, so resources appear by Name.
                commresource.DefaultView.Sort = "Name";
            }
            //仪器仪表
            if (Equipment == null)
            {
                LanveNo.BLL.Equipment equipment = new LanveNo.BLL.Equipment();
                DataSet ds = equipment.GetAllList();
                Equipment = ds.Tables[0];
            }
            //测量点
            if (signal == null && IsSignal)
            {
                LanveNo.BLL.Signal signalBll = new LanveNo.BLL.Signal();
                DataSet ds = signalBll.GetSignalBasicInfo();
                signal = ds.Tables[0];
            }
            #region 通讯资源--仪器仪表--测量点（如果有的话）
            foreach (DataRowView dr in commresource.DefaultView)
            {
                NodeInfo node1 = new NodeInfo();
                node1.NodeText = dr.Row["Name"].ToString();
                // Node types here are -1 for a resource, 0 for equipment and 1 for a signal. Only
                // signal nodes can ever be draggable.
                node1.NodeType = -1;
                node1.DataRow = dr.Row;
                node1.IsDrag = false;
                TreeViewItem tvi1 = new TreeViewItem();
                tvi1.Header = node1.NodeText;
                // Convert.ToBoolean accepts only the text True or False, in any case. Any other
                // text, including the empty text of a null value, throws FormatException.
                if (!Convert.ToBoolean(dr.Row["Enable"].ToString()))
                    tvi1.Foreground = System.Windows.Media.Brushes.Gray;
                tvi1.DataContext = node1;

                // Equipment is grouped under its communication resource by CommResourceId and
                // ordered by Name.
                DataRow[] drs = Equipment.Select(string.Format("CommResourceId='{0}'", dr.Row["Id"].ToString()), "Name");
                foreach (DataRow d in drs)
                {
                    if (!string.IsNullOrWhiteSpace(keyword))
                    {
                        // The match is case-sensitive. For example, keyword "Pump" keeps "Pump A"
                        // but drops "pump B", and a resource with no match still appears as an
                        // empty node.
                        if (!d["Name"].ToString().Contains(keyword)) continue;
                    }
                    NodeInfo node2 = new NodeInfo();
                    // For example, name Meter1 with address 3 is shown as "Meter1(3)".
                    node2.NodeText = d["Name"].ToString() + string.Format("({0})", d["Address"].ToString());
                    node2.NodeType = 0;
                    node2.DataRow = d;
                    node2.IsDrag = false;
                    TreeViewItem tvi2 = new TreeViewItem();
                    tvi2.Header = node2.NodeText;
                    // Equipment is grayed when it or its resource is disabled.
                    if (!Convert.ToBoolean(d["Enable"].ToString()) || !Convert.ToBoolean(dr.Row["Enable"].ToString()))
                        tvi2.Foreground = System.Windows.Media.Brushes.Gray;

                    tvi2.DataContext = node2;

                    if (signal != null)
                    {
                        DataRow[] drsignal = signal.Select(string.Format("EquipmentId='{0}'", d["id"].ToString()), "Name");
                        foreach (DataRow ds in drsignal)
                        {
                            NodeInfo node3 = new NodeInfo();
                            node3.NodeText = ds["Name"].ToString();
                            node3.NodeType = 1;
                            node3.DataRow = ds;
                            node3.IsDrag = true;

                            TreeViewItem tvi3 = new TreeViewItem();  //测量点
                            tvi3.Header = node3.NodeText;
                            tvi3.DataContext = node3;
                            // A signal is gray and cannot be dragged when it, its equipment or its
                            // resource is disabled. For example, an enabled signal under a
                            // disabled resource still cannot be dragged.
                            if (!Convert.ToBoolean(ds["Enable"].ToString()) || !Convert.ToBoolean(d["Enable"].ToString())
                                || !Convert.ToBoolean(dr.Row["Enable"].ToString()))
                            {
                                tvi3.Foreground = System.Windows.Media.Brushes.Gray;
                                node3.IsDrag = false;
                            }
                            tvi2.Items.Add(tvi3);
                        }
                    }
                    tvi1.Items.Add(tvi2);
                }
                tvSignal.Items.Add(tvi1);
            }
            tvSignal.EndInit();
            #endregion
        }
        #endregion

        #region 构造Tree控件----点集合
        /// <summary>
        /// Shared by every call of the proName overload of InitSignalTree and filled on first need.
        /// Nothing in this class resets them to null.
        /// </summary>
        private static DataTable CommResourceTable = null;
        private static DataTable EquipmentTable = null;
        private static DataTable SignalTable = null;
        /// <summary>
        /// 构造Tree控件----点集合
        /// </summary>
        /// <param name="tvSignal"></param>
        /// <param name="keyword">仪表名称关键字</param>
        /// <param name="IsSignal">是否显示点</param>
        /// <param name="proName">通讯资源名称关键字</param>
        public static void InitSignalTree(TreeView tvSignal, string keyword, bool IsSignal, string proName)
        {
            tvSignal.Items.Clear();  //清空项
            tvSignal.BeginInit();
            //通讯资源
            if (CommResourceTable == null)
            {
                // This loads only on the first call in the process. Later calls reuse the same
                // table, so rows added to the database afterwards do not appear.
                CommResource cr = new CommResource();
                DataSet ds = cr.GetAllList();
                CommResourceTable = ds.Tables[0];
                CommResourceTable.DefaultView.Sort = "Name";
            }
            //仪器仪表
            if (EquipmentTable == null)
            {
                LanveNo.BLL.Equipment equipment = new LanveNo.BLL.Equipment();
                DataSet ds = equipment.GetAllList();
                EquipmentTable = ds.Tables[0];
            }
            //测量点
            if (SignalTable == null && IsSignal)
            {
                LanveNo.BLL.Signal signalBll = new LanveNo.BLL.Signal();
                DataSet ds = signalBll.GetSignalBasicInfo();
                SignalTable = ds.Tables[0];
            }
            // A new DataView on each call keeps this call's name filter off the cached table, so
            // other calls see every resource.
            DataView dv = new DataView(CommResourceTable);
            if (!string.IsNullOrWhiteSpace(proName))
            {
                // For example, proName COM gives Name like '%COM%'. Quotes are doubled, so a'b
                // becomes '%a''b%'.
                dv.RowFilter = "Name like '%" + proName.Replace("'", "''") + "%'";
            }
            #region 通讯资源--仪器仪表--测量点（如果有的话）
            foreach (DataRowView dr in dv)
            {
                NodeInfo node1 = new NodeInfo();
                node1.NodeText = dr.Row["Name"].ToString();
                node1.NodeType = -1;
                node1.DataRow = dr.Row;
                node1.IsDrag = false;
                TreeViewItem tvi1 = new TreeViewItem();
                tvi1.Header = node1.NodeText;
                if (!Convert.ToBoolean(dr.Row["Enable"].ToString()))
                    tvi1.Foreground = System.Windows.Media.Brushes.Gray;
                tvi1.DataContext = node1;

                DataRow[] drs = EquipmentTable.Select(string.Format("CommResourceId='{0}'", dr.Row["Id"].ToString()), "Name");
                foreach (DataRow d in drs)
                {
                    if (!string.IsNullOrWhiteSpace(keyword))
                    {
                        if (!d["Name"].ToString().Contains(keyword)) continue;
                    }
                    NodeInfo node2 = new NodeInfo();
                    node2.NodeText = d["Name"].ToString() + string.Format("({0})", d["Address"].ToString());
                    node2.NodeType = 0;
                    node2.DataRow = d;
                    node2.IsDrag = false;
                    TreeViewItem tvi2 = new TreeViewItem();
                    tvi2.Header = node2.NodeText;
                    if (!Convert.ToBoolean(d["Enable"].ToString()) || !Convert.ToBoolean(dr.Row["Enable"].ToString()))
                        tvi2.Foreground = System.Windows.Media.Brushes.Gray;

                    tvi2.DataContext = node2;

                    // SignalTable may have been filled by an earlier call, so IsSignal is tested
                    // again to leave signals out when this call does not ask for them.
                    if (IsSignal && SignalTable != null)
                    {
                        DataRow[] drsignal = SignalTable.Select(string.Format("EquipmentId='{0}'", d["id"].ToString()), "Name");
                        foreach (DataRow ds in drsignal)
                        {
                            NodeInfo node3 = new NodeInfo();
                            node3.NodeText = ds["Name"].ToString();
                            node3.NodeType = 1;
                            node3.DataRow = ds;
                            node3.IsDrag = true;

                            TreeViewItem tvi3 = new TreeViewItem();  //测量点
                            tvi3.Header = node3.NodeText;
                            tvi3.DataContext = node3;
                            if (!Convert.ToBoolean(ds["Enable"].ToString()) || !Convert.ToBoolean(d["Enable"].ToString())
                                || !Convert.ToBoolean(dr.Row["Enable"].ToString()))
                            {
                                tvi3.Foreground = System.Windows.Media.Brushes.Gray;
                                node3.IsDrag = false;
                            }
                            tvi2.Items.Add(tvi3);
                        }
                    }
                    tvi1.Items.Add(tvi2);
                }
                tvSignal.Items.Add(tvi1);
            }
            tvSignal.EndInit();
            #endregion
        }
        #endregion


        /// <summary>
        /// Returns the module's menus as TreeModel roots with nested Children, with no
        /// TreeViewItems involved. A node is checked only when its own MenuID is in selectids, and
        /// nothing is inherited from parent to child. selectids must not be null, since Contains is
        /// called on it for every node.
        /// </summary>
        public static List<Controls.TreeModel> GetLogicEquipmentTree(string moduleName,List<string> selectids)
        {
            List<Controls.TreeModel> treelist = new List<Controls.TreeModel>();
            LanveNo.BLL.ModuleMenu menuBll = new LanveNo.BLL.ModuleMenu();
            System.Data.DataSet dataModuleTable = menuBll.GetListByModule(moduleName);
            // Roots are the module's menus with a null or empty MenuParentID, ordered by MenuName.
            DataRow[] drnodes = dataModuleTable.Tables[0].Select(string.Format("ModuleName ='{0}' and ISNULL(MenuParentID,'')=''",
             moduleName), " MenuName ASC");
            int level = 0;
            //先构建root根节点
            foreach (DataRow dr in drnodes)
            {
                Controls.TreeModel tempModel = new Controls.TreeModel();
                tempModel.Id = dr["MenuID"].ToString();
                tempModel.Name = dr["MenuName"].ToString();
                tempModel.IsExpanded = true;
                if (selectids.Contains(tempModel.Id))
                    tempModel.IsChecked = true;
                else
                    tempModel.IsChecked = false;

                // A null Parent marks a root. Children get their parent set in GetChildNode, so a
                // node can be walked upward.
                tempModel.Parent = null;
                tempModel.Children = new List<Controls.TreeModel>();
                treelist.Add(tempModel);

                //递归构建菜单，子菜单中加上子菜单
                GetChildNode(tempModel, dataModuleTable.Tables[0], level,selectids);
            }
            return treelist;
        }

        /// <summary>
        /// Adds to parent.Children every menu whose MenuParentID equals parent.Id, ordered by
        /// MenuName, and recurses into each one. It stops at menus without children.
        /// </summary>
        private static void GetChildNode(Controls.TreeModel parent, DataTable menuTable, int level, List<string> selectids)
        {
            level++;
            // For example, a parent with Id M1 picks up rows whose MenuParentID is M1. A row with
            // a null parent never matches here, because parent.Id comes from a MenuID.
            DataRow[] drchildnodes = menuTable.Select(string.Format("ISNULL(MenuParentID,'')='{0}'",
             parent.Id), " MenuName ASC");
            foreach (DataRow dr in drchildnodes)
            {
                Controls.TreeModel tempModel = new Controls.TreeModel();
                tempModel.Id= dr["MenuID"].ToString();
                tempModel.Name = dr["MenuName"].ToString();
                tempModel.IsExpanded = true;
                tempModel.Parent = parent;
                // Checking follows the ID alone: a child whose ID is not in selectids stays
                // unchecked even when its parent is checked.
                if (selectids.Contains(tempModel.Id))
                    tempModel.IsChecked = true;
                else
                    tempModel.IsChecked = false;
                tempModel.Children = new List<Controls.TreeModel>();

                parent.Children.Add(tempModel);
                //递归构建菜单，子菜单中加上子菜单
                GetChildNode(tempModel, menuTable, level,selectids); 
            }
        }
    }

}
