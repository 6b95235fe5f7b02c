/*
 * Wraps the MvvmCross navigation service so callers navigate by a ViewModelType value instead of a
 * concrete view-model class. Each navigate call asks VersioningService for the Type mapped to that
 * value, then forwards it to IMvxNavigationService. That map exists only after
 * VersioningService.InitSupportedViewModels has run. Close calls are forwarded unchanged.
 */
using System.Threading.Tasks;
using Seldetro.Core.Enums;
using Seldetro.Core.Interfaces;
using Seldetro.Core.ViewModels;
using MvvmCross.Navigation;

namespace Seldetro.Core.Services
{
    public class NavigationService : INavigationService
    {
        private readonly IMvxNavigationService _navigationService;

        public NavigationService(IMvxNavigationService navigationService)
        {
            _navigationService = navigationService;
        }

        public Task<bool> NavigateToView(ViewModelType viewModeltype)
        {
            // This is null when no supported view model matches the value, including when the
            // version map has not been filled yet.
            var viewModel = VersioningService.GetType(viewModeltype);

            return _navigationService.Navigate(viewModel);
        }

        public Task<bool> NavigateToView<Paramter>(ViewModelType viewModeltype, Paramter param)
        {
            var viewModel = VersioningService.GetType(viewModeltype);

            return _navigationService.Navigate<Paramter>(viewModel, param);
        }

        public Task<Result> NavigateToView<Paramter, Result>(ViewModelType viewModeltype, Paramter param)
        {
            var viewModel = VersioningService.GetType(viewModeltype);

            return _navigationService.Navigate<Paramter, Result>(viewModel, param);
        }

        public Task<bool> CloseViewModel<Paramter>(BaseViewModel<Paramter> viewModel)
        {
            return _navigationService.Close(viewModel);
        }

        public Task<bool> CloseViewModel<T, TResult>(T viewModel, TResult result)
            where T : MvvmCross.ViewModels.IMvxViewModelResult<TResult>
        {
            return _navigationService.Close(viewModel, result);
        }

        public Task<bool> NavigateAndClearStack<Paramter>(ViewModelType viewModeltype, Paramter param)
        {
            var viewModel = VersioningService.GetType(viewModeltype);

            // The presentation bundle carries a ClearBackStack key with an empty string value. It
            // is passed to MvvmCross alongside the parameter.
            return _navigationService.Navigate<Paramter>(viewModel, param, new MvvmCross.ViewModels.MvxBundle(new System.Collections.Generic.Dictionary<string, string> { { "ClearBackStack", string.Empty } }));
        }
    }
}
