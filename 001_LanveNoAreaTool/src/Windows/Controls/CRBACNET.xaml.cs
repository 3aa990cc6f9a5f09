/*
 * UserControl for editing the BACnet settings of a CommResource. UpdateGui copies the local port,
 * BBMD TTL, BBMD IP and BBMD port into text boxes. UpdateData checks the boxes in order and writes
 * all four values back only when every check passes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using LanveNo.Model;
using LanveNo.BLL;
using LanveNo.Lib;

namespace LanveNo.AreaTool.Windows.Controls
{
    /// <summary>
    /// CRBACNET.xaml 的交互逻辑
    /// </summary>
    public partial class CRBACNET : UserControl
    {
        public CRBACNET()
        {
            InitializeComponent();
        }
        public void UpdateGui(LanveNo.Model.CommResource commResource)
        {
            this.tbLocalPort.Text = commResource.BACnetLocalPort.ToString();
            this.tbBBMDTtl.Text = commResource.BACnetBBMDTtl.ToString();
            this.tbBBMDIP.Text = commResource.BACnetBBMDIP;
            this.tbBBMDPort.Text = commResource.BACnetBBMDPort.ToString();
        }
        /// <summary>
        /// Returns false at the first failed check, after showing that check's message. No
        /// assignment runs before all checks pass, so a rejected edit leaves commResource
        /// unchanged.
        /// </summary>
        public bool UpdateData(LanveNo.Model.CommResource commResource)
        {
            if (!Validator.IsTextBoxInt(tbLocalPort))
            {
                MessageBox.Show("本地端口必须为整数！");
                return false;
            }
            // The IP box is only tested for being empty. Any non-empty text is accepted as typed.
            if (string.IsNullOrEmpty(tbBBMDIP.Text))
            {
                MessageBox.Show("BBMD IP不能为空！");
                return false;
            }
            if (!Validator.IsTextBoxInt(tbBBMDTtl))
            {
                MessageBox.Show("BBMD超时时间为整数！");
                return false;
            }
            if (!Validator.IsTextBoxInt(tbBBMDPort))
            {
                MessageBox.Show("BBMD端口必须为整数");
                return false;
            }
            // The three numeric boxes are parsed only after they have passed the
            // Validator.IsTextBoxInt checks above.
            commResource.BACnetLocalPort = Int32.Parse(tbLocalPort.Text); ;
            commResource.BACnetBBMDTtl = Int32.Parse(tbBBMDTtl.Text);
            commResource.BACnetBBMDIP = tbBBMDIP.Text;
            commResource.BACnetBBMDPort = Int32.Parse(tbBBMDPort.Text);
            return true;
        }
    }
}
