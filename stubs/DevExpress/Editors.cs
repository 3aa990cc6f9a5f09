// Stand-in for DevExpress.Xpf.Editors as 001's XAML and code-behinds use it: ComboBoxEdit (also in the
// checked-list style), CheckEdit, TextEdit (date mask), PopupColorEdit and ImageEdit, each a plain WPF
// control that carries DevExpress's EditValue (raising EditValueChanged where 001 handles it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace DevExpress.Xpf.Editors
{
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);

    /// <summary>Asks the handler for the image to show for EditValue; when Handled, ImageSource is shown.</summary>
    public class ConvertEditValueEventArgs : EventArgs
    {
        public object EditValue { get; internal set; }
        public ImageSource ImageSource { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void ConvertEditValueEventHandler(DependencyObject sender, ConvertEditValueEventArgs args);

    public enum MaskType { None, DateTime }

    public class BaseEditStyleSettings
    {
    }

    /// <summary>Turns a ComboBoxEdit into a checked list: EditValue is then a List&lt;object&gt; of the checked items' values.</summary>
    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings
    {
    }

    /// <summary>
    /// A WPF ComboBox whose EditValue is the selected item's ValueMember (the item itself without one). EditValue
    /// leads: it keeps its value when ItemsSource changes and selects the matching item again. In the checked-list
    /// style, choosing an item in the list checks or unchecks it, and the text shows the checked items.
    /// </summary>
    public class ComboBoxEdit : ComboBox
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(ComboBoxEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((ComboBoxEdit)d).OnEditValueChanged(e), (d, v) => ((ComboBoxEdit)d).CoerceEditValue(v)));
        private BaseEditStyleSettings m_StyleSettings;
        private bool m_Syncing;

        public ComboBoxEdit()
        {
            SeparatorString = ", ";
        }

        public event EditValueChangedEventHandler EditValueChanged;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        public string DisplayMember
        {
            get { return DisplayMemberPath; }
            set { DisplayMemberPath = value; }
        }
        public string ValueMember
        {
            get { return SelectedValuePath; }
            set { SelectedValuePath = value; }
        }
        public bool IsTextEditable
        {
            get { return IsEditable; }
            set { IsEditable = value; }
        }
        /// <summary>Joins the checked items' texts in the checked-list style.</summary>
        public string SeparatorString { get; set; }
        public BaseEditStyleSettings StyleSettings
        {
            get { return m_StyleSettings; }
            set
            {
                m_StyleSettings = value;
                if (IsCheckedList)
                {
                    IsEditable = true;
                    IsReadOnly = true;
                }
            }
        }

        private bool IsCheckedList
        {
            get { return m_StyleSettings is CheckedComboBoxStyleSettings; }
        }

        /// <summary>Clears the value (EditValue null); the items stay.</summary>
        public void Clear()
        {
            EditValue = null;
        }

        private object CoerceEditValue(object value)
        {
            if (IsCheckedList && value is IEnumerable && !(value is string) && !(value is List<object>))
                return ((IEnumerable)value).Cast<object>().ToList();
            return value;
        }

        private void OnEditValueChanged(DependencyPropertyChangedEventArgs e)
        {
            ShowEditValue();
            EditValueChangedEventHandler handler = EditValueChanged;
            if (handler != null)
                handler(this, new EditValueChangedEventArgs(e.OldValue, e.NewValue));
        }

        private void ShowEditValue()
        {
            m_Syncing = true;
            try
            {
                if (IsCheckedList)
                {
                    IList values = EditValue as IList ?? new object[0];
                    SelectedIndex = -1;
                    Text = string.Join(SeparatorString, Items.Cast<object>()
                        .Where(item => values.Contains(Member(item, ValueMember)))
                        .Select(item => Convert.ToString(Member(item, DisplayMember))));
                }
                else if (string.IsNullOrEmpty(SelectedValuePath))
                    SelectedItem = EditValue;
                else
                    SelectedValue = EditValue;
            }
            finally
            {
                m_Syncing = false;
            }
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            m_Syncing = true;
            try
            {
                base.OnItemsSourceChanged(oldValue, newValue);
            }
            finally
            {
                m_Syncing = false;
            }
            ShowEditValue();
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            if (m_Syncing || SelectedIndex < 0)
                return;
            if (IsCheckedList)
            {
                object value = Member(SelectedItem, ValueMember);
                List<object> values = EditValue is IEnumerable && !(EditValue is string) ? ((IEnumerable)EditValue).Cast<object>().ToList() : new List<object>();
                if (!values.Remove(value))
                    values.Add(value);
                EditValue = values;
            }
            else
                EditValue = string.IsNullOrEmpty(SelectedValuePath) ? SelectedItem : SelectedValue;
        }

        /// <summary>The named property of an item (DataRowView columns included); the item itself for no name.</summary>
        private static object Member(object item, string name)
        {
            if (item == null || string.IsNullOrEmpty(name))
                return item;
            PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(name, true);
            return property == null ? null : property.GetValue(item);
        }
    }

    /// <summary>A WPF CheckBox whose EditValue follows IsChecked (true, false, null) and the other way round.</summary>
    public class CheckEdit : CheckBox
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(CheckEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((CheckEdit)d).OnEditValueChanged(e)));

        public event EditValueChangedEventHandler EditValueChanged;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        protected override void OnChecked(RoutedEventArgs e)
        {
            base.OnChecked(e);
            EditValue = true;
        }

        protected override void OnUnchecked(RoutedEventArgs e)
        {
            base.OnUnchecked(e);
            EditValue = false;
        }

        protected override void OnIndeterminate(RoutedEventArgs e)
        {
            base.OnIndeterminate(e);
            EditValue = null;
        }

        private void OnEditValueChanged(DependencyPropertyChangedEventArgs e)
        {
            IsChecked = e.NewValue as bool?;
            EditValueChangedEventHandler handler = EditValueChanged;
            if (handler != null)
                handler(this, new EditValueChangedEventArgs(e.OldValue, e.NewValue));
        }
    }

    /// <summary>
    /// A WPF TextBox with an EditValue. With MaskType DateTime and a Mask, a DateTime value is shown in the mask's
    /// format and typed text that reads as a date becomes the value; otherwise the value is the text.
    /// MaskUseAsDisplayFormat is accepted (the mask is always the display format here).
    /// </summary>
    public class TextEdit : TextBox
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(TextEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TextEdit)d).OnEditValueChanged()));
        private bool m_Syncing;

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }
        public MaskType MaskType { get; set; }
        public string Mask { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }

        private bool IsDateMask
        {
            get { return MaskType == MaskType.DateTime && !string.IsNullOrEmpty(Mask); }
        }

        private void OnEditValueChanged()
        {
            if (m_Syncing)
                return;
            m_Syncing = true;
            Text = IsDateMask && EditValue is DateTime ? ((DateTime)EditValue).ToString(Mask) : Convert.ToString(EditValue);
            m_Syncing = false;
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (m_Syncing)
                return;
            DateTime date;
            m_Syncing = true;
            if (!IsDateMask)
                EditValue = Text;
            else if (DateTime.TryParse(Text, out date))
                EditValue = date;
            m_Syncing = false;
        }
    }

    /// <summary>An editable WPF ComboBox of the named colours; EditValue is the Color chosen or typed (#AARRGGBB or a name).</summary>
    public class PopupColorEdit : ComboBox
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(PopupColorEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((PopupColorEdit)d).OnEditValueChanged()));
        private bool m_Syncing;

        public PopupColorEdit()
        {
            IsEditable = true;
            ItemsSource = typeof(Colors).GetProperties().Select(p => p.Name).ToList();
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        private void OnEditValueChanged()
        {
            if (m_Syncing)
                return;
            m_Syncing = true;
            Text = EditValue is Color ? EditValue.ToString() : string.Empty;
            m_Syncing = false;
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property != TextProperty || m_Syncing)
                return;
            object color = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(Text))
                    color = ColorConverter.ConvertFromString(Text);
            }
            catch (FormatException)
            {
                return;
            }
            m_Syncing = true;
            EditValue = color;
            m_Syncing = false;
        }
    }

    /// <summary>
    /// A WPF ContentControl holding an Image on its Background. EditValue is what the editor holds: an ImageSource given through
    /// Source, or the bytes of a file loaded by a double click. A new EditValue is shown through ConvertEditValue
    /// when a handler handles it, otherwise as decoded.
    /// </summary>
    public class ImageEdit : ContentControl
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(ImageEdit), new PropertyMetadata(null, (d, e) => ((ImageEdit)d).OnSourceChanged()));
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(ImageEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((ImageEdit)d).OnEditValueChanged()));
        private readonly Image m_Image = new Image();
        private bool m_Syncing;

        public ImageEdit()
        {
            Border border = new Border { Child = m_Image };
            border.SetBinding(Border.BackgroundProperty, new Binding("Background") { Source = this });
            Content = border;
            MouseDoubleClick += (s, e) => LoadFile();
        }

        public event ConvertEditValueEventHandler ConvertEditValue;

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }
        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        private void OnSourceChanged()
        {
            m_Image.Source = Source;
            if (m_Syncing)
                return;
            m_Syncing = true;
            EditValue = Source;
            m_Syncing = false;
        }

        private void OnEditValueChanged()
        {
            if (m_Syncing)
                return;
            ConvertEditValueEventArgs args = new ConvertEditValueEventArgs { EditValue = EditValue };
            ConvertEditValueEventHandler handler = ConvertEditValue;
            if (handler != null)
                handler(this, args);
            m_Syncing = true;
            Source = args.Handled ? args.ImageSource : ToImage(EditValue);
            m_Syncing = false;
        }

        private static ImageSource ToImage(object value)
        {
            byte[] bytes = value as byte[];
            if (bytes == null || bytes.Length == 0)
                return value as ImageSource;
            try
            {
                BitmapImage image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = new MemoryStream(bytes);
                image.EndInit();
                return image;
            }
            catch (NotSupportedException)
            {
                return null;
            }
        }

        private void LoadFile()
        {
            Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog();
            dialog.Filter = "图片|*.png;*.jpg;*.jpeg;*.bmp;*.gif;*.ico|所有文件|*.*";
            if (dialog.ShowDialog() == true)
                EditValue = File.ReadAllBytes(dialog.FileName);
        }
    }
}
