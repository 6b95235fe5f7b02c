/*
 * Carries a single PdfViewerType value as the PDF viewer's parameter.
 */
using Seldetro.Core.Enums;

namespace Seldetro.Core.Models.System
{
    public class PdfViewerParameters
    {
        public PdfViewerType PdfType { get; set; }
    }
}
