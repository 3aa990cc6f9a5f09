using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace LanveNo.UICommon
{
    /// <summary>Copies UI elements and keeps canvases (maps, pages) as XAML files.</summary>
    public static class UIElementHelper
    {
        public static UIElement CopyElement(UIElement element)
        {
            return (UIElement)XamlReader.Parse(XamlWriter.Save(element));
        }

        public static void SaveToXaml(Canvas canvas, string fileName)
        {
            File.WriteAllText(fileName, XamlWriter.Save(canvas), Encoding.UTF8);
        }

        /// <summary>The file's root as T; null when the file is missing or its root is not a T.</summary>
        public static T LoadFromXaml<T>(string fileName) where T : class
        {
            if (!File.Exists(fileName))
                return null;
            using (FileStream stream = File.OpenRead(fileName))
                return XamlReader.Load(stream) as T;
        }
    }
}
