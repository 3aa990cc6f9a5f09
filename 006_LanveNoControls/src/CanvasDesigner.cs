/*
 * Tracks a set of selected elements on one Canvas by giving each of them a UIElementAdorner in the
 * canvas's adorner layer, which makes the element draggable and resizable. The element-to-adorner
 * dictionary is both the current selection and the handle for removing adorners later, and
 * AddUIElement, RemoveUIElement and Clear keep the layer and the dictionary in step. Move and size
 * routed events raised by each adorner become this class's ElementMoveChanged and
 * ElementSizeChanged events, carrying the element that changed. The adorner also reads the
 * selection back so that one drag moves every selected element.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows;
using System.Windows.Media;

namespace LanveNo.Controls
{
    /// <summary>
    /// 画布编辑器
    /// </summary>
    public class CanvasDesigner
    {
        /// *****************************************
        /// * 调用方法：只需要将所有需要移动/改变大小/移动改变大小的控件
        /// *           添加入CanvasDesigner.AddUIElement方法
        /// ******************************************
        /// <summary>
        /// 在当前这个Canvas上绘制UI界面
        /// </summary>
        private Canvas RootCanvas;
        /// <summary>
        /// 当前这个Canvas的装饰层
        /// </summary>
        private AdornerLayer _CanvasLayer;
        /// <summary>
        /// Keys are the current selection. Each value is the adorner added to CanvasLayer for that
        /// key, kept so it can be removed again.
        /// </summary>
        private Dictionary<UIElement, UIElementAdorner> DictAdorner = new Dictionary<UIElement, UIElementAdorner>();

        /// <summary>
        /// Looked up on first use, not in the constructor. If no adorner layer exists above the
        /// canvas yet, the null is not cached and the lookup is tried again on the next access.
        /// </summary>
        private AdornerLayer CanvasLayer
        {
            get
            {
                if (_CanvasLayer == null)
                {
                    _CanvasLayer = AdornerLayer.GetAdornerLayer(RootCanvas);
                }

                return _CanvasLayer;
            }
        }
        /// <summary>
        /// 调整块的大小
        /// </summary>
        public double ThumbSize { get; set; }
        public FrameworkElement FirstSelectElement
        {
            get
            {
                // Returns the first key the dictionary enumerates cast to FrameworkElement (null
                // if it is not one), or null when nothing is selected.
                if (DictAdorner.Count > 0)
                    return DictAdorner.Keys.First() as FrameworkElement;
                else
                    return null;
            }
        }
        /// <summary>
        /// 画布编辑器
        /// </summary>
        /// <param name="rootCanvas">当前操作的Canvas</param>
        public CanvasDesigner(Canvas rootCanvas)
        {
            RootCanvas = rootCanvas;
            ThumbSize = 10;

        }
        #region 通知订阅
        public event ElementMoveEvent ElementMoveChanged;
        private void RaiseElementMoveChanged(UIElement element)
        {
            // Copied to a local first so a handler that unsubscribes between the null check and
            // the call cannot leave a null delegate to invoke.
            ElementMoveEvent le = ElementMoveChanged;
            if (le != null)
                le(this, element);
        }

        public event ElementSizeEvent ElementSizeChanged;
        private void RaiseElementSizeChanged(UIElement element)
        {
            ElementSizeEvent le = ElementSizeChanged;
            if (le != null)
                le(this, element);
        } 
        #endregion
        /// <summary>
        /// 添加调整大小的控件到画布
        /// </summary>
        /// <param name="element"></param>
        public bool AddUIElement(UIElement element)
        {
            // Only direct visual children of the root canvas are accepted, because the adorners
            // move elements through Canvas.Left/Top. Anything else, or an element that is already
            // selected, returns false.
            if (VisualTreeHelper.GetParent(element) != RootCanvas) return false;
            if (!DictAdorner.ContainsKey(element))
            {
                // The adorner gets this designer so that dragging one element can move every other
                // selected element with it.
                UIElementAdorner adorner = new UIElementAdorner(element, ThumbSize, this);
                adorner.ElementMoveChanged += new RoutedEventHandler(adorner_ElementMoveChanged);
                adorner.ElementSizeChanged += adorner_ElementSizeChanged;
                CanvasLayer.Add(adorner);

                DictAdorner.Add(element, adorner);
                return true;
            }

            return false;
        }

        void adorner_ElementSizeChanged(object sender, RoutedEventArgs e)
        {
            // The adorner raises these events with the changed element as source, so
            // OriginalSource is the moved or resized element, not the adorner.
            UIElement el = e.OriginalSource as UIElement;
            RaiseElementSizeChanged(el);
        }

        void adorner_ElementMoveChanged(object sender, RoutedEventArgs e)
        {
            UIElement el = e.OriginalSource as UIElement;
            RaiseElementMoveChanged(el);
        }
        /// <summary>
        /// 从画布移除，调整控件大小
        /// </summary>
        /// <param name="element"></param>
        public bool RemoveUIElement(UIElement element)
        {
            if (DictAdorner.ContainsKey(element))
            {
                // The adorner is taken off the layer before its entry is dropped, since afterwards
                // nothing would reference it for removal.
                CanvasLayer.Remove(DictAdorner[element]);
                DictAdorner.Remove(element);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 从画布移除，调整控件大小
        /// </summary>
        public void Clear()
        {
 
            // Every adorner is removed from the layer first. Clearing the dictionary inside this
            // loop would break the enumeration.
            foreach (var kv  in DictAdorner)
            {
                CanvasLayer.Remove(kv.Value);
            }
            DictAdorner.Clear();
        }


        /// <summary>
        /// 获取当前选中的元素
        /// </summary>
        /// <returns></returns>
        public UIElement[] GetSelectElements()
        {
            return DictAdorner.Keys.ToArray();
        }

        /// <summary>
        /// 是否存在于选中中
        /// </summary>
        /// <param name="ui"></param>
        /// <returns></returns>
        public bool IsSelected(UIElement ui)
        {
            return DictAdorner.ContainsKey(ui);
        }
    }

}
