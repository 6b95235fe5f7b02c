/*
 * Places a named colour type on one cell by column key and row.
 */
namespace Seldetro.Core.Models.Reports
{
    public class ReportCellColorModel
    {
        public string ColumnKey { get; set; }
        public int RowNumber { get; set; }
        public string ColorType { get; set; }
    }
}
