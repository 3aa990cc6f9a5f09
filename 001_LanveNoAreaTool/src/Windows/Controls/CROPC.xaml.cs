/*
 * UserControl for editing the OPC URL of a CommResource. UpdateGui shows the stored URL.
 * UpdateData rejects an empty URL, or one already used by another CommResource, before it stores
 * the text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LanveNo.Model;
using LanveNo.BLL;
using System.Data;

namespace LanveNo.AreaTool.Windows.Controls
{
    /// <summary>
    /// CROPC.xaml 的交互逻辑
    /// </summary>
    public partial class CROPC : UserControl
    {
        public CROPC()
        {
            InitializeComponent();
        }
        public void UpdateGui(LanveNo.Model.CommResource commResource)
        {
            this.tbOPCUrl.Text = commResource.OpcUrl;
        }
        public bool UpdateData(LanveNo.Model.CommResource commResource)
        {
            if (string.IsNullOrEmpty(tbOPCUrl.Text))
            {
                MessageBox.Show("OPC Url不能为空！");
                return false;
            }
            LanveNo.BLL.CommResource commResourceBll = new LanveNo.BLL.CommResource();
            // Single quotes are doubled so the text stays inside its literal; for example a'b
            // becomes 'a''b'. The ID<> condition leaves out the resource being edited, so saving
            // it with its own URL is not counted as a duplicate.
            DataSet dataSetCommResource = commResourceBll.GetList(string.Format("OpcUrl='{0}' and ID<>'{1}'", tbOPCUrl.Text.ToString().Replace("'", "''"), commResource.Id.ToString().Replace("'", "''")));
            // Any matching row means another resource already has this URL. The save is then
            // refused and commResource is not changed.
            if (dataSetCommResource.Tables[0].Rows.Count > 0)
            {
                MessageBox.Show(string.Format("检测到协议为OPC的通信资源Url {0}", tbOPCUrl.Text));
                return false;
            }
            commResource.OpcUrl = tbOPCUrl.Text;
            return true;
        }
    }
}
