using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Interfaces;

namespace Seldetro.Core.Services
{
    /// <summary>
    /// Business-model analytics: every call is handed on to the IAnalyticService.
    /// </summary>
    public class BizModelAnalyticService : IBizModelAnalyticService
    {
        private IAnalyticService _analyticService;
        private IAnalyticService AnalyticService => AppServices.GetIocDependcy<IAnalyticService>(ref _analyticService);

        /// <summary>
        /// The plan is one of the analytic headers, so the headers are sent again.
        /// </summary>
        public void SetBizModelPlan(IBizModelRepository applicationModel)
        {
            AnalyticService?.SetAnalyticHeader();
        }

        public void TrackView(string viewName, bool? isCoexistEntity = null)
        {
            AnalyticService?.TrackView(viewName);
        }

        public void TrackEvent(string action, string data = "", bool? isCoexistEntity = null)
        {
            AnalyticService?.TrackEvent(action, data);
        }

        public void TrackEvent(string category, string action, string label, bool? isCoexistEntity = null)
        {
            AnalyticService?.TrackEvent(category, action, label);
        }

        public void SetDefaultLogProviders(EnvironmentMode? environmentMode = null)
        {
            AnalyticService?.SetDefaultLogProviders(environmentMode);
        }
    }
}
