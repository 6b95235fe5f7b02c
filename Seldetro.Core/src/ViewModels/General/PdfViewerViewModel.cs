/*
 * Sets a PDF viewer screen's title to the third-party info text once base initialization with the
 * PdfViewerParameters has finished.
 */
using System.Threading.Tasks;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.System;

namespace Seldetro.Core.ViewModels.General
{
    [Versioning(ViewModelType.PdfViewerViewModel)]
    public class PdfViewerViewModel : BaseViewModel<PdfViewerParameters>
    {
        public override async Task Initialize()
        {
            await base.Initialize();

            Title = TextSource["AboutView_ThirdPartyInfo"];
        }
    }
}
