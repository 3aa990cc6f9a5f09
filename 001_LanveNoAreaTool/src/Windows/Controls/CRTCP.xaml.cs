/*
 * Edit panel for a TCP communication resource that is in either server or client mode, chosen by
 * the cbTcpServer check box. UpdateGui loads the mode, IP and port. UpdateData validates the input
 * and checks for a conflicting resource in the same mode. It writes all three fields back only
 * when every check passes, and otherwise returns false without touching the resource.
 */
using System;

using System.Windows;
using System.Windows.Controls;

using LanveNo.Model;

namespace LanveNo.AreaTool.Windows.Controls
{
    /// <summary>
    /// CRTCP.xaml 的交互逻辑
    /// </summary>
    public partial class CRTCP : UserControl
    {
        public CRTCP()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// 根据传入的参数更新控件显示
        /// </summary>
        /// <param name="commResource"></param>
        public void UpdateGui(CommResource commResource)
        {
            cbTcpServer.IsChecked = commResource.IsTcpServer;
            tbIP.Text = commResource.TcpServerIp;
            tbPort.Text = commResource.TcpServerPort.ToString();
        }

        /// <summary>
        /// 根据更新逻辑更新控件输出的数据
        /// </summary>
        /// <param name="commResource"></param>
        /// <returns></returns>
        public bool UpdateData(CommResource commResource)
        {
            // The IP is required only in client mode. A server entry may leave it empty, and
            // whatever the box holds is still stored.
            if ((cbTcpServer.IsChecked == false) && string.IsNullOrEmpty(tbIP.Text))
            {
                MessageBox.Show("服务端IP不能为空！");
                return false;
            }
            
            if (!Validator.IsTextBoxInt(tbPort, 0, 65535))
            {
                MessageBox.Show("端口必须为数字，0~65535");
                return false;
            }
               
            //判断是否已存在此值
            LanveNo.BLL.CommResource bll = new LanveNo.BLL.CommResource();
            if (cbTcpServer.IsChecked.Value)
            {
                var ds = bll.GetList(string.Format("IsTcpServer=1 and TcpServerPort={0} and ID<>'{1}'", tbPort.Text, commResource.Id));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    MessageBox.Show(string.Format("检测到协议为TCP服务端的通信资源端口{0}重复", tbPort.Text));
                    return false;
                }
            }
            else
            {
                var ds = bll.GetList(string.Format("IsTcpServer=0 and TcpServerPort={0} and TcpServerIp='{1}' and ID<>'{2}'", tbPort.Text, tbIP.Text.Replace("'", "''"), commResource.Id));
                if (ds.Tables[0].Rows.Count > 0)
                {
                    MessageBox.Show(string.Format("检测到协议为TCP客户端的通信资源IP{0},端口{1}重复", tbIP.Text, tbPort.Text));
                    return false;
                }
            }
            
            commResource.IsTcpServer = cbTcpServer.IsChecked.Value;
            commResource.TcpServerIp = tbIP.Text;
            commResource.TcpServerPort = int.Parse(tbPort.Text);
            
            return true;
        }

        private void cbTcpServer_Click(object sender, RoutedEventArgs e)
        {

        }
    }

}
