/*
 * Keeps a list of IAnalytic providers and relays every tracking call to each of them, so callers
 * talk to a single IAnalytic. SetDefaultLogProviders fills the list from the container.
 * SetAnalyticHeader builds headers from the current login data and pushes them only to the
 * providers in the list at that moment, so providers must be set before headers.
 */
using System.Collections.Generic;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;
using Seldetro.Core.IProviders;
using Seldetro.Core.Models.System;
using MvvmCross;

namespace Seldetro.Core.Services
{
    /// <summary>
    /// Forwards every view, event and header to the analytic providers of the current environment:
    /// the dev presenter in Dev, Firebase otherwise.
    /// </summary>
    public class AnalyticService : IAnalyticService, IAnalytic
    {
        /// <summary>
        /// Starts empty, so views, events and headers are dropped until SetDefaultLogProviders
        /// runs.
        /// </summary>
        private List<IAnalytic> _analyticProviders = new List<IAnalytic>();

        /// <summary>
        /// Returns the live list, so a caller's changes to it affect the relayed calls until
        /// SetDefaultLogProviders replaces it.
        /// </summary>
        public List<IAnalytic> AnalyticProviders => _analyticProviders;

        public void SetDefaultLogProviders(EnvironmentMode? environmentMode = null)
        {
            // An explicit environmentMode overrides AppConsts.IsDevMode(); any mode other than Dev
            // counts as not dev.
            var isDev = environmentMode.HasValue ? environmentMode.Value == EnvironmentMode.Dev : AppConsts.IsDevMode();
            var providers = new List<IAnalytic>();

            if (isDev)
            {
                // TryResolve leaves the list empty when no provider is registered for the chosen
                // environment, instead of throwing.
                if (Mvx.IoCProvider.TryResolve<IDevEnvAnalyticProvider>(out var devEnvAnalyticProvider))
                    providers.Add(devEnvAnalyticProvider);
            }
            else if (Mvx.IoCProvider.TryResolve<IFirebaseAnalyticProvider>(out var firebaseAnalyticProvider))
            {
                providers.Add(firebaseAnalyticProvider);
            }

            _analyticProviders = providers;
        }

        public List<AnalyticHeader> GetAnalyticHeader()
        {
            var headers = new List<AnalyticHeader>();
            var loginService = AppServices.GetIocDependcy<ILoginService>();
            var loginData = loginService?.LoginData;
            // Without a login service or login data no headers are returned, and SetHeaders passes
            // that empty list on.
            if (loginData == null)
                return headers;

            // Values reached through ?. become null when their owner is missing; for example, a
            // login with no User gives a role header with a null Value.
            headers.Add(new AnalyticHeader { Index = AppConsts.AnalyticKeys.UserRoleHeaderIndex, Name = AppConsts.AnalyticKeys.UserRoleParameter, Value = loginData.User?.FarmRole.ToString() });
            headers.Add(new AnalyticHeader { Index = AppConsts.AnalyticKeys.BizModelPlanHeaderIndex, Name = AppConsts.AnalyticKeys.BizModelPlanParameter, Value = loginData.BizModeParameters?.ApplicationBundle.ToString() });
            // FarmId and FarmModePlan come from the login service itself rather than from its
            // login data.
            headers.Add(new AnalyticHeader { Index = AppConsts.AnalyticKeys.FarmIdHeaderIndex, Name = AppConsts.AnalyticKeys.FarmIdParameter, Value = loginService.FarmId });
            headers.Add(new AnalyticHeader { Index = AppConsts.AnalyticKeys.SystemTypeHeaderIndex, Name = AppConsts.AnalyticKeys.SystemTypeParameter, Value = loginService.FarmModePlan.ToString() });
            headers.Add(new AnalyticHeader { Index = AppConsts.AnalyticKeys.YoungStockHeaderIndex, Name = AppConsts.AnalyticKeys.YoungStockParameter, Value = loginData.BizModeParameters?.YoungStockApplicationBundle.ToString() });
            headers.Add(new AnalyticHeader { Index = AppConsts.AnalyticKeys.ThirdPartyHeaderIndex, Name = AppConsts.AnalyticKeys.ThirdPartyParameter, Value = loginData.ThirdPartyName });

            return headers;
        }

        public void SetAnalyticHeader()
        {
            SetHeaders(GetAnalyticHeader());
        }

        #region IAnalytic implementation

        public void TrackView(string viewName)
        {
            // List.ForEach calls the providers in list order, and an exception from one stops the
            // ones after it.
            _analyticProviders.ForEach(provider => provider.TrackView(viewName));
        }

        public void TrackEvent(string action, string data = "")
        {
            _analyticProviders.ForEach(provider => provider.TrackEvent(action, data));
        }

        public void TrackEvent(string category, string action, string label)
        {
            _analyticProviders.ForEach(provider => provider.TrackEvent(category, action, label));
        }

        public void SetHeaders(List<AnalyticHeader> headers)
        {
            _analyticProviders.ForEach(provider => provider.SetHeaders(headers));
        }

        #endregion
    }
}
