/*
 * Lets the user pick the pen a task sorts to and keeps SortingTaskModel.PenId in step. SetPens
 * turns the given pens into named choices and then preselects one. SetSelectedPen prefers the
 * task's stored pen and falls back to the pen marked default. Choosing a pen writes its id to the
 * model and revalidates the task.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.SortingGate;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    /// <summary>
    /// The pen the task sorts to; the task's pen is preselected, otherwise the default pen.
    /// </summary>
    [Versioning(ViewModelType.SortingTaskPenViewModel, "1.0")]
    public class SortingTaskPenViewModel : BaseViewModel<InitParams>, ISortingTaskPenViewModel
    {
        private readonly ISortingTaskViewModel _sortingTaskViewModel;
        private ObservableCollection<SelectItemModel<SortingPenModel>> _pensItemsSource;
        private SelectItemModel<SortingPenModel> _penSelectedItem;

        public SortingTaskPenViewModel(ISortingTaskViewModel sortingTaskViewModel)
        {
            _sortingTaskViewModel = sortingTaskViewModel;
        }

        public ObservableCollection<SelectItemModel<SortingPenModel>> PensItemsSource
        {
            get => _pensItemsSource;
            set => SetProperty(ref _pensItemsSource, value);
        }

        public SelectItemModel<SortingPenModel> PenSelectedItem
        {
            get => _penSelectedItem;
            set
            {
                SetProperty(ref _penSelectedItem, value);
                // A null selection, or an entry without a pen, leaves PenId unchanged and skips
                // validation.
                if (_penSelectedItem?.Model != null)
                {
                    _sortingTaskViewModel.SortingTaskModel.PenId = _penSelectedItem.Model.PenId;
                    _sortingTaskViewModel.ValidateSave();
                }
            }
        }

        public void SetPens(List<SortingPenModel> pens)
        {
            PensItemsSource = new ObservableCollection<SelectItemModel<SortingPenModel>>(
                SearchHelper.GetSelectItemsSource(pens ?? new List<SortingPenModel>(), p => p.Name));
            SetSelectedPen();
        }

        public void SetSelectedPen()
        {
            if (PensItemsSource == null)
            {
                return;
            }

            var penId = _sortingTaskViewModel.SortingTaskModel.PenId;
            // Example: PenId 3 picks pen 3 if it is listed; a null PenId, or an id not in the
            // list, picks the first pen with IsDefault; otherwise nothing is picked. This goes
            // through the property, so a default-pen fallback is written into PenId and validated.
            PenSelectedItem = PensItemsSource.FirstOrDefault(p => penId.HasValue && p.Model.PenId == penId)
                              ?? PensItemsSource.FirstOrDefault(p => p.Model.IsDefault);
        }
    }
}
