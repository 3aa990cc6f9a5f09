/*
 * Dialog that creates a new linkage record. The constructor seeds a Linkage model with a default
 * script and today's date and shows them; UpdateData checks the name, type and script fields and
 * copies them back into the model; the OK handler then saves the model and writes one association
 * row for each signal chosen in ssSignal. The check button runs the script text in a script engine
 * without saving anything and reports either success or the exception message. Nothing is written
 * unless UpdateData succeeds.
 */
using LanveNo.BLL;
using LanveNo.Linkage;
using LanveNo.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// LinkageAdd.xaml 的交互逻辑
    /// </summary>
    public partial class LinkageAdd : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// Model being edited: UpdateData fills it from the controls, and the database insert gives
        /// it its number.
        /// </summary>
        private LanveNo.Model.Linkage m_Linkage;

        /// <summary>
        /// 构造函数
        /// </summary>
        public LinkageAdd()
        {
            InitializeComponent();
            m_Linkage = new LanveNo.Model.Linkage();
            // The default script is an empty main function, so the editor opens with a skeleton to
            // fill in.
            m_Linkage.Script = "function main()\n\nend";
            m_Linkage.CreateDate = DateTime.Today;
            UpdateGui();
        }

        /// <summary>
        /// 批量添加回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (!UpdateData()) return;
            
            //加入数据库
            LanveNo.BLL.Linkage bll = new LanveNo.BLL.Linkage();  
            // The number returned by Add becomes the key for the association rows written below.
            m_Linkage.No = bll.Add(m_Linkage);

            //加入联动关联数据库
            LanveNo.BLL.LinkageId lbll = new LanveNo.BLL.LinkageId();
            // Association rows already stored under this number are deleted before the selected
            // signals are added, so afterwards they match the current selection.
            lbll.DeleteByLinkageNo(m_Linkage.No);
            foreach (var id in ssSignal.SignalIdentities)
            {
                LanveNo.Model.LinkageId model = new LanveNo.Model.LinkageId();
                model.EquipmentId = id.EquipmentId;
                model.SignalId = id.SignalId;
                model.LinkageNo = m_Linkage.No;
                lbll.Add(model);
            }

            // Setting DialogResult tells a caller of ShowDialog that a record was added.
            this.DialogResult = true;
            this.Close();
        }

        /// <summary>
        /// 取消回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 更新界面
        /// </summary>
        private void UpdateGui()
        {
            tbScript.Text = m_Linkage.Script;
            tbCreateDate.Text = m_Linkage.CreateDate.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <returns></returns>
        private bool UpdateData()
        {
            if (string.IsNullOrEmpty(tbName.Text))
            {
                MessageBox.Show("名称不能为空！");
                return false;
            }

            if (cbType.SelectedItem == null)
            {
                MessageBox.Show("请选择脚本类型！");
                return false;
            }

            if (string.IsNullOrEmpty(tbScript.Text))
            {
                MessageBox.Show("脚本不能为空！");
                return false;
            }

            m_Linkage.LinkageName = tbName.Text;
            // The stored type is the string that Validator.GetComboBoxValue returns for the
            // selected item, parsed as an integer.
            m_Linkage.LinkageType = int.Parse(Validator.GetComboBoxValue(cbType));
            m_Linkage.Script = tbScript.Text;
            return true;
        }

        /// <summary>
        /// 单击按钮检查脚本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExcute_Click(object sender, RoutedEventArgs e)
        {
            //初始化Lua脚本执行环境
            LinkageScriptManager engine = new LinkageScriptManager(true);
            // Execution errors are caught and shown as a message, so a bad script only produces a
            // warning.
            try
            {
                engine.Execute(tbScript.Text);
                MessageBox.Show(string.Format("脚本检查通过！"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("脚本检查错误！信息：{0}", ex.Message));
            }
        }
    }
}
