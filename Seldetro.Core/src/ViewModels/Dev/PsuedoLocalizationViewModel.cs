using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Services;
using MvvmCross;
using MvvmCross.Commands;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.Dev
{
    /// <summary>
    /// Dev tool: switches the app's texts to their pseudo-localized look-alikes (PseudoLocalizationService)
    /// and back, so untranslated or clipped texts show up; the menu is rebuilt in the chosen texts.
    /// </summary>
    [Versioning(ViewModelType.PsuedoLocalizationViewModel, "1.0")]
    public class PsuedoLocalizationViewModel : BaseViewModel<InitParams>
    {
        private bool _isPsuedoLocalizationEnabled;
        private ICommand _toggleCommand;

        public override async Task Initialize()
        {
            await base.Initialize();
            IsPsuedoLocalizationEnabled = await CacheHelper.GetObject<bool>(AppConsts.LocalCache.Memory.IsPsuedoLocalizationEnabledKey, null, CacheType.Memory);
        }

        public bool IsPsuedoLocalizationEnabled
        {
            get => _isPsuedoLocalizationEnabled;
            set => SetProperty(ref _isPsuedoLocalizationEnabled, value);
        }

        public ICommand ToggleCommand => _toggleCommand ??= new MvxAsyncCommand(OnToggle);

        /// <summary>
        /// The texts are looked up through ILocalizationService, so registering the other service
        /// switches every text read from then on.
        /// </summary>
        private async Task OnToggle()
        {
            IsPsuedoLocalizationEnabled = !IsPsuedoLocalizationEnabled;
            await CacheHelper.InsertObject(AppConsts.LocalCache.Memory.IsPsuedoLocalizationEnabledKey, IsPsuedoLocalizationEnabled, CacheType.Memory);

            ILocalizationService localizationService = IsPsuedoLocalizationEnabled ? new PseudoLocalizationService() : new LocalizationService();
            await localizationService.InitializeAsync();
            Mvx.IoCProvider.RegisterSingleton(localizationService);
            AppServices.AppRepository.SetMenuItems(localizationService.TextSource);
        }
    }
}
