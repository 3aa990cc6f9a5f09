/*
 * Lets the user import map backgrounds, view them with pan and zoom, and pick one to hand back to
 * the caller. An imported CAD drawing or image becomes a back.xaml Canvas in a new folder under
 * BackResourceDir. That folder is compressed with Password and stored through filebll as a type-1
 * resource, and RefreshData then reloads the grid and selects the new row. Selecting a row unpacks
 * the stored bytes into the folder and shows the Canvas in backCxt; once it is loaded, mouse
 * handlers drive the shared CanvasMatrix. btnSelect_Click fills SelectMapCanvas, MaximalZoom,
 * MapResourceID and ControlAutoZoom, then closes with DialogResult true.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using DevExpress.Xpf.Core;
using LanveNo.BLL;
using System.Data;
using LanveNo.Model;
using LanveNo.UICommon;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using LanveNo.Common;

namespace LanveNo.AreaTool.Windows
{
    public partial class MapEdit : DXWindow
    {
        /// <summary>
        /// Creates the shared background folder up front, so each import can create its own
        /// subfolder inside it.
        /// </summary>
        public MapEdit()
        {
            InitializeComponent();
            this.ShowInTaskbar = true;
            if (!Directory.Exists(BackResourceDir))
                Directory.CreateDirectory(BackResourceDir);
        }

        /// <summary>
        /// Set by btnSelect_Click from the chosen resource's back.xaml; nothing else in this window
        /// assigns it.
        /// </summary>
        public Canvas SelectMapCanvas { get; set; }

        /// <summary>
        /// Read from the row's MaximalZoom column when a map is chosen; an empty column gives 1.
        /// </summary>
        public double MaximalZoom { get; private set; }

        /// <summary>
        /// 是否自动缩放控件
        /// </summary>
        public bool ControlAutoZoom { get; private set; }

        /// <summary>
        /// ResourceID of the row chosen in btnSelect_Click.
        /// </summary>
        public Guid MapResourceID { get; set; }

        /// <summary>
        /// Rebuilt by each RefreshData call from the resources whose ResourceType is 1; the grid
        /// binds to its DefaultView.
        /// </summary>
        public DataTable ResourceTable;

        #region Private Fiels

        public LanveNo.BLL.ResourceFile filebll = new LanveNo.BLL.ResourceFile();

        /// <summary>
        /// Shared by both MatrixChange overloads and by the drag and wheel handlers. Matrix is a
        /// struct, so every change is reapplied by assigning a new MatrixTransform.
        /// </summary>
        private Matrix CanvasMatrix;   //图像变化矩阵，用于平移和缩放
        /// <summary>
        /// (0,0) also means no press has happened yet, so Canvas_MouseMove ignores movement until
        /// the first left-button press.
        /// </summary>
        private Point startPoint = new Point(0, 0);   //用户单击鼠标左键时的起始点
        private Point currentPoint = new Point(0, 0);  //用户按下鼠标时的当前点
        /// <summary>
        /// Used as the archive password both when an import folder is packed and when it is
        /// unpacked; both sides must use the same value.
        /// </summary>
        internal const string Password = "LanveNo-2008";

        /// <summary>
        /// The Canvas currently shown in backCxt; each row selection replaces it, and all pan and
        /// zoom handlers read it.
        /// </summary>
        Canvas backCanvas = null;

        /// <summary>
        /// Ends with a backslash, so subfolder and file names can be added by plain concatenation.
        /// </summary>
        string BackResourceDir = AppDomain.CurrentDomain.BaseDirectory + "Resources\\BackResources\\";

        #endregion

        #region event

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // An empty id loads the list without selecting any row.
            RefreshData(Guid.Empty);
        }

        /// <summary>
        /// Reloads the resource list and clears the preview. When id is not empty and is found, its
        /// row is selected, which raises dgFile_SelectionChanged and loads that map's preview.
        /// </summary>
        void RefreshData(Guid id)
        {
            ResourceTable = filebll.GetListEx("ResourceType = 1").Tables[0];
            dgFile.ItemsSource = ResourceTable.DefaultView;
            backCxt.Content = null;
            if (id != Guid.Empty)
            {
                // The row is selected by its view item, so a sorted grid selects the right map.
                DataRow[] dr = ResourceTable.Select("ResourceID='" + id.ToString() + "'");
                // If the id matches no row, nothing is selected.
                if (dr.Length > 0)
                    dgFile.SelectedItem = dgFile.Items.Cast<DataRowView>().First(v => v.Row == dr[0]);
            }
        }

        /// <summary>
        /// A .dwfx file goes through CAD conversion and a preview dialog; any other extension is
        /// treated as an image. Both paths leave back.xaml in a fresh folder, compress that folder
        /// and store it as a new resource.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "所有图片格式|*.jpg;*.bmp;*.png;*.gif|DWFX Drawings (*.dwfx)|*.dwfx|Bmp Images|*.bmp|PNG Images|*.png|JPG Images|*.jpg|GIF Images|*.gif";
            openFileDialog.FilterIndex = 1;

            if (openFileDialog.ShowDialog(this) == true)
            {
                string srcFileName = openFileDialog.FileName;
                // DateTime ticks give each import its own folder, named by the current tick count.
                string dir = BackResourceDir + DateTime.Now.Ticks.ToString() + "\\";
                if (!Directory.Exists(dir))
                    Directory.CreateDirectory(dir);
                string xamlFile = dir + "back.xaml";
                string fileExtension = System.IO.Path.GetExtension(srcFileName);
                #region 导入CAD
                if (fileExtension.ToLower() == ".dwfx")
                {
                    try
                    {
                        int line = 1;
                        // Empty or non-numeric txtLine text falls back to 1 before it reaches the
                        // converter.
                        if (!int.TryParse(txtLine.Text, out line))
                            line = 1;
                        CADConverter.AutoCADToXaml(srcFileName, xamlFile, line);
                    }
                    catch (Exception ex)
                    {
                        // A conversion failure deletes any partial back.xaml and returns before
                        // anything is stored.
                        MessageBox.Show(this, "导入发送错误：" + ex.ToString(), "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                        if (File.Exists(xamlFile))
                            File.Delete(xamlFile);
                        return;
                    }

                    CADPreview cadPreview = new CADPreview();
                    cadPreview.XamlFileName = xamlFile;
                    cadPreview.Owner = this;
                    // The drawing is stored only when the preview dialog is accepted.
                    if (cadPreview.ShowDialog() == true)
                    {
                        Canvas backCanvas = cadPreview.BackCanvas;
                        // The preview's canvas is made transparent and overwrites the converted
                        // back.xaml, so the stored file matches what the user accepted.
                        backCanvas.Background = System.Windows.Media.Brushes.Transparent;
                        UIElementHelper.SaveToXaml(backCanvas, xamlFile);

                        LanveNo.Model.ResourceFile file = new LanveNo.Model.ResourceFile();
                        file.ResourceName = Path.GetFileNameWithoutExtension(srcFileName);
                        // ResourcePath is stored relative to the base directory;
                        // dgFile_SelectionChanged and btnSelect_Click rebuild the absolute folder
                        // by putting the base directory back in front.
                        file.ResourcePath = dir.Replace(AppDomain.CurrentDomain.BaseDirectory, "");
                        file.Remark = "导入文件：" + srcFileName;
                        file.IsZip = true;
                        file.ResourceType = 1;
                        // The whole folder is compressed into ResourceContent, not only back.xaml.
                        byte[] fileData = CompressionHelper.CompressDirToBytes(dir, Password);
                        file.ResourceContent = fileData;
                        Guid id = filebll.Add(file);
                        // Passing the new id reloads the grid and selects the new row, which opens
                        // its preview.
                        RefreshData(id);

                    }
                }
                #endregion
                #region 导入图片
                else
                {
                    FileInfo info = new FileInfo(srcFileName);
                    // The limit is 3 * 1024 * 1024 = 3,145,728 bytes; a larger image is rejected
                    // before any file is copied.
                    if (info.Length > 3 * 1024 * 1024)
                    {
                        MessageBox.Show(this, "文件大小不能大于3M！", "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    string destFilePath = dir + "back" + fileExtension;
                    // back.xaml points at this copy inside the import folder, not at the user's
                    // original file; an existing file is overwritten.
                    File.Copy(srcFileName, destFilePath, true);

                    Canvas backCanvas = new Canvas();
                    BitmapImage image = new BitmapImage();
                    image.BeginInit();
                    // OnLoad reads the whole image at EndInit, so Width and Height are ready for
                    // sizing the canvas.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    string page = destFilePath.Replace(AppDomain.CurrentDomain.BaseDirectory, "");
                    string uri = string.Format("pack://SiteOfOrigin:,,,/{0}", page.Replace("\\", "/"));
                    image.UriSource = new Uri(uri);
                    image.EndInit();

                    ImageBrush imgBrush = new ImageBrush(image);
                    imgBrush.Stretch = Stretch.Fill;
                    // The canvas takes the image's size, and Stretch.Fill makes the brush cover
                    // exactly that area.
                    backCanvas.Height = image.Height;
                    backCanvas.Width = image.Width;
                    backCanvas.Background = imgBrush;
                    UIElementHelper.SaveToXaml(backCanvas, xamlFile);


                    LanveNo.Model.ResourceFile file = new LanveNo.Model.ResourceFile();
                    file.ResourceName = Path.GetFileNameWithoutExtension(srcFileName);
                    file.ResourcePath = dir.Replace(AppDomain.CurrentDomain.BaseDirectory, "");
                    file.Remark = "导入文件：" + srcFileName;
                    file.IsZip = true;
                    file.ResourceType = 1;
                    byte[] fileData = CompressionHelper.CompressDirToBytes(dir, Password);
                    file.ResourceContent = fileData;
                    Guid id = filebll.Add(file);
                    RefreshData(id);
                }
                #endregion
            }
        }

        /// <summary>
        /// Unpacks the selected resource into its folder and shows its back.xaml in backCxt. A
        /// negative SelectedIndex, meaning nothing is selected, returns at once.
        /// </summary>
        private void dgFile_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (dgFile.SelectedIndex < 0)
                return;
            DataRow row = ((DataRowView)dgFile.SelectedItem).Row;
            if (row != null)
            {
                // The grid row only lists the resource; the content bytes come from a fresh
                // GetModel call.
                LanveNo.Model.ResourceFile file = new LanveNo.BLL.ResourceFile().GetModel(new Guid(row["ResourceID"].ToString()));
                if (file.ResourceContent != null)
                {
                    Mouse.SetCursor(Cursors.Wait);
                    try
                    {
                        string dir = AppDomain.CurrentDomain.BaseDirectory + row["ResourcePath"].ToString();
                        if (!Directory.Exists(dir))
                            Directory.CreateDirectory(dir);
                        byte[] b = file.ResourceContent;
                        // Needs the same Password that was used when the folder was packed.
                        CompressionHelper.DeCompressBytesToDir(b, dir, Password);
                        string loadFile = dir + "back.xaml";
                        backCanvas = UIElementHelper.LoadFromXaml<Canvas>(loadFile);
                        if (backCanvas != null)
                        {
                            // Pan and zoom setup waits for Loaded, because fitting the map reads
                            // backCxt's actual size.
                            backCanvas.Loaded += new RoutedEventHandler(backCanvas_Loaded);
                        }
                        backCxt.Content = backCanvas;
                    }
                    catch (Exception ex)
                    {
                        // Any failure while unpacking or loading is shown to the user, and the
                        // cursor is still reset below.
                        MessageBox.Show(this, string.Format("打开底图发生异常！\r\n错误：{0}", ex.ToString()), "错误", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    Mouse.SetCursor(Cursors.Arrow);
                }
            }
        }

        /// <summary>
        /// Fits and centres the newly loaded map inside backCxt and turns on pan and zoom.
        /// </summary>
        void backCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            // Every newly opened map starts with ckbIsZoom unchecked.
            ckbIsZoom.IsChecked = false;

            //使backCanvas能够进行缩放和平移
            SetHandler(backCanvas);

            // These ratios, with no 3-unit margin and no cap at 1, are what the final MatrixChange
            // applies as the scale (the smaller of the two).
            double heightScale = backCxt.ActualHeight / backCanvas.Height;
            double widthScale = backCxt.ActualWidth / backCanvas.Width;

            //根据Canvas的大小和用户定义的数据调整图片的大小
            Size size = new Size(backCanvas.Width, backCanvas.Height);
            // Fit factor with a 3-unit margin, capped at 1 and floored at 0.001. Example: a
            // 2000x1000 canvas in a 1003x803 host gives min(800/1000, 1000/2000) = 0.5.
            double reSize = Math.Max(0.001, Math.Min(Math.Min((backCxt.ActualHeight - 3) / size.Height, ((backCxt.ActualWidth - 3) / size.Width)), 1.0)); //计算要缩放的大小，最大为1
            Size maxSize = new Size(size.Width * reSize, size.Height * reSize);

            //根据大小，初始化矩阵
            Matrix matrix = new Matrix(1, 0, 0, 1, 0, 0);
            matrix.M11 = reSize;
            matrix.M22 = reSize;

            // Offsets that centre the reSize-scaled map. In the example above, width 1000 in 1003
            // gives xx = 1.5, and height 500 in 803 gives yy = 151.5.
            double xx = (backCxt.ActualWidth - maxSize.Width) / 2;
            double yy = (backCxt.ActualHeight - maxSize.Height) / 2;

            //以矩阵来改变图片中心位置
            MatrixChange(xx, yy, Math.Min(heightScale, widthScale));
        }

        #endregion

        #region 设置平移缩放

        /// <summary>
        /// Attaches the drag and wheel handlers to the element; a null element is ignored.
        /// </summary>
        private void SetHandler(FrameworkElement ui)
        {
            if (ui != null)
            {
                ui.MouseLeftButtonDown += new MouseButtonEventHandler(Canvas_MouseLeftButtonDown);
                ui.MouseMove += new MouseEventHandler(Canvas_MouseMove);
                ui.MouseWheel += new MouseWheelEventHandler(Canvas_MouseWheel);
            }
        }

        /// <summary>
        /// Records where the press happened and the offset at that moment, so a drag moves relative
        /// to its start.
        /// </summary>
        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Canvas can;
            can = backCanvas;
            startPoint = e.GetPosition(can.Parent as FrameworkElement);   //获取用户鼠标点击处相对位置
            currentPoint.X = CanvasMatrix.OffsetX;    //从矩阵获取当前X方向平移值
            currentPoint.Y = CanvasMatrix.OffsetY;    //获取当前Y方向平移值

        }

        /// <summary>
        /// Pans by adding the pointer's movement since the press to the offset saved then. Example:
        /// press at (100,100) with offset (10,20), pointer now at (130,90), gives offset (40,10).
        /// Positions come from the parent, because the canvas itself moves with its transform.
        /// </summary>
        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (startPoint.X == 0 && startPoint.Y == 0)
                return;
            Canvas can = backCanvas;

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point tempPoint = e.GetPosition(can.Parent as FrameworkElement);  //获取按下和移动时相对位置
                double tox = tempPoint.X - startPoint.X + currentPoint.X;
                double toy = tempPoint.Y - startPoint.Y + currentPoint.Y;
                MatrixChange(tox, toy);
            }
        }

        /// <summary>
        /// 缩放处理，修改矩阵大小
        /// </summary>
        /// <param name="dx">矩阵平移值</param>
        /// <param name="dy"></param>
        /// <param name="scale">缩放比例</param>
        private void MatrixChange(double dx, double dy, double scale)
        {
            // Sets scale and offset together and reapplies the whole matrix.
            CanvasMatrix.M11 = scale;
            CanvasMatrix.M22 = scale;
            CanvasMatrix.OffsetX = dx;
            CanvasMatrix.OffsetY = dy;
            backCanvas.RenderTransform = new MatrixTransform(CanvasMatrix);
        }

        /// <summary>
        /// 改变图片中心位置，修改矩阵的X、Y偏移
        /// </summary>
        /// <param name="dx">X方向偏移值</param>
        /// <param name="dy">Y方向偏移值</param>
        private void MatrixChange(double dx, double dy)
        {
            // Changes only the offsets, so the scale from the last zoom or fit is kept.
            CanvasMatrix.OffsetX = dx;
            CanvasMatrix.OffsetY = dy;
            backCanvas.RenderTransform = new MatrixTransform(CanvasMatrix);
        }

        /// <summary>
        /// Zooms by 0.02 per wheel event around the pointer. center is in the canvas's own
        /// coordinates, and the new offset is the old offset plus center times (old scale minus new
        /// scale), which keeps that point under the pointer. Example: scale 1.00 to 1.02 at
        /// center.X 200 with OffsetX 0 gives OffsetX -4.
        /// </summary>
        private void Canvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            Point center = e.GetPosition(backCanvas);

            double tmp;
            double scale = CanvasMatrix.M11;
            if (e.Delta > 0)
            {
                scale += 0.02;
                // When a step would pass 2 or 0.05, the clamped value is not applied and the
                // matrix stays as it was.
                if (scale > 2)  //限制缩放范围
                {
                    scale = 2;
                }
                else
                {
                    tmp = (((center.X) * (scale - 0.02)) - scale * center.X) + CanvasMatrix.OffsetX;
                    double tmpY = (((center.Y) * (scale - 0.02)) - scale * center.Y) + CanvasMatrix.OffsetY;
                    MatrixChange(tmp, tmpY, scale);
                }
            }
            else
            {
                scale -= 0.02;
                if (scale < 0.05)
                {
                    scale = 0.05;
                }
                else
                {
                    tmp = (((center.X) * (scale + 0.02)) - scale * center.X) + CanvasMatrix.OffsetX;
                    double tmpY = (((center.Y) * (scale + 0.02)) - scale * center.Y) + CanvasMatrix.OffsetY;
                    MatrixChange(tmp, tmpY, scale);
                }
            }
        }

        #endregion

        /// <summary>
        /// Loads the chosen map into SelectMapCanvas, reads MaximalZoom, records the id and the
        /// auto-zoom choice, then closes with DialogResult true. If the XAML fails to load, it
        /// returns without closing; if the stored content is null, it closes with true without
        /// setting these properties.
        /// </summary>
        private void btnSelect_Click(object sender, RoutedEventArgs e)
        {
            if (dgFile.SelectedItem != null)
            {
                DataRowView drv = dgFile.SelectedItem as DataRowView;
                LanveNo.Model.ResourceFile file = new LanveNo.BLL.ResourceFile().GetModel(new Guid(drv.Row["ResourceID"].ToString()));
                if (file.ResourceContent != null)
                {
                    Mouse.SetCursor(Cursors.Wait);
                    string dir = AppDomain.CurrentDomain.BaseDirectory + drv.Row["ResourcePath"].ToString();
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    byte[] b = file.ResourceContent;
                    CompressionHelper.DeCompressBytesToDir(b, dir, Password);
                    string loadFile = dir + "back.xaml";
                    SelectMapCanvas = UIElementHelper.LoadFromXaml<Canvas>(loadFile);
                    Mouse.SetCursor(Cursors.Arrow);

                    if (SelectMapCanvas == null)
                        return;

                    // The column text is parsed with double.Parse; empty or whitespace text means
                    // 1.
                    string max = drv.Row["MaximalZoom"].ToString();
                    if (!string.IsNullOrWhiteSpace(max))
                        MaximalZoom = double.Parse(max);
                    else
                        MaximalZoom = 1;

                    this.MapResourceID = new Guid(drv.Row["ResourceID"].ToString());
                    // True only when ckbIsZoom is checked; an indeterminate box counts as false.
                    this.ControlAutoZoom = ckbIsZoom.IsChecked == true;
                }
                this.DialogResult = true;
            }
        }

        #region 底图编辑


        /// <summary>
        /// The id comes from the button's Tag. The resource is deleted only after the user confirms
        /// and only when CheckReference reports it is not in use; the grid then reloads with no row
        /// selected.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            Guid id = (Guid)(sender as Button).Tag;
            if (MessageBox.Show(this, "确定要删除吗？", "询问", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
            {
                if (!filebll.CheckReference(id))
                {
                    filebll.Delete(id);
                    RefreshData(Guid.Empty);
                }
                else
                {
                    MessageBox.Show(this, "底图已经被使用，无法删除！", "提示", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }

        /// <summary>
        /// Opens MapResEdit for the id in the button's Tag. A true result reloads the grid and
        /// selects the same row again, which refreshes its preview.
        /// </summary>
        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            Guid id = (Guid)(sender as Button).Tag;

            MapResEdit mapEdit = new MapResEdit();
            mapEdit.Owner = this;
            mapEdit.ResourceID = id;
            bool? result = mapEdit.ShowDialog();
            if (result == true)
            {
                RefreshData(id);
            }
        }

        /// <summary>
        /// Lets through only top-row and numpad digits, Delete and Backspace; every other key is
        /// marked handled so it types nothing. Text can still arrive by other means, such as
        /// pasting, which the import path covers with TryParse.
        /// </summary>
        private void txtLine_KeyDown(object sender, KeyEventArgs e)
        {
            if (!((e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || e.Key == Key.Delete || e.Key == Key.Back))
            {
                e.Handled = true;
            }
        }
        #endregion


    }
}
