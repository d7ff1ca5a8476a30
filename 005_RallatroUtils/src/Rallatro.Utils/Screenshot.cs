/*
 * Captures all monitors as one image and returns it encoded in memory, using the requested MIME
 * type and quality when a matching codec is found and JPEG otherwise.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Rallatro.Utils
{
    public class Screenshot
    {
        public static byte[] Take(string imageMimeType, long quality)
        {
            Rectangle captureRectangle = Rectangle.Empty;
            foreach (var screen in Screen.AllScreens)
            {
                // Example: screens at (0,0,1920,1080) and (1920,0,1280,1024) union to
                // (0,0,3200,1080); starting from Rectangle.Empty keeps the origin inside the
                // union.
                captureRectangle = Rectangle.Union(captureRectangle, screen.Bounds);
            }

            using (Bitmap bitmap = new Bitmap(captureRectangle.Width, captureRectangle.Height, PixelFormat.Format32bppArgb))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // The source corner is the union's X and Y, which can be negative when screens
                    // extend left of or above the primary one.
                    g.CopyFromScreen(captureRectangle.X, captureRectangle.Y, 0, 0, captureRectangle.Size, CopyPixelOperation.SourceCopy);
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        ImageCodecInfo codecInfo = null;
                        foreach (var codec in ImageCodecInfo.GetImageDecoders())
                        {
                            // Exact, case-sensitive string match; the first codec with that MIME
                            // type wins.
                            if (codec.MimeType == imageMimeType)
                            {
                                codecInfo = codec;
                                break;
                            }
                        }
                        if (codecInfo != null)
                        {
                            EncoderParameters encoderParameters = new EncoderParameters(1);
                            encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                            bitmap.Save(memoryStream, codecInfo, encoderParameters);
                        }
                        else
                        {
                            // With no match the image is saved as JPEG with default settings and
                            // the quality argument is not used.
                            bitmap.Save(memoryStream, ImageFormat.Jpeg);
                        }
                        return memoryStream.ToArray();
                    }
                }
            }
        }
    }
}
