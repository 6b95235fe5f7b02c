/*
 * Tracks analytics views and events, each optionally flagged by isCoexistEntity. SetBizModelPlan
 * supplies the business-model repository, and SetDefaultLogProviders selects providers for an
 * optional environment.
 */
namespace Seldetro.Core.Interfaces
{
    using Seldetro.Core.Enums;

    public interface IBizModelAnalyticService
    {
        void SetBizModelPlan(IBizModelRepository applicationModel);

        void TrackView(string viewName, bool? isCoexistEntity = null);

        void TrackEvent(string action, string data = "", bool? isCoexistEntity = null);

        void TrackEvent(string category, string action, string label, bool? isCoexistEntity = null);

        void SetDefaultLogProviders(EnvironmentMode? environmentMode = null);
    }
}
