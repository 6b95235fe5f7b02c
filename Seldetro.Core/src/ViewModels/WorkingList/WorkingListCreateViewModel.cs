/*
 * Edits a WorkingListApiModel through bindable state. Initialize copies the passed list's name,
 * beeps, animals and reports, and the add dialogs it opens call back AddAnimals and AddReport.
 * Every change to the name or to the animal and report lists runs ValidateSave, which sets
 * IsSaveEnabled. Save builds a new model from this state, creates or edits the list through the
 * data service, and closes the screen on success.
 */
using Seldetro.Core.Attributes;
using Seldetro.Core.Enums;
using Seldetro.Core.Helpers;
using Seldetro.Core.Interfaces;
using Seldetro.Core.Models.Cows;
using Seldetro.Core.Models.WorkingList.ApiModels;
using Seldetro.Core.ViewModels.WorkingList.Dialogs;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Seldetro.Core.ViewModels.WorkingList
{
    /// <summary>
    /// Creates a wand working list, or edits the one passed in: its name, the number of beeps,
    /// and the animals and reports it is made of. Save needs a name and at least one animal or
    /// report.
    /// </summary>
    [Versioning(ViewModelType.WorkingListCreateViewModel, "1.0")]
    public class WorkingListCreateViewModel : BaseViewModel<WorkingListApiModel>
    {
        #region Fields

        private string _name;
        private bool _isSaveEnabled;
        private WorkingListBeepsViewModel _beepsViewModel;
        private IDialogViewModel _currentDialogViewModel;
        private ICommand _addAnimalsCommand;
        private ICommand _addReportCommand;
        private ICommand _removeAnimalCommand;
        private ICommand _removeReportCommand;
        private ICommand _saveCommand;
        private ICommand _closeCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Any passed model means edit mode, and its Id is sent on save; a new list is sent with Id
        /// 0.
        /// </summary>
        public bool IsEditMode => NavigationParameter != null;

        public string Name
        {
            get => _name;
            set
            {
                SetProperty(ref _name, value);
                ValidateSave();
            }
        }

        public ObservableCollection<LightAnimalModel> Animals { get; } = new ObservableCollection<LightAnimalModel>();

        public ObservableCollection<WorkingListReportApiModel> Reports { get; } = new ObservableCollection<WorkingListReportApiModel>();

        public WorkingListBeepsViewModel BeepsViewModel
        {
            get => _beepsViewModel;
            set => SetProperty(ref _beepsViewModel, value);
        }

        /// <summary>
        /// Setting it shows the add-animals or add-report dialog.
        /// </summary>
        public IDialogViewModel CurrentDialogViewModel
        {
            get => _currentDialogViewModel;
            set => SetProperty(ref _currentDialogViewModel, value);
        }

        public bool IsSaveEnabled
        {
            get => _isSaveEnabled;
            set => SetProperty(ref _isSaveEnabled, value);
        }

        #region Commands

        public ICommand AddAnimalsCommand => _addAnimalsCommand ?? (_addAnimalsCommand = new MvxAsyncCommand(OnAddAnimals));

        public ICommand AddReportCommand => _addReportCommand ?? (_addReportCommand = new MvxAsyncCommand(OnAddReport));

        public ICommand RemoveAnimalCommand => _removeAnimalCommand ?? (_removeAnimalCommand = new MvxCommand<LightAnimalModel>(OnRemoveAnimal));

        public ICommand RemoveReportCommand => _removeReportCommand ?? (_removeReportCommand = new MvxCommand<WorkingListReportApiModel>(OnRemoveReport));

        public ICommand SaveCommand => _saveCommand ?? (_saveCommand = new MvxAsyncCommand(OnSave));

        public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new MvxAsyncCommand(OnClose));

        #endregion

        #endregion

        #region Lifecycle

        public override async Task Initialize()
        {
            await base.Initialize();

            var workingList = NavigationParameter;
            // In edit mode the title is the list's own name.
            Title = IsEditMode ? workingList.Name : TextSource["WorkingList_NewList"];
            // The Name setter runs ValidateSave before the lists are filled; the call at the end
            // sets the real state.
            Name = workingList?.Name;
            // A new list starts with one beep.
            BeepsViewModel = new WorkingListBeepsViewModel(workingList?.NumberOfBeeps ?? 1);

            foreach (var animal in workingList?.Animals ?? new List<LightAnimalModel>())
            {
                Animals.Add(animal);
            }

            foreach (var report in workingList?.Reports ?? new List<WorkingListReportApiModel>())
            {
                Reports.Add(report);
            }

            ValidateSave();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Animals already in the list are not added twice.
        /// </summary>
        public void AddAnimals(IEnumerable<LightAnimalModel> animals)
        {
            // Null input adds nothing but still revalidates; duplicates are matched by Id, also
            // within the same input, since Animals grows as they are added.
            foreach (var animal in animals ?? Enumerable.Empty<LightAnimalModel>())
            {
                if (Animals.All(a => a.Id != animal.Id))
                {
                    Animals.Add(animal);
                }
            }

            ValidateSave();
        }

        public void AddReport(WorkingListReportApiModel report)
        {
            // A null report, or one whose Id is already listed, is ignored.
            if (report != null && Reports.All(r => r.Id != report.Id))
            {
                Reports.Add(report);
            }

            ValidateSave();
        }

        public void ValidateSave()
        {
            // Example: a name of only spaces with one animal keeps Save disabled, while the name A
            // with no animals but one report enables it.
            IsSaveEnabled = !string.IsNullOrWhiteSpace(Name) && (Animals.Any() || Reports.Any());
        }

        #endregion

        #region Private Methods

        private async Task OnAddAnimals()
        {
            // The dialog loads its suggestions before it is shown, and gets this view model as the
            // owner it reports to.
            var dialog = new WorkingListAddAnimalsViewModel<WorkingListCreateViewModel>(this);
            await dialog.InitializeViewModel();
            CurrentDialogViewModel = dialog;
        }

        private async Task OnAddReport()
        {
            var dialog = new WorkingListAddReportViewModel<WorkingListCreateViewModel>(this);
            await dialog.InitializeViewModel();
            CurrentDialogViewModel = dialog;
        }

        private void OnRemoveAnimal(LightAnimalModel animal)
        {
            // Removal is by reference from the bound collection, and the button state is refreshed
            // after it.
            Animals.Remove(animal);
            ValidateSave();
        }

        private void OnRemoveReport(WorkingListReportApiModel report)
        {
            Reports.Remove(report);
            ValidateSave();
        }

        private async Task OnSave()
        {
            // Stops the command from running while the form is incomplete.
            if (!IsSaveEnabled)
            {
                return;
            }

            try
            {
                IsLoading = true;
                // The collections are copied into lists; beeps fall back to 1 when there is no
                // beeps view model.
                var model = new WorkingListApiModel
                {
                    Id = NavigationParameter?.Id ?? 0,
                    Name = Name,
                    NumberOfBeeps = BeepsViewModel?.NumberOfBeeps ?? 1,
                    Animals = Animals.ToList(),
                    Reports = Reports.ToList()
                };

                var result = IsEditMode
                    ? await AppServices.DataService.EditWorkingList(model)
                    : await AppServices.DataService.CreateNewWorkingList(model);

                // On failure the error is shown and the screen stays open.
                if (result == null || result.HasError)
                {
                    AppServices.NotifyUserProvider.ShowError(TextSource["General_Failed"], ErrorHelper.SetError(result?.ErrorMessage));
                    return;
                }

                // Success is confirmed to the user before the screen closes.
                AppServices.NotifyUserProvider.ShowDone();
                await OnClose();
            }
            catch (Exception ex)
            {
                // Any exception, including one from closing, is logged and the screen stays as it
                // is.
                AppServices.LogService.HandleException(ex);
            }
            finally
            {
                // Runs on every path, including the early return on failure.
                IsLoading = false;
            }
        }

        private Task OnClose()
        {
            // The keyboard is hidden before closing, both for the Close command and after a save.
            AppServices.ApplicationProvider.HideKeyBoard();
            return AppServices.NavigationService.CloseViewModel(this);
        }

        #endregion
    }
}
