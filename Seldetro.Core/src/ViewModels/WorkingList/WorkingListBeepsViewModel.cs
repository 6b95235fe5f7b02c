/*
 * Keeps five beep slots where clicking slot n selects slots 0 to n and sets NumberOfBeeps to n +
 * 1. The constructor preselects the first numberOfBeeps slots.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Models.Infra;
using Seldetro.Core.Models.WorkingList;
using Seldetro.Core.Models.WorkingList.Wrappers;
using System.Collections.ObjectModel;

namespace Seldetro.Core.ViewModels.WorkingList
{
    [Versioning(ViewModelType.WorkingListBeepsViewModel, "1.0")]
    public class WorkingListBeepsViewModel : BaseViewModel<InitParams>
    {
        #region Consts

        private const int MaxNumberOfBeeps = 5;

        #endregion

        #region ViewModel Properties

        private ObservableCollection<WorkingListBeepsWrapper> _beepsList;
        public ObservableCollection<WorkingListBeepsWrapper> BeepsList
        {
            get { return _beepsList; }
            set { SetProperty(ref _beepsList, value); }
        }

        public int NumberOfBeeps { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// With numberOfBeeps 3, slots 0 to 2 start selected. With 0 or less none are selected.
        /// Above 5, all five are selected but NumberOfBeeps keeps the value passed in.
        /// </summary>
        public WorkingListBeepsViewModel(int numberOfBeeps)
        {
            BeepsList = new ObservableCollection<WorkingListBeepsWrapper>();
            for (int i = 0; i < MaxNumberOfBeeps; i++)
            {
                var beepItem = new WorkingListBeepItem
                {
                    IsSelected = i <= (numberOfBeeps - 1),
                    Value = i
                };

                BeepsList.Add(new WorkingListBeepsWrapper(beepItem, OnItemClicked));
            }

            NumberOfBeeps = numberOfBeeps;
        }

        #endregion

        #region Private Methods

        private void OnItemClicked(WorkingListBeepItem selectedItem)
        {
            foreach (var beepItem in BeepsList)
            {
                // Clicking slot 2 selects slots 0 to 2, clears 3 and 4, and sets NumberOfBeeps to
                // 3.
                beepItem.Item.IsSelected = beepItem.Item.Value <= selectedItem.Value;
            }

            NumberOfBeeps = selectedItem.Value + 1;
        }

        #endregion
    }
}
