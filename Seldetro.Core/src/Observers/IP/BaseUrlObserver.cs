/*
 * Reacts to each address pushed by the ticker by pointing the login service either at the reverse
 * proxy or at a direct HTTP API address. In dev mode it then refreshes the main view model's
 * BaseUrl binding. Both services are resolved lazily from the MvvmCross container on first use.
 */
using System;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using MvvmCross;

namespace Seldetro.Core.Observers.IP
{
    public class BaseUrlObserver : IObserver<string>
    {
        private ILoginService _loginService;
        private ILoginService LoginService => _loginService ?? (_loginService = Mvx.IoCProvider.Resolve<ILoginService>());

        private IAppRepository _appRepository;
        private IAppRepository AppRepository => _appRepository ?? (_appRepository = Mvx.IoCProvider.Resolve<IAppRepository>());

        public void OnCompleted()
        {
        }

        public void OnError(Exception error)
        {
        }

        /// <summary>
        /// Declared async void, so the caller's Notify loop gets control back at the first await
        /// and does not wait for the base URL to be set.
        /// </summary>
        public async void OnNext(string value)
        {
            if (value == LoginService.GetReverseProxyBaseUrl())
            {
                await LoginService.SetReverseProxyBaseUrl();
            }
            else
            {
                await LoginService.SetBaseUrl($"http://{value}/api", false);
            }

            if (AppConsts.IsDevMode() && AppRepository.MainVm != null)
            {
                await AppRepository.MainVm.RaisePropertyChanged(nameof(AppRepository.MainVm.BaseUrl));
            }
        }
    }
}
