// Stands in for the Syncfusion.Drawing types (Syncfusion.Compression/Syncfusion.Pdf NuGet packages, not served here)
// that ReportsViewModel hands to the PDF replacement.
namespace Syncfusion.Drawing
{
    public struct PointF
    {
        public PointF(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public struct SizeF
    {
        public SizeF(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public float Width { get; set; }

        public float Height { get; set; }
    }

    public struct RectangleF
    {
        public RectangleF(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Width { get; set; }

        public float Height { get; set; }
    }

    /// <summary>
    /// Only Black is public in this stub, so callers cannot build any other color, whereas
    /// Syncfusion offers FromArgb and many named colors.
    /// </summary>
    public struct Color
    {
        internal Color(byte r, byte g, byte b)
        {
            A = 255;
            R = r;
            G = g;
            B = b;
        }

        public static Color Black => new Color(0, 0, 0);

        internal static Color White => new Color(255, 255, 255);

        internal static Color Gray => new Color(128, 128, 128);

        public byte A { get; }

        public byte R { get; }

        public byte G { get; }

        public byte B { get; }
    }
}
