// Stands in for Syncfusion.Pdf.Tables.PdfLightTable and its style, column and row types (Syncfusion.Pdf NuGet package,
// not served here). Draw lays the table out as a grid of equal-width text cells (text wrapped at word boundaries) from
// the given point to the right edge of the page's client area, and continues on the next page (added when there is
// none) when a row does not fit.
using System.Collections.Generic;
using System.Linq;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Tables
{
    public enum PdfLightTableDataSourceType
    {
        TableDirect
    }

    public class PdfCellStyle
    {
        public PdfCellStyle(PdfFont font, PdfBrush textBrush, PdfPen borderPen)
        {
            Font = font;
            TextBrush = textBrush;
            BorderPen = borderPen;
        }

        public PdfFont Font { get; }

        public PdfBrush TextBrush { get; }

        public PdfPen BorderPen { get; }

        public PdfBrush BackgroundBrush { get; set; }

        public PdfStringFormat StringFormat { get; set; }
    }

    public class PdfLightTableStyle
    {
        public bool ShowHeader { get; set; }

        public PdfCellStyle HeaderStyle { get; set; }

        internal PdfCellStyle DefaultStyle { get; } =
            new PdfCellStyle(new PdfStandardFont(PdfFontFamily.Helvetica, 8), PdfBrushes.Black, PdfPens.Black);
    }

    public class PdfColumn
    {
        public string ColumnName { get; set; }

        public PdfStringFormat StringFormat { get; set; }
    }

    public class PdfColumnCollection
    {
        private readonly List<PdfColumn> _columns = new List<PdfColumn>();

        public int Count => _columns.Count;

        public PdfColumn this[int index] => _columns[index];

        public void Add(PdfColumn column)
        {
            _columns.Add(column);
        }
    }

    public class PdfRowCollection
    {
        internal List<object[]> Values { get; } = new List<object[]>();

        public void Add(object[] values)
        {
            Values.Add(values);
        }
    }

    public class PdfLightTable
    {
        private const float CellPadding = 2;

        public PdfLightTableStyle Style { get; } = new PdfLightTableStyle();

        /// <summary>
        /// Never read here: rows always come from Rows; in Syncfusion this decides whether the
        /// table takes its data from DataSource or from columns and rows added directly.
        /// </summary>
        public PdfLightTableDataSourceType DataSourceType { get; set; }

        public PdfColumnCollection Columns { get; } = new PdfColumnCollection();

        public PdfRowCollection Rows { get; } = new PdfRowCollection();

        /// <summary>
        /// Returns nothing here; Syncfusion's Draw returns a layout result with the last page and
        /// the bounds drawn.
        /// </summary>
        public void Draw(PdfPage page, PointF location)
        {
            var columnCount = System.Math.Max(Columns.Count, Rows.Values.Select(row => row.Length).DefaultIfEmpty(0).Max());
            if (columnCount == 0)
            {
                return;
            }

            var columnWidth = (page.GetClientSize().Width - location.X) / columnCount;
            var y = location.Y;

            if (Style.ShowHeader && Columns.Count > 0)
            {
                var headerStyle = Style.HeaderStyle ?? Style.DefaultStyle;
                var names = Enumerable.Range(0, columnCount).Select(i => i < Columns.Count ? Columns[i].ColumnName : null).ToArray();
                DrawRow(ref page, ref y, location.X, columnWidth, names, i => headerStyle.StringFormat, headerStyle);
            }

            foreach (var row in Rows.Values)
            {
                var texts = Enumerable.Range(0, columnCount).Select(i => i < row.Length ? row[i]?.ToString() : null).ToArray();
                DrawRow(ref page, ref y, location.X, columnWidth, texts, i => i < Columns.Count ? Columns[i].StringFormat : null, Style.DefaultStyle);
            }
        }

        private static void DrawRow(ref PdfPage page, ref float y, float x, float columnWidth, string[] texts,
            System.Func<int, PdfStringFormat> formatOf, PdfCellStyle style)
        {
            var lineHeight = (float)style.Font.LineHeight;
            var lines = texts.Select(text => Wrap(text ?? string.Empty, style.Font, columnWidth - 2 * CellPadding)).ToArray();
            var height = lines.Max(cellLines => cellLines.Count) * lineHeight + 2 * CellPadding;

            if (y + height > page.GetClientSize().Height && y > 0)
            {
                page = NextPage(page);
                y = 0;
            }

            for (var i = 0; i < texts.Length; i++)
            {
                var cell = new RectangleF(x + i * columnWidth, y, columnWidth, height);
                page.Graphics.DrawRectangle(style.BorderPen, style.BackgroundBrush, cell);

                var format = formatOf(i);
                var textHeight = lines[i].Count * lineHeight;
                var top = y + CellPadding;
                if (format?.LineAlignment == PdfVerticalAlignment.Middle)
                {
                    top = y + (height - textHeight) / 2;
                }
                else if (format?.LineAlignment == PdfVerticalAlignment.Bottom)
                {
                    top = y + height - CellPadding - textHeight;
                }

                var lineFormat = new PdfStringFormat(format?.Alignment ?? PdfTextAlignment.Left);
                for (var l = 0; l < lines[i].Count; l++)
                {
                    var lineRect = new RectangleF(cell.X + CellPadding, top + l * lineHeight, columnWidth - 2 * CellPadding, lineHeight);
                    page.Graphics.DrawString(lines[i][l], style.Font, style.TextBrush, lineRect, lineFormat);
                }
            }

            y += height;
        }

        private static PdfPage NextPage(PdfPage page)
        {
            var pages = page.Document.Pages;
            var index = pages.IndexOf(page);
            return index + 1 < pages.Count ? pages[index + 1] : pages.Add();
        }

        private static List<string> Wrap(string text, PdfFont font, float width)
        {
            var lines = new List<string>();
            var current = string.Empty;
            foreach (var word in text.Split(' '))
            {
                var candidate = current.Length == 0 ? word : current + " " + word;
                if (current.Length > 0 && font.MeasureWidth(candidate) > width)
                {
                    lines.Add(current);
                    candidate = word;
                }

                current = candidate;
                while (current.Length > 1 && font.MeasureWidth(current) > width)
                {
                    var fit = current.Length - 1;
                    while (fit > 1 && font.MeasureWidth(current.Substring(0, fit)) > width)
                    {
                        fit--;
                    }

                    lines.Add(current.Substring(0, fit));
                    current = current.Substring(fit);
                }
            }

            lines.Add(current);
            return lines;
        }
    }
}
