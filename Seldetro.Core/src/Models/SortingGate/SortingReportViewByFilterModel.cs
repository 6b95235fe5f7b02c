/*
 * Presents the values of SortingReportViewByOption as translated select items for a bindable panel
 * whose visibility and current item raise change notifications. The owner sets SelectedViewAction
 * and IsVisible; the item list is built once and never changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Seldetro.Core.Attributes;
using Seldetro.Core.Converters;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace Seldetro.Core.Models.SortingGate
{
    /// <summary>
    /// The "view by" panel of the sorting report. It starts on the first option; choosing an
    /// option closes the panel and runs SelectedViewAction.
    /// </summary>
    [Versioning(ViewModelType.SortingReportViewByFilterModel, "1.0")]
    public class SortingReportViewByFilterModel : MvxNotifyPropertyChanged
    {
        private bool _isVisible;
        private SelectItemModel<SortingReportViewByOption> _viewByOptionSelectedItem;
        private ICommand _selectViewByOptionCommand;

        public SortingReportViewByFilterModel()
        {
            // Items follow the order Enum.GetValues returns. Each caption key is
            // Enum_SortingReportViewByOption_ followed by the option name, so an option named X
            // reads Enum_SortingReportViewByOption_X.
            ViewByOptionsItemsSource = Enum.GetValues(typeof(SortingReportViewByOption))
                .Cast<SortingReportViewByOption>()
                .Select(option => new SelectItemModel<SortingReportViewByOption>
                {
                    Model = option,
                    Caption = TextSourceValueConverter.Instance.GetTranslation($"Enum_{nameof(SortingReportViewByOption)}_{option}")
                })
                .ToList();
            // First throws if the enum has no values. The field is set directly, so no change
            // notification is raised during construction.
            _viewByOptionSelectedItem = ViewByOptionsItemsSource.First();
        }

        /// <summary>
        /// When this is null, choosing an option only closes the panel and updates the selection.
        /// </summary>
        public Func<SortingReportViewByOption, Task> SelectedViewAction { get; set; }

        public List<SelectItemModel<SortingReportViewByOption>> ViewByOptionsItemsSource { get; }

        public SelectItemModel<SortingReportViewByOption> ViewByOptionSelectedItem
        {
            get => _viewByOptionSelectedItem;
            set => SetProperty(ref _viewByOptionSelectedItem, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public ICommand SelectViewByOptionCommand => _selectViewByOptionCommand ?? (_selectViewByOptionCommand = new MvxAsyncCommand<SelectItemModel<SortingReportViewByOption>>(OnSelectViewByOption));

        private async Task OnSelectViewByOption(SelectItemModel<SortingReportViewByOption> item)
        {
            // The panel is hidden before the null check, so a null item still closes it without
            // changing the selection.
            IsVisible = false;
            if (item == null)
            {
                return;
            }

            // The selection is stored before the action is awaited, so bindings already show the
            // new item while the action runs. An exception from the action reaches the command
            // after that.
            ViewByOptionSelectedItem = item;
            if (SelectedViewAction != null)
            {
                await SelectedViewAction(item.Model);
            }
        }
    }
}
