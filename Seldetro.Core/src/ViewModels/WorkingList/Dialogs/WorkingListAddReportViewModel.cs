/*
 * Loads the working-list reports from the metadata into a pick list. Apply passes the picked
 * report, as a WorkingListReportApiModel, to the owning WorkingListCreateViewModel and raises
 * OnDismiss; InitializeViewModel has to fill the list before anything can be picked.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.WorkingList.ApiModels;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Seldetro.Core.ViewModels.WorkingList.Dialogs
{
    /// <summary>
    /// Picks one of the working-list reports; Apply hands it to the list being edited and closes
    /// the dialog.
    /// </summary>
    [Versioning(ViewModelType.WorkingListAddReportViewModel, "1.0")]
    public class WorkingListAddReportViewModel<T> : BaseViewModel<InitParams>, IDialogViewModel
        where T : WorkingListCreateViewModel
    {
        private readonly T _owner;
        private List<SelectItemModel<WorkingListReportModel>> _reportsItemsSource;
        private SelectItemModel<WorkingListReportModel> _reportSelectedItem;
        private IMvxCommand _applyCommand;

        public event Action OnDismiss;

        public WorkingListAddReportViewModel(T owner)
        {
            _owner = owner;
            // Starts empty, so the view has a list to bind before the reports are loaded.
            ReportsItemsSource = new List<SelectItemModel<WorkingListReportModel>>();
        }

        public List<SelectItemModel<WorkingListReportModel>> ReportsItemsSource
        {
            get => _reportsItemsSource;
            set => SetProperty(ref _reportsItemsSource, value);
        }

        public SelectItemModel<WorkingListReportModel> ReportSelectedItem
        {
            get => _reportSelectedItem;
            set => SetProperty(ref _reportSelectedItem, value);
        }

        public IMvxCommand ApplyCommand => _applyCommand ?? (_applyCommand = new MvxCommand(OnApply));

        public async Task InitializeViewModel()
        {
            Title = TextSource["WorkingList_AddReport"];
            IsLoading = true;
            try
            {
                // metaData may be null, and its Reports are then passed on as null.
                var metaData = await AppServices.WorkingListService.GetMetaData();
                // Report names are translation keys.
                ReportsItemsSource = SearchHelper.GetSelectItemsSource(metaData?.Reports, r => TextSource[r.Name]);
            }
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// With no report chosen Apply does nothing and the dialog stays open.
        /// </summary>
        private void OnApply()
        {
            var report = ReportSelectedItem?.Model;
            if (report == null)
            {
                return;
            }

            // Only the id, name and quick filter are copied; the owner ignores a report whose id
            // it already holds.
            _owner?.AddReport(new WorkingListReportApiModel { Id = report.Id, Name = report.Name, QuickFilter = report.QuickFilter });
            OnDismiss?.Invoke();
        }
    }
}
