/*
 * Edits the name, maximum zoom and remark of one stored map resource chosen by ResourceID, which
 * the caller sets before showing the window. Window_Loaded fills the fields from GetModel.
 * btnSave_Click checks them, writes them back through Update, and closes with DialogResult true
 * only when the update succeeds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;

namespace LanveNo.AreaTool.Windows
{
    public partial class MapResEdit : DXWindow
    {
        public MapResEdit()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must be set before the window loads; an id that GetModel cannot find leaves the fields
        /// empty and makes Save do nothing.
        /// </summary>
        public Guid ResourceID { get; set; }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            LanveNo.BLL.ResourceFile bll = new LanveNo.BLL.ResourceFile();
            LanveNo.Model.ResourceFile model = bll.GetModel(this.ResourceID);
            if (model != null)
            {
                // An empty or whitespace name stops the save and puts focus back on the field.
                if (string.IsNullOrWhiteSpace(txtName.Text))
                {
                    MessageBox.Show(this, "底图名称不能为空！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    txtName.Focus();
                    return;
                }
                model.ResourceName = txtName.Text;
                // An empty box clears MaximalZoom to null; otherwise the text must parse as a
                // decimal no greater than 20. A null value passes the > 20 check, because a lifted
                // comparison with null is false.
                if (string.IsNullOrWhiteSpace(txtMax.Text))
                    model.MaximalZoom = null;
                else
                {
                    decimal maxZoom;
                    if (!decimal.TryParse(txtMax.Text, out maxZoom))
                    {
                        MessageBox.Show(this, "最大缩放比例格式不正确！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                        txtMax.Focus();
                        return;
                    }
                    model.MaximalZoom = maxZoom;
                }
                if (model.MaximalZoom > 20)
                {
                    MessageBox.Show(this, "最大缩放比例不能大于20倍！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    txtMax.Focus();
                    return;
                }

                model.Remark = txtRemark.Text;
                if (bll.Update(model))
                    this.DialogResult = true;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Same key filter as the import window: only digits, Delete and Backspace get through.
        /// </summary>
        private void txtMax_KeyDown(object sender, KeyEventArgs e)
        {
            if (!((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Delete || e.Key == Key.Back))
            {
                e.Handled = true;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            LanveNo.BLL.ResourceFile bll = new LanveNo.BLL.ResourceFile();
            LanveNo.Model.ResourceFile model = bll.GetModel(this.ResourceID);
            if (model != null)
            {
                txtName.Text = model.ResourceName;
                // A null MaximalZoom shows as an empty box, and Save turns an empty box back into
                // null.
                txtMax.Text = model.MaximalZoom == null ? string.Empty : model.MaximalZoom.ToString();
                txtRemark.Text = model.Remark;
            }
        }
    }
}
