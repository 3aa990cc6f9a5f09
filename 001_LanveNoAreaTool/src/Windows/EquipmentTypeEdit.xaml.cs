/*
 * Edits one equipment type record loaded by a string key. The constructor fetches the model
 * through the BLL layer, deserializes its Template text into an EquipmentTemplate (or builds an
 * empty one), and UpdateGui shows the name, communication delay and signal array. The add, edit
 * and delete handlers never change the signal array in place: each builds a new array, assigns it
 * back to the template and rebinds the grid. On OK, UpdateData validates the inputs, copies them
 * back, serializes the whole template into the model's Template field and stores it; Cancel closes
 * without storing.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using LanveNo.AreaTool.Controls.Serialization;
using System.Runtime.Serialization;
using LanveNo.Model;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// EquipmentTypeEdit.xaml 的交互逻辑
    /// </summary>
    public partial class EquipmentTypeEdit : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// Record loaded in the constructor and written back on OK; its Template string holds the
        /// serialized form of m_EquipmentTemplate.
        /// </summary>
        private LanveNo.Model.EquipmentType m_EquipmentType;
        /// <summary>
        /// Working template edited by this window; it is not null once the constructor finishes.
        /// </summary>
        private EquipmentTemplate m_EquipmentTemplate;

        public EquipmentTypeEdit(string dll)
        {
            InitializeComponent();

            LanveNo.BLL.EquipmentType value = new LanveNo.BLL.EquipmentType();
            m_EquipmentType = value.GetModel(dll);
            m_EquipmentTemplate = EquipmentTemplateHelper.Deserialize(m_EquipmentType.Template);
            // Falls back to an empty template with a new Equipment and a zero-length signal array,
            // so later code can read Equipment and Signals.Length without null checks.
            if (m_EquipmentTemplate == null)
            {
                m_EquipmentTemplate = new EquipmentTemplate();
                m_EquipmentTemplate.Equipment = new LanveNo.Model.Equipment();
                m_EquipmentTemplate.Signals = new LanveNo.Model.Signal[0];
            }
            
            this.UpdateGui();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.UpdateData() == false)
            { 
                return; 
            }

            LanveNo.BLL.EquipmentType value = new LanveNo.BLL.EquipmentType();
            value.Update(m_EquipmentType);

            // Setting DialogResult lets the caller of ShowDialog see true; it is reached only
            // after UpdateData has passed validation.
            this.DialogResult = true;
            this.Close();
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void UpdateGui()
        {
            tbName.Text = m_EquipmentType.Name;
            if (m_EquipmentTemplate != null)
            {
                tbCommDelay.Text = m_EquipmentTemplate.Equipment.CommDelay.ToString();
                dgSignal.ItemsSource = m_EquipmentTemplate.Signals;
            }
        }

        private bool UpdateData()
        {
            if (string.IsNullOrEmpty(tbName.Text))
            {
                MessageBox.Show("名称不能为空！");
                return false;
            }

            // The check runs on the same text box that int.Parse reads below, so invalid text
            // returns before the parse is reached.
            if (Validator.IsTextBoxInt(tbCommDelay) == false)
            {
                MessageBox.Show("通信超时必须为整数！");
                return false;
            }

            m_EquipmentType.Name = tbName.Text;
            m_EquipmentTemplate.Equipment.CommDelay = int.Parse(tbCommDelay.Text);
            // Serialization happens after the delay is copied in, so the stored text holds the new
            // delay and the current signal array.
            m_EquipmentType.Template = EquipmentTemplateHelper.Serialize(m_EquipmentTemplate);

            LanveNo.BLL.EquipmentType value = new LanveNo.BLL.EquipmentType();
            value.Update(m_EquipmentType);
            return true;
        }

        private int FindSignal(string id)
        {
            // Linear search by Id that returns the first match, so with duplicate ids only the
            // earliest is found; it returns -1 when nothing matches.
            for (int i = 0; i < m_EquipmentTemplate.Signals.Length; i++)
			{
			    if (m_EquipmentTemplate.Signals[i].Id == id)
                {
                    return i;
                }
            }

            return -1;
        }

        private LanveNo.Model.Signal CloneSignal(LanveNo.Model.Signal signal)
        {
            // Round-trips the signal through DataContractSerializer in memory to get a deep copy,
            // so changes made in the edit dialog reach the array only if the dialog is confirmed.
            using (MemoryStream stream = new MemoryStream())
            {
                DataContractSerializer serializer = new DataContractSerializer(typeof(LanveNo.Model.Signal));
                serializer.WriteObject(stream, signal);
                // Rewinds the stream so ReadObject starts at the data just written.
                stream.Position = 0;
                return (LanveNo.Model.Signal)serializer.ReadObject(stream);
            }
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            SignalAdd2 dlg = new SignalAdd2(m_EquipmentTemplate.Equipment.Id);
            dlg.Owner = this;
            if (dlg.ShowDialog() == true)
            {
                LanveNo.Model.Signal[] signals = m_EquipmentTemplate.Signals;
                // Grows by one; for example, 3 signals become a 4-element array with the new
                // signal at index 3.
                m_EquipmentTemplate.Signals = new LanveNo.Model.Signal[signals.Length + 1];
                for (int i = 0; i < signals.Length; i++)
                {
                    m_EquipmentTemplate.Signals[i] = signals[i];
                }
                m_EquipmentTemplate.Signals[signals.Length] = dlg.Signal;
                // ItemsSource is reassigned because a new array instance replaced the one the grid
                // was bound to.
                dgSignal.ItemsSource = m_EquipmentTemplate.Signals;
            }
        }

        private void btnSignalEdit_Click(object sender, RoutedEventArgs e)
        {
            Button btn = (Button)sender;
            // Each row button carries its signal's Id in Tag, and the array index is resolved from
            // that Id.
            string id = (string)btn.Tag;
            int nIndex = FindSignal(id);
            // The dialog receives the clone, not the stored entry.
            LanveNo.Model.Signal signal = CloneSignal(m_EquipmentTemplate.Signals[nIndex]);
            SignalEdit2 dlg = new SignalEdit2(signal);
            dlg.Owner = this;
            if (dlg.ShowDialog() == true)
            {
                LanveNo.Model.Signal[] signals = m_EquipmentTemplate.Signals;
                m_EquipmentTemplate.Signals = new LanveNo.Model.Signal[signals.Length];
                for (int i = 0; i < signals.Length; i++)
                {
                    if (i == nIndex)
                    {
                        // The dialog's Signal takes the slot at nIndex; every other entry is
                        // copied as it was.
                        m_EquipmentTemplate.Signals[i] = dlg.Signal;
                    }
                    else
                    {
                        m_EquipmentTemplate.Signals[i] = signals[i];
                    }
                }
                dgSignal.ItemsSource = m_EquipmentTemplate.Signals;
            }
        }

        private void btnSignalDelete_Click(object sender, RoutedEventArgs e)
        {
            // Deletion proceeds only when the user presses OK in the confirmation box.
            if (MessageBox.Show("确定删除", "提示", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
            {
                return;
            }

            Button btn = (Button)sender;
            string id = (string)btn.Tag;
            int nIndex = FindSignal(id);
            LanveNo.Model.Signal[] signals = m_EquipmentTemplate.Signals;
            // Shrinks by one and shifts later entries down; deleting index 1 from [A,B,C] yields
            // [A,C], with C moving from index 2 to 1.
            m_EquipmentTemplate.Signals = new LanveNo.Model.Signal[signals.Length - 1];
            for (int i = 0; i < signals.Length; i++)
            {
                if (i == nIndex)
                {
                    continue;
                }
                else if (i < nIndex)
                {
                    m_EquipmentTemplate.Signals[i] = signals[i];
                }
                else
                {
                    m_EquipmentTemplate.Signals[i - 1] = signals[i];
                }
            }
            dgSignal.ItemsSource = m_EquipmentTemplate.Signals;
        }
 
    }
}
