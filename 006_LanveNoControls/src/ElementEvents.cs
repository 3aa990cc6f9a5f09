using System.Windows;

namespace LanveNo.Controls
{
    /// <summary>Raised by a CanvasDesigner (sender) after it moved a selected element.</summary>
    public delegate void ElementMoveEvent(object sender, UIElement element);

    /// <summary>Raised by a CanvasDesigner (sender) after it resized a selected element.</summary>
    public delegate void ElementSizeEvent(object sender, UIElement element);
}
