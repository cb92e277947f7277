using System;
using System.Windows.Media;

namespace EvsaNo
{
    /// <summary>
    /// Converts between RGB colours and HsvColor.
    /// </summary>
    public static class ColorHelper
    {
        /// <summary>
        /// Converts RGB channels to hue in [0, 360), saturation and value in [0, 1]. A grey has
        /// hue 0 and saturation 0.
        /// </summary>
        public static HsvColor ConvertRgbToHsv(byte r, byte g, byte b)
        {
            double red = r / 255d;
            double green = g / 255d;
            double blue = b / 255d;
            double max = Math.Max(red, Math.Max(green, blue));
            double delta = max - Math.Min(red, Math.Min(green, blue));
            double h;
            if (delta == 0)
                h = 0;
            else if (max == red)
                h = 60 * ((green - blue) / delta);
            else if (max == green)
                h = 60 * ((blue - red) / delta + 2);
            else
                h = 60 * ((red - green) / delta + 4);
            if (h < 0)
                h += 360;
            return new HsvColor(h, max == 0 ? 0 : delta / max, max);
        }
        /// <summary>
        /// Converts hue in degrees (360 is the same as 0), saturation and value in [0, 1] to an
        /// opaque colour.
        /// </summary>
        public static Color ConvertHsvToRgb(double h, double s, double v)
        {
            double chroma = v * s;
            double sector = (h % 360) / 60;
            double x = chroma * (1 - Math.Abs(sector % 2 - 1));
            double red = 0, green = 0, blue = 0;
            if (sector < 1)
            {
                red = chroma; green = x;
            }
            else if (sector < 2)
            {
                red = x; green = chroma;
            }
            else if (sector < 3)
            {
                green = chroma; blue = x;
            }
            else if (sector < 4)
            {
                green = x; blue = chroma;
            }
            else if (sector < 5)
            {
                red = x; blue = chroma;
            }
            else
            {
                red = chroma; blue = x;
            }
            double m = v - chroma;
            return Color.FromArgb(255, ToByte(red + m), ToByte(green + m), ToByte(blue + m));
        }
        private static byte ToByte(double channel)
        {
            return (byte)Math.Round(channel * 255);
        }
    }
}
