// Stands in for Syncfusion.Pdf.Graphics (Syncfusion.Pdf NuGet package, not served here): fonts, brushes, pens,
// string formats, and a PdfGraphics that records its drawing operations; PdfDocument.Save renders them through
// PdfSharpCore. The standard fonts map to fonts installed on this machine, found by PdfSharpCore's font resolver.
using System;
using System.Collections.Generic;
using PdfSharpCore.Drawing;
using PdfSharpCore.Utils;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public enum PdfFontFamily
    {
        Helvetica,
        TimesRoman
    }

    public enum PdfTextAlignment
    {
        Left,
        Center,
        Right
    }

    public enum PdfVerticalAlignment
    {
        Top,
        Middle,
        Bottom
    }

    public abstract class PdfFont
    {
        private XFont _font;

        protected PdfFont(string familyName, float size)
        {
            FamilyName = familyName;
            Size = size;
        }

        public float Size { get; }

        internal string FamilyName { get; }

        internal XFont XFont => _font ?? (_font = new XFont(FamilyName, Size));

        internal double LineHeight => XFont.GetHeight();

        internal double MeasureWidth(string text) => PdfMeasure.Context.MeasureString(text, XFont).Width;
    }

    public class PdfStandardFont : PdfFont
    {
        private static readonly string[] SansCandidates = { "Helvetica", "Arial", "Liberation Sans", "DejaVu Sans", "FreeSans" };
        private static readonly string[] SerifCandidates = { "Times New Roman", "Times", "Liberation Serif", "DejaVu Serif", "FreeSerif" };

        public PdfStandardFont(PdfFontFamily family, float size)
            : base(FindInstalledFamily(family == PdfFontFamily.TimesRoman ? SerifCandidates : SansCandidates), size)
        {
        }

        private static string FindInstalledFamily(string[] candidates)
        {
            var probe = new FontResolver { NullIfFontNotFound = true };
            foreach (var candidate in candidates)
            {
                if (probe.ResolveTypeface(candidate, false, false) != null)
                {
                    return candidate;
                }
            }

            // PdfSharpCore's resolver falls back to some installed font for an unknown family.
            return candidates[0];
        }
    }

    public abstract class PdfBrush
    {
        internal abstract XBrush ToXBrush();
    }

    public class PdfSolidBrush : PdfBrush
    {
        public PdfSolidBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; }

        internal override XBrush ToXBrush() => new XSolidBrush(XColor.FromArgb(Color.A, Color.R, Color.G, Color.B));
    }

    public static class PdfBrushes
    {
        public static PdfBrush White => new PdfSolidBrush(Color.White);

        public static PdfBrush Gray => new PdfSolidBrush(Color.Gray);

        internal static PdfBrush Black => new PdfSolidBrush(Color.Black);
    }

    public class PdfPen
    {
        internal PdfPen(Color color, float width = 1)
        {
            Color = color;
            Width = width;
        }

        public Color Color { get; }

        public float Width { get; }

        internal XPen ToXPen() => new XPen(XColor.FromArgb(Color.A, Color.R, Color.G, Color.B), Width);
    }

    public static class PdfPens
    {
        public static PdfPen White => new PdfPen(Color.White);

        internal static PdfPen Black => new PdfPen(Color.Black, 0.5f);
    }

    public class PdfStringFormat
    {
        public PdfStringFormat(PdfTextAlignment alignment)
        {
            Alignment = alignment;
        }

        public PdfTextAlignment Alignment { get; set; }

        public PdfVerticalAlignment LineAlignment { get; set; }
    }

    /// <summary>Page number and page count a recorded operation is rendered with.</summary>
    internal class PdfRenderContext
    {
        public PdfRenderContext(int pageNumber, int pageCount)
        {
            PageNumber = pageNumber;
            PageCount = pageCount;
        }

        public int PageNumber { get; }

        public int PageCount { get; }
    }

    internal static class PdfMeasure
    {
        private static XGraphics _context;

        internal static XGraphics Context =>
            _context ?? (_context = XGraphics.CreateMeasureContext(new XSize(2000, 2000), XGraphicsUnit.Point, XPageDirection.Downwards));
    }

    public class PdfGraphics
    {
        private readonly List<Action<XGraphics, PdfRenderContext>> _operations = new List<Action<XGraphics, PdfRenderContext>>();

        public void DrawString(string s, PdfFont font, PdfBrush brush, RectangleF layoutRectangle, PdfStringFormat format)
        {
            DrawString(context => s, font, brush, layoutRectangle, format);
        }

        internal void DrawString(Func<PdfRenderContext, string> text, PdfFont font, PdfBrush brush, RectangleF layoutRectangle, PdfStringFormat format)
        {
            _operations.Add((gfx, context) =>
            {
                var value = text(context);
                if (string.IsNullOrEmpty(value))
                {
                    return;
                }

                var rect = new XRect(layoutRectangle.X, layoutRectangle.Y, layoutRectangle.Width, layoutRectangle.Height);
                // The text is drawn as one line, aligned within the rectangle and never wrapped;
                // Syncfusion's DrawString wraps text wider than the layout rectangle.
                gfx.DrawString(value, font.XFont, brush.ToXBrush(), rect, ToXStringFormat(format));
            });
        }

        internal void DrawRectangle(PdfPen pen, PdfBrush brush, RectangleF rectangle)
        {
            _operations.Add((gfx, context) =>
            {
                var rect = new XRect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
                if (brush != null)
                {
                    gfx.DrawRectangle(brush.ToXBrush(), rect);
                }

                if (pen != null)
                {
                    gfx.DrawRectangle(pen.ToXPen(), rect);
                }
            });
        }

        internal void Render(XGraphics gfx, PdfRenderContext context, double offsetX, double offsetY)
        {
            var state = gfx.Save();
            gfx.TranslateTransform(offsetX, offsetY);
            foreach (var operation in _operations)
            {
                operation(gfx, context);
            }

            gfx.Restore(state);
        }

        private static XStringFormat ToXStringFormat(PdfStringFormat format)
        {
            var result = new XStringFormat { Alignment = XStringAlignment.Near, LineAlignment = XLineAlignment.Near };
            if (format == null)
            {
                return result;
            }

            result.Alignment = format.Alignment == PdfTextAlignment.Center ? XStringAlignment.Center
                : format.Alignment == PdfTextAlignment.Right ? XStringAlignment.Far : XStringAlignment.Near;
            result.LineAlignment = format.LineAlignment == PdfVerticalAlignment.Middle ? XLineAlignment.Center
                : format.LineAlignment == PdfVerticalAlignment.Bottom ? XLineAlignment.Far : XLineAlignment.Near;
            return result;
        }
    }
}
