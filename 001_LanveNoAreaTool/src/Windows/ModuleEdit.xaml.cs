/*
 * Lets the user create or edit a module record in a DevExpress dialog, with a Chinese caption, an
 * optional English caption, a type, a background colour and a small icon. The caller sets
 * ModuleName to edit an existing module, or leaves it empty to create one. Window_Loaded fills the
 * fields from the stored rows for that name. btnSave_Click reads the fields back into a
 * Model.Module plus one language row per caption, and passes them to BLL.Module's Update or Add.
 */
using DevExpress.Xpf.Editors;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using DevExpress.Xpf.Core;
using System.IO;
using System.Data;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// ModuleEdit.xaml 的交互逻辑
    /// </summary>
    public partial class ModuleEdit : DevExpress.Xpf.Core.DXWindow
    {
        /// <summary>
        /// Name of the module to edit; null or whitespace means a new module, and both
        /// Window_Loaded and btnSave_Click branch on this value, so it must be set before the
        /// window loads.
        /// </summary>
        public string ModuleName { get; set; }
        public ModuleEdit()
        {
            InitializeComponent();
            InitWindow();
        }

        private void InitWindow()
        {
            // The combo's EditValue is the ItemData ID (0 to 3), which btnSave_Click casts to int
            // and stores as ModuleType.
            ItemData[] idata = new ItemData[] {
                new ItemData(){ID=0,Name="系统模块"},
                new ItemData(){ID=1,Name="组态模块"},
                new ItemData(){ID=2,Name="列表模块"},
                new ItemData(){ID=3,Name="配置模块"},
            };
            cmbModuleType.ItemsSource = idata;
            // Window_Loaded later sets EditValue to 1, so a new module starts as type 1 rather
            // than index 0.
            cmbModuleType.SelectedIndex = 0;
        }
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Only the Chinese caption is required; returning here leaves DialogResult unset, so
            // the dialog stays open.
            if (string.IsNullOrWhiteSpace(txtModuleCaption.Text))
            {
                MessageBox.Show(this, "模块名称不能为空！","提示",MessageBoxButton.OK,MessageBoxImage.Information);
                txtModuleCaption.Focus();
                return;
            }
            var bll = new BLL.Module();
            Model.Module model = null;
            if (!string.IsNullOrWhiteSpace(ModuleName))
            {
                // In edit mode the stored model keeps its ModuleName, so the language rows below
                // attach to the existing module.
                model = bll.GetModel(ModuleName);
            }
            else
            {
                model = new Model.Module();
                model.Enabled = true;
                // A new module's key is a prefix plus a Guid in "N" format (32 hex digits, no
                // hyphens); type 1 gets Custom_ with view and view-model type strings, every other
                // type gets List_ and no view types.
                if ((int)cmbModuleType.EditValue == 1)
                {
                    model.ViewModelType = "AreaClient,LanveNo.AreaClient.ViewModel.CustomUI";
                    model.ViewType = "AreaClient,LanveNo.AreaClient.View.CustomUIView";
                    model.ModuleName = "Custom_" + Guid.NewGuid().ToString("N");
                }
                else 
                {
                    model.ModuleName = "List_" + Guid.NewGuid().ToString("N");
                }
            }
            // This is written in edit mode too, so changing the combo changes the stored module's
            // type.
            model.ModuleType = (int)cmbModuleType.EditValue;

            // Color.ToString yields a "#AARRGGBB" string that Window_Loaded parses back with
            // ColorConverter.
            if (edtWinBackground.EditValue != null)
                model.WinBackground = ((System.Windows.Media.Color)edtWinBackground.EditValue).ToString();
            else
                model.WinBackground = null;
            if (imgSmallicon.EditValue != null)
            {
                byte[] iconBytes = null;
                // EditValue is either a BitmapImage, re-encoded here as PNG bytes, or already a
                // byte array, which is stored as is.
                if (imgSmallicon.EditValue is BitmapImage)
                {
                    var bitmapsource = imgSmallicon.EditValue as BitmapImage;
                    var pngBitmapEncoder = new PngBitmapEncoder();
                    pngBitmapEncoder.Frames.Add(BitmapFrame.Create(bitmapsource));
                    using (var ms = new MemoryStream())
                    {
                        pngBitmapEncoder.Save(ms);
                        // Save leaves the position at the end, so the stream is rewound before
                        // being read into an array of its exact length.
                        ms.Seek(0, SeekOrigin.Begin);
                        iconBytes = new byte[ms.Length];
                        ms.Read(iconBytes, 0, (int)ms.Length);
                    }
                }
                else
                {
                    iconBytes = (byte[])imgSmallicon.EditValue;
                }
                model.WinSmallIcon = iconBytes;
            }
            else
                model.WinSmallIcon = null;
            // Checked is stored as 1 and unchecked as 0; Window_Loaded ticks the box only when the
            // stored value is 1.
            model.IconSize = ckIconSize.IsChecked.GetValueOrDefault() ? 1 : 0;

            // The zh-CN row is always sent; the en-US row is sent only when English text is
            // present. Both rows carry model.ModuleName, which for a new module is the generated
            // key.
            var langList = new List<Model.ModuleLang>();
            langList.Add(new Model.ModuleLang()
            {
                Language="zh-CN",
                ModuleName=model.ModuleName,
                ModuleCaption=txtModuleCaption.Text,
            });
            if (!string.IsNullOrWhiteSpace(txtEnglish.Text))
            {
                langList.Add(new Model.ModuleLang()
                {
                    Language = "en-US",
                    ModuleName = model.ModuleName,
                    ModuleCaption = txtEnglish.Text,
                });
            }
            if (!string.IsNullOrWhiteSpace(ModuleName))
                bll.Update(model, langList.ToArray());
            else
                bll.Add(model, langList.ToArray());
            // Setting DialogResult closes the modal dialog and returns true to the caller.
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var bll = new BLL.Module();
            // These defaults remain for a new module, or when no zh-CN row is found.
            cmbModuleType.EditValue = 1;
            ckIconSize.IsChecked = false;
            if (!string.IsNullOrWhiteSpace(ModuleName))
            {
                var ds = bll.GetModuleDataByName(ModuleName);
                if (ds != null)
                {
                    // The data set holds one row per language: only the caption comes from the
                    // en-US row, and every other field comes from the zh-CN row.
                    var source = ds.Tables[0].Select("Language='en-US'");
                    if (source.Length > 0)
                    {
                        txtEnglish.Text = source[0]["ModuleCaption"].ToString();
                    }
                    source = ds.Tables[0].Select("Language='zh-CN'");
                    if (source.Length > 0)
                    {
                        txtModuleCaption.Text = source[0]["ModuleCaption"].ToString();
                        cmbModuleType.EditValue = source[0]["ModuleType"];
                        // An empty string means no colour was stored; a stored colour is also
                        // painted as the icon's background.
                        if (source[0]["WinBackground"].ToString() != string.Empty)
                        {
                            var colorValue = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(source[0]["WinBackground"].ToString());
                            edtWinBackground.EditValue = colorValue;
                            var Brush = new System.Windows.Media.SolidColorBrush(colorValue);
                            imgSmallicon.Background = Brush;
                        }
                        //小图标
                        if (source[0]["WinSmallIcon"] != DBNull.Value)
                        {
                            // The stored icon bytes are decoded into a BitmapImage and shown as
                            // the image source.
                            var imagebyte = (byte[])source[0]["WinSmallIcon"];
                            var Smallsource = new BitmapImage();
                            Smallsource.BeginInit();
                            Smallsource.StreamSource = new MemoryStream(imagebyte);
                            Smallsource.EndInit();
                            imgSmallicon.Source = Smallsource;
                        }
                        //图标设大
                        if (source[0]["IconSize"] != DBNull.Value)
                        {
                            if (int.Parse(source[0]["IconSize"].ToString()) == 1)
                                ckIconSize.IsChecked = true;
                        }

                    }
                }
            }
        }

        private void imgSmallicon_ConvertEditValue(DependencyObject sender, ConvertEditValueEventArgs args)
        {
        }
    }
}
