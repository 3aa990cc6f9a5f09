/*
 * Builds a looping key-frame animation of composited bitmaps from a multi-frame GIF. Create gets a
 * decoder from Decode, which returns a BitmapFrame's own decoder or decodes a BitmapImage's stream
 * or URI again. It gives up unless the decoder is a GIF decoder with at least two frames. It then
 * reads the logical screen size and each frame's offset and delay through Query, which returns a
 * fallback for any missing or unreadable value. Each frame is drawn over the previous composite
 * and frozen into a key frame at the running time, and the total of the delays becomes the
 * duration.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace System.Windows.Helper
{
    /// <summary>
    /// Turns an animated GIF into an animation of Image.Source: each frame drawn over the ones before at
    /// its offset, shown for its delay (0.1 s when none), repeated for ever.
    /// </summary>
    public static class GifAnimation
    {
        /// <summary>The animation for a GIF of several frames (a BitmapImage from a file, URI or stream, or a BitmapFrame); null for anything else.</summary>
        public static ObjectAnimationUsingKeyFrames Create(ImageSource source)
        {
            BitmapDecoder decoder = Decode(source);
            // A still GIF, another format or an undecodable source returns null, so the caller
            // keeps the plain image.
            if (!(decoder is GifBitmapDecoder) || decoder.Frames.Count < 2)
                return null;
            // Some decoders throw on container metadata; a null here makes Query fall back to the
            // first frame's size.
            BitmapMetadata screen = null;
            try
            {
                screen = decoder.Metadata;
            }
            catch (NotSupportedException)
            {
            }
            int width = Query(screen, "/logscrdesc/Width", decoder.Frames[0].PixelWidth);
            int height = Query(screen, "/logscrdesc/Height", decoder.Frames[0].PixelHeight);
            ObjectAnimationUsingKeyFrames animation = new ObjectAnimationUsingKeyFrames();
            TimeSpan time = TimeSpan.Zero;
            BitmapSource previous = null;
            foreach (BitmapFrame frame in decoder.Frames)
            {
                BitmapMetadata metadata = frame.Metadata as BitmapMetadata;
                DrawingVisual visual = new DrawingVisual();
                using (DrawingContext context = visual.RenderOpen())
                {
                    // The previous composite is drawn first, so a frame that covers only part of
                    // the screen keeps the earlier pixels around it.
                    if (previous != null)
                        context.DrawImage(previous, new Rect(0, 0, width, height));
                    context.DrawImage(frame, new Rect(Query(metadata, "/imgdesc/Left", 0), Query(metadata, "/imgdesc/Top", 0), frame.PixelWidth, frame.PixelHeight));
                }
                // 96 dpi makes the bitmap's pixel size equal its device-independent size.
                RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
                bitmap.Render(visual);
                // Freezing makes each bitmap read-only so it can be held in the animation.
                bitmap.Freeze();
                animation.KeyFrames.Add(new DiscreteObjectKeyFrame(bitmap, KeyTime.FromTimeSpan(time)));
                int delay = Query(metadata, "/grctlext/Delay", 0);
                // GIF delays are in hundredths of a second, so 5 gives 50 ms; a delay of 0 or a
                // missing delay gives 100 ms.
                time += TimeSpan.FromMilliseconds(delay > 0 ? delay * 10 : 100);
                previous = bitmap;
            }
            // Frames with delays 10, 0 and 20 start at 0, 100 and 200 ms, so the duration is 400
            // ms.
            animation.Duration = time;
            animation.RepeatBehavior = RepeatBehavior.Forever;
            return animation;
        }

        private static BitmapDecoder Decode(ImageSource source)
        {
            if (source is BitmapFrame)
                return ((BitmapFrame)source).Decoder;
            BitmapImage image = source as BitmapImage;
            if (image == null)
                return null;
            try
            {
                if (image.StreamSource != null)
                {
                    // Loading the image may have read the stream to its end, so it is rewound
                    // before decoding again.
                    image.StreamSource.Position = 0;
                    return BitmapDecoder.Create(image.StreamSource, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                }
                if (image.UriSource != null)
                {
                    // A relative URI is resolved against the image's BaseUri.
                    Uri uri = image.UriSource.IsAbsoluteUri ? image.UriSource : new Uri(image.BaseUri, image.UriSource);
                    return BitmapDecoder.Create(uri, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.OnLoad);
                }
            }
            catch (Exception)
            {
                // A closed stream, a file that can't be read or a format WIC doesn't know: shown still.
            }
            return null;
        }

        private static int Query(BitmapMetadata metadata, string query, int fallback)
        {
            try
            {
                // Null metadata or a missing value gives the fallback; Convert.ToInt32 accepts the
                // integer types the metadata returns, and any exception also gives the fallback.
                object value = metadata == null ? null : metadata.GetQuery(query);
                return value == null ? fallback : Convert.ToInt32(value);
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }
}
