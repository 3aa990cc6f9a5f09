/*
 * Edit panel for the elevator communication resource, whose city name is kept in the resource's
 * OpcUrl field. UpdateGui copies OpcUrl into the text box, and UpdateData writes the text back
 * only when it is non-empty and no other resource already uses it.
 */
using System;

using System.Windows;
using System.Windows.Controls;

using LanveNo.Model;

namespace LanveNo.AreaTool.Windows.Controls
{
    /// <summary>
    /// CRElevator.xaml 的交互逻辑
    /// </summary>
    public partial class CRElevator : UserControl
    {
        public CRElevator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 根据传入的参数更新控件显示
        /// </summary>
        /// <param name="commResource"></param>
        public void UpdateGui(CommResource commResource)
        {
            tbElevatorCity.Text = commResource.OpcUrl;
        }

        /// <summary>
        /// 根据更新逻辑更新控件输出的数据
        /// </summary>
        /// <param name="commResource"></param>
        /// <returns></returns>
        public bool UpdateData(CommResource commResource)
        {
            if (string.IsNullOrEmpty(tbElevatorCity.Text))
            {
                MessageBox.Show("城市名称不能为空！");
                return false;
            }

            //判断是否已存在此值
            LanveNo.BLL.CommResource bll = new LanveNo.BLL.CommResource();
            // Single quotes are doubled so a name containing ' stays inside the quoted literal.
            // ID<>'{1}' leaves out the resource being edited, so saving it unchanged does not
            // count as a duplicate.
            var ds = bll.GetList(string.Format("OpcUrl='{0}' and ID<>'{1}'", tbElevatorCity.Text.Replace("'", "''"), commResource.Id));
            if (ds.Tables[0].Rows.Count > 0)
            {
                MessageBox.Show(string.Format("检测到协议为电梯的通信资源城市名称存在 {0}", tbElevatorCity.Text));
                return false;
            }

            commResource.OpcUrl = tbElevatorCity.Text;

            return true;
        }
    }
}
