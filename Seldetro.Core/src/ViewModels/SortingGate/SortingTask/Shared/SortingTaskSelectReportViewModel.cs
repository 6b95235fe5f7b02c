/*
 * Lets the user pick the report a task sorts by, with an optional filter text, and mirrors both
 * into the task model. SetReports builds the report choices, with names translated through
 * TextSource, and then calls SetReport. SetReport shows the stored ReportId and ReportFilter
 * without writing anything back. User edits go through the property setters, which update the
 * model and revalidate the task. Because SetReport matches against ReportsItemsSource, reports
 * must be loaded before the stored report can show.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;
using MvvmCross.Commands;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    /// <summary>
    /// The report a task sorts by, kept in the task's ReportId, with a filter text kept in its
    /// ReportFilter while the filter is on.
    /// </summary>
    [Versioning(ViewModelType.SortingTaskSelectReportViewModel, "1.0")]
    public class SortingTaskSelectReportViewModel : BaseViewModel<InitParams>, ISortingTaskSelectReportViewModel
    {
        private readonly ISortingTaskViewModel _sortingTaskViewModel;
        private SelectItemModel<SortingReportModel> _reportSelectedItem;
        private ObservableCollection<SelectItemModel<SortingReportModel>> _reportsItemsSource;
        /// <summary>
        /// Defaults to showing the filter. Nothing in this class changes it.
        /// </summary>
        private bool _showFilter = true;
        private bool _withReportFilter;
        private string _reportFilter;
        private bool _isReportFilterEnabled;
        private ICommand _withReportFilterCommand;

        public SortingTaskSelectReportViewModel(ISortingTaskViewModel sortingTaskViewModel)
        {
            _sortingTaskViewModel = sortingTaskViewModel;
        }

        public SelectItemModel<SortingReportModel> ReportSelectedItem
        {
            get => _reportSelectedItem;
            set
            {
                SetProperty(ref _reportSelectedItem, value);
                // A null selection leaves ReportId as it was.
                if (_reportSelectedItem?.Model != null)
                {
                    _sortingTaskViewModel.SortingTaskModel.ReportId = _reportSelectedItem.Model.Id;
                    _sortingTaskViewModel.ValidateSave();
                }
            }
        }

        public ObservableCollection<SelectItemModel<SortingReportModel>> ReportsItemsSource
        {
            get => _reportsItemsSource;
            set => SetProperty(ref _reportsItemsSource, value);
        }

        public bool ShowFilter
        {
            get => _showFilter;
            set => SetProperty(ref _showFilter, value);
        }

        public bool WithReportFilter
        {
            get => _withReportFilter;
            set
            {
                SetProperty(ref _withReportFilter, value);
                // The text box's enabled state always follows the switch.
                IsReportFilterEnabled = value;
                // Turning the filter off assigns null through ReportFilter, which clears the
                // model's filter and revalidates. Turning it on reassigns the current text, which
                // is already null after an earlier switch-off, so the box starts empty.
                ReportFilter = value ? ReportFilter : null;
            }
        }

        public string ReportFilter
        {
            get => _reportFilter;
            set
            {
                SetProperty(ref _reportFilter, value);
                _sortingTaskViewModel.SortingTaskModel.ReportFilter = value;
                _sortingTaskViewModel.ValidateSave();
            }
        }

        public bool IsReportFilterEnabled
        {
            get => _isReportFilterEnabled;
            set => SetProperty(ref _isReportFilterEnabled, value);
        }

        /// <summary>
        /// A parameterless toggle for the switch, created on first use.
        /// </summary>
        public ICommand WithReportFilterCommand => _withReportFilterCommand ?? (_withReportFilterCommand = new MvxCommand(() => WithReportFilter = !WithReportFilter));

        /// <summary>
        /// Shows the task's report and filter.
        /// </summary>
        public void SetReport()
        {
            var task = _sortingTaskViewModel.SortingTaskModel;
            // Fields are set directly so that showing stored values does not write to the model or
            // call ValidateSave. With no report list loaded, nothing is selected.
            _reportSelectedItem = ReportsItemsSource?.FirstOrDefault(r => r.Model.Id == task.ReportId);
            RaisePropertyChanged(() => ReportSelectedItem);
            _reportFilter = task.ReportFilter;
            // The filter shows as on exactly when stored text exists. Example: a null or ""
            // ReportFilter leaves both the switch and the box off.
            _withReportFilter = _isReportFilterEnabled = !string.IsNullOrEmpty(task.ReportFilter);
            RaisePropertyChanged(() => ReportFilter);
            RaisePropertyChanged(() => WithReportFilter);
            RaisePropertyChanged(() => IsReportFilterEnabled);
        }

        public void SetReports(List<SortingReportModel> reports)
        {
            ReportsItemsSource = new ObservableCollection<SelectItemModel<SortingReportModel>>(
                SearchHelper.GetSelectItemsSource(reports ?? new List<SortingReportModel>(), r => TextSource[r.Name]));
            SetReport();
        }
    }
}
