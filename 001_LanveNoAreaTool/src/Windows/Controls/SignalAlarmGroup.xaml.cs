using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LanveNo.Model;
using LanveNo.BLL;
using System.Data;

namespace LanveNo.AreaTool.Windows.Controls
{
    /// <summary>
    /// SignalAlarmGroup.xaml 的交互逻辑
    /// </summary>
    public partial class SignalAlarmGroup : UserControl
    {
        public SignalAlarmGroup()
        {
            InitializeComponent();
            // An empty table lets AlarmGroupNos be read or set before ShowAlarmGroup: the getter
            // returns "" and the setter marks nothing.
            m_DataTable = new DataTable();
        }

        /// <summary>
        /// 显示所有报警分组信号
        /// </summary>
        public void ShowAlarmGroup()
        {
            LanveNo.BLL.AlarmGroup bll = new LanveNo.BLL.AlarmGroup();
            m_DataTable = bll.GetAllList().Tables[0];
            // The stored table has no Checked column. Setting it to false on every row keeps the
            // bool casts in AlarmGroupNos from meeting DBNull.
            m_DataTable.Columns.Add("Checked", typeof(bool));

            foreach (DataRow row in m_DataTable.Rows)
                row["Checked"] = false;

            dgAlarmGroup.ItemsSource = m_DataTable.DefaultView;
        }

        private DataTable m_DataTable;

        /// <summary>
        /// 获取或设置报警分组信号
        /// </summary>
        public string AlarmGroupNos
        {
            get
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (DataRow row in m_DataTable.Rows)
                {
                    bool check = (bool)row["Checked"];
                    if (!check)
                        continue;

                    if (sb.Length > 0)
                        sb.Append(';');
                    // Result is the checked No values (Guids) joined by ';' in table order, and ""
                    // with none checked.
                    sb.Append(row["No"]);
                }
                return sb.ToString();
            }
            set
            {
                // A null value throws here.
                string[] no = value.Split(';');
                var checkNo = new HashSet<Guid>();
                foreach (string n in no)
                {
                    Guid index;
                    // Entries that do not parse, such as the empty piece from "" or a trailing
                    // ';', are skipped. Repeated ids collapse in the HashSet.
                    if (!Guid.TryParse(n, out index))
                        continue;

                    checkNo.Add(index);
                }

                // Rows not listed are unchecked, so the value replaces the whole selection. Call
                // this after ShowAlarmGroup, or there are no rows to mark.
                foreach (DataRow row in m_DataTable.Rows)
                {
                    Guid index = new Guid(row["No"].ToString());
                    row["Checked"] = checkNo.Contains(index);
                }
            }
        }
    }
}
