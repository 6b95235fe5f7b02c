/*
 * App-wide shared state: the main and menu view models, the current chart setting and push model,
 * shared menu items with their icon color, and a string-keyed collection of sort and filter
 * models.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Seldetro.Core.Infra;
using Seldetro.Core.Models.Chart.Setup;
using Seldetro.Core.Models.Filters;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.ViewModels;
using Seldetro.Core.ViewModels.Chart;
using Seldetro.Core.ViewModels.Menus;

namespace Seldetro.Core.Interfaces
{
    public interface IAppRepository
    {
        MainViewModel MainVm { get; set; }

        MenuViewModel MenuVm { get; set; }

        IChartSettingViewModel<BaseSetupModel> CurrentChartSetting { get; set; }

        PushNotificationModel CurrentPushModel { get; set; }

        /// <summary>
        /// Has no setter, so callers change this dictionary's entries rather than assigning a new
        /// one.
        /// </summary>
        Dictionary<string, SortFilterModel> SortFilterCollection { get; }

        ObservableCollection<MenuItemModel> SharedMenuItems { get; set; }

        string MenuIconColor { get; set; }

        void SetMenuItems(IndexerProvider<string,string> TextSource);
    }
}
