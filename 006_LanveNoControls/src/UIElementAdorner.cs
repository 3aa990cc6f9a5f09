/*
 * Draws a move thumb covering the adorned element plus eight small resize thumbs on its corners
 * and edge midpoints, and turns thumb drags into changes to the element's Canvas.Left/Top, Width
 * and Height. The thumbs live in a VisualCollection that the adorner exposes through its
 * visual-child overrides and positions in ArrangeOverride from the element's size. Each drag step
 * raises a bubbling ElementMoveChanged or ElementSizeChanged routed event whose source is the
 * changed element, and CanvasDesigner listens to these. A move drag also shifts every other
 * element the owning designer has selected, and a resize rebuilds the move thumb to the new size.
 */
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LanveNo.Controls
{
    /// <summary>
    /// 这才是真正的可调整大小控件
    /// </summary>
    public class UIElementAdorner : Adorner
    {
        /// <summary>
        /// 添加移动或者调整移动实践
        /// </summary>
        public static readonly RoutedEvent ElementMoveChangedEvent =
              EventManager.RegisterRoutedEvent("ElementMoveChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UIElementAdorner));
        /// <summary>
        /// 添加移动或者调整移动实践
        /// </summary>
        public static readonly RoutedEvent ElementSizeChangedEvent =
        EventManager.RegisterRoutedEvent("ElementSizeChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UIElementAdorner));

        /// <summary>
        /// 移动位置的事件
        /// </summary>
        [Category("Behavior")]
        public event RoutedEventHandler ElementMoveChanged
        {
            // Handlers are stored by the routed event system and run when RaiseEvent on this
            // adorner fires the matching event.
            add { AddHandler(ElementMoveChangedEvent, value); }
            remove { RemoveHandler(ElementMoveChangedEvent, value); }
        }
        /// <summary>
        /// 调整大小的事件
        /// </summary>
        [Category("Behavior")]
        public event RoutedEventHandler ElementSizeChanged
        {
            add { AddHandler(ElementSizeChangedEvent, value); }
            remove { RemoveHandler(ElementSizeChangedEvent, value); }
        }
        /// <summary>
        /// Overwritten by the constructor's thumbsize argument. It sets the size of every resize
        /// thumb and the half-size offsets used to centre them.
        /// </summary>
        double THUMB_SIZE = 10.0;//移动块的大小
        /// <summary>
        /// A resize step never lets Width or Height reach this value or go below it. A step that
        /// would is ignored on that axis.
        /// </summary>
        private const double MINIMAL_SIZE = 10;
        private const double MOVE_OFFSET = 10;


        /// <summary>
        /// Each resize thumb's alignments also record which edges it moves, and its DragDelta
        /// handler switches on them.
        /// </summary>
        Thumb TopLeftThumb;
        Thumb TopRightThumb;
        Thumb BottomLeftThumb;
        Thumb BottomRightThumb;
        Thumb TopThumb;
        Thumb BottomThumb;
        Thumb LeftThumb;
        Thumb RightThumb;
        /// <summary>
        /// Full-size thumb under the resize thumbs that moves the element.
        /// </summary>
        Thumb mov;

        /// <summary>
        /// Holds all nine thumbs. They are rendered and hit-tested only through the GetVisualChild
        /// and VisualChildrenCount overrides.
        /// </summary>
        VisualCollection visCollec;

        /// <summary>
        /// May be null. In that case a move drag moves only the adorned element.
        /// </summary>
        CanvasDesigner designerOwner;

        public UIElementAdorner(UIElement adornedElement, double thumbsize, CanvasDesigner designer)
            : base(adornedElement)
        {
            THUMB_SIZE = thumbsize;
            designerOwner = designer;
            visCollec = new VisualCollection(this);


            // Added first so the resize thumbs, added after it, are drawn on top and receive the
            // mouse where they overlap it.
            visCollec.Add(mov = GetMoveThumb());
            visCollec.Add(TopLeftThumb = GetResizeThumb(Cursors.SizeNWSE, System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Top));
            visCollec.Add(TopRightThumb = GetResizeThumb(Cursors.SizeNESW, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Top));

            visCollec.Add(BottomLeftThumb = GetResizeThumb(Cursors.SizeNESW, System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Bottom));
            visCollec.Add(BottomRightThumb = GetResizeThumb(Cursors.SizeNWSE, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Bottom));


            visCollec.Add(TopThumb = GetResizeThumb(Cursors.SizeNS, System.Windows.HorizontalAlignment.Center, System.Windows.VerticalAlignment.Top));
            visCollec.Add(BottomThumb = GetResizeThumb(Cursors.SizeNS, System.Windows.HorizontalAlignment.Center, System.Windows.VerticalAlignment.Bottom));
            visCollec.Add(LeftThumb = GetResizeThumb(Cursors.SizeWE, System.Windows.HorizontalAlignment.Left, System.Windows.VerticalAlignment.Center));
            visCollec.Add(RightThumb = GetResizeThumb(Cursors.SizeWE, System.Windows.HorizontalAlignment.Right, System.Windows.VerticalAlignment.Center));
        }
        /// <summary>
        /// 装载完成后的位置
        /// </summary>
        /// <param name="finalSize"></param>
        /// <returns></returns>
        protected override Size ArrangeOverride(Size finalSize)
        {

            // Each thumb is centred on its anchor point. With THUMB_SIZE 10 and a 100 by 40
            // element, TopRight is at (95,-5), Bottom at (45,35) and Right at (95,15).
            double halfThumbSize = THUMB_SIZE / 2;
            Size thumbSize = new Size(THUMB_SIZE, THUMB_SIZE);

            Size elementSize = GetElementSize();


            TopLeftThumb.Arrange(new Rect(new Point(-halfThumbSize, -halfThumbSize), thumbSize));
            TopRightThumb.Arrange(
                new Rect(new Point(elementSize.Width - halfThumbSize, -halfThumbSize), thumbSize));
            BottomLeftThumb.Arrange(
                new Rect(new Point(-halfThumbSize, elementSize.Height - halfThumbSize), thumbSize));
            BottomRightThumb.Arrange(
                new Rect(new Point(elementSize.Width - halfThumbSize, elementSize.Height - halfThumbSize), thumbSize));

            TopThumb.Arrange(
                new Rect(new Point(elementSize.Width / 2 - halfThumbSize, -halfThumbSize), thumbSize));
            BottomThumb.Arrange(
                new Rect(new Point(elementSize.Width / 2 - halfThumbSize, elementSize.Height - halfThumbSize), thumbSize));
            LeftThumb.Arrange(
                new Rect(new Point(-halfThumbSize, elementSize.Height / 2 - halfThumbSize), thumbSize));
            RightThumb.Arrange(
                new Rect(new Point(elementSize.Width - halfThumbSize, elementSize.Height / 2 - halfThumbSize), thumbSize));

            // Sized here only while the thumb still has no size, for example when the element had
            // no size at construction. After that, the resize handler keeps it in step.
            if (mov.Height == 0 || mov.Width == 0)
            {
                mov.Width = elementSize.Width;
                mov.Height = elementSize.Height;
                mov.Template = new ControlTemplate(typeof(Thumb))
                {
                    VisualTree = GetFactory(GetMoveEllipseBack(elementSize)),
                };
            }
            // The move thumb covers exactly the element's area, starting at the adorner's origin.
            mov.Arrange(new Rect(new Point(0, 0), elementSize));

            // Returns the offered size unchanged, even though the thumbs reach half a thumb beyond
            // it.
            return finalSize;
        }

        private Size GetElementSize()
        {
            // Starts from RenderSize, then replaces it with the width and height of UIElement's
            // non-public _finalRect field, read by reflection.
            Size elementSize = AdornedElement.RenderSize;
            //UIElement的均大小目前只能用反射来用
            var members = typeof(UIElement).GetMember("_finalRect", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (members != null)
            {
                Rect rect = (Rect)(members[0] as System.Reflection.FieldInfo).GetValue(AdornedElement);
                elementSize = new Size(rect.Width, rect.Height);
            }
            // The fallback to DesiredSize applies only when both dimensions are zero. A size of 0
            // by 50 is kept.
            if (elementSize.Height == 0 && elementSize.Width == 0)
                elementSize = AdornedElement.DesiredSize;
            return elementSize;
        }
        /// <summary>
        /// 制定大小
        /// </summary>
        /// <param name="ff"></param>
        private void Resize(FrameworkElement ff)
        {
            // Turns NaN (auto) Width and Height into explicit numbers from the current size, so
            // the += and -= in the resize handler work. NaN plus any change stays NaN.
            Size elementSize = ff.RenderSize;
            if (elementSize.Height == 0 && elementSize.Width == 0)
                elementSize = ff.DesiredSize;
            if (double.IsNaN(ff.Width))
                ff.Width = elementSize.Width;
            if (double.IsNaN(ff.Height))
                ff.Height = elementSize.Height;
        }


       
        #region 创建编辑控件
        private Thumb GetMoveThumb()
        {
            Size size = GetElementSize();
            Thumb _MoveThumb = new Thumb()
            {
                Width = size.Width,
                Height = size.Height,
                Cursor = Cursors.SizeAll,
                Template = new ControlTemplate(typeof(Thumb))
                {
                    VisualTree = GetFactory(GetMoveEllipseBack(size)),
                },

            };
            // Each drag step adds the same delta to Canvas.Left and Canvas.Top, first of the
            // adorned element and then of every other selected element.
            _MoveThumb.DragDelta += (s, e) =>
            {
                FrameworkElement ff = AdornedElement as FrameworkElement;
                if (ff == null)
                    return;




                Canvas.SetLeft(ff, Canvas.GetLeft(ff) + e.HorizontalChange);
                Canvas.SetTop(ff, Canvas.GetTop(ff) + e.VerticalChange);


                //触发事件　
                RoutedEventArgs event_args = new RoutedEventArgs(ElementMoveChangedEvent,ff);
                RaiseEvent(event_args);

                if (designerOwner != null)
                {
                    UIElement[] selects = designerOwner.GetSelectElements();
                    foreach (UIElement current in selects)
                    {
                        // The adorned element was already moved above, and skipping it here avoids
                        // shifting it twice.
                        if (current == ff) continue;
                        Canvas.SetLeft(current, Canvas.GetLeft(current) + e.HorizontalChange);
                        Canvas.SetTop(current, Canvas.GetTop(current) + e.VerticalChange);

                        //触发事件　
                        event_args = new RoutedEventArgs(ElementMoveChangedEvent,current);
                        // Raised from this adorner but with the other element as source, so
                        // CanvasDesigner reports each element that moved.
                        RaiseEvent(event_args);
                    }
                }

            };
            return _MoveThumb;
        }


        /// <summary>
        /// 创建轮廓块的方法
        /// </summary>
        /// <param name="cur">移动位置时显示的远古类型</param>
        /// <param name="hor">横向的对齐方式</param>
        /// <param name="ver">纵向的对齐方式</param>
        /// <returns></returns>
        private Thumb GetResizeThumb(Cursor cur, HorizontalAlignment hor, VerticalAlignment ver)
        {
            Color foreColor = (Color)ColorConverter.ConvertFromString("#FF4F4FC1");
            SolidColorBrush brush = new SolidColorBrush(foreColor);
            Thumb thumb = new Thumb()
            {
                Background = System.Windows.Media.Brushes.Red,
                Width = THUMB_SIZE,
                Height = THUMB_SIZE,
                HorizontalAlignment = hor,
                VerticalAlignment = ver,
                Cursor = cur,
                Template = new ControlTemplate(typeof(Thumb))
                {
                    VisualTree = GetFactory(brush)
                }
            };
            // The handler captures thumb, so that thumb's alignments decide which edges move.
            thumb.DragDelta += delegate(object s, DragDeltaEventArgs e)
            {
                FrameworkElement ff = this.AdornedElement as FrameworkElement;
                if (ff == null) return;

                // Runs before any arithmetic so Width and Height are numbers rather than NaN.
                Resize(ff);

                // Top and Left drags move the opposite edge's coordinate. Dragging the top thumb
                // up 5 (VerticalChange -5) on a 40-high element gives 45 > 10, so Height becomes
                // 45 and Top drops by 5, keeping the bottom edge fixed. Center alignment matches
                // no case, so edge-midpoint thumbs change one axis only.
                switch (thumb.VerticalAlignment)
                {
                    case System.Windows.VerticalAlignment.Bottom:
                        // Example: a bottom drag of -3 on a height of 12 would give 9, which is
                        // not above 10, so that step leaves the height as it is.
                        if (ff.Height + e.VerticalChange > MINIMAL_SIZE)
                        {
                            ff.Height += e.VerticalChange;
                        }
                        break;
                    case System.Windows.VerticalAlignment.Top:
                        if (ff.Height - e.VerticalChange > MINIMAL_SIZE)
                        {
                            ff.Height -= e.VerticalChange;
                            Canvas.SetTop(ff, Canvas.GetTop(ff) + e.VerticalChange);
                        }
                        break;
                }
                switch (thumb.HorizontalAlignment)
                {
                    case System.Windows.HorizontalAlignment.Left:
                        if (ff.Width - e.HorizontalChange > MINIMAL_SIZE)
                        {
                            ff.Width -= e.HorizontalChange;
                            Canvas.SetLeft(ff, Canvas.GetLeft(ff) + e.HorizontalChange);
                        }
                        break;
                    case System.Windows.HorizontalAlignment.Right:
                        if (ff.Width + e.HorizontalChange > MINIMAL_SIZE)
                        {
                            ff.Width += e.HorizontalChange;
                        }
                        break;
                }


                //触发事件　
                RoutedEventArgs re = new RoutedEventArgs(ElementSizeChangedEvent, ff);
                RaiseEvent(re);

                // Marked handled so the drag step does not bubble further.
                e.Handled = true;



                // The move thumb is resized and its template rebuilt so its outline follows the
                // new size.
                Size size = GetElementSize();
                mov.Width = size.Width;
                mov.Height = size.Height;
                mov.Template = new ControlTemplate(typeof(Thumb))
                {
                    VisualTree = GetFactory(GetMoveEllipseBack(size)),
                };
            };
            return thumb;
        }


        /// <summary>
        /// Builds a transparent rectangle of the given size with a 2-wide border, stretched to fill
        /// the thumb.
        /// </summary>
        private Brush GetMoveEllipseBack(Size size)
        {
            RectangleGeometry geo = new RectangleGeometry(new Rect(0, 0, size.Width, size.Height));
            Color foreColor = (Color)ColorConverter.ConvertFromString("#FF4F4FC1");
            SolidColorBrush brush = new SolidColorBrush(foreColor);
            TileBrush back = new DrawingBrush(new GeometryDrawing(System.Windows.Media.Brushes.Transparent, new System.Windows.Media.Pen(brush, 2), geo));
            back.Stretch = System.Windows.Media.Stretch.Fill;
            return back;
        }
        #endregion

        private FrameworkElementFactory GetFactory(Brush back)
        {

            // Sets opacity on the brush that was passed in. Each caller creates a new brush, so no
            // other brush is affected.
            back.Opacity = 0.6;
            // The template is a single Rectangle filled with the brush and outlined in white at
            // thickness 1.
            FrameworkElementFactory factory = new FrameworkElementFactory(typeof(Rectangle));
            factory.SetValue(Rectangle.FillProperty, back);
            factory.SetValue(Rectangle.StrokeProperty, System.Windows.Media.Brushes.White);
            factory.SetValue(Rectangle.StrokeThicknessProperty, 1d);
            return factory;
        }
        protected override Visual GetVisualChild(int index)
        {
            // Index runs from 0 to VisualChildrenCount - 1, with the move thumb at 0.
            return visCollec[index];
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return visCollec.Count;
            }
        }

        /// <summary>
        /// 鼠标单击
        /// 按住ctrl触发
        /// 右键冒泡
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseDown(e);
            // When the right button or Ctrl is held, a new PreviewMouseDown is raised on the
            // adorned element with that element as source, so handlers on its route see a press
            // that landed on the adorner. Other presses are not passed on.
            FrameworkElement ll = AdornedElement as FrameworkElement;
            if (ll != null)
            {
                {
                    // Reads the live mouse state rather than e.ChangedButton, so any press made
                    // while the right button is down qualifies. The forwarded args copy the
                    // original button and timestamp.
                    if (Mouse.RightButton == MouseButtonState.Pressed)
                    {

                        MouseButtonEventArgs e1 = new MouseButtonEventArgs(Mouse.PrimaryDevice, e.Timestamp, e.ChangedButton, e.StylusDevice) { RoutedEvent = UIElement.PreviewMouseDownEvent, Source = ll };
                        ll.RaiseEvent(e1);

                    }
                    else if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
                Keyboard.IsKeyDown(Key.RightCtrl))   //捕获ctrl事件
                    {

                        MouseButtonEventArgs e1 = new MouseButtonEventArgs(Mouse.PrimaryDevice, e.Timestamp, e.ChangedButton, e.StylusDevice) { RoutedEvent = UIElement.PreviewMouseDownEvent, Source = ll };
                        ll.RaiseEvent(e1);
                    }

                }
            }
        }

    }
}
