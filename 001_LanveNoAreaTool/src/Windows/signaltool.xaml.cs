/*
 * Helper window that builds a getsignalvalue2 call for one signal of a given IO server. The
 * constructor fills cbEquipment with that server's equipment. Picking equipment refills cbSignal
 * with its signals, and picking a signal writes the call into tbOutput. Each combo item shows a
 * name and keeps its Id in Tag.
 */
using DevExpress.Xpf.Core;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using LanveNo.Model;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using LanveNo.BLL;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// SignalTool.xaml 的交互逻辑
    /// </summary>
    public partial class SignalTool : DXWindow
    {
        private int m_IOServerNo;

        public SignalTool(int ioServerNo)
        {
            InitializeComponent();
            m_IOServerNo = ioServerNo;

            // No equipment is preselected, so the signal list stays empty until the user picks
            // one.
            InitEquipment();
        }

        private void cbEquipment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            InitSignal();
        }

        private void cbSignal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Refresh();
        }

        private void InitEquipment()
        {
            LanveNo.BLL.Equipment bll = new LanveNo.BLL.Equipment();
            List<LanveNo.Model.Equipment> list = bll.GetModelListByIOServer(m_IOServerNo);
            foreach (LanveNo.Model.Equipment equ in list)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = equ.Name;
                item.Tag = equ.Id;

                cbEquipment.Items.Add(item);
            }
        }

        private void InitSignal()
        {
            // Clearing happens before the null check, so losing the equipment selection also
            // empties the signals; removing a selected signal fires cbSignal_SelectionChanged,
            // which blanks the output through Refresh.
            cbSignal.Items.Clear();
            if (cbEquipment.SelectedItem == null) return;
            ComboBoxItem item = (ComboBoxItem)cbEquipment.SelectedItem;
            // Tag holds the equipment Id that InitEquipment stored.
            string equipmentID = (string)item.Tag;

            LanveNo.BLL.Signal bll = new LanveNo.BLL.Signal();
            List<LanveNo.Model.Signal> list = bll.GetModelListByEquipment(equipmentID);
            foreach (LanveNo.Model.Signal signal in list)
            {
                item = new ComboBoxItem();
                item.Content = signal.Name;
                item.Tag = signal.Id;

                cbSignal.Items.Add(item);
            }
        }

        private void Refresh()
        {
            // Cleared first, so any incomplete selection leaves the output empty.
            tbOutput.Text = string.Empty;
            if (cbEquipment.SelectedItem == null) return;
            ComboBoxItem item = (ComboBoxItem)cbEquipment.SelectedItem;
            string equipmentID = (string)item.Tag;

            if (cbSignal.SelectedItem == null) return;
            item = (ComboBoxItem)cbSignal.SelectedItem;
            string signalID = (string)item.Tag;

            // Builds the script call text the user copies: the IO server's getsignalvalue2 reads a
            // signal by equipment and signal Id, e.g. getsignalvalue2("E1","S2").
            tbOutput.Text = string.Format("getsignalvalue2(\"{0}\",\"{1}\")", equipmentID, signalID);
        }
    }
}
