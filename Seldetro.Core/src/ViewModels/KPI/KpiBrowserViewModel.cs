/*
 * Shows the KPIs of one report category as a list of expandable wrappers. Initialize stores the
 * navigation parameter as the category and builds the list, and RefreshCommand rebuilds it through
 * the same method. Each build fetches every KPI from the data service and keeps those of the
 * stored category, with favorites first. It converts each KPI into a KpiWrapper carrying its graph
 * setup, then raises InvalidateList before replacing KpiItems and clearing IsRefreshing. Selecting
 * an item flips its open state.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Windows.Input;
using System.Threading.Tasks;
using System.Linq;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Infra;
using Seldetro.Core.Infra.ExtensionMethods;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.KPI;
using Seldetro.Core.Models.KPI.Wrappers;
using Seldetro.Core.Models.Reports.Enums;
using Seldetro.Core.Models.Wrappers;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.KPI
{
    [Versioning(ViewModelType.KpiBrowserViewModel, "1.0")]
    public class KpiBrowserViewModel : BaseViewModel<ReportCategory>
    {
        /// <summary>
        /// BuildKpiItems filters on this field, so it must hold the intended category before any
        /// build runs.
        /// </summary>
        private ReportCategory _categoryKpi;
        private ObservableCollection<KpiWrapper> _kpiItems;
        private bool _isRefreshing;

        private ICommand _refreshCommand;
        private ICommand _selectedItemCommand;

        public event Action InvalidateList;

        public ObservableCollection<KpiWrapper> KpiItems
        {
            get => _kpiItems;
            set => SetProperty(ref _kpiItems, value);
        }

        public bool IsRefreshing
        {
            get => _isRefreshing;
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        public ICommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new MvxAsyncCommand(BuildKpiItems));
        public ICommand SelectedItemCommand => _selectedItemCommand ?? (_selectedItemCommand = new MvxCommand<KpiWrapper>(OnSelectedItemCommand));

        #region Ctor & Init

        public KpiBrowserViewModel()
        {
        }

        public async override Task Initialize()
        {
            await base.Initialize();

            // Stored before the first build because BuildKpiItems reads it for its filter.
            _categoryKpi = NavigationParameter;
            await BuildKpiItems();
        }

        #endregion

        #region Private Methdos
        
        private async Task BuildKpiItems()
        {
            WebResult<List<KpiModel>> apiResponse = await AppServices.DataService.GetAllKpi();
            List<KpiWrapper> items = new List<KpiWrapper>();
            // On an error or an empty response, items stays empty, so the list is replaced by an
            // empty collection rather than left as it was.
            if (!apiResponse.HasError && apiResponse.HasData)
            {
                // OrderByDescending on a bool puts true before false, so favorites come first, and
                // the stable LINQ sort keeps the service's order within each group. Each KPI's
                // favorite flag is also passed as isOpen, so favorites start expanded.
                foreach (KpiModel kpi in apiResponse.Data.Where(d => d.Category == _categoryKpi).OrderByDescending(d => d.IsFavorite))
                {
                    items.Add(ConvertModelToWrapper(kpi, kpi.IsFavorite));
                }
            }

            // Raised before the new collection is assigned, so subscribers hear of the change
            // ahead of the bindings receiving it.
            InvalidateList?.Invoke();
            KpiItems = new ObservableCollection<KpiWrapper>(items);
            // Reset after every build, successful or not, which ends a refresh started through
            // RefreshCommand.
            IsRefreshing = false;
        }

        private void OnSelectedItemCommand(KpiWrapper wrapper)
        {
            wrapper.IsOpen = !wrapper.IsOpen;
        }

        private KpiWrapper ConvertModelToWrapper(KpiModel model, bool isOpen)
        {
            // A missing MainValue leaves isPercentage false.
            bool isPercentage = model.MainValue?.Type == KpiValueType.Percentage;
            List<RangeInfoWrapper> colorRanges = new List<RangeInfoWrapper>();
            if (model.Graph?.Sections != null)
            {
                foreach (KpiSectionObject section in model.Graph.Sections)
                {
                    // One range per graph section, kept in section order, with the section's color
                    // code mapped to a color string.
                    string rangeColor = ReportHelper.GetIconColorByKpiColorCode(section.ColorCode);
                    colorRanges.Add(new RangeInfoWrapper(section.MinSectionLimit, section.MaxSectionLimit, rangeColor));
                }
            }

            // Stays null when MainValue or its rounded value is missing, and is otherwise narrowed
            // to float.
            float? currentValue = null;
            if (model.MainValue?.RoundedValue != null)
                currentValue = (float)model.MainValue.RoundedValue;

            BreedingWindowWrapper breedingWindow = null;
            // Without a graph type no window is built, and the wrapper gets a null BreedingWindow.
            if (model.Graph?.Type != null)
            {
                breedingWindow = new BreedingWindowWrapper(colorRanges.ToArray())
                {
                    GraphType = (KpiGraphType)model.Graph.Type,
                    CurrentValue = currentValue,

                };

                if (breedingWindow.GraphType == KpiGraphType.Gradient)
                {
                    // Null or empty ColorPoints leave GradientColor unset even for a gradient
                    // graph.
                    if (model.Graph?.ColorPoints.IsNotNullOrEmpty() == true)
                    {
                        // Min and max are read from the window just built from the color ranges.
                        var totalValueRange = breedingWindow.MaxValue - breedingWindow.MinValue;
                        var min = breedingWindow.MinValue;

                        var gradientColor = new List<(double, string)>();
                        foreach (var gradientInfo in model.Graph.ColorPoints)
                        {
                            // Maps a percentage position onto the value range. For example, with
                            // min 10, max 30 and position 25: 25 * 20 / 100 + 10 = 15.
                            var position = ((gradientInfo.Position * totalValueRange) / 100) + min;
                            var color = ReportHelper.GetIconColorByKpiColorCode(gradientInfo.ColorCode);
                            gradientColor.Add((position, color));
                        }
                      
                        breedingWindow.GradientColor = gradientColor;
                    }
                }
            }

            // A missing KPI color code falls back to gray. The localized name and description are
            // looked up with keys built from the model's name.
            KpiWrapper item = new KpiWrapper(this, model.Name, model.MainValue?.RoundedValue, model.ColorCode ?? KpiColorCode.Gray, isPercentage)
            {
                BreedingWindow = breedingWindow,
                KpiName = TextSource[$"Enum_KpiName_{model.Name}"],
                DescriptionKpi = TextSource[$"Discription_KpiName_{model.Name}"],
                IsFavourite = model.IsFavorite,
                IsOpen = isOpen
            };
            return item;
        }

        #endregion
    }
}
