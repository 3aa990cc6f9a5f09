/*
 * Edit panel for a UDP communication resource described by a remote IP, a remote port and a local
 * port. UpdateGui shows the stored values. UpdateData requires a remote IP and two port texts that
 * pass the 0-65535 check, and rejects the entry if another resource has the same three values.
 * Otherwise it writes the values into the CommResource and returns true.
 */
using System;

using System.Windows;
using System.Windows.Controls;

using LanveNo.Model;

namespace LanveNo.AreaTool.Windows.Controls
{
    /// <summary>
    /// CRUDP.xaml 的交互逻辑
    /// </summary>
    public partial class CRUDP : UserControl
    {
        public CRUDP()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 根据传入的参数更新控件显示
        /// </summary>
        /// <param name="commResource"></param>
        public void UpdateGui(CommResource commResource)
        {
            tbRemoteIP.Text = commResource.UdpRemoteIp;
            tbRemotePort.Text = commResource.UdpRemotePort.ToString();
            tbLocalPort.Text = commResource.UdpLocalPort.ToString();
        }

        /// <summary>
        /// 根据更新逻辑更新控件输出的数据
        /// </summary>
        /// <param name="commResource"></param>
        /// <returns></returns>
        public bool UpdateData(CommResource commResource)
        {
            if (string.IsNullOrEmpty(tbRemoteIP.Text))
            {
                MessageBox.Show("远端IP不能为空！");
                return false;
            }

            if (!Validator.IsTextBoxInt(tbRemotePort, 0, 65535))
            {
                MessageBox.Show("远端端口必须为数字，0~65535");
                return false;
            }

            if (!Validator.IsTextBoxInt(tbLocalPort, 0, 65535))
            {
                MessageBox.Show("本地端口必须为数字，0~65535");
                return false;
            }

            //判断是否已存在此值
            LanveNo.BLL.CommResource bll = new LanveNo.BLL.CommResource();
            // A clash needs all three values to match, so reusing local port 5000 with a different
            // remote port is allowed. Quotes in the IP are doubled, and ID<>'{3}' skips the
            // resource being edited.
            var ds = bll.GetList(string.Format("UdpRemoteIp='{0}' and UdpRemotePort={1} and UdpLocalPort={2} and ID<>'{3}'", tbRemoteIP.Text.Replace("'", "''"), tbRemotePort.Text, tbLocalPort.Text, commResource.Id));
            if (ds.Tables[0].Rows.Count > 0)
            {
                MessageBox.Show(string.Format("检测到协议为UDP服务端的通信资源远端IP{0},远端端口{1},本地端口{2}重复", tbRemoteIP.Text, tbRemotePort.Text, tbLocalPort.Text));
                return false;
            }

            // These assignments come after every check, so a false return leaves the resource as
            // it was.
            commResource.UdpRemoteIp = tbRemoteIP.Text;
            commResource.UdpRemotePort = int.Parse(tbRemotePort.Text);
            commResource.UdpLocalPort = int.Parse(tbLocalPort.Text);

            return true;
        }
    }
}
