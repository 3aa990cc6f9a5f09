// Stand-in for DevExpress.Xpf.Core (DXWindow, DXMessageBox) and DevExpress.Xpf.Core.Native
// (LayoutHelper) as 001 and 006 call them: a plain WPF Window, MessageBox and tree walks.
using System.Windows;
using System.Windows.Media;

namespace DevExpress.Xpf.Core
{
    /// <summary>The themed DevExpress window: here a plain WPF Window.</summary>
    public class DXWindow : Window
    {
    }

    /// <summary>The themed message box: hands on to the WPF MessageBox (a null owner shows it unowned).</summary>
    public static class DXMessageBox
    {
        public static MessageBoxResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static MessageBoxResult Show(string text, string caption)
        {
            return MessageBox.Show(text, caption);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button)
        {
            return MessageBox.Show(text, caption, button);
        }

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show(owner, text, caption, button, icon, MessageBoxResult.None);
        }

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            if (owner == null)
                return MessageBox.Show(text, caption, button, icon, defaultResult);
            return MessageBox.Show(owner, text, caption, button, icon, defaultResult);
        }
    }
}

namespace DevExpress.Xpf.Core.Native
{
    /// <summary>Walks up the visual tree (the logical tree where there is no visual parent).</summary>
    public static class LayoutHelper
    {
        static DependencyObject Parent(DependencyObject element)
        {
            DependencyObject parent = element is Visual || element is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(element) : null;
            return parent ?? LogicalTreeHelper.GetParent(element);
        }

        /// <summary>The topmost element above (or the element itself): the Window for an element shown in one.</summary>
        public static DependencyObject GetRoot(DependencyObject element)
        {
            if (element == null) return null;
            for (DependencyObject parent = Parent(element); parent != null; parent = Parent(parent))
                element = parent;
            return element;
        }

        /// <summary>The nearest element of type T above this one, searching no higher than stopElement; null if none.</summary>
        public static T FindElementByTypeInParents<T>(this DependencyObject element, DependencyObject stopElement) where T : DependencyObject
        {
            for (DependencyObject parent = element == null ? null : Parent(element); parent != null && parent != stopElement; parent = Parent(parent))
            {
                if (parent is T) return (T)parent;
            }
            return null;
        }
    }
}
