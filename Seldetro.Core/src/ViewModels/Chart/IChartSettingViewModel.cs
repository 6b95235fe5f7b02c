/*
 * Contract for a chart setting view model whose setup type T is covariant, so it can be viewed
 * through a base setup type. It covers legend building, series info, loading from JSON through
 * SetData, copying, change detection and reset to the original.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;

namespace Seldetro.Core.ViewModels.Chart
{
    public interface IChartSettingViewModel<out T>
    {
        List<ChartLegendItem> LegendItems { get; set; }

        T ProtectedSetupModel { get; }

        GraphType ChartGraphType { get; }

        bool HasSetup { get; }

        string GetSelectedSeriesString();

        /// <summary>
        /// Takes BaseSetupModel rather than T, since a covariant type parameter cannot appear as an
        /// input.
        /// </summary>
        void SetSetupModel(BaseSetupModel setupModel);

        void BuildLegend();

        List<SetupInfoWrapper> GetSeriesInfoWrapper();

        Task Copy();

        bool SetData(string json);

        bool DidDataChange();

        void ResetToOriginal();
    }
}
