/*
 * Shows a web page: the string navigation parameter becomes Url, and setting Url notifies the view
 * when its value changes.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;

using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.General
{
    [Versioning(ViewModelType.WebPageViewModel)]
    public class WebPageViewModel : BaseViewModel<string>
    {
        private string _url;
        public override async Task Initialize()
        {
            await base.Initialize();
            // The title is cleared so that no heading text is shown.
            Url = NavigationParameter;
            Title = string.Empty;
        }

        public string Url
        {
            get => _url;
            set => SetProperty(ref _url, value);
        }
    }
}
