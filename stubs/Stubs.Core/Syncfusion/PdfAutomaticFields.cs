// Stands in for Syncfusion.Pdf's automatic fields (Syncfusion.Pdf NuGet package, not served here): the page number
// and page count are filled in per page when the document is saved.
using System.Linq;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public abstract class PdfAutomaticField
    {
        protected PdfAutomaticField(PdfFont font, PdfBrush brush)
        {
            Font = font;
            Brush = brush;
        }

        public PdfFont Font { get; }

        public PdfBrush Brush { get; }

        public RectangleF Bounds { get; set; }

        /// <summary>Records the field's text, left and top aligned at location.</summary>
        public void Draw(PdfGraphics graphics, PointF location)
        {
            graphics.DrawString(GetValue, Font, Brush, new RectangleF(location.X, location.Y, 0, 0), null);
        }

        internal abstract string GetValue(PdfRenderContext context);
    }

    public class PdfPageNumberField : PdfAutomaticField
    {
        public PdfPageNumberField(PdfFont font, PdfBrush brush)
            : base(font, brush)
        {
        }

        internal override string GetValue(PdfRenderContext context) => context.PageNumber.ToString();
    }

    public class PdfPageCountField : PdfAutomaticField
    {
        public PdfPageCountField(PdfFont font, PdfBrush brush)
            : base(font, brush)
        {
        }

        internal override string GetValue(PdfRenderContext context) => context.PageCount.ToString();
    }

    public class PdfCompositeField : PdfAutomaticField
    {
        private readonly string _text;
        private readonly PdfAutomaticField[] _fields;

        public PdfCompositeField(PdfFont font, PdfBrush brush, string text, params PdfAutomaticField[] list)
            : base(font, brush)
        {
            _text = text;
            _fields = list;
        }

        internal override string GetValue(PdfRenderContext context) =>
            string.Format(_text, _fields.Select(field => (object)field.GetValue(context)).ToArray());
    }
}
