/*
 * A dialog for assigning image files to the ImageSource properties of CurrentElement. On load it
 * uses reflection to list each public property whose declared type is exactly ImageSource. It also
 * lists the subfolders of SystemIcons under the application base directory. The user selects a
 * property and then either browses for a file or double-clicks a thumbnail from a folder.
 * SelectImage then stores the file path in SelectFiles under the bare property name and shows a
 * preview. SelectFiles holds the result when OK sets DialogResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Reflection;

using Microsoft.Win32;
using DevExpress.Xpf.LayoutControl;
using DevExpress.Xpf;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

using LanveNo.Common;
using LanveNo.Model;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// ImageEditor.xaml 的交互逻辑
    /// </summary>
    public partial class ImageEditor : DXWindow
    {
        /// <summary>
        /// Must be set before the window loads, because Window_Loaded reflects over this element's
        /// type.
        /// </summary>
        public UIElement CurrentElement { get; set; }

        /// <summary>
        /// Maps a bare property name, such as Icon, to a full file path. Only properties the user
        /// has assigned an image have entries.
        /// </summary>
        public Dictionary<string, string> SelectFiles = new Dictionary<string, string>();

        /// <summary>
        /// Created on load if it is missing. Each subfolder shows up as one category in lstDirs.
        /// </summary>
        private string SystemIconsDir = AppDomain.CurrentDomain.BaseDirectory + "SystemIcons";

        #region Window

        public ImageEditor()
        {
            InitializeComponent();
            // OK stays disabled until SelectImage records at least one file.
            btnOk.IsEnabled = false;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PropertyInfo[] propInfos = CurrentElement.GetType().GetProperties();

            foreach (PropertyInfo prop in propInfos)
            {
                // The type must match exactly, so a property declared as a subclass such as
                // BitmapSource is not listed.
                if (prop.PropertyType != typeof(ImageSource)) continue;

                // A property Icon with description Normal is listed as "Icon(Normal)". The
                // handlers later cut the text at the first '(' to get back "Icon".
                var attr = (DescriptionAttribute)Attribute.GetCustomAttribute(prop, typeof(DescriptionAttribute));
                if (attr != null)
                    lstImageSoure.Items.Add(prop.Name + "(" + attr.Description + ")");
                else
                    lstImageSoure.Items.Add(prop.Name);
            }

            // Open is enabled only when at least one ImageSource property was found.
            lstImageSoure.SelectedIndex = 0;
            btnOpen.IsEnabled = lstImageSoure.Items.Count > 0;

            lstDirs.Items.Clear();
            if (!Directory.Exists(SystemIconsDir))
                Directory.CreateDirectory(SystemIconsDir);
            string[] dirs = Directory.GetDirectories(SystemIconsDir);
            foreach (string dir in dirs)
                lstDirs.Items.Add(System.IO.Path.GetFileName(dir));
        }

        #endregion

        #region Control Events

        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            if (lstImageSoure.SelectedIndex == -1) return;

            OpenFileDialog dlg = new OpenFileDialog();
            // FilterIndex counts from 1, so the Bmp filter is selected first.
            dlg.Filter = "Bmp Images|*.bmp|PNG Images|*.png|JPG Images|*.jpg|GIF Images|*.gif";
            dlg.FilterIndex = 1;

            bool? result = dlg.ShowDialog(this);
            if (result.HasValue && result.Value)
            {
                SelectImage(dlg.FileName);
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
			DialogResult = true;
        }

        private void lstImageSoure_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstImageSoure.SelectedIndex == -1) return;

            string selectProp = lstImageSoure.SelectedItem as string;
            if (selectProp.Contains('('))
                selectProp = selectProp.Substring(0, selectProp.IndexOf('('));

            // The preview is cleared first, so a property with no chosen file shows nothing
            // instead of the previous property's image.
            img.Source = null;

            if (SelectFiles.ContainsKey(selectProp))
            {
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                // OnLoad reads the whole file during EndInit, so the image does not depend on the
                // file staying open afterwards.
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.UriSource = new Uri(SelectFiles[selectProp]);
                bitmapImage.EndInit();

                img.Source = bitmapImage;
            }
        }

        private void lstDirs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string dirName = lstDirs.SelectedItem as string;
            if (string.IsNullOrWhiteSpace(dirName)) return;

            dirName = SystemIconsDir + "\\" + dirName;

            string[] files = Directory.GetFiles(dirName);
            pnlImage.Children.Clear();

            foreach (string file in files)
            {
                string ext = System.IO.Path.GetExtension(file).ToLower();
                if (ext == ".bmp" || ext == ".jpg" || ext == ".gif" || ext == ".png")
                {
                    StackPanel pnlImg = new StackPanel();
                    pnlImg.Width = 64;
                    pnlImg.Height = 64;
                    pnlImg.Orientation = Orientation.Vertical;
                    pnlImg.Margin = new Thickness(2);

                    Image img = new Image();

                    BitmapImage bitmapImage = new BitmapImage();
                    bitmapImage.BeginInit();
                    bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    bitmapImage.UriSource = new Uri(file);
                    bitmapImage.EndInit();

                    // Each thumbnail side is clamped to 64..128 pixels. For example, a 200x40
                    // image gets a 128 wide by 64 high box.
                    double imgHeight = bitmapImage.PixelHeight;
                    if (imgHeight > 128) imgHeight = 128;
                    if (imgHeight < 64) imgHeight = 64;

                    double imgWidth = bitmapImage.PixelWidth;
                    if (imgWidth > 128) imgWidth = 128;
                    if (imgWidth < 64) imgWidth = 64;

                    img.Source = bitmapImage;
                    img.Tag = file;
                    img.Width = imgWidth;
                    img.Height = imgHeight;
                    img.Cursor = Cursors.Hand;
                    img.MouseDown += new MouseButtonEventHandler(img_MouseDown);
                    img.ToolTip = "双击选择图片";

                    pnlImg.Children.Add(img);

                    Label lbl = new Label();
                    lbl.Content = System.IO.Path.GetFileNameWithoutExtension(file);
                    lbl.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    lbl.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    lbl.ToolTip = lbl.Content;
                    pnlImg.Children.Add(lbl);

                    // Replaces the fixed 64 size set above. The panel adds 4 to the image width
                    // and 34 to its height to leave room for the file name label.
                    pnlImg.Width = img.Width + 4;
                    pnlImg.Height = img.Height + 34;

                    pnlImage.Children.Add(pnlImg);
                }
            }
        }

        private void img_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a left double-click selects. Single clicks and other buttons do nothing.
            if (e.ChangedButton == MouseButton.Left && e.ClickCount >= 2)
            {
                Image img = e.Source as Image;
                if (img == null) return;

                // The Tag holds the full path of the thumbnail's file, set when the thumbnail was
                // built.
                string filename = img.Tag as string;
                SelectImage(filename);
            }
        }

        #endregion

        /// <summary>
        /// Requires a selected property. Choosing again for the same property overwrites its entry
        /// in SelectFiles. Both the file dialog and thumbnail double-clicks end here.
        /// </summary>
        private void SelectImage(string filename)
        {
            string selectProp = lstImageSoure.SelectedItem as string;
            if (string.IsNullOrWhiteSpace(selectProp)) return;

            if (selectProp.Contains('('))
                selectProp = selectProp.Substring(0, selectProp.IndexOf('('));

            if (SelectFiles.ContainsKey(selectProp))
                SelectFiles[selectProp] = filename;
            else
                SelectFiles.Add(selectProp, filename);

            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.UriSource = new Uri(filename);
            bitmapImage.EndInit();

            img.Source = bitmapImage;
            // Enabling OK here means the dialog can only succeed after at least one assignment.
            btnOk.IsEnabled = true;
        }
    }
}
