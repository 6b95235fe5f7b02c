/*
 * Contract for a chart shown inside an entity card. It holds the selected graph and the available
 * graph types, legend items, loading and data flags, the current chart setting and the graph
 * result. Its methods list graph types, switch type, apply a setup from a RefreshMessage, load the
 * setting and result asynchronously, and update or clear the legend.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Messages;
using Seldetro.Core.Models.Chart;
using Seldetro.Core.Models.Chart.Enums;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.ViewModels.Chart;

namespace Seldetro.Core.ViewModels.Cards.Infra
{
    public interface ICardChartViewModel
    {
        #region IGraph
        string CategoryValue { get; set; }
        bool IsVisibleSelectedGraphView { get; set; }
        bool HasData { get; set; }
        bool IsLoading { get; set; }
        bool NavigatedToSubPage { get; set; }
        GraphType InitGraphValue { get; set; }
        ChartTypeItem SelectedGraph { get; set; }
        List<ChartTypeItem> GraphTypesItems { get; set; }
        List<ChartLegendItem> LegendItems { get; set; }
        /// <summary>
        /// Typed with BaseSetupModel; because IChartSettingViewModel's type parameter is covariant,
        /// a setting view model for any subclass of BaseSetupModel can be assigned here.
        /// </summary>
        IChartSettingViewModel<BaseSetupModel> CurrentChartSetting { get; set; }
        Action<string> SetLeftTextToolbar { get; }

        GraphResultModel GraphResult { get; }

        ICommand SetChartTypeCommand { get; }
        ICommand SetupCommand { get; }

        void SetPossibleGraphTypes();

        Task SetChartType(ChartTypeItem item);

        void SetLocalSetup(RefreshMessage setupMessage);

        Task SetCurrentChartSetting();

        Task SetGraphResult();

        /// <summary>
        /// Takes one value with its date, the series it belongs to and a warning flag.
        /// </summary>
        void UpdateLegend(string val, DateTime date, SeriesNames seriesName, bool isWarning);

        void ClearLegendData();

        #endregion
    }
}
