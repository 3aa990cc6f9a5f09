using System.Windows.Controls;
using System.Windows.Helper;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace LanveNo.Controls
{
    /// <summary>
    /// Shows the page controls' images (a GIF of several frames plays), and holds the designer switch.
    /// </summary>
    public static class GifHelper
    {
        /// <summary>
        /// Set by the page designer: while true the controls ignore clicks (no dialogs, programs or control
        /// commands).
        /// </summary>
        public static bool IsDesignMode { get; set; }

        /// <summary>
        /// Shows source in image, replacing what was shown or played before; a GIF with several frames plays
        /// in a loop. A null source clears the image.
        /// </summary>
        public static void SetAnimatedSource(Image image, ImageSource source)
        {
            image.BeginAnimation(Image.SourceProperty, null);
            image.Source = source;
            ObjectAnimationUsingKeyFrames animation = GifAnimation.Create(source);
            if (animation != null)
                image.BeginAnimation(Image.SourceProperty, animation);
        }
    }
}
