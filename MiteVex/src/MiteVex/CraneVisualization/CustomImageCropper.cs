using System.Drawing;

namespace MiteVex.CraneVisualization
{
    /// <summary>
    /// Crops a composed image to the part its tiles cover, dropping the transparent margin that
    /// no tile was drawn on.
    /// </summary>
    public static class CustomImageCropper
    {
        public static Bitmap Crop(Bitmap image)
        {
            int right = -1, bottom = -1;
            for (int y = 0; y < image.Height; y++)
                for (int x = 0; x < image.Width; x++)
                    if (image.GetPixel(x, y).A != 0)
                    {
                        if (x > right) right = x;
                        bottom = y;
                    }
            if (right < 0)
                return image;
            return image.Clone(new Rectangle(0, 0, right + 1, bottom + 1), image.PixelFormat);
        }
    }
}
