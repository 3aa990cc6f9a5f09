/*
 * Loads a XAML file produced by a CAD conversion, finds the drawing canvas inside it, and shows it
 * in cadContent scaled to fit. Outside cut mode, left-drag pans and the wheel zooms, both by
 * editing one matrix that is applied as the canvas RenderTransform. The cut button drives a
 * three-state mode field: 0 is pan/zoom, 1 is drawing a dashed rectangle, and 2 means the
 * rectangle is finished and handed to a CanvasDesigner. OK copies the elements that fall inside
 * the rectangle into a new canvas exposed as BackCanvas and closes with DialogResult true.
 * MatrixChange does nothing in states 1 and 2, so the view is frozen while cutting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Shapes;
using LanveNo.Controls;
using LanveNo.UICommon;
using Path = System.Windows.Shapes.Path;

namespace LanveNo.AreaTool.Windows
{
    /// <summary>
    /// CADPreview.xaml 的交互逻辑 CAD预览窗口
    /// </summary>
    public partial class CADPreview
    {
        public CADPreview()
        {
            this.InitializeComponent();
            this.ShowInTaskbar = true;
        }

        #region 公共字段

        /// <summary>
        /// Path of the XAML read in Window_Loaded; it must be set before the window loads and is
        /// also shown in the failure messages.
        /// </summary>
        public string XamlFileName { get; set; }

        /// <summary>
        /// Set only by CutSelectRect when OK is clicked; it stays unset when the dialog is
        /// cancelled.
        /// </summary>
        public Canvas BackCanvas { get; set; }//切割后的画布

        #endregion

        #region 私有字段

        private Canvas rootCanvas;
        /// <summary>
        /// Holds the current uniform scale (M11, M22) and offsets; every pan or zoom writes a new
        /// MatrixTransform built from it.
        /// </summary>
        private Matrix CanvasMatrix;
        /// <summary>
        /// In pan mode this is the press point in the parent's coordinates, in cut mode it is in
        /// canvas coordinates; (0,0) means no press yet, so MouseMove ignores moves.
        /// </summary>
        private Point startPoint = new Point();
        private Shape rubberBand = null;//鼠标圈选
        /// <summary>
        /// At a press this holds the matrix offsets for panning; during a cut drag it holds the
        /// pointer in canvas coordinates.
        /// </summary>
        private Point currentPoint = new Point();
        /// <summary>
        /// 0 = pan/zoom, 1 = drawing the selection rectangle, 2 = rectangle finished and OK
        /// enabled.
        /// </summary>
        private int Cuting = 0;//是否切割模式
        private CanvasDesigner Cutdesigner;
        /// <summary>
        /// Zoom step added or removed per wheel notch.
        /// </summary>
        private double sacleoffset = 0.001;
        /// <summary>
        /// Divides fixed on-screen sizes (thumb size, stroke width) so they stay roughly constant
        /// while zoomed.
        /// </summary>
        private double CurrentSacle = 1;
        #endregion

        #region 切换按钮事件

        /// <summary>
        /// The first click enters state 1; a click from state 1 or 2 removes the rectangle from
        /// both the canvas and the designer, returns to state 0 and disables OK.
        /// </summary>
        private void btnCut_Click(object sender, RoutedEventArgs e)
        {
            if (Cuting == 0)
            {
                btnCut.Content = "结束切图";
                Cuting = 1;
            }
            else
            {
                if (rubberBand != null)
                {
                    rootCanvas.Children.Remove(rubberBand);
                    Cutdesigner.RemoveUIElement(rubberBand);
                    rubberBand = null;
                }
                btnCut.Content = "开始切图";
                Cuting = 0;
                btnOK.IsEnabled = false;
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        #endregion

        /// <summary>
        /// Walks down from root: with more than one visual child it returns the first child if that
        /// is a Canvas and there are at least two children, otherwise root itself; with exactly one
        /// child it recurses into that child if it is a Canvas, otherwise it writes a failure
        /// message; with no children cad stays null. Example: root → single Canvas → Canvas holding
        /// [Canvas, Path] gives that innermost first Canvas.
        /// </summary>
        private void CheckCanvas(Canvas root, ref Canvas cad)
        {
            cad = null;
            int ChildrenCount = VisualTreeHelper.GetChildrenCount(root);

            if (ChildrenCount > 1)
            {
                if (root.Children.Count >= 2)
                {
                    if (root.Children[0] is Canvas)
                    {
                        root = root.Children[0] as Canvas;
                    }
                }
                cad = root;
                return;
            }
            else if (ChildrenCount == 1)
            {
                root = VisualTreeHelper.GetChild(root, 0) as Canvas;
                if (root == null)
                {
                    cadContent.Content = "转化失败！转化后文件为：" + XamlFileName;
                    return;
                }
                else CheckCanvas(root, ref cad);
            }
        }

        #region 画布拖动、放大、切图

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Canvas newCanvas = null;

            // Every failure path leaves newCanvas null, so nothing below runs and cadContent keeps
            // the message.
            if (!File.Exists(XamlFileName))
            {
                cadContent.Content = "转化失败！转化后文件：" + XamlFileName + "不存在！";
            }
            else
            {
                Canvas root = null;
                using (FileStream stream = new FileStream(XamlFileName, FileMode.Open))
                {
                    root = XamlReader.Load(stream) as Canvas;
                    stream.Close();
                }
                if (root != null)
                {
                    // The file's root canvas must be named dwfresource_1; any other root is
                    // rejected before the search.
                    if (root.Name != "dwfresource_1")
                    {
                        cadContent.Content = "转化失败！dwfresource_1 节点不存在！转化后文件为：" + XamlFileName;
                        return;
                    }
                    CheckCanvas(root, ref newCanvas);

                }  
            }

            if (newCanvas != null)//如果有真正的画布
            {
                // An element can have only one parent, so the found canvas is detached before it
                // becomes cadContent's content.
                if (newCanvas.Parent != null)
                    (newCanvas.Parent as Canvas).Children.Remove(newCanvas);
                newCanvas.Background = Brushes.Black;
                // 20000 is the fallback extent when the canvas has no clip; with a clip, its
                // Bottom and Right give the drawing size.
                double height = 20000;
                double width = 20000;

                if (newCanvas.Clip != null)
                {
                    height = newCanvas.Clip.Bounds.Bottom;
                    width = newCanvas.Clip.Bounds.Right;
                }
                newCanvas.Clip = null;//以原始xaml的大小展示
                newCanvas.RenderTransform = null;

                rootCanvas = newCanvas;
                rootCanvas.Height = height+500;//防止bor文件有坐标为closepath，导致超出正常尺寸，随机±500；
                rootCanvas.Width = width+500;
                // Resetting to the origin makes MouseMove ignore moves until the first press.
                startPoint = new Point(0, 0);
                cadContent.Content = rootCanvas;

                rootCanvas.Loaded += new RoutedEventHandler(rootCanvas_Loaded);

                // Fit-to-window scale is the smaller ratio. Example: cadContent 800×600 and a
                // canvas of 10500×8500 give scaleY ≈ 0.0706 and scaleX ≈ 0.0762, so 0.0706 is used
                // and the whole drawing fits.
                double scaleY = this.cadContent.ActualHeight / rootCanvas.Height;
                double scaleX = this.cadContent.ActualWidth / rootCanvas.Width;
                MatrixChange(0, 0, Math.Min(scaleY, scaleX));
            }
        }

        /// <summary>
        /// Mouse handlers and the designer are attached only after the canvas is loaded; the thumb
        /// size 12 / scale keeps handles about 12 pixels on screen.
        /// </summary>
        private void rootCanvas_Loaded(object sender, RoutedEventArgs e)
        {
            SetHandler(rootCanvas);
            Cutdesigner = new CanvasDesigner(rootCanvas);
            Cutdesigner.ThumbSize = 12 / CurrentSacle;
        }

        private void SetHandler(FrameworkElement ui)
        {
            ui.MouseLeftButtonDown += Canvas_MouseLeftButtonDown;//需要处理背景的，还只是添加到Cavans里面的
            ui.MouseMove += Canvas_MouseMove;
            ui.MouseWheel += Canvas_MouseWheel;
            ui.MouseLeftButtonUp += Canvas_MouseLeftButtonUp;
        }

        /// <summary>
        /// Only state 1 reacts. A click without a drag leaves no rectangle, so capture is released
        /// and the mode stays 1; otherwise the rectangle goes to the designer, the mode becomes 2
        /// and OK is enabled.
        /// </summary>
        private void Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Canvas parentCanvas = rootCanvas;
            if (Cuting == 1)
            {
                if (rubberBand == null)
                {
                    parentCanvas.ReleaseMouseCapture();
                    return;
                }
                Cutdesigner.ThumbSize = 12 / CurrentSacle;
                Cutdesigner.AddUIElement(rubberBand);//圈选框大小发生变化的时候，控制手柄大小不变
                Cuting = 2;
                btnOK.IsEnabled = true;
                parentCanvas.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Records the press in the parent's coordinates together with the current offsets as the
        /// pan origin; in cut mode it uses canvas coordinates instead, because the rectangle is
        /// drawn in canvas space.
        /// </summary>
        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Canvas parentCanvas = rootCanvas;
            startPoint = e.GetPosition(parentCanvas.Parent as FrameworkElement);
            currentPoint.X = CanvasMatrix.OffsetX;
            currentPoint.Y = CanvasMatrix.OffsetY;

            if (Cuting == 1)//在画布上面选择
                startPoint = e.GetPosition(parentCanvas);

            if (!parentCanvas.IsMouseCaptured)
            {
                if (Cuting == 1)
                {
                    // Capturing keeps move and up events coming while dragging outside the canvas,
                    // and Handled stops further routing of the press.
                    parentCanvas.CaptureMouse();
                    e.Handled = true;
                }
            }
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (startPoint.X == 0 && startPoint.Y == 0) return;
            Canvas parentCanvas = rootCanvas;

            if (e.LeftButton == MouseButtonState.Pressed && Cuting == 0)
            {
                Point pt = e.GetPosition(parentCanvas.Parent as FrameworkElement);
                // New offset = offset at press + pointer displacement. Example: offset (100,50),
                // press at (300,200), pointer now at (320,190) gives offset (120,40).
                double x = pt.X - startPoint.X + currentPoint.X;
                double y = pt.Y - startPoint.Y + currentPoint.Y;
                MatrixChange(x, y);
            }
            if (parentCanvas.IsMouseCaptured && Cuting == 1 && e.LeftButton == MouseButtonState.Pressed)
            {

                currentPoint = e.GetPosition(parentCanvas);
                if (rubberBand == null)
                {
                    rubberBand = new Rectangle();
                    rubberBand.Stroke = Brushes.LightCoral;
                    // Stroke width is 6 / scale in canvas units, capped at 50; at scale 0.05 it
                    // would be 120, so it becomes 50.
                    double sw = 6 / CurrentSacle;
                    if (sw > 50) sw = 50;
                    rubberBand.StrokeThickness = sw;
                    rubberBand.StrokeDashArray = new DoubleCollection(new double[] { 4, 2 });
                    parentCanvas.Children.Add(rubberBand);
                }
                
                // Normalizing with Abs and Min lets the drag go in any direction from the press
                // point.
                double width = Math.Abs(startPoint.X - currentPoint.X);
                double height = Math.Abs(startPoint.Y - currentPoint.Y);
                double left = Math.Min(startPoint.X, currentPoint.X);
                double top = Math.Min(startPoint.Y, currentPoint.Y);
                rubberBand.Width = width;
                rubberBand.Height = height;
                Canvas.SetLeft(rubberBand, left);
                Canvas.SetTop(rubberBand, top);

            }
        }

        /// <summary>
        /// Sets scale and offsets together; CurrentSacle follows, so later stroke and thumb sizes
        /// use it.
        /// </summary>
        private void MatrixChange(double dx, double dy, double scale)
        {
            if (Cuting != 0) return;

            CanvasMatrix.M11 = scale;
            CanvasMatrix.M22 = scale;
            CanvasMatrix.OffsetX = dx;
            CanvasMatrix.OffsetY = dy;
            rootCanvas.RenderTransform = new MatrixTransform(CanvasMatrix);
            CurrentSacle = scale;
        }

        private void MatrixChange(double dx, double dy)
        {
            if (Cuting != 0) return;

            CanvasMatrix.OffsetX = dx;
            CanvasMatrix.OffsetY = dy;
            rootCanvas.RenderTransform = new MatrixTransform(CanvasMatrix);
        }

        private void Canvas_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            // The point is in canvas (untransformed) coordinates; the offset is shifted by pt ×
            // (old scale − new scale) so that point stays under the cursor. Example: scale 0.1 →
            // 0.101, pt.X = 1000, OffsetX = 50 gives dx = 100 − 101 + 50 = 49, and the screen X
            // stays 150 before and after.
            Point pt = e.GetPosition(rootCanvas);
            double scale = CanvasMatrix.M11;
            if (e.Delta > 0)
            {
                scale = scale + sacleoffset;
                // Past the limit the step is dropped by returning, so the zoom never goes beyond 2
                // or below 0.0001.
                if (scale > 2) //最大放大到原始大小的2倍
                {
                    scale = 2;
                    return;
                }

                double dx = (pt.X) * (scale - sacleoffset) - scale * (pt.X) + CanvasMatrix.OffsetX;
                double dy = (pt.Y) * (scale - sacleoffset) - scale * (pt.Y) + CanvasMatrix.OffsetY;

                MatrixChange(dx, dy, scale);
            }
            else
            {
                scale = scale - 0.001;
                if (scale < 0.0001) //最小缩小到原来的0.0001倍
                {
                    scale = 0.0001;
                    return;
                }

                double dx = (pt.X) * (scale + sacleoffset) - scale * (pt.X) + CanvasMatrix.OffsetX;
                double dy = (pt.Y) * (scale + sacleoffset) - scale * (pt.Y) + CanvasMatrix.OffsetY;

                MatrixChange(dx, dy, scale);

            }

        }
        #endregion

        /// <summary>
        /// Copies elements touching the rectangle into a new canvas whose origin is the rectangle's
        /// top-left corner, so each copy is shifted by −start. Example: with start (200,300), a
        /// path at (250,320) appears at (50,20).
        /// </summary>
        private void CutSelectRect(Point start, Point end)
        {
            if (end.X < start.X) return;
            Rect newrect = new Rect(start, end);
            Canvas backCanvas = new Canvas();
            backCanvas.Height = end.Y - start.Y;
            backCanvas.Width = end.X - start.X;
            backCanvas.Background = Brushes.Azure;
            foreach (UIElement item in rootCanvas.Children)
            {
                // A path is taken when any corner of its geometry bounds lies inside the
                // rectangle.
                if (item is Path)
                {
                    if (newrect.Contains((item as Path).Data.Bounds.TopLeft)
                        || newrect.Contains((item as Path).Data.Bounds.TopRight)
                        || newrect.Contains((item as Path).Data.Bounds.BottomLeft)
                        || newrect.Contains((item as Path).Data.Bounds.BottomRight))
                    {
                        UIElement temp = UIElementHelper.CopyElement(item);
                        backCanvas.Children.Add(temp);
                        Canvas.SetTop(temp, start.Y * -1);
                        Canvas.SetLeft(temp, start.X * -1);
                    }
                }
                else if (item is Glyphs)
                {
                    // Glyphs are tested by origin; a zero coordinate falls back to the
                    // RenderTransform offset, where the text may actually be positioned.
                    Point pt = new Point((item as Glyphs).OriginX, (item as Glyphs).OriginY);
                    if (pt.X == 0 && (item as Glyphs).RenderTransform != null)
                    {
                        pt.X = (item as Glyphs).RenderTransform.Value.OffsetX;
                    }
                    if (pt.Y == 0 && (item as Glyphs).RenderTransform != null)
                    {
                        pt.Y = (item as Glyphs).RenderTransform.Value.OffsetY;
                    }
                    if (newrect.Contains(pt))
                    {
                        UIElement temp = UIElementHelper.CopyElement(item);
                        backCanvas.Children.Add(temp);
                        Canvas.SetTop(temp, start.Y * -1);
                        Canvas.SetLeft(temp, start.X * -1);
                    }
                }
                else if (item is Canvas)
                {
                    // For nested canvases, NaN position or size falls back to the clip bounds; the
                    // copy is placed from the canvas's own Left/Top (NaN as 0) minus start.
                    double left = Canvas.GetLeft(item);
                    if (double.IsNaN(left) && item.Clip != null) left = item.Clip.Bounds.Left;

                    double top = Canvas.GetTop(item);
                    if (double.IsNaN(top) && item.Clip != null) top = item.Clip.Bounds.Top;

                    double height = (item as Canvas).Height;
                    if (double.IsNaN(height) && item.Clip != null) height = item.Clip.Bounds.Height;

                    double width = (item as Canvas).Width;
                    if (double.IsNaN(width) && item.Clip != null) width = item.Clip.Bounds.Width;

                    Rect childrect = new Rect(left, top, width, height);
                    if (newrect.Contains(childrect.TopLeft)
                        || newrect.Contains(childrect.TopRight)
                        || newrect.Contains(childrect.BottomLeft)
                        || newrect.Contains(childrect.BottomRight))
                    {
                        UIElement temp = UIElementHelper.CopyElement(item);
                        backCanvas.Children.Add(temp);
                        Canvas.SetTop(temp, (double.IsNaN(Canvas.GetTop(item)) ? 0 : Canvas.GetTop(item)) - start.Y);
                        Canvas.SetLeft(temp, (double.IsNaN(Canvas.GetLeft(item)) ? 0 : Canvas.GetLeft(item)) - start.X);
                    }
                }

            }
            BackCanvas = backCanvas;
        }

        /// <summary>
        /// Enabled only in state 2, so the rectangle exists; its current position and size are
        /// read, so any change after the drag is included.
        /// </summary>
        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            double x = Canvas.GetLeft(rubberBand);
            double y = Canvas.GetTop(rubberBand);
            CutSelectRect(new Point(x, y), new Point(x + rubberBand.Width, y + rubberBand.Height));
            this.DialogResult = true;
        }



    }
}
