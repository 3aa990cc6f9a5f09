/*
 * Builds a two-column editing form for whatever object is assigned to Instance, and rebuilds every
 * row on each assignment. ShowProperties reads the properties through TypeDescriptor and skips any
 * that CreateEditor can't edit. Editors capture their PropertyDescriptor in closures and send
 * changes through WriteValue, which compares before setting.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LanveNo.Controls
{
    /// <summary>
    /// Property editor of a page control (001's ControlProperty): one row per browsable writable property of
    /// Instance, labelled with its Description (else its name): a check box for true/false, a text box for any
    /// value its converter reads from text (text, numbers, enums, colours, brushes, image URIs, Canvas.Left ...).
    /// A text is written when its box loses focus or on Enter (one the converter can't read puts the value
    /// back); each change written raises PropertyChanged with the property's name.
    /// </summary>
    public class PropertyGrid : UserControl
    {
        /// <summary>
        /// Column 0 holds labels sized to the widest one; column 1 gives the editors the remaining
        /// width.
        /// </summary>
        private readonly Grid m_Rows = new Grid();
        private object m_Instance;

        public PropertyGrid()
        {
            m_Rows.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            m_Rows.ColumnDefinitions.Add(new ColumnDefinition());
            Content = new ScrollViewer { Content = m_Rows, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object Instance
        {
            get { return m_Instance; }
            set
            {
                // Any assignment, even of the same object, rebuilds every row from the current
                // property values.
                m_Instance = value;
                ShowProperties();
            }
        }

        private void ShowProperties()
        {
            // Rows and children are both cleared so row indexes restart at zero; a null instance
            // leaves the grid empty.
            m_Rows.Children.Clear();
            m_Rows.RowDefinitions.Clear();
            if (m_Instance == null)
                return;
            // Ordering by Name keeps the row order fixed, whatever order the type declares its
            // properties in.
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(m_Instance).Cast<PropertyDescriptor>()
                .Where(p => !p.IsReadOnly && p.IsBrowsable).OrderBy(p => p.Name))
            {
                FrameworkElement editor = CreateEditor(property);
                if (editor == null)
                    continue;
                TextBlock label = new TextBlock
                {
                    Text = string.IsNullOrEmpty(property.Description) ? property.Name : property.Description,
                    ToolTip = property.Name,
                    Margin = new Thickness(2),
                    VerticalAlignment = VerticalAlignment.Center
                };
                int row = m_Rows.RowDefinitions.Count;
                m_Rows.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                Grid.SetRow(label, row);
                Grid.SetRow(editor, row);
                Grid.SetColumn(editor, 1);
                m_Rows.Children.Add(label);
                m_Rows.Children.Add(editor);
            }
        }

        private FrameworkElement CreateEditor(PropertyDescriptor property)
        {
            if (property.PropertyType == typeof(bool))
            {
                // A click writes true only when the box is checked; a cleared box writes false.
                CheckBox box = new CheckBox { IsChecked = (bool)property.GetValue(m_Instance), Margin = new Thickness(2) };
                box.Click += (s, e) => WriteValue(property, box.IsChecked == true);
                return box;
            }
            TypeConverter converter = property.Converter;
            // Properties whose converter can't read text get no editor, and ShowProperties skips
            // them without adding a label.
            if (converter == null || !converter.CanConvertFrom(typeof(string)))
                return null;
            // The invariant culture keeps decimal points the same on every machine's locale, so
            // 1.5 always shows and parses as 1.5.
            TextBox text = new TextBox { Text = converter.ConvertToInvariantString(property.GetValue(m_Instance)), Margin = new Thickness(2) };
            Action write = () =>
            {
                try
                {
                    WriteValue(property, converter.ConvertFromInvariantString(text.Text));
                }
                catch (Exception)
                {
                    // Any conversion or setter failure puts the property's current value back in
                    // the box instead of keeping the bad text.
                    text.Text = converter.ConvertToInvariantString(property.GetValue(m_Instance));
                }
            };
            text.LostFocus += (s, e) => write();
            text.KeyDown += (s, e) => { if (e.Key == Key.Enter) write(); };
            return text;
        }

        private void WriteValue(PropertyDescriptor property, object value)
        {
            // Equal values are neither set nor announced, so retyping 10 over 10 raises no
            // PropertyChanged.
            if (Equals(property.GetValue(m_Instance), value))
                return;
            property.SetValue(m_Instance, value);
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(property.Name));
        }
    }
}
