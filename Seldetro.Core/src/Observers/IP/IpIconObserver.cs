/*
 * Picks the menu icon color from each pushed address. Production, or an address equal to the
 * reverse proxy, gets one color and any other address gets a second color, so a direct connection
 * shows outside production. Nothing happens until the main view model exists.
 */
using System;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using MvvmCross;

namespace Seldetro.Core.Observers.IP
{
    public class IpIconObserver : IObserver<string>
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

        public void OnNext(string value)
        {
            if (AppRepository.MainVm == null)
            {
                return;
            }

            if (LoginService.AppEnvironment == EnvironmentMode.Prod)
            {
                AppRepository.MenuIconColor = "#FF000000";
                return;
            }

            // Assigning MenuIconColor also forwards the color to the main and menu view models
            // through AppRepository.
            AppRepository.MenuIconColor = value == LoginService.GetReverseProxyBaseUrl() ? "#FF000000" : "#93C83D";
        }
    }
}
