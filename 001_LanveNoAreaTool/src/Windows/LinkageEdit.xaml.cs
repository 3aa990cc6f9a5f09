/*
 * Edits a stored linkage identified by its number. The form shows the name, type, creation date
 * and script, and the ssSignal selector shows the signals linked to it. On OK the form is
 * validated and the linkage is saved. Its signal links are then replaced by deleting every link
 * row for the number and adding one per identity currently selected. A separate button runs the
 * script text through LinkageScriptManager and reports whether an exception was raised.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using LanveNo.Linkage;
using LanveNo.Model;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// LinkageEdit.xaml 的交互逻辑
    /// </summary>
    public partial class LinkageEdit : DevExpress.Xpf.Core.DXWindow
    {
        private Model.Linkage m_Linkage;

        public LinkageEdit(int no)
        {
            InitializeComponent();

            BLL.Linkage bllScript = new BLL.Linkage();
            // UpdateGui reads this result without a null check, so the number must name an
            // existing linkage.
            m_Linkage = bllScript.GetModel(no);

            UpdateGui();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (!UpdateData()) return;

            BLL.Linkage bllScript = new BLL.Linkage();
            bllScript.Update(m_Linkage);

            BLL.LinkageId bllLinkageId = new BLL.LinkageId();
            // Deleting all links before re-adding means a signal removed in the selector is also
            // removed from storage.
            bllLinkageId.DeleteByLinkageNo(m_Linkage.No);
            var signalIdentities = ssSignal.SignalIdentities;
            foreach (var si in signalIdentities)
            {
                Model.LinkageId li = new Model.LinkageId();
                li.EquipmentId = si.EquipmentId;
                li.SignalId = si.SignalId;
                // Each new link is tied back to this linkage by its number.
                li.LinkageNo = m_Linkage.No;
                bllLinkageId.Add(li);
            }


            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void UpdateGui()
        {
            tbName.Text = m_Linkage.LinkageName;
            Validator.SetComboBoxValue(cbType, m_Linkage.LinkageType.ToString());
            // The date is shown as year-month-day only; UpdateData never reads it back, so it is
            // not edited here.
            tbCreateDate.Text = m_Linkage.CreateDate.ToString("yyyy-MM-dd");
            tbScript.Text = m_Linkage.Script;

            BLL.LinkageId bllLinkageId = new BLL.LinkageId();
            List<Model.LinkageId> list = bllLinkageId.GetModelListByLinkageNo(m_Linkage.No);
            // Stored link rows are converted into the selector's identity type before being handed
            // to ssSignal.
            var li = new HashSet<Windows.Controls.SignalSelect.SignalIdentity>();
            foreach (var item in list)
            {
                var si = new Windows.Controls.SignalSelect.SignalIdentity();
                si.EquipmentId = item.EquipmentId;
                si.SignalId = item.SignalId;
                li.Add(si);
            }
            ssSignal.SignalIdentities = li;
        }

        private Boolean UpdateData()
        {
            if (String.IsNullOrEmpty(tbName.Text))
            {
                MessageBox.Show("名称不能为空！");
                return false;
            }

            if (cbType.SelectedItem == null)
            {
                MessageBox.Show("请选择脚本类型！");
                return false;
            }

            // An empty script is rejected.
            if (String.IsNullOrEmpty(tbScript.Text))
            {
                MessageBox.Show("用户名不能为空！");
                return false;
            }

            m_Linkage.LinkageName = tbName.Text;
            // cbType was checked for a selection above, so its value string can be parsed as the
            // type code.
            m_Linkage.LinkageType = Int32.Parse(Validator.GetComboBoxValue(cbType));
            m_Linkage.Script = tbScript.Text;

            return true;
        }

        private void btnExcute_Click(object sender, RoutedEventArgs e)
        {
            // Execute reports problems by throwing. Any exception is caught and its message shown;
            // reaching the next line means the check passed.
            LinkageScriptManager mgr = new LinkageScriptManager(true);
            try
            {
                mgr.Execute(tbScript.Text);
                MessageBox.Show(String.Format("脚本检查通过！"));
               

            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format("脚本检查错误！信息：{0}", ex.Message));
            }
        }
    }
}
