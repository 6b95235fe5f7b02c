// Stands in for Syncfusion.Pdf.PdfDocument and its page, page-settings and template types (Syncfusion.Pdf NuGet
// package, not served here). Pages are A4 with 40 pt margins; the top and bottom templates sit inside the margins and
// shrink each page's client area. Save renders every page's recorded operations through PdfSharpCore.
using System.Collections.Generic;
using System.IO;
using PdfSharpCore.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public enum PdfPageOrientation
    {
        Portrait,
        Landscape
    }

    public class PdfPageSettings
    {
        private const float A4Width = 595;
        private const float A4Height = 842;

        public PdfPageOrientation Orientation { get; set; }

        /// <summary>
        /// The margin is fixed at 40 pt in this stub, which is Syncfusion's default, whereas
        /// Syncfusion lets callers change it through the page settings' Margins.
        /// </summary>
        internal float Margin => 40;

        internal SizeF Size => Orientation == PdfPageOrientation.Landscape ? new SizeF(A4Height, A4Width) : new SizeF(A4Width, A4Height);
    }

    public class PdfDocumentTemplate
    {
        public PdfPageTemplateElement Top { get; set; }

        public PdfPageTemplateElement Bottom { get; set; }
    }

    public class PdfPageTemplateElement
    {
        public PdfPageTemplateElement(RectangleF bounds)
        {
            Bounds = bounds;
        }

        public RectangleF Bounds { get; }

        public PdfGraphics Graphics { get; } = new PdfGraphics();
    }

    public class PdfPage
    {
        internal PdfPage(PdfDocument document, SizeF size, float margin)
        {
            Document = document;
            Size = size;
            Margin = margin;
        }

        internal PdfDocument Document { get; }

        internal SizeF Size { get; }

        internal float Margin { get; }

        internal PdfGraphics Graphics { get; } = new PdfGraphics();

        internal float TopTemplateHeight => Document.Template.Top?.Bounds.Height ?? 0;

        internal float BottomTemplateHeight => Document.Template.Bottom?.Bounds.Height ?? 0;

        public SizeF GetClientSize()
        {
            return new SizeF(Size.Width - 2 * Margin, Size.Height - 2 * Margin - TopTemplateHeight - BottomTemplateHeight);
        }
    }

    public class PdfDocumentPageCollection
    {
        private readonly PdfDocument _document;
        private readonly List<PdfPage> _pages = new List<PdfPage>();

        internal PdfDocumentPageCollection(PdfDocument document)
        {
            _document = document;
        }

        public int Count => _pages.Count;

        public PdfPage this[int index] => _pages[index];

        public PdfPage Add()
        {
            var page = new PdfPage(_document, _document.PageSettings.Size, _document.PageSettings.Margin);
            _pages.Add(page);
            return page;
        }

        internal int IndexOf(PdfPage page) => _pages.IndexOf(page);
    }

    public class PdfDocument
    {
        public PdfDocument()
        {
            Pages = new PdfDocumentPageCollection(this);
        }

        public PdfPageSettings PageSettings { get; } = new PdfPageSettings();

        public PdfDocumentPageCollection Pages { get; }

        public PdfDocumentTemplate Template { get; } = new PdfDocumentTemplate();

        public void Save(Stream stream)
        {
            using (var output = new PdfSharpCore.Pdf.PdfDocument())
            {
                for (var i = 0; i < Pages.Count; i++)
                {
                    var page = Pages[i];
                    var pdfPage = output.AddPage();
                    pdfPage.Width = XUnit.FromPoint(page.Size.Width);
                    pdfPage.Height = XUnit.FromPoint(page.Size.Height);

                    var context = new PdfRenderContext(i + 1, Pages.Count);
                    using (var gfx = XGraphics.FromPdfPage(pdfPage))
                    {
                        Template.Top?.Graphics.Render(gfx, context, page.Margin, page.Margin);
                        page.Graphics.Render(gfx, context, page.Margin, page.Margin + page.TopTemplateHeight);
                        Template.Bottom?.Graphics.Render(gfx, context, page.Margin, page.Size.Height - page.Margin - page.BottomTemplateHeight);
                    }
                }

                output.Save(stream, false);
            }
        }

        /// <summary>Nothing is held outside managed memory, so there is nothing to release.</summary>
        public void Close(bool completely)
        {
        }
    }
}
