using System.IO;
using Path = System.Windows.Shapes.Path;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Windows.Xps.Packaging;

namespace LanveNo.UICommon
{
    public static class CADConverter
    {
        /// <summary>
        /// Converts the first page of a .dwfx drawing (an XPS package) into a XAML file whose root Canvas
        /// "dwfresource_1" holds one Canvas with the page's paths and glyphs (as CADPreview reads it);
        /// stroked paths get lineWidth.
        /// </summary>
        public static void AutoCADToXaml(string src, string dst, int lineWidth)
        {
            using (XpsDocument xps = new XpsDocument(src, FileAccess.Read))
            {
                FixedPage page = (FixedPage)xps.GetFixedDocumentSequence().DocumentPaginator.GetPage(0).Visual;
                Canvas cad = new Canvas { Width = page.Width, Height = page.Height };
                foreach (UIElement element in page.Children.Cast<UIElement>().ToList())
                {
                    page.Children.Remove(element);
                    SetLineWidth(element, lineWidth);
                    cad.Children.Add(element);
                }
                Canvas root = new Canvas { Name = "dwfresource_1" };
                root.Children.Add(cad);
                UIElementHelper.SaveToXaml(root, dst);
            }
        }

        private static void SetLineWidth(UIElement element, int lineWidth)
        {
            if (element is Path path && path.Stroke != null)
                path.StrokeThickness = lineWidth;
            else if (element is Panel panel)
                foreach (UIElement child in panel.Children)
                    SetLineWidth(child, lineWidth);
        }
    }
}
