/*
 * A control for choosing a set of (equipment, signal) pairs. The choice goes through three linked
 * combo boxes: communication resource, then equipment, then signal. Chosen pairs go into a HashSet
 * that drops duplicates by equipment id and signal id, and each pair is shown in lbSignal. Each
 * list item's Tag holds the same SignalIdentity object that is in the set, so removing an item
 * removes it from both. Assigning SignalIdentities replaces the set and rebuilds the list, looking
 * up names through the business layer. Selecting a list entry writes a quoted pair of names to
 * tbOutput.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using LanveNo.Model;

namespace LanveNo.AreaTool.Windows.Controls
{
    /// <summary>
    /// SignalSelect.xaml 的交互逻辑
    /// </summary>
    public partial class SignalSelect : UserControl
    {
        /// <summary>
        /// Identifies a signal by equipment id plus signal id. The two name properties are only for
        /// display and play no part in equality or hashing.
        /// </summary>
        public class SignalIdentity
        {
            private string equipmentId;
            public string EquipmentId
            {
                get { return equipmentId; }
                set { equipmentId = value; }
            }

            private string equipmentName;
            public string EquipmentName
            {
                get { return equipmentName; }
                set { equipmentName = value; }
            }

            private string signalId;
            public string SignalId
            {
                get { return signalId; }
                set { signalId = value; }
            }

            private string signalName;
            public string SignalName
            {
                get { return signalName; }
                set { signalName = value; }
            }

            public override int GetHashCode()
            {
                // If either id is null, the hash is 0. Equals still compares both ids with string
                // ==, so two identities with the same null ids are equal and share a bucket.
                if (EquipmentId == null || SignalId == null)
                    return 0;

                // XOR gives the same hash when the two ids are swapped, but Equals compares each
                // id with its own counterpart, so such pairs stay distinct.
                return EquipmentId.GetHashCode() ^ SignalId.GetHashCode();
            }

            public override bool Equals(object obj)
            {
                if (!(obj is SignalIdentity)) return false;

                SignalIdentity other = (SignalIdentity)obj;
                return EquipmentId == other.EquipmentId && SignalId == other.SignalId;
            }
        }

        private HashSet<SignalIdentity> m_SignalIdentities;

        /// <summary>
        /// The set passed in is stored as is, and each entry gets its names written onto it in
        /// place. An entry whose equipment or signal lookup returns null stays in the set but gets
        /// no list item.
        /// </summary>
        public HashSet<SignalIdentity> SignalIdentities
        {
            get { return m_SignalIdentities; }
            set
            {
                m_SignalIdentities = value;
                lbSignal.Items.Clear();

                LanveNo.BLL.Equipment bllEquipment = new LanveNo.BLL.Equipment();
                LanveNo.BLL.Signal bllSignal = new LanveNo.BLL.Signal();

                foreach (SignalIdentity si in m_SignalIdentities)
                {
                    Equipment equipment = bllEquipment.GetModel(si.EquipmentId);
                    if (equipment == null) continue;

                    Signal signal = bllSignal.GetModel(si.EquipmentId, si.SignalId);
                    if (signal == null) continue;

                    si.EquipmentName = equipment.Name;
                    si.SignalName = signal.Name;

                    ListBoxItem item = new ListBoxItem();
                    item.Content = string.Format("{0} - {1}", equipment.Name, signal.Name);
                    item.Tag = si;

                    lbSignal.Items.Add(item);
                }
            }
        }

        public SignalSelect()
        {
            InitializeComponent();
            // The set starts empty. Only the resource combo is filled here. The equipment and
            // signal combos fill as the user makes selections.
            m_SignalIdentities = new HashSet<SignalIdentity>();

            RefreshCommResource();
        }

        /// <summary>
        /// Returns silently unless both an equipment and a signal are selected.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            if (cbEquipment.SelectedItem == null) return;
            ComboBoxItem selectedEquipment = (ComboBoxItem)cbEquipment.SelectedItem;
            Equipment equipment = (Equipment)selectedEquipment.Tag;

            if (cbSignal.SelectedItem == null) return;
            ComboBoxItem selectedSignal = (ComboBoxItem)cbSignal.SelectedItem;
            Signal signal = (Signal)selectedSignal.Tag;

            SignalIdentity si = new SignalIdentity();
            si.EquipmentId = equipment.Id;
            si.EquipmentName = equipment.Name;
            si.SignalId = signal.Id;
            si.SignalName = signal.Name;

            // HashSet.Add returns false for a pair whose ids are already present, so adding the
            // same signal twice gives one list entry.
            if (m_SignalIdentities.Add(si))
            {
                ListBoxItem item = new ListBoxItem();
                item.Content = string.Format("{0} - {1}", equipment.Name, signal.Name);
                item.Tag = si;

                lbSignal.Items.Add(item);
            }
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            if (lbSignal.SelectedItem == null) return;
            ListBoxItem selectedSignal = (ListBoxItem)lbSignal.SelectedItem;
            // Remove finds the entry through Equals on the ids, so it works even if the Tag is an
            // equal copy rather than the stored instance.
            SignalIdentity si = (SignalIdentity)selectedSignal.Tag;

            m_SignalIdentities.Remove(si);
            lbSignal.Items.Remove(selectedSignal);
        }

        /// <summary>
        /// RefreshEquipment clears the equipment combo, so RefreshSignal then finds no selected
        /// equipment and leaves the signal combo empty until the user picks equipment.
        /// </summary>
        private void cbCommResource_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshEquipment();
            RefreshSignal();
        }

        private void cbEquipment_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshSignal();
        }

        private void RefreshCommResource()
        {
            cbCommResource.Items.Clear();
            LanveNo.BLL.CommResource bll = new LanveNo.BLL.CommResource();
            List<CommResource> commResources = bll.GetModelList(string.Empty);

            foreach (CommResource cr in commResources)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = cr.Name;
                item.Tag = cr;

                cbCommResource.Items.Add(item);
            }
        }

        private void lbSignal_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lbSignal.SelectedItem == null)
                tbOutput.Text = string.Empty;
            else
            {
                ListBoxItem selectedSignal = (ListBoxItem)lbSignal.SelectedItem;
                SignalIdentity si = (SignalIdentity)selectedSignal.Tag;

                // For equipment Pump1 and signal Temp, the output is "Pump1","Temp", quotes
                // included.
                tbOutput.Text = string.Format("\"{0}\",\"{1}\"", si.EquipmentName, si.SignalName);
            }
        }

        /// <summary>
        /// The combo is cleared before the null check, so clearing the resource selection also
        /// empties the equipment list.
        /// </summary>
        private void RefreshEquipment()
        {
            cbEquipment.Items.Clear();
            if (cbCommResource.SelectedItem == null) return;

            ComboBoxItem selectedCommResource = (ComboBoxItem)cbCommResource.SelectedItem;
            CommResource cr = (CommResource)selectedCommResource.Tag;

            LanveNo.BLL.Equipment bll = new LanveNo.BLL.Equipment();
            List<Equipment> equipments = bll.GetModelListByCommResource(cr.Id);

            foreach (Equipment equipment in equipments)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = equipment.Name;
                item.Tag = equipment;

                cbEquipment.Items.Add(item);
            }
        }

        /// <summary>
        /// The combo is cleared first for the same reason, so signals from earlier equipment never
        /// remain.
        /// </summary>
        private void RefreshSignal()
        {
            cbSignal.Items.Clear();
            if (cbEquipment.SelectedItem == null) return;

            ComboBoxItem selectedEquipment = (ComboBoxItem)cbEquipment.SelectedItem;
            Equipment equipment = (Equipment)selectedEquipment.Tag;

            LanveNo.BLL.Signal bll = new LanveNo.BLL.Signal();
            List<Signal> signals = bll.GetModelListByEquipment(equipment.Id);

            foreach (Signal signal in signals)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = signal.Name;
                item.Tag = signal;

                cbSignal.Items.Add(item);
            }
        }
    }
}
