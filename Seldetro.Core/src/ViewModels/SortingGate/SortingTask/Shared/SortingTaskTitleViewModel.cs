/*
 * Keeps the task title in step with the parent task model's Comment, saving and revalidating on
 * every real change. SetTitle copies the Comment into Title. The setter writes back to the model
 * only when the value differs from the stored one.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Extensions;
using Seldetro.Core.Interfaces;
using MvvmCross.ViewModels;

namespace Seldetro.Core.ViewModels.SortingGate.SortingTask.Shared
{
    [Versioning(ViewModelType.SortingTaskTitleViewModel, "1.0")]
    public class SortingTaskTitleViewModel : MvxNotifyPropertyChanged, ISortingTaskTitleViewModel
    {
        private readonly ISortingTaskViewModel _sortingTaskViewModel;
        private string _title = "";

        public string Title
        {
            get => _title;
            set
            {
                // The write-back and validation run before SetProperty, so the model is updated
                // before listeners hear of the change. An unchanged value skips both.
                if (_title != value)
                {
                    _sortingTaskViewModel.SortingTaskModel.Comment = value;
                    _sortingTaskViewModel.ValidateSave();
                }

                SetProperty(ref _title, value);
            }
        }

        public SortingTaskTitleViewModel(ISortingTaskViewModel sortingTaskViewModel)
        {
            _sortingTaskViewModel = sortingTaskViewModel;
        }

        public void SetTitle()
        {
            Title = _sortingTaskViewModel.SortingTaskModel.Comment;
        }
    }
}
